using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkWelds
{
    /// <summary>
    /// Classe que serve para calcular colisões entre malhas triangulares
    /// </summary>
    public class MeshClash
    {
        /// <summary>
        /// Calcula se duas malhas colidem entre si. 
        /// Detecta colisão entre arestas de m1 e malha de m2, e vice-versa
        /// </summary>
        public static bool AreClashing(Mesh m1, Mesh m2, double tolerance = 0.1)
        {
            // The check runs both ways because a small mesh lying wholly inside a large face has
            // no edge crossing that face, yet its face can still be crossed by the large mesh's
            // edges.
            if (AnySegmentIntersectMesh(Edges(m1), m2, tolerance))
                return true;
            else if (AnySegmentIntersectMesh(Edges(m2), m1, tolerance))
                return true;
            else
                return false;
        }

        

        /// <summary>
        /// Produz um array contendo apenas as malhas que colidem com a malha principal
        /// </summary>
        /// <param name="mainMesh">Malha principal</param>
        /// <param name="otherMeshes">Array com demais malhas para testar a colisão</param>
        /// <returns>Retorna um array apenas com as malhas que colidem com a malha principal</returns>
        public static Mesh[] MeshClashesWith(Mesh mainMesh,Mesh[] otherMeshes, double tolerance = 0.1)
        {
            // A null main mesh yields an empty array rather than an exception, but a null
            // otherMeshes array is not guarded and throws in the foreach.
            if (mainMesh == null)
                return new Mesh[] { };

            List<Mesh> meshes = new List<Mesh>();
            // The main mesh's edges are computed once here and reused for every candidate, while
            // each candidate's edges are computed only after its bounding box passes.
            Segment3D[] mainMeshEdges = Edges(mainMesh);

            foreach (Mesh m in otherMeshes)
            {
                // This is a reference comparison, so only the same instance is skipped; an
                // identical copy of the main mesh is still tested and reported.
                if (m == mainMesh)
                    continue;

                if (IsMeshClashing(m))
                    meshes.Add(m);
            }

            return meshes.ToArray();

            // Nested Function
            bool IsMeshClashing(Mesh m)
            {
                // The cheap axis-aligned box test comes first so that the per-triangle loops run
                // only for meshes whose boxes overlap.
                if (!MeshBoxesClashes(mainMesh, m))
                    return false;
                if (AnySegmentIntersectMesh(mainMeshEdges, m, tolerance))
                    return true;
                else if (AnySegmentIntersectMesh(Edges(m), mainMesh, tolerance))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Retorna um array de pontos contendo as arestas de uma malha
        /// </summary>
        private static Segment3D[] Edges(Mesh m)
        {
            // Building MeshData also builds every triangle and plane of the mesh, so this costs
            // more than reading edges alone.
            var mData = new MeshData(m);
            LineCollection lines = mData.Edges;

            Segment3D[] segments = new Segment3D[lines.Count];

            for (int i = 0; i < lines.Count; i++)
                segments[i] = new Segment3D(lines[i].StartPoint, lines[i].EndPoint);

            return segments;
        }

        /// <summary>
        /// Função que verifica se dois boundings de malhas estão próximos ou não
        /// </summary>
        private static bool MeshBoxesClashes(Mesh m1, Mesh m2)
        {
            Point3D m1Min, m2Min, m1Max, m2Max;

            GetVertexInfo(m1, out m1Min, out m1Max);
            GetVertexInfo(m2, out m2Min, out m2Max);

            // Boxes that merely touch (min equal to max) count as overlapping, since only strict
            // inequalities reject.
            if (m1Min.X > m2Max.X)
                return false;

            if (m1Max.X < m2Min.X)
                return false;

            if (m1Min.Y > m2Max.Y)
                return false;

            if (m1Max.Y < m2Min.Y)
                return false;

            if (m1Min.Z > m2Max.Z)
                return false;

            if (m1Max.Z < m2Min.Z)
                return false;

            return true;
        }

        /// <summary>
        /// Função que testa colisão entre o segmento e a malha
        /// </summary>
        private static bool AnySegmentIntersectMesh(Segment3D[] segs, Mesh m, double tolerance)
        {
            // Dois objetos estão colidindo se algum segmento de borda de um intersepta com a malha de outro objeto

            // Para cada segmento no segs
            foreach (Segment3D seg in segs)
            {
                // Para cada triangulo na Triangles
                for (int t = 0; t < m.Triangles.Length; t++)
                {
                    // Segments lying in a triangle's plane within tolerance are skipped, so two
                    // coplanar faces pressed together are never reported as clashing by this test.
                    IndexTriangle triangle = m.Triangles[t];
                    // Testa se o segmento não está no mesmo plano do triângulo
                    if (!seg.IsInPlane(new Plane(m.Vertices[triangle.V1], m.Vertices[triangle.V2], m.Vertices[triangle.V3]), tolerance))
                    {
                        // Testa se o segmento intersepta o triangulo
                        if (seg.IntersectWith(m.Vertices[triangle.V1], m.Vertices[triangle.V2], m.Vertices[triangle.V3], out Point3D intersectionPoints))
                            return true; // Detectou colisão                    
                    }
                }
            }

            return false;
        }




        // Calcula os extremos de uma malha (ponto que contem todos os x,y e z mais baixos, usado para construção do bounding
        internal static void GetVertexInfo(Mesh m, out Point3D ptoMin, out Point3D ptoMax)
        {
            // An empty mesh gets a zero-size box at the origin, which can still overlap another
            // box that spans the origin.
            if (m.Vertices.Length != 0)
            {
                Point3D p = m.Vertices[0];
                // New points are built so that the min and max updates below do not alter the
                // mesh's own vertex.
                ptoMin = new Point3D(p.X, p.Y, p.Z);
                ptoMax = new Point3D(p.X, p.Y, p.Z);


                for (int i = 1; i < m.Vertices.Length; i++)
                {
                    p = m.Vertices[i];
                    if (p.X < ptoMin.X)
                        ptoMin.X = p.X;
                    if (p.Y < ptoMin.Y)
                        ptoMin.Y = p.Y;
                    if (p.Z < ptoMin.Z)
                        ptoMin.Z = p.Z;

                    if (p.X > ptoMax.X)
                        ptoMax.X = p.X;
                    if (p.Y > ptoMax.Y)
                        ptoMax.Y = p.Y;
                    if (p.Z > ptoMax.Z)
                        ptoMax.Z = p.Z;
                }
            }
            else
            {
                ptoMin = Point3D.Origin;
                ptoMax = Point3D.Origin;
            }
        }
    }
}
