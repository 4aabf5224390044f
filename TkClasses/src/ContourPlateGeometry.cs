/*
 * Keeps a plate's contour as an ordered list of contour points and derives geometry from it:
 * closed polylines, the plate's plane, offset and export copies, and areas. GetPolyline rebuilds a
 * closed LinearPath from the points on every call, and most other members start from it. GetPlane
 * fits a plane to that path and chooses which way its normal faces. MiddleContour, Centraliza and
 * MovePoint then use that plane together with the depth settings read from the shared plate
 * object. Transform calls are passed straight to the contour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using TkLanguages;
using DorviNia;

namespace TkClasses
{
    public class ContourPlateGeometry
    {
        /// <summary>
        /// Plate that owns this geometry; only its Depth, Espessura and Profundidade are read, and
        /// Centraliza writes Depth and Profundidade.
        /// </summary>
        TkContourPlate plate;
        /// <summary>
        /// Working contour whose points every geometric query reads; it is replaced by SetPolyline
        /// or the PlateContour setter.
        /// </summary>
        TkContour Contour;

        public ContourPlateGeometry(TkContourPlate plate)
        {
            this.plate = plate;
            Contour = new TkContour();
        }

        /// <summary>
        /// Appends the first point again so the path is explicitly closed; a contour with no points
        /// makes Points[0] throw.
        /// </summary>
        public LinearPath GetPolyline()
        {
            List<Point3D> list = new List<Point3D>();

            list.AddRange(Contour.PointCollection.Points);
            list.Add(Contour.PointCollection.Points[0]);

            LinearPath linearPath = new LinearPath(list.ToArray());

            return linearPath;
        }

        public void SetPolyline(LinearPath polyline)
        {
            // An open polyline goes to the TkContour constructor; a closed one repeats its first
            // vertex as its last, so that vertex is skipped and every other vertex is stored
            // without a chamfer.
            if (!polyline.IsClosed)
                Contour = new TkContour(polyline);
            else
            {
                Contour = new TkContour();

                //a última ponto de contour pode não estar repedido, assim pode-se usar para fechar o contorno            
                for (int i = 0; i < polyline.Vertices.Length - 1; i++)
                    Contour.PointCollection.Points.Add(new TkContourPoint(polyline.Vertices[i], TkContourPoint.eTipoChamfer.NONE));
            }
        }

        public TkContour PlateContour
        {
            get { return Contour; }
            set { Contour = value; }
        }

        public Point3D[] Pontos
        {
            get
            {
                Point3D[] pontos = Contour.PointCollection.Points.ToArray();
                return pontos;
            }
        }

        public CompositeCurve GetContourEixo(bool closed)
        {
            return Contour.GetContourEixo(closed);
        }

        public CompositeCurve GetContourEixoAtPlaneXY(bool closed)
        {
            return Contour.GetContourEixoAtPlaneXY(closed);
        }

        /// <summary>
        /// Returns a moved copy, leaving the stored contour unchanged; the offset along the plane's
        /// unit normal comes from the plate's depth setting.
        /// </summary>
        public TkContour MiddleContour
        {
            get
            {
                TkContour contourMiddle = Contour.GetCopy();

                Vector3D vMove = GetPlane().AxisZ;
                vMove.Normalize();

                // Offset per case: Behind is -Espessura/2 - Profundidade, Front is +Espessura/2 +
                // Profundidade, Middle is Profundidade alone; for example Espessura 10 and
                // Profundidade 5 with Front gives 10. Any other Depth value leaves the offset at
                // 0.
                double profundidade = 0;
                switch (plate.Depth)
                {
                    case TkContourPlate.eTkPlatePos.Behind:
                        {
                            profundidade = -plate.Espessura / 2 - plate.Profundidade;
                        }
                        break;
                    case TkContourPlate.eTkPlatePos.Front:
                        {
                            profundidade = plate.Espessura / 2 + plate.Profundidade;
                        }
                        break;
                    case TkContourPlate.eTkPlatePos.Middle:
                        {
                            profundidade = plate.Profundidade;
                        }
                        break;
                }
                vMove *= profundidade;

                contourMiddle.Move(vMove.X, vMove.Y, vMove.Z);

                return contourMiddle;
            }
        }

        public TkContour ContourToExport //não inclui os chanfros caso a chapa tenha chanfro
        {
            get
            {
                // Chamfer lines are dropped first, and the result then goes to
                // EliminaPtosMuitoProximos with 1.0.
                TkContour contourMiddle = MiddleContour.GetContourCopyWithoutChamferLine();
                contourMiddle = contourMiddle.EliminaPtosMuitoProximos(1.0);
                return contourMiddle;
            }
        }

        /// <summary>
        /// Arithmetic mean of the stored points, not the area centroid, so closely spaced points
        /// pull it toward them; with no points each sum is 0/0 and becomes NaN.
        /// </summary>
        public Point3D MidPoint
        {
            get
            {
                double Xmedio = 0;
                double Ymedio = 0;
                double Zmedio = 0;
                foreach (TkContourPoint p in Contour.PointCollection.Points)
                {
                    Xmedio += p.X;
                    Ymedio += p.Y;
                    Zmedio += p.Z;
                }

                Xmedio /= Contour.PointCollection.Points.Count;
                Ymedio /= Contour.PointCollection.Points.Count;
                Zmedio /= Contour.PointCollection.Points.Count;

                return new Point3D(Xmedio, Ymedio, Zmedio);
            }
        }

        public void Move(double dx, double dy, double dz)
        {
            Contour.Move(dx, dy, dz);
        }

        public void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            Contour.Rotate(angGraus, vector, origem);
        }

        public void Mirror(Plane planoMirror)
        {
            Contour.Mirror(planoMirror);
        }

        public TkContourPoint FindContourPoint(Point3D pto)
        {
            return Contour.FindContourPoint(pto);
        }

        public void MovePoint(Point3D pto, double dx, double dy, double dz)
        {
            TkMove tipoMove = new TkMove(dx, dy, dz);
            MovePoint(pto, tipoMove);
        }

        /// <summary>
        /// The moved position is snapped onto the plate's plane when it lies within 0.2 of it, and
        /// the contour point is then shifted by the difference from the original point; otherwise
        /// only a message is shown and the contour stays as it was.
        /// </summary>
        public void MovePoint(Point3D pto, TkMove tipoMove)
        {
            Point3D ptoNew = tipoMove.MovePoint(pto);

            if (PtoIsInPlane(ref ptoNew))
                Contour.MovePoint(pto, ptoNew.X - pto.X, ptoNew.Y - pto.Y, ptoNew.Z - pto.Z);
            else
            {
                TsShowDialog.Message(cLanguage.GetString("ChapaPointOutPlane"));
            }
        }

        /// <summary>
        /// Expresses each vertex of the closed polyline, including the repeated closing vertex, in
        /// the fitted plane's 2D coordinates with Z set to 0. It returns null and sets plano to
        /// null when the path is not planar within 0.1.
        /// </summary>
        List<Point3D> VerticesAtPlaneXY(out Plane plano)
        {
            LinearPath polyline = GetPolyline();

            Point3D[] ptosPolyLine = polyline.Vertices;

            plano = null;
            double Tol = 0.1;

            if (!polyline.IsPlanar(Tol, out plano))
                return null;
            else
            {
                List<Point3D> ptosList = new List<Point3D>();

                foreach (Point3D p in ptosPolyLine)
                {
                    Point2D p2 = plano.Project(p);
                    ptosList.Add(new Point3D(p2.X, p2.Y));
                }

                return ptosList;
            }
        }

        /// <summary>
        /// Finds the smallest bounding rectangle among those aligned with each contour edge, and
        /// returns its area with the side lengths in dx and dy. For a 4 by 2 rectangle the edge
        /// along the long side gives 4 and 2, so the area is 8. A non-planar contour returns 0, and
        /// one with no non-zero edge returns double.MaxValue.
        /// </summary>
        public double GrossArea(out double dx, out double dy)
        {
            dx = 0;
            dy = 0;

            Plane pAux;
            List<Point3D> ptosList = VerticesAtPlaneXY(out pAux);
            if (ptosList == null) return 0;

            List<Point3D> ptosList2 = new List<Point3D>();
            foreach (Point3D p in ptosList)
                ptosList2.Add(new Point3D(p.X, p.Y, 0));

            // ptosList already ends with the closing vertex, so the last pair in the loop is that
            // vertex and the first again; this gives a zero edge that the IsZero test skips.
            ptosList2.Add(new Point3D(ptosList[0].X, ptosList[0].Y, 0));

            double menorArea = double.MaxValue;

            for (int i = 0; i < ptosList.Count; i++)
            {
                Vector3D dir = new Vector3D(ptosList2[i], ptosList2[i + 1]);

                if (!dir.IsZero)
                {
                    // The edge becomes the local first axis and its perpendicular in XY the second
                    // axis, with the origin on the edge's own start vertex.
                    Vector3D X = Vector3D.Cross(dir, Vector3D.AxisZ);

                    Plane PlaneAux = new Plane(ptosList2[i], dir, X);

                    // Starting the extremes at 0 is correct because the origin vertex itself
                    // projects to (0,0), so every box already contains that point.
                    double Xmin = 0;
                    double Ymin = 0;
                    double Xmax = 0;
                    double Ymax = 0;

                    foreach (Point3D p in ptosList)
                    {
                        Point2D pp = PlaneAux.Project(p);

                        Xmin = Math.Min(Xmin, pp.X);
                        Xmax = Math.Max(Xmax, pp.X);
                        Ymin = Math.Min(Ymin, pp.Y);
                        Ymax = Math.Max(Ymax, pp.Y);
                    }

                    double dx1 = Xmax - Xmin;
                    double dy1 = Ymax - Ymin;

                    double A1 = dx1 * dy1;

                    if (A1 < menorArea)
                    {
                        menorArea = A1;
                        dx = dx1;
                        dy = dy1;
                    }
                }
            }

            return menorArea;
        }

        /// <summary>
        /// Polygon area of the planar-projected vertices, so concave notches reduce it, unlike
        /// GrossArea; a non-planar contour gives 0.
        /// </summary>
        public double NetArea() // usa a área da poligonal
        {
            Plane pAux;
            List<Point3D> ptosList = VerticesAtPlaneXY(out pAux);
            if (ptosList == null) return 0;

            AreaProperties ap = new AreaProperties(ptosList);
            return ap.Area;
        }

        public double Area(bool UseGrossArea = true)
        {
            if (UseGrossArea)
            {
                double dx, dy;
                return GrossArea(out dx, out dy);
            }
            else
                return NetArea();
        }

        /// <summary>
        /// Loosens the planarity tolerance from 0.1 by 0.1 up to 3. At the first tolerance that
        /// fits a plane, every contour point is projected onto that plane and the method returns
        /// true. If no tolerance fits, the points are left unchanged and it returns false.
        /// </summary>
        public bool PlanificaChapa()
        {
            double tol = 0.1;
            double tolMax = 3;

            while (tol <= tolMax)
            {
                LinearPath polyline = GetPolyline();

                Plane plane;
                if (polyline.IsPlanar(tol, out plane))
                {
                    foreach (TkContourPoint pto in Contour.PointCollection.Points)
                    {
                        Point3D pProj = plane.PointAt(plane.Project(pto));
                        pto.X = pProj.X;
                        pto.Y = pProj.Y;
                        pto.Z = pProj.Z;
                    }
                    return true;
                }

                tol += 0.1;
            }
            return false;
        }

        /// <summary>
        /// Fits a plane within 0.1 and makes its normal face a fixed way by reversing a local copy
        /// of the polyline and refitting the plane; the stored contour order is never changed. It
        /// returns null when the contour is not planar.
        /// </summary>
        public Plane GetPlane()
        {
            LinearPath polyline = GetPolyline();

            Plane plane;
            double Tol = 0.1;

            if (polyline.IsPlanar(Tol, out plane))
            {
                Vector3D normalZ = plane.AxisZ;
                double a = normalZ.AngleFromXY;

                // Vertical normal, with the elevation rounded to 4 decimals equal to ±π/2: a
                // downward normal (negative elevation) is turned upward.
                if (Math.Abs(Math.Round(a, 4)) == Math.Round(Math.PI / 2, 4))
                {
                    if (a < 0)
                    {
                        polyline.Reverse();
                        polyline.IsPlanar(Tol, out plane);
                        return plane;
                    }
                }
                else if (Math.Round(a, 4) == 0) //existem varias direções possíveis no plano xy
                {
                    // Horizontal normal: a normal at +π/2 in XY is turned to -π/2, a normal at π
                    // is turned to 0, and any other direction with a negative X component is
                    // turned so the X component is positive. A tilted normal is returned as
                    // fitted.
                    double angleXY = normalZ.AngleInXY;

                    if (Math.Abs(Math.Round(angleXY, 4)) == Math.Round(Math.PI / 2, 4))
                    {
                        if (angleXY > 0)
                        {
                            polyline.Reverse();
                            polyline.IsPlanar(Tol, out plane);
                        }
                        return plane;
                    }
                    else if (Math.Abs(Math.Round(angleXY, 4)) == Math.Round(Math.PI, 4) || Math.Round(angleXY, 4) == 0) //neste caso tem que olhar se x está para a esquerda ou para a direita
                    {
                        if (Math.Round(angleXY, 4) != 0)
                        {
                            polyline.Reverse();
                            polyline.IsPlanar(Tol, out plane);
                        }
                        return plane;
                    }

                    // Maps the azimuth into [0, 2π) so the half-plane test below is one range
                    // check.
                    if (angleXY < 0) angleXY = 2 * Math.PI + angleXY;

                    if (angleXY > Math.PI / 2 && angleXY < 3 * Math.PI / 2)
                    {
                        polyline.Reverse();
                        polyline.IsPlanar(Tol, out plane);
                    }
                }

                return plane;
            }
            else
                return null;
        }

        /// <summary>
        /// Moves the contour so the plate's depth offset is absorbed into the points, then sets
        /// Depth to Middle and Profundidade to 0, after which MiddleContour applies no offset. The
        /// plane is taken before the move, and the plate fields are reset only after they have been
        /// read for the length.
        /// </summary>
        internal void Centraliza()
        {
            Plane plane = GetPlane();

            Vector3D vMoveTemp = plane.AxisZ;
            vMoveTemp.Negate();

            switch (plate.Depth)
            {
                case TkContourPlate.eTkPlatePos.Middle:
                    {
                        vMoveTemp.Length = -plate.Profundidade;
                    }
                    break;
                case TkContourPlate.eTkPlatePos.Front:
                    {
                        vMoveTemp.Length = -plate.Espessura / 2 - plate.Profundidade;
                    }
                    break;
                case TkContourPlate.eTkPlatePos.Behind:
                    {
                        vMoveTemp.Length = plate.Espessura / 2 + plate.Profundidade;
                    }
                    break;
            }

            Contour.Move(vMoveTemp.X, vMoveTemp.Y, vMoveTemp.Z);
            plate.Depth = TkContourPlate.eTkPlatePos.Middle;
            plate.Profundidade = 0;
        }

        /// <summary>
        /// On success the caller's point is replaced by its projection on the plane; the 0.2
        /// distance limit is fixed here.
        /// </summary>
        bool PtoIsInPlane(ref Point3D p) //tenta corrigir mantendo o ponto no plano
        {
            Plane plane = GetPlane();

            if (Math.Abs(p.DistanceTo(plane)) < 0.2)
            {
                p = plane.PointAt(plane.Project(p));

                return true;
            }
            else
                return false;
        }
    }
}
