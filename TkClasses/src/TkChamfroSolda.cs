/*
 * Cuts a weld chamfer into a part. It finds the mesh edge that passes through the origin of the
 * given local frame, builds a small profile in that frame's Y-Z plane, and adds it to the part as
 * a boolean plate. Returns false when no edge passes through the origin.
 */
using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

namespace TkClasses
{
    public static class TkChamfroSolda
    {
        #region PUBLIC
        public static bool ExecutaChamfro(Plane localCoordSystem, TkPeca pecaChamfrada, double tamChamfro)
        {
            Mesh mesh = pecaChamfrada.GetMesh(true, false);
            List<Line> edges = CreateListEdges(mesh);
            // The existing comment stands: this edge is where the weld will run.
            Line lineWelded = GetEdgeWelded(localCoordSystem, edges);   // determina a linha onde vai passar a solda
            if (lineWelded != null)
            {
                // Margin that makes the cutting profile reach slightly past the part faces.
                double esp = 0.1;
                Point3D[] pIn = new Point3D[5];
                Vector3D dirW = localCoordSystem.AxisY;
                Vector3D dirH = localCoordSystem.AxisZ;
                // Profile in (Y, Z) around the origin, for tamChamfro 5: (5,0), (5,-0.1),
                // (-0.1,-0.1), (-0.1,5), (0,5). The open side from (5,0) to (0,5) forms the
                // chamfer diagonal.
                pIn[0] = TsGeometry.MovePoint((Point3D)localCoordSystem.Origin.Clone(), dirW, tamChamfro);
                pIn[1] = TsGeometry.MovePoint(pIn[0], dirH, -esp);
                pIn[2] = TsGeometry.MovePoint(pIn[1], dirW, -(tamChamfro + esp));
                pIn[3] = TsGeometry.MovePoint(pIn[2], dirH, tamChamfro + esp);
                pIn[4] = TsGeometry.MovePoint(pIn[3], dirW, esp);
                LinearPath path = new LinearPath(pIn);
                // The plate's length argument is the edge length plus 2.
                TkContourPlate boolean = new TkContourPlate(path, lineWelded.Length()+2, TkMaterial.MatDefault(), "CHAMFER", "99");
                int numEntExplod = pecaChamfrada.AddBoolean(boolean);
                return true;
            }
            return false;
        }
        #endregion
        #region PRIVATE     
        /// <summary>
        /// Retorna a aresta que contém a origem de localCoordSystem
        /// </summary>
        private static Line GetEdgeWelded(Plane localCoordSystem, List<Line> edges)
        {
            foreach (Line l in edges)
            {
                // Matches within a tolerance of 0.1; the first matching edge wins.
                if (TsGeometry.IsPointInsideLine(l, localCoordSystem.Origin, 0.1)) return l;
            }
            return null;
        }
        private static List<Line> CreateListEdges(Mesh mesh)
        {
            List<Line> lineEdges = new List<Line>();
            // Edges are computed only when the mesh has none yet.
            if (mesh.Edges == null) mesh.ComputeEdges();
            IndexLine[] edges = mesh.Edges;
            Point3D[] vertices = mesh.Vertices;
            for (int i = 0; i < edges.Length; i++)
            {
                // Endpoints are cloned so the lines do not share point objects with the mesh
                // vertices.
                Point3D p1 = (Point3D)vertices[edges[i].V1].Clone();
                Point3D p2 = (Point3D)vertices[edges[i].V2].Clone();
                Line l = new Line(p1, p2);
                lineEdges.Add(l);
            }
            return lineEdges;
        }
        #endregion
    }
}
