/*
 * Geometry helpers over Eyeshot meshes. Raw edges come from the mesh's edge index list; MeshEdges
 * joins collinear pieces that touch end to end, and ProjectedMeshEdges flattens those joined lines
 * onto a plane. EliminaRepetidas separately drops lines contained in lower-indexed ones. For
 * chamfers, FindEdgeVectors finds the two faces meeting at an edge, and CreateEdgeChamfer uses
 * their normals and in-face directions to build a profile contour returned as a contour plate
 * along the edge.
 */
using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using DorviNia;

using TkClasses;

namespace TkClasses
{
  public static class MeshUtil
  {
    public static List<Line> MeshEdges(Mesh mesh)
    {
      // Works on a fresh list of copied lines, so removals here never touch the mesh. Each pass
      // takes the first remaining line and keeps extending it while a collinear line touching one
      // of its ends is found, removing each consumed piece. Example: (0,0,0)-(1,0,0) and
      // (1,0,0)-(2,0,0) become (0,0,0)-(2,0,0).
      List<Line> linhas = GetListEdgesSemTratamento(mesh);
      List<Line> linhasSimpl = new List<Line>();

      while (linhas.Count > 0)
      {
        Line l1 = linhas[0];
        linhas.RemoveAt(0);
        Line lineCoincId;
        Line l2 = FindCollinearAndConected(linhas, l1, out lineCoincId);
        while (l2 != null)
        {
          l1 = l2;
          linhas.Remove(lineCoincId);
          l2 = FindCollinearAndConected(linhas, l2, out lineCoincId);
        }

        linhasSimpl.Add(l1);
      }

      return linhasSimpl;
    }

    public static List<Line> ProjectedMeshEdges(Mesh mesh, Plane plano, double tolerancia = 0.001)
    {
      List<Line> linhasMesh = MeshUtil.MeshEdges(mesh);
      List<Line> projetedLines = new List<Line>();

      // Each end point is mapped to the plane's 2D parameters and back to a 3D point on the plane.
      // Lines shorter than tolerancia afterwards are dropped, so an edge perpendicular to the
      // plane, which collapses to a point, yields nothing.
      foreach (Line l in linhasMesh)
      {
        Point3D ps = Projeta(l.StartPoint);
        Point3D pe = Projeta(l.EndPoint);
        if (ps.DistanceTo(pe) > tolerancia)
          projetedLines.Add(new Line(ps, pe));
      }

      linhasMesh.Clear();
      return projetedLines;

      // A local function capturing plano; C# allows it to be declared after the return.
      Point3D Projeta(Point3D p)
      {
        return plano.PointAt(plano.Project(p));
      }
    }

    /// <summary>
    /// Elimina as linhas repetidas
    /// </summary>
    /// <param name="listLinhas"></param>
    /// <returns></returns>
    public static List<Line> EliminaRepetidas(List<Line> listLinhas)
    {
      List<Line> novaList = new List<Line>();
      if (listLinhas.Count == 0) return novaList;

      for (int i = (listLinhas.Count - 1); i > 0; i--)
      {
        if (!Repetida(listLinhas[i], i - 1, listLinhas))
          novaList.Add(listLinhas[i]);
      }

      // adiciona a linha que não analisou linhas acima
      novaList.Add(listLinhas[0]);

      return novaList;
    }

    internal static bool Repetida(Line l1, Line l2)
    {
      // True when l2 is collinear with l1 and both its end points project onto l1 with parameters
      // between 0 and l1's length, meaning l2 lies within l1. A longer l2 covering l1 returns
      // false, so the test is not symmetric.
      if (Line.AreCollinear(l1, l2))
      {
        if (l1.Project(l2.StartPoint, out double u1)
          && l1.Project(l2.EndPoint, out double u2))
        {
          double dstl1 = l1.Length();
          return (u1 >= 0 && u1 <= dstl1 && u2 >= 0 && u2 <= dstl1);
        }
      }
      return false;
    }

    private static bool Repetida(Line linha, int index, List<Line> listLinhas)
    {
      // Compares the line against listLinhas[index] down to listLinhas[0].
      for (int i = (index); i > -1; i--)
      {
        if (Repetida(listLinhas[i], linha))
          return true;
      }

      return false;
    }

