/*
 * Builds one CompositeCurve from a list of contour points, shaping each corner according to the
 * point's Tipo. Do rejects lists with fewer than three points and runs a single-use instance.
 * DoWork visits the points in order; each AddPoint method reads pAtual and its neighbours, appends
 * lines and arcs to eixo, and moves pAnt to where the next piece must start. The first generated
 * point is stored in firstPto instead of drawing a line to it, and a closed contour gets a final
 * line back to it. Any corner shape that cannot be built falls back to a sharp corner through
 * AddPointNone.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using DorviNia;

namespace TkClasses
{
    public class CreateContorno
    {
        /// <summary>
        /// End of the curve built so far, where every new piece starts. The constructor seeds it
        /// with the last point so the first corner has a previous neighbour.
        /// </summary>
        private Point3D pAnt;         // ponto vizinho  anterior
        /// <summary>
        /// Also acts as a flag: while it is null, the next piece's start point is recorded here
        /// instead of a line being drawn into it.
        /// </summary>
        private Point3D firstPto;     // primeiro ponto para fechar o contorno
        private Point3D pAtual;
        private Point3D pProx;        // próximo ponto vizinho
        private TkContourPoint.eTipoChamfer tipoAnt;
        private bool closed;

        private List<TkContourPoint> listPoints = null;
        private List<ICurve> eixo = new List<ICurve>(); //desenhos do eixo

        /// <summary>
        /// Set when index 0 starts an arc. That arc begins at the last point, so an ARC_POINT at
        /// the last index that follows another ARC_POINT adds nothing.
        /// </summary>
        private bool ArcAtFirstPoint = false;

        private CreateContorno(List<TkContourPoint> listPoints, bool closed)
        {
            this.closed = closed;
            this.listPoints = listPoints;
            pAnt = listPoints[listPoints.Count - 1];
            firstPto = null;
            tipoAnt = TkContourPoint.eTipoChamfer.NONE;
        }

        internal static CompositeCurve Do(List<TkContourPoint> listPoints, bool closed)
        {
            // Lists with fewer than three points return null instead of a curve.
            if (listPoints.Count < 3) return null;

            CreateContorno c = new CreateContorno(listPoints, closed);
            return c.DoWork();
        }

        /// <summary>
        /// pProx wraps to the first point at the end of the list, and pAnt starts at the last
        /// point. Corners at both ends therefore use the opposite end as a neighbour, even for open
        /// contours.
        /// </summary>
        private void AtualizaPoints(int i)
        {
            pAtual = listPoints[i];
            if (i == listPoints.Count - 1)
                pProx = listPoints[0];
            else
                pProx = listPoints[i + 1];
        }

        /// <summary>
        /// tipoAnt is updated after each point so that AddPointArcPoint can tell whether it
        /// continues an arc.
        /// </summary>
        private CompositeCurve DoWork()
        {
            for (int i = 0; i < listPoints.Count; i++)
            {
                AtualizaPoints(i);

                switch (listPoints[i].Tipo)
                {
                    case TkContourPoint.eTipoChamfer.NONE: AddPointNone(); break;
                    case TkContourPoint.eTipoChamfer.LINE: AddPointLine(listPoints[i].dx, listPoints[i].dy); break;
                    case TkContourPoint.eTipoChamfer.ARC: AddPointArc(listPoints[i].Raio); break;
                    case TkContourPoint.eTipoChamfer.ROUNDING: AddPointRounding(listPoints[i].Raio); break;
                    case TkContourPoint.eTipoChamfer.ARC_POINT: AddPointArcPoint(i); break;
                    case TkContourPoint.eTipoChamfer.SQUARE: AddPointSquare(listPoints[i].dx, listPoints[i].dy, false); break;
                    case TkContourPoint.eTipoChamfer.SQUARE_PARALLEL: AddPointSquare(listPoints[i].dx, listPoints[i].dy, true); break;
                    case TkContourPoint.eTipoChamfer.LINE_ARC: AddPointArcLine(listPoints[i].dx, listPoints[i].dy); break;
                }

                tipoAnt = listPoints[i].Tipo;
            }

            // The closing line is added only for closed contours and only when the gap is larger
            // than 1.0.
            if (closed)
            {
                if (firstPto.DistanceTo(pAnt) > 1.0)
                    eixo.Add(new Line(pAnt, firstPto));
            }

            return new CompositeCurve(eixo.ToArray());
        }

        /// <summary>
        /// An ARC_POINT after a different type builds a three-point arc from pAnt through pAtual to
        /// pProx and moves pAnt to pProx. An ARC_POINT after another one continues on the circle
        /// through the previous, current and next points, from pAtual to pProx. When no valid arc
        /// results, a line to pAtual is added instead, or pAtual becomes firstPto.
        /// </summary>
        private void AddPointArcPoint(int index)
        {
            Arc arc = null;
            bool add1 = true; //adiciona o ponto pAtual como linha.
            if (tipoAnt == TkContourPoint.eTipoChamfer.ARC_POINT)
            {
                if (index == listPoints.Count - 1 && ArcAtFirstPoint)  //ultimo ponto e tem um Arc no primeiro ponto
                    add1 = false; 
                else
                {
                    Point3D p1 = listPoints[index - 1];

                    try
                    {
                        // The three-point arc only supplies the circle's centre. The arc is then
                        // rebuilt from that centre so that it spans pAtual to pProx.
                        arc = new Arc(p1, pAtual, pProx, false);
                        Point3D p = (arc as Circle).Center;
                        arc = new Arc(p, pAtual, pProx);
                    }
                    catch
                    {
                        cWarnings.Add(new cWarning("Contour error", "It was not possible to create the Arc"));
                        arc = null;
                    }
                }
            }
            else
            {
                if (index == 0) ArcAtFirstPoint = true;

                // No arc is attempted when the previous end is within 1.0 of pAtual.
                if (pAtual.DistanceTo(pAnt) > 1.0)
                {
                    try
                    {
                        arc = new Arc(pAnt, pAtual, pProx, false);
                    }
                    catch
                    {
                        cWarnings.Add(new cWarning("Contour error", "It was not possible to create the Arc"));
                        pAtual = pAnt; //desativa a criação do arco.
                    }
                }
                else
                    pAtual = pAnt; //desativa a criação do arco.

            }

            if (arc != null && arc.IsValid())
            {
                if (firstPto == null)
                    firstPto = pAnt;
                eixo.Add(arc as ICurve);
                pAnt = pProx;
            }
            else
            {
                if (add1)
                {
                    if (firstPto == null)
                        firstPto = pAtual;
                    else
                        eixo.Add(new Line(pAnt, pAtual));
                    pAnt = pAtual;
                }
            }

        }

        /// <summary>
        /// Fillets the corner: GetCenter finds a centre Raio away from both edges, and the feet of
        /// that centre on the edges become the tangent points. The arc replaces the corner only if
        /// it is valid and each tangent point is no farther from the vertex than its edge is long,
        /// both distances rounded to 0.1. Otherwise the corner stays sharp.
        /// </summary>
        private void AddPointRounding(double Raio)
        {
            Point3D p0 = null;

            if (pAtual.DistanceTo(pAnt) > 1.0 && Raio > 0)
                p0 = GetCenter(pAtual, pAnt, pProx, Raio);

            if (p0 != null)
            {
                Point3D lineP1 = PtoProjetaNoSegmento(new Segment3D(pAtual, pAnt), p0);
                Point3D lineP2 = PtoProjetaNoSegmento(new Segment3D(pAtual, pProx), p0);

                Arc arc = null;
                if (lineP1 != null && lineP2 != null)
                {
                    Plane p = new Plane(p0, lineP1, lineP2);
                    if (p.IsValid())
                        arc = new Arc(p0, lineP1, lineP2);

                    double d_p0_lineP1 = Math.Round(pAtual.DistanceTo(lineP1), 1);
                    double d_p0_p1 = Math.Round(pAtual.DistanceTo(pAnt), 1);
                    double d_p0_lineP2 = Math.Round(pAtual.DistanceTo(lineP2), 1);
                    double d_p0_p2 = Math.Round(pAtual.DistanceTo(pProx), 1);


                    if (arc != null && arc.IsValid() && d_p0_lineP1 <= d_p0_p1 && d_p0_lineP2 <= d_p0_p2)
                    {
                        if (firstPto == null)
                            firstPto = lineP1;
                        else
                            eixo.Add(new Line(pAnt, lineP1));
                        eixo.Add(arc as ICurve);
                        pAnt = lineP2;
                        return;
                    }
                }
            }

            AddPointNone();
        }

        /// <summary>
        /// Offsets the edges P1–P2 and P1–P3 by raio to both sides and tests all four pairings of
        /// offset segments. A crossing counts only if it projects onto both segments, and when
        /// several qualify the last one tested wins. Returns null when the three points give no
        /// valid plane or no crossing qualifies.
        /// </summary>
        public static Point3D GetCenter(Point3D P1, Point3D P2, Point3D P3, double raio)
        {
            Plane p = new Plane(P1, P2, P3);
            if (p.IsValid())
            {
                Segment3D s0 = new Segment3D(P2, P3);

                // Shortens the radius slightly when it only just exceeds the shorter edge.
                AjustaRaio(P1, P2, P3, 0.9, ref raio);

                Segment3D s1;
                Segment3D s2;
                GetSegmentosParalelos(P1, P2, p, raio, out s1, out s2);

                Segment3D s3;
                Segment3D s4;
                GetSegmentosParalelos(P1, P3, p, raio, out s3, out s4);

                Point3D pInt1;
                Point3D pInt2;
                Point3D p0 = null;
                if (Segment3D.Intersection(s1, s3, false, out pInt1, out pInt2))
                {
                    if (PtoProjetaNoSegmento(s1, pInt1) != null &&
                        PtoProjetaNoSegmento(s3, pInt2) != null)
                        p0 = pInt1;
                }

                if (Segment3D.Intersection(s1, s4, false, out pInt1, out pInt2))
                {
                    if (PtoProjetaNoSegmento(s1, pInt1) != null &&
                        PtoProjetaNoSegmento(s4, pInt2) != null)
                        p0 = pInt1;
                }

                if (Segment3D.Intersection(s2, s3, false, out pInt1, out pInt2))
                {
                    if (PtoProjetaNoSegmento(s2, pInt1) != null &&
                        PtoProjetaNoSegmento(s3, pInt2) != null)
                        p0 = pInt1;
                }

                if (Segment3D.Intersection(s2, s4, false, out pInt1, out pInt2))
                {
                    if (PtoProjetaNoSegmento(s2, pInt1) != null &&
                        PtoProjetaNoSegmento(s4, pInt2) != null)
                        p0 = pInt1;
                }

                return p0;
            }

            return null;
        }

        /// <summary>
        /// Only a radius that exceeds the shorter edge by less than tolerancia is reduced, to 0.1
        /// below that edge. Example: edges 10 and 20, raio 10.5 and tolerance 0.9 give raio 9.9; a
        /// larger excess is left unchanged.
        /// </summary>
        private static void AjustaRaio(Point3D P1, Point3D P2, Point3D P3, double tolerancia, ref double raio)
        {
            //Ajuste de raio
            double d1 = P1.DistanceTo(P2);
            double d2 = P1.DistanceTo(P3);
            double minDist = Math.Min(d1, d2);
            if (minDist < raio && minDist > raio - tolerancia)
                raio = minDist - 0.1;
        }

        /// <summary>
        /// Crossing the edge direction with the plane normal gives an in-plane perpendicular, and
        /// reversing the edge flips it, so seg1 and seg2 lie on opposite sides of the edge. Both
        /// segments are then extended by 1.0 at each end, so a crossing slightly past an end still
        /// counts.
        /// </summary>
        private static void GetSegmentosParalelos(Point3D P1, Point3D P2, Plane plano, double dist,
                                                  out Segment3D seg1, out Segment3D seg2)
        {
            Point3D temp1;
            Point3D temp2;

            Vector3D v1 = Vector3D.Cross(new Vector3D(P1, P2), plano.AxisZ);

            temp1 = TsGeometry.MovePoint(P1, v1, dist);
            temp2 = TsGeometry.MovePoint(P2, v1, dist);

            v1 = Vector3D.Cross(new Vector3D(P2, P1), plano.AxisZ);

            Point3D temp3;
            Point3D temp4;
            temp3 = TsGeometry.MovePoint(P1, v1, dist);
            temp4 = TsGeometry.MovePoint(P2, v1, dist);

            seg1 = new Segment3D(temp1, temp2);
            seg2 = new Segment3D(temp3, temp4);

            AlongaSegment3D(ref seg1, 1.0);
            AlongaSegment3D(ref seg2, 1.0);
        }

        private static void AlongaSegment3D(ref Segment3D seg, double valor)
        {
            Point3D temp1 = TsGeometry.MovePoint(seg.P0, new Vector3D(seg.P1, seg.P0), valor);
            Point3D temp2 = TsGeometry.MovePoint(seg.P1, new Vector3D(seg.P0, seg.P1), valor);
            seg = new Segment3D(temp1, temp2);
        }

        /// <summary>
        /// Returns the foot of pto on seg when the projection parameter lies between 0 and the
        /// segment length, and null otherwise. Callers treat null as "outside the segment".
        /// </summary>
        public static Point3D PtoProjetaNoSegmento(Segment3D seg, Point3D pto)
        {
            double proj = seg.Project(pto);
            if (proj >= 0 && proj <= seg.Length)
                return seg.PointAt(proj);
            else
                return null;
        }

        /// <summary>
        /// Trims both edges back by raio from the vertex and joins the trim points with an arc
        /// centred on the vertex itself. This needs both edges to be at least raio long and a valid
        /// arc; otherwise the corner stays sharp.
        /// </summary>
        private void AddPointArc(double raio)
        {
            double d1 = pAtual.DistanceTo(pAnt);
            double d2 = pAtual.DistanceTo(pProx);
            if (d1 >= raio && d2 >= raio)
            {
                Point3D point1 = TsGeometry.MovePoint(pAtual, new Vector3D(pAtual, pAnt), raio);
                Point3D point2 = TsGeometry.MovePoint(pAtual, new Vector3D(pAtual, pProx), raio);

                Arc arc = null;
                Plane p = new Plane(pAtual, point1, point2);
                if (p.IsValid())
                    arc = new Arc(pAtual, point1, point2);

                if (arc != null && arc.IsValid())
                {
                    if (firstPto == null)
                        firstPto = point1;
                    else
                        eixo.Add(new Line(pAnt, point1));

                    eixo.Add(arc);
                    pAnt = point2;
                }
                else
                    AddPointNone();
            }
            else
                AddPointNone();
        }

        /// <summary>
        /// Cuts back dx along the previous edge and dy along the next, then joins the cut points
        /// with an arc followed by a line. The arc starts at p2 when dx &lt; dy, otherwise at p1.
        /// In the first case the pieces are built backwards and then flipped so that eixo still
        /// runs from p1 to p2. FindSquarePoint is used here only as a check; when it fails, a
        /// straight line joins the cut points.
        /// </summary>
        private void AddPointArcLine(double dx, double dy)
        {

            // Offsets smaller than 1 keep a sharp corner.
            if (dx < 1 || dy < 1)
            {
                AddPointNone();
                return;
            }

            Point3D p1;
            Point3D p2;

            if (FindPointsDxDy(dx, dy, out p1, out p2))
            {
                // add a line between pAnt and p1
                if (firstPto == null)
                    firstPto = p1;
                else
                    eixo.Add(new Line(pAnt, p1));

                Point3D temp3;
                if (FindSquarePoint(p1, p2, pAtual, true, out temp3))
                {
                    if (dx < dy)
                    {
                        int n = eixo.Count;
                        AddArcLine(p2, p1, pAtual, dx);
                        // The pieces were built from p2 to p1, so they are flipped to run from p1 to p2.
                        eixo.Reverse(n, eixo.Count - n);
                        for (int k = n; k < eixo.Count; k++)
                            eixo[k] = eixo[k] is Arc a ? (ICurve)new Arc(a.Center, a.EndPoint, a.StartPoint)
                                                       : new Line(((Line)eixo[k]).EndPoint, ((Line)eixo[k]).StartPoint);
                    }
                    else
                        AddArcLine(p1, p2, pAtual, dy);
                }
                else
                    eixo.Add(new Line(p1, p2));

                pAnt = p2;
            }
            else
                AddPointNone();
        }

        /// <summary>
        /// temp1 runs from ptoEndLine parallel to the vertex→pStartArc edge. The arc's radius is
        /// pStartArc's distance to that line, and its centre sits that far from pStartArc toward
        /// the vertex. The arc therefore meets temp1 tangentially at temp4, and a line finishes at
        /// ptoEndLine; if no valid arc results, one straight line joins the two points.
        /// </summary>
        private void AddArcLine(Point3D pStartArc, Point3D ptoEndLine, Point3D vertice, double offset)
        {
            Segment3D temp1 = new Segment3D(ptoEndLine, TsGeometry.MovePoint(ptoEndLine, new Vector3D(vertice, pStartArc), 1000));
            Point3D temp2 = temp1.PointAt(temp1.Project(pStartArc));

            double fator = pStartArc.DistanceTo(temp2);

            Point3D p1 = TsGeometry.MovePoint(pStartArc, new Vector3D(pStartArc, vertice), fator);
            Point3D temp4 = temp1.PointAt(temp1.Project(p1));

            Arc arc = null;
            Plane p = new Plane(p1, pStartArc, temp4);
            if (p.IsValid())
                arc = new Arc(p1, pStartArc, temp4);

            if (arc != null && arc.IsValid())
            {
                eixo.Add(arc);
                eixo.Add(new Line(temp4, ptoEndLine));
            }
            else
                eixo.Add(new Line(pStartArc, ptoEndLine));
        }

        /// <summary>
        /// Cuts back dx and dy from the vertex and joins the cut points through the point found by
        /// FindSquarePoint, giving a two-line notch. Without that point a single line is used, and
        /// offsets under 1 keep a sharp corner.
        /// </summary>
        private void AddPointSquare(double dx, double dy, bool parallel)
        {
            if (dx < 1 || dy < 1)
            {
                AddPointNone();
                return;
            }

            Point3D p1;
            Point3D p2;

            if (FindPointsDxDy(dx, dy, out p1, out p2))
            {
                // add a line between pAnt and p1
                if (firstPto == null)
                    firstPto = p1;
                else
                    eixo.Add(new Line(pAnt, p1));

                Point3D temp3;
                if (FindSquarePoint(p1, p2, pAtual, parallel, out temp3))
                {
                    eixo.Add(new Line(p1, temp3));
                    eixo.Add(new Line(temp3, p2));
                }
                else
                    eixo.Add(new Line(p1, p2));

                pAnt = p2;
            }
            else
                AddPointNone();
        }

        /// <summary>
        /// In parallel mode, p1 casts a ray along vertex→p2 and p2 casts one along vertex→p1. They
        /// meet at the fourth corner of the parallelogram formed with the vertex (vertex + (p1 −
        /// vertex) + (p2 − vertex)). Otherwise each ray is perpendicular to the direction from its
        /// cut point to the vertex, within the plane.
        /// </summary>
        internal static bool FindSquarePoint(Point3D p1, Point3D p2, Point3D ptoAtual, bool parallel,
                                             out Point3D internalPoint)
        {
            Plane p = new Plane(ptoAtual, p1, p2);
            if (p != null && p.IsValid())
            {
                Segment3D segment1 = null;
                Segment3D segment2 = null;
                if (parallel)
                {
                    segment1 = new Segment3D(p1, TsGeometry.MovePoint(p1, new Vector3D(ptoAtual, p2), 1000));
                    segment2 = new Segment3D(p2, TsGeometry.MovePoint(p2, new Vector3D(ptoAtual, p1), 1000));
                }
                else
                {
                    segment1 = FindSegOrtho(p, p1, ptoAtual);
                    segment2 = FindSegOrtho(p, p2, ptoAtual);
                }
                Point3D p3;
                if (Segment3D.Intersection(segment1, segment2, true, out internalPoint, out p3))
                    return true;
            }
            internalPoint = null;
            return false;
        }

        /// <summary>
        /// Rotates the p1→p2 direction a quarter turn about the plane normal and returns a segment
        /// of length 1000 from p1 in that direction.
        /// </summary>
        private static Segment3D FindSegOrtho(Plane plano, Point3D p1, Point3D p2)
        {
            Vector3D v = new Vector3D(p1, p2);
            v.TransformBy(new Rotation(Math.PI * 0.5, plano.AxisZ));

            Point3D temp2 = TsGeometry.MovePoint(p1, v, 1000);
            return new Segment3D(p1, temp2);
        }

        /// <summary>
        /// Cuts the corner with a straight line from p1 (dx back along the previous edge) to p2 (dy
        /// along the next edge). Edges too short for the offsets keep a sharp corner.
        /// </summary>
        private void AddPointLine(double dx, double dy)
        {
            Point3D p1;
            Point3D p2;

            if (FindPointsDxDy(dx, dy, out p1, out p2))
            {
                // add a line between pAnt and p1
                if (firstPto == null)
                    firstPto = p1;
                else
                    eixo.Add(new Line(pAnt, p1));

                eixo.Add(new Line(p1, p2));
                pAnt = p2;
            }
            else
                AddPointNone();
        }

        /// <summary>
        /// Both edges must be strictly longer than their offsets. For example, edges of 50 and 40
        /// with dx 10 and dy 10 give points 10 from the vertex on each edge, while dx 50 fails.
        /// </summary>
        private bool FindPointsDxDy(double dx, double dy, out Point3D p1, out Point3D p2)
        {
            p1 = null;
            p2 = null;
            if (pAtual.DistanceTo(pAnt) > dx && pAtual.DistanceTo(pProx) > dy)
            {
                p1 = TsGeometry.MovePoint(pAtual, new Vector3D(pAtual, pAnt), dx);
                p2 = TsGeometry.MovePoint(pAtual, new Vector3D(pAtual, pProx), dy);
                return true;
            }

            return false;
        }

        /// <summary>
        /// For the very first piece, pAtual becomes both the start and the current end.
        /// </summary>
        private void AddPointNone()
        {
            if (firstPto == null)
            {
                firstPto = pAtual;
                pAnt = pAtual;
                return;
            }

            // Points within 0.1 of the current end are skipped, so duplicate points add no
            // near-zero-length lines.
            if (pAnt.DistanceTo(pAtual) > 0.1)
            {
                eixo.Add(new Line(pAnt, pAtual));
                pAnt = pAtual;
            }
        }
    }
}
