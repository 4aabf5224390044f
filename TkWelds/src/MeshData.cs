/*
 * Wraps one Eyeshot mesh and, when it is built, works out the mesh's edge lines, one Triangle
 * object for each index triangle whose three vertex indices are valid, and a list of distinct
 * triangle planes. The constructor calls Analise, which sets the vertex reference and the edges
 * and then runs FindPlanes, so the public members only read data prepared up front. SoldarAresta
 * and TrianglesTouchedByEdge both scan the triangle list and ask each Triangle for the part of a
 * given edge that lies on it.
 */
using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TkWelds
{
    /// <summary>
    /// Classe que abstrai uma coleção de linhas como pontas de uma malha
    /// </summary>
    public class MeshData
    {
        private Mesh                   mesh = null;
        private LineCollection         edges;
        /// <summary>
        /// Holds one entry per distinct plane, since FindPlanes adds a plane only when
        /// PlaneAlreadyExists finds no coincident one.
        /// </summary>
        private List<Plane>            planes;
        private List<Triangle>         triangles; // Lista de todos os triângulos contidos na malha
        private Point3D[] Vertices;

        /// <summary>
        /// Construtor da classe MeshData
        /// </summary>
        public MeshData(Mesh mesh)
        {
            this.mesh = mesh;
            // Analise must run here so that Edges and the triangle list exist before any public
            // call; a null mesh fails on its first line.
            Analise();
        }

        /// <summary>
        /// Retorna todas as arestas de uma malha
        /// </summary>
        public LineCollection Edges { get { return edges; } }


        /// <summary>
        /// Cria a junção de uma aresta que pertence a esta malha com todos os triangulos que compõe esta aresta
        /// </summary>
        public Line[] SoldarAresta(Line edge, double tolerance, Triangle.WeldLocationEnum location)
        {
            List<Line> weldLines = new List<Line>();

            // Each triangle touched by the edge adds its own piece, so one edge spanning three
            // triangles gives three lines in triangle order; no touch gives an empty array.
            foreach (Triangle triangle in triangles)
            {
                Line line = triangle.GetLineAtTriangle(edge, tolerance, location);
                if(line != null)
                    weldLines.Add(line);
            }

            return weldLines.ToArray();
        }

        /// <summary>
        /// Retorna os triângulos desta malha que são tocados pela aresta
        /// </summary>
        public List<Triangle> TrianglesTouchedByEdge(Line edge, double tolerance)
        {
            List<Triangle> touchedMesh = new List<Triangle>();

            foreach (Triangle triangle in triangles)
            {
                // The location only changes the shape of the returned line, not whether it is
                // null, so AtEdge here selects the same triangles AtFace would.
                Line line = triangle.GetLineAtTriangle(edge, tolerance, Triangle.WeldLocationEnum.AtEdge);
                if (line != null)
                    touchedMesh.Add(triangle);
            }

            return touchedMesh;
        }

        private bool LineIsNearToPlane(Plane plano, Line edge, double tolerance)
        {
            double d1 = edge.StartPoint.DistanceTo(plano);
            double d2 = edge.EndPoint.DistanceTo(plano);

            return (Math.Abs(d1) <= tolerance && Math.Abs(d2) <= tolerance); 
        }

        // Calcula a malha interna da peça
        private void Analise()
        {
            // Edges are computed only when the mesh has none, so existing edge data on the mesh is
            // reused as is.
            if(mesh.Edges == null)
                mesh.ComputeEdges();

            Vertices = mesh.Vertices;
            edges = CreateLineCollectionFromMesh(mesh);

            FindPlanes();
        }
      

        // Calcula as arestas internas de uma malha
        public static LineCollection CreateLineCollectionFromMesh(Mesh m)
        {
            LineCollection lines = new LineCollection();

            if (m.Edges == null)
                m.ComputeEdges();

            var edges = m.Edges;

            for (int i = 0; i < edges.Length; i++)
            {
                // cria a linha a partir dos pontos da malha
                int i1 = edges[i].V1;
                int i2 = edges[i].V2;
                // Cloning keeps the new lines from sharing Point3D instances with the mesh
                // vertices.
                Point3D p1 = (Point3D)m.Vertices[i1].Clone();
                Point3D p2 = (Point3D)m.Vertices[i2].Clone();

                if (p1 != null && p2 != null)
                {
                    Line newLine = new Line(p1, p2);
                    lines.Add(newLine);
                }
            }

            lines.JoinLines();
            return lines;
        }


        private Point3D GetVertice(int index)
        {
            // An index outside the vertex array gives null instead of throwing, which FindPlanes
            // uses to skip the whole triangle.
            if(index > -1 && index < Vertices.Length)
                return (Point3D)Vertices[index].Clone();
            
            return null;
        }


        private void FindPlanes()
        {
            planes = new List<Plane>();
            triangles = new List<Triangle>();

            for (int i = 0; i < mesh.Triangles.Length; i++)
            {
                IndexTriangle t = mesh.Triangles[i];

                Point3D p1 = GetVertice(t.V1);
                Point3D p2 = GetVertice(t.V2);
                Point3D p3 = GetVertice(t.V3);

                if (p1 != null && p2 != null && p3 != null)
                {
                    triangles.Add(new Triangle(p1, p2, p3));

                    Plane plane = new Plane(p1, p2, p3);

                    if (!PlaneAlreadyExists(plane))
                        planes.Add(plane);
                }
            }
        }


        private bool PlaneAlreadyExists(Plane plano)
        {
            if (planes == null || plano == null)
                return false;

            foreach (Plane p in planes)
            {
                if (PlanosCoincidentes(p, plano))
                    return true;
            }
            return false;
        }

        private bool IsPlanosParalelos(Plane plano1, Plane plano2)
        {
            Point3D origin = plano1.Origin;
            // Samples the first plane at its origin and 1000 units along its own X and Y axes;
            // equal distances from all three samples to the second plane, rounded to 2 decimals,
            // mean no tilt between them. Example: planes z=0 and z=5 give 5, 5, 5 and count as
            // parallel.
            Point3D x = plano1.PointAt(new Point2D(1000, 0));
            Point3D y = plano1.PointAt(new Point2D(0, 1000));

            double o_src = Math.Round(plano2.DistanceTo(origin), 2);
            double x_src = Math.Round(plano2.DistanceTo(x), 2);
            double y_src = Math.Round(plano2.DistanceTo(y), 2);

            return (o_src == x_src) && (o_src == y_src);
        }

        private bool PlanosCoincidentes(Plane plano1, Plane plano2, double tol = 0.1)
        {
            // Coincident means parallel and the first origin lies within tol of the second plane,
            // so z=0 and z=0.05 merge while z=0 and z=5 stay separate.
            return IsPlanosParalelos(plano1, plano2) && Math.Abs(plano1.Origin.DistanceTo(plano2)) < tol;
        }
    }
}