    public static bool FindEdgeVectors(Mesh mesh, Line edge,
                   out Vector3D vZ1, out Vector3D vX1, out Vector3D vZ2, out Vector3D vX2)
    {
      // Scans triangles until a second normal, not coincident with the first, is found. For a
      // triangle side collinear with edge, vz is the face normal. vx is the normal of a plane
      // through the edge midpoint containing the edge and vz, so it lies in the face at right
      // angles to the edge. It is flipped to point toward the triangle's opposite vertex, that is,
      // into the face. Returns false when fewer than two distinct normals are found.
      vZ1 = null;
      vX1 = null;
      vZ2 = null;
      vX2 = null;

      int i = 0;
      while (i < mesh.Triangles.Length && vZ2 == null)
      {
        IndexTriangle triang = mesh.Triangles[i];
        Point3D p1 = mesh.Vertices[triang.V1];
        Point3D p2 = mesh.Vertices[triang.V2];
        Point3D p3 = mesh.Vertices[triang.V3];

        Line[] edges = new Line[3];
        edges[0] = new Line(p1, p2);
        edges[1] = new Line(p2, p3);
        edges[2] = new Line(p3, p1);

        // pOpp[k] is the vertex that is not on edges[k].
        Point3D[] pOpp = new Point3D[3];
        pOpp[0] = p3;
        pOpp[1] = p1;
        pOpp[2] = p2;

        Vector3D vz = null;
        Vector3D vx = null;
        int ic = 0;
        while (ic < 3 && vz == null)
        {
          if (Line.AreCollinear(edges[ic], edge))
          {
            Plane p = new Plane(p1, p2, p3);
            vz = p.AxisZ;
            Plane vect = new Plane(edge.MidPoint, new Vector3D(edge.MidPoint, edge.EndPoint), p.AxisZ);
            vx = vect.AxisZ;
            if (pOpp[ic].DistanceTo(vect) < 0) vx.Negate();
          }
          ic++;
        }

        if (vz != null)
        {
          if (vZ1 == null)
          {
            vZ1 = vz;
            vX1 = vx;
          }
          else
          {
            if (!Vector3D.AreCoincident(vz, vZ1))
            {
              vZ2 = vz;
              vX2 = vx;
            }
          }
        }

        i++;
      }

      return (vZ1 != null && vZ2 != null);
    }

    public enum ChamferTypeEnum { Linear, Curve1, Curve2 };
    public static TkContourPlate CreateEdgeChamfer(MeshUtil.ChamferTypeEnum type, Line edge,
                                Mesh mainMesh, double dst1, double dst2, double radius)
    {
      // verifica 
      if (mainMesh == null || !mainMesh.IsValid()) return null;

      // Every profile extends 0.2 beyond the faces along their normals.
      double grande = 0.2;
      if (MeshUtil.FindEdgeVectors(mainMesh, edge, out Vector3D vZ1, out Vector3D vX1, out Vector3D vZ2, out Vector3D vX2))
      {
        Point3D primeiroPonto = edge.MidPoint;

        Point3D[] pts = null;
        TkContour profileContour = null;
        // Six points: dst1 into face 1 from the edge midpoint, that point lifted off face 1, the
        // midpoint lifted off each face, then the face-2 pair at dst2. Example: dst1 = 5 puts
        // pts[0] 5 units from the midpoint along vX1.
        if (type == MeshUtil.ChamferTypeEnum.Linear)
        {
          if (dst1 <= 0 ||
              dst2 <= 0)
          {
            TsShowDialog.Message("Invalid chamfer dimensions.");
            return null;
          }

          pts = new Point3D[6];
          pts[0] = TsGeometry.MovePoint(primeiroPonto, vX1, dst1);
          pts[1] = TsGeometry.MovePoint(pts[0], vZ1, grande);
          pts[2] = TsGeometry.MovePoint(primeiroPonto, vZ1, grande);
          pts[3] = TsGeometry.MovePoint(primeiroPonto, vZ2, grande);
          pts[4] = TsGeometry.MovePoint(pts[3], vX2, dst2);
          pts[5] = TsGeometry.MovePoint(primeiroPonto, vX2, dst2);

          LinearPath ptsLinecontour = new LinearPath(pts);
          profileContour = new TkContour(ptsLinecontour);
        }
        else if (type == MeshUtil.ChamferTypeEnum.Curve1)
        {
          double raio = radius;
          if (raio <= 0)
          {
            TsShowDialog.Message("Invalid radius value.");
            return null;
          }
          pts = new Point3D[7];
          pts[0] = primeiroPonto;
          pts[1] = TsGeometry.MovePoint(primeiroPonto, vX1, raio);
          pts[2] = TsGeometry.MovePoint(pts[1], vZ1, grande);
          pts[3] = TsGeometry.MovePoint(primeiroPonto, vZ1, grande);
          pts[4] = TsGeometry.MovePoint(primeiroPonto, vZ2, grande);
          pts[5] = TsGeometry.MovePoint(pts[4], vX2, raio);
          pts[6] = TsGeometry.MovePoint(primeiroPonto, vX2, raio);

          LinearPath ptsLinecontour = new LinearPath(pts);
          profileContour = new TkContour(ptsLinecontour);
          profileContour.SetContourPointCurvo(0, raio);
        }
        else // arco 
        {
          // Every other type, Curve2 included, builds five points starting 0.2 off face 2 and
          // stepping along vX2, vX1, vZ1 and back along vX1. Point 2 is given radius raio.
          double raio = radius;
          if (raio <= 0)
          {
            TsShowDialog.Message("Invalid radius value.");
            return null;
          }
          pts = new Point3D[5];
          pts[0] = TsGeometry.MovePoint(primeiroPonto, vZ2, grande);
          pts[1] = TsGeometry.MovePoint(pts[0], vX2, raio);
          pts[2] = TsGeometry.MovePoint(pts[1], vX1, raio + grande);
          pts[3] = TsGeometry.MovePoint(pts[2], vZ1, raio + grande);
          pts[4] = TsGeometry.MovePoint(pts[3], vX1, -raio);

          LinearPath ptsLinecontour = new LinearPath(pts);
          profileContour = new TkContour(ptsLinecontour);
          profileContour.SetContourPointCurvo(2, raio);
        }

        if (profileContour != null)
        {
          TkMaterial mat = TkMaterial.MatDefault();
          // Uses the default material, a length 2 units greater than the edge, and the fixed texts
          // CHAMFER and 99. Invalid sizes above show a message and return null, while an edge
          // without two faces returns null silently.
          TkContourPlate contPlate = new TkContourPlate(profileContour, edge.Length() + 2,
                                                        mat.Material, "CHAMFER", "99");
          return contPlate;
        }


        return null;
      }

      return null;
    }



