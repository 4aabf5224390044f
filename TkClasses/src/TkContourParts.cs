/*
 * Stores a planar part contour as an ordered list of points, each carrying a corner treatment type
 * with its radius or dx/dy offsets. TkContourPoint extends Point3D, so the collection can match
 * positions directly with DistanceTo; inserts, deletes, moves and comparisons locate a point by
 * position within a tolerance instead of by index. Transforms change the stored points in place,
 * so any code holding those points sees the change.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;

namespace TkClasses
{
    public class TkContourPoint : Point3D
    {
        /// <summary>
        /// The collection pairs LINE with dx/dy, ROUNDING and ARC with Raio, and gives ARC_POINT
        /// and NONE no parameters.
        /// </summary>
        public enum eTipoChamfer { NONE, LINE, ROUNDING, ARC_POINT,    ARC ,SQUARE, SQUARE_PARALLEL, LINE_ARC  }
        public eTipoChamfer Tipo;
        public double Raio = 0;
        public double dx = 0;
        public double dy = 0;

        public TkContourPoint(Point3D posicao)
            :base(posicao.X, posicao.Y, posicao.Z )
        {
            Tipo = eTipoChamfer.NONE;
        }

        public TkContourPoint(Point3D posicao, eTipoChamfer tipo)
            :base(posicao.X, posicao.Y, posicao.Z)
        {
            Tipo = tipo;
        }

        /// <summary>
        /// Leaves Tipo at NONE, the enum's first and default member.
        /// </summary>
        public TkContourPoint(){}

        /// <summary>
        /// Reflects a temporary copy and writes the coordinates back, so this same instance and its
        /// corner data are kept.
        /// </summary>
        public void Mirror(Plane planoMirror)
        {
            Point3D aux = new Point3D(X, Y, Z);
            aux = planoMirror.Reflect(aux);
            X = aux.X;
            Y = aux.Y;
            Z = aux.Z;
        }

        public TkContourPoint GetCopy()
        {
            // Copies the coordinates, type, radius and both offsets into an independent point.
            TkContourPoint retorno = new TkContourPoint(new Point3D(X, Y, Z), Tipo);
            retorno.Raio = Raio;
            retorno.dx = dx;
            retorno.dy = dy;
            return retorno;
        }

        public void Move(double dx, double dy, double dz)
        {
            X += dx;
            Y += dy;
            Z += dz;
        }

        public void Move(TkMove tipoMove)
        {
            Point3D pt = new Point3D(X, Y, Z);
            pt = tipoMove.MovePoint(pt);
            X = pt.X;
            Y = pt.Y;
            Z = pt.Z;
        }

        public void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            // Converts degrees to radians before rotating: 180° becomes π.
            double angRad = angGraus * Math.PI / 180.0;
            TransformBy(new Rotation(angRad, vector, origem));
        }

        /// <summary>
        /// Returns a plain Point3D with no corner data, so changing it leaves the contour
        /// unchanged.
        /// </summary>
        public Point3D Point
        {
            get { return new Point3D(X, Y, Z);}
        }
    }

    public class TkContourPointCollection
    {
        private List<TkContourPoint> listPoints;

        public TkContourPointCollection()
        {
            listPoints = new List<TkContourPoint>();
        }

        /// <summary>
        /// Each polyline vertex becomes a point with no corner treatment.
        /// </summary>
        public TkContourPointCollection(LinearPath polyline)
        {
            Point3D[] pts = polyline.Vertices;
            listPoints = new List<TkContourPoint>();
            for (int i = 0; i < pts.Length; i++)
            {
                listPoints.Add(new TkContourPoint(pts[i], TkContourPoint.eTipoChamfer.NONE));
            }
        }

        public TkContourPointCollection(List<TkContourPoint> listPoints)
        {
            // Keeps the caller's list itself rather than a copy, so changes on either side show in
            // both.
            this.listPoints = listPoints;
        }

        public Point3D FirstPoint
        {
            get { if (listPoints.Count > 0) return listPoints[0]; return null; }
        }

        public Point3D LastPoint
        {
            get { if (listPoints.Count > 0) return listPoints[listPoints.Count - 1]; return null; }
        }

        public List<TkContourPoint> Points
        {
            get { return listPoints; }
            set { listPoints = value; }
        }

        public Point3D[] GetListPoints()
        {
            List<Point3D> retorno = new List<Point3D>();
            // Returns a clone of each point, so editing the array leaves the contour unchanged.
            foreach (Point3D pt in listPoints) retorno.Add((Point3D)pt.Clone());
            return retorno.ToArray();
        }

        public TkContourPoint FindContourPoint(Point3D pto)
        {
            foreach (TkContourPoint points in listPoints)
            {
                // Returns the first point within 0.01 of pto; a later point at the same position
                // is never found.
                if (pto.DistanceTo(points) < 0.01) return points;
            }
            return null;
        }

        private int GetIndicePto(Point3D pto)
        {
            for (int i = 0; i < listPoints.Count; i++)
            {
                TkContourPoint points = listPoints[i];
                if (pto.DistanceTo(points) < 0.01) return i;
            }
            return -1;
        }

        public void DeletePonto(Point3D pto)
        {
            int indice = GetIndicePto(pto);
            if (indice > -1) listPoints.RemoveAt(indice);
        }

        public bool AddPointAfter(Point3D pto, Point3D novoPto)
        { 
            int indice = GetIndicePto(pto);
            if (indice != -1)
            {
                // A new point is added after the match with no corner treatment; at the last index
                // it is appended instead.
                if (indice == listPoints.Count - 1) listPoints.Add(new TkContourPoint(novoPto));
                else listPoints.Insert(indice + 1, new TkContourPoint(novoPto));
                return true;
            }
            return false;
        }

        public bool AddPointBefore(Point3D pto, Point3D novoPto)
        {
            int indice = GetIndicePto(pto);
            if (indice != -1)
            {
                listPoints.Insert(indice, new TkContourPoint(novoPto));
                return true;
            }       
            return false;
        }

        /// <summary>
        /// Inserts only between adjacent points, in either order: indexes 3 and 2 insert at 3. The
        /// first and last points count as adjacent through the closing edge, so with 5 points, 0
        /// and 4 append at index 5. Any other pair returns false.
        /// </summary>
        public bool AddPointBetween(Point3D pto1, Point3D pto2, Point3D novoPto)
        {
            int ind1 = GetIndicePto(pto1);
            int ind2 = GetIndicePto(pto2);
            if (ind1 != -1 && ind2 != -1)
            {
                // pontos contiguos
                int Ind_Min = Math.Min(ind1, ind2);
                int Ind_Max = Math.Max(ind1, ind2);
                if (Ind_Max == (Ind_Min + 1))
                {
                    listPoints.Insert(Ind_Max, new TkContourPoint(novoPto));
                    return true;
                }

                if ((Ind_Min == 0) && (Ind_Max == (listPoints.Count - 1)))
                {
                    listPoints.Add(new TkContourPoint(novoPto));
                    return true;
                }

            }
            return false;
        }

        public void AddContourPointNone(Point3D pto)
        {
            listPoints.Add(new TkContourPoint(pto, TkContourPoint.eTipoChamfer.NONE));
        }

        public void AddContourPointCurvo(Point3D pto, double raio)
        {
            TkContourPoint cont = new TkContourPoint(pto, TkContourPoint.eTipoChamfer.ROUNDING);
            cont.Raio = raio;
            listPoints.Add(cont);
        }

        public void SetContourPointReto(int index, double dx, double dy)
        {
            // Indexes outside the list are ignored without error, here and in the other
            // SetContourPoint methods.
            if (index > -1 && index < listPoints.Count)
            {
                TkContourPoint ponto = listPoints[index];
                ponto.dx = dx;
                ponto.dy = dy;
                ponto.Tipo = TkContourPoint.eTipoChamfer.LINE;
            }            
        }

        public void SetContourPointCurvo(int index, double raio)
        {
            if (index > -1 && index < listPoints.Count)
            {
                TkContourPoint ponto = listPoints[index];
                ponto.Raio = raio;
                ponto.Tipo = TkContourPoint.eTipoChamfer.ROUNDING;
            }
        }

        public void SetContourPointCurvoInterno(int index, double raio)
        {
            if (index > -1 && index < listPoints.Count)
            {
                TkContourPoint ponto = listPoints[index];
                ponto.Raio = raio;
                ponto.Tipo = TkContourPoint.eTipoChamfer.ARC;
            }
        }

        public void AddContourPointReto(Point3D pto, double dx, double dy)
        {
            TkContourPoint cont = new TkContourPoint(pto, TkContourPoint.eTipoChamfer.LINE);
            cont.dx = dx;
            cont.dy = dy;
            listPoints.Add(cont);
        }

        public void AddPoint(TkContourPoint tkp)
        {
            // Stores a copy, so later changes to tkp do not reach the contour.
            listPoints.Add(tkp.GetCopy());
        }

        public void AddContourPointArco(Point3D pto)
        {
            listPoints.Add(new TkContourPoint(pto, TkContourPoint.eTipoChamfer.ARC_POINT));
        }

        public void AddContourPointCurvoInterno(Point3D pto, double raio)
        {
            TkContourPoint cont = new TkContourPoint(pto, TkContourPoint.eTipoChamfer.ARC);
            cont.Raio = raio;
            listPoints.Add(cont);
        }

        public void Move(double dx, double dy, double dz)
        {
            // Shifts every point in place by the same offset.
            for (int i = 0; i < listPoints.Count; i++)
            {
                TkContourPoint pt = listPoints[i];
                pt.X += dx;
                pt.Y += dy;
                pt.Z += dz;
            }     
        }

        public void MovePoint(Point3D pto, TkMove tipoMove)
        {
            foreach (TkContourPoint pt in listPoints)
	        {
                // Uses a looser tolerance of 0.1 than the 0.01 lookups and moves only the first
                // point found.
                if (pt.DistanceTo(pto) < 0.1)
                {
                    pt.Move(tipoMove);
                    return;
                }
	        }
        }

        public void MovePoint(Point3D pto, double dx, double dy, double dz)
        {
            MovePoint(pto, new TkMove(dx, dy, dz));
        }
        // Gira em relação ao plano da perpedicular da peça
        public void Rotate(double angGraus, Vector3D vector, Point3D Origem)
        {
            double angRad = angGraus * Math.PI / 180.0;
            RotateRad(angRad, vector, Origem);
        }

        /// <summary>
        /// Rotates every point in place about the axis through Origem and keeps each point's corner
        /// data.
        /// </summary>
        public void RotateRad(double angRad, Vector3D vector, Point3D Origem)
        {
            for (int i = 0; i < listPoints.Count; i++)
            {
                TkContourPoint pt = listPoints[i];
                Point3D rot = TsGeometry.RotatePoint(pt, angRad, vector, Origem);
                pt.X = rot.X;
                pt.Y = rot.Y;
                pt.Z = rot.Z;
            }
        }

        /// <summary>
        /// Checks only the point count, positions within 0.01 and Tipo; order, Raio, dx and dy are
        /// ignored, and two points can match the same point in the other contour.
        /// </summary>
        public bool IsEqual(TkContourPointCollection otherPoints)
        {
            if (listPoints.Count != otherPoints.listPoints.Count) return false;
            foreach (TkContourPoint pto in listPoints)
            {
                TkContourPoint pto2 = otherPoints.FindContourPoint(pto);
                if (pto2 == null || pto2.Tipo != pto.Tipo) return false;
            }
            return true;
        }




    }
}