    //______________________________________________________________________

    private static bool Proximo(Point3D p1, Point3D p2)
    {
      // A fixed absolute tolerance of 0.01, independent of tolerancia in ProjectedMeshEdges.
      return (p1.DistanceTo(p2) < 0.01);
    }

    private static Line FindCollinearAndConected(List<Line> edges, Line newLine, out Line lineAdded)
    {
      // Returns the first collinear line in list order that shares an end point within Proximo's
      // tolerance, as a new line between the two far ends. lineAdded is that piece so the caller
      // can remove it, or null when nothing matches.
      lineAdded = null;
      foreach (Line l in edges)
      {
        if (Line.AreCollinear(l, newLine))
        {
          if (Proximo(l.StartPoint, newLine.StartPoint))
          {
            lineAdded = l;
            return new Line(newLine.EndPoint, l.EndPoint);
          }
          else if (Proximo(l.StartPoint, newLine.EndPoint))
          {
            lineAdded = l;
            return new Line(newLine.StartPoint, l.EndPoint);
          }
          else if (Proximo(l.EndPoint, newLine.StartPoint))
          {
            lineAdded = l;
            return new Line(l.StartPoint, newLine.EndPoint);
          }
          else if (Proximo(l.EndPoint, newLine.EndPoint))
          {
            lineAdded = l;
            return new Line(l.StartPoint, newLine.StartPoint);
          }
        }
      }

      return null;
    }

    public static List<Line> GetListEdgesSemTratamento(Mesh mesh)
    {
      List<Line> listLines = new List<Line>();
      // When absent, the edge list is computed on the mesh itself, so this call changes the mesh
      // object.
      if (mesh.Edges == null)
        mesh.ComputeEdges();

      IndexLine[] edgesInd = mesh.Edges;
      Point3D[] vertices = mesh.Vertices;

      for (int i = 0; i < edgesInd.Length; i++)
      {
        // Vertices are cloned so the returned lines do not share point objects with the mesh.
        Point3D p1 = (Point3D)vertices[edgesInd[i].V1].Clone();
        Point3D p2 = (Point3D)vertices[edgesInd[i].V2].Clone();
        Line line = new Line(p1, p2);
        listLines.Add(line);
      }

      return listLines;
    }

  }
}
