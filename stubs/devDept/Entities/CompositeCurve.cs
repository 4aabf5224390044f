// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Chain of curves (lines, arcs, polylines) joined end to start.</summary>
    public partial class CompositeCurve : Entity, ICurve
    {
        private List<ICurve> curveList;

        public CompositeCurve(params ICurve[] curves)
        {
            curveList = new List<ICurve>(curves ?? new ICurve[0]);
        }

        public List<ICurve> CurveList
        {
            get { return curveList; }
        }

        /// <summary>Start point of the chain followed by the end point of every curve.</summary>
        public Point3D[] Vertices
        {
            get
            {
                List<Point3D> pts = new List<Point3D>();
                foreach (ICurve c in curveList)
                {
                    Point3D s, e;
                    if (!Ends(c, out s, out e)) continue;
                    if (pts.Count == 0) pts.Add(s);
                    pts.Add(e);
                }
                return pts.ToArray();
            }
        }

        public double Length()
        {
            double l = 0;
            foreach (ICurve c in curveList) l += CurveLength(c);
            return l;
        }

        public bool IsPoint
        {
            get { return Length() <= 1e-9; }
        }

        /// <summary>
        /// Offsets the chain in its own plane by distance. A positive distance moves it to the
        /// left of the direction of travel seen from the plane normal, the normal being the one
        /// around which the chain turns counterclockwise (as LinearPath.IsPlanar orients it).
        /// Lines are shifted and re-trimmed at their corners, arcs keep their centre and change
        /// radius. Throws when an arc would collapse or the chain is empty.
        /// </summary>
        public ICurve Offset(double distance, bool flag)
        {
            List<ICurve> flat = new List<ICurve>();
            Flatten(this, flat);
            if (flat.Count == 0) throw new InvalidOperationException("Empty curve.");

            Vector3D n = PlaneNormal(flat);
            List<Entity> pieces = new List<Entity>();
            foreach (ICurve c in flat)
            {
                if (c is Line)
                {
                    Line l = (Line)c;
                    if (l.IsPoint) continue;
                    Vector3D side = EntGeom.Unit(EntGeom.Cross(n, EntGeom.Sub(l.EndPoint, l.StartPoint)));
                    Line o = (Line)l.Clone();
                    o.StartPoint = EntGeom.Add(l.StartPoint, side, distance);
                    o.EndPoint = EntGeom.Add(l.EndPoint, side, distance);
                    pieces.Add(o);
                }
                else if (c is Circle)
                {
                    Circle a = (Circle)c;
                    double r = EntGeom.Dot(a.Plane.AxisZ, n) >= 0 ? a.Radius - distance : a.Radius + distance;
                    if (r <= 1e-9) throw new InvalidOperationException("Offset collapses an arc.");
                    Circle o = (Circle)a.Clone();
                    o.Radius = r;
                    pieces.Add(o);
                }
            }
            if (pieces.Count == 0) throw new InvalidOperationException("Nothing to offset.");

            Point3D s0, e0, sN, eN;
            Ends((ICurve)flat[0], out s0, out e0);
            Ends((ICurve)flat[flat.Count - 1], out sN, out eN);
            bool closed = flat.Count > 1 && s0.DistanceTo(eN) <= 1e-6;

            List<ICurve> result = new List<ICurve>();
            for (int i = 0; i < pieces.Count; i++)
            {
                result.Add((ICurve)pieces[i]);
                bool last = i == pieces.Count - 1;
                if (last && !closed) break;
                Join(pieces[i], pieces[last ? 0 : i + 1], result);
            }

            CompositeCurve cc = new CompositeCurve(result.ToArray());
            cc.CopyPropertiesFrom(this);
            return cc;
        }

        /// <summary>Closes the gap between two offset pieces: trims two lines to their crossing, else adds a line.</summary>
        private static void Join(Entity a, Entity b, List<ICurve> result)
        {
            Point3D sa, ea, sb, eb;
            Ends((ICurve)a, out sa, out ea);
            Ends((ICurve)b, out sb, out eb);
            if (ea.DistanceTo(sb) <= 1e-6) return;
            if (a is Line && b is Line)
            {
                Vector3D u = EntGeom.Sub(ea, sa), v = EntGeom.Sub(eb, sb);
                Vector3D uv = EntGeom.Cross(u, v);
                double d = EntGeom.Dot(uv, uv);
                if (d > 1e-12 * EntGeom.Dot(u, u) * EntGeom.Dot(v, v))
                {
                    Vector3D w = EntGeom.Sub(sb, sa);
                    double s = EntGeom.Dot(EntGeom.Cross(w, v), uv) / d;
                    Point3D x = EntGeom.Add(sa, u, s);
                    ((Line)a).EndPoint = x;
                    ((Line)b).StartPoint = x;
                    return;
                }
            }
            result.Add(new Line(ea, sb));
        }

        private static void Flatten(ICurve c, List<ICurve> flat)
        {
            if (c is CompositeCurve)
                foreach (ICurve s in ((CompositeCurve)c).curveList) Flatten(s, flat);
            else if (c is LinearPath)
            {
                Point3D[] v = ((LinearPath)c).Vertices;
                for (int i = 1; i < v.Length; i++) flat.Add(new Line(v[i - 1], v[i]));
            }
            else if (c != null)
                flat.Add(c);
        }

        /// <summary>Unit normal of the chain's plane (see Offset); for a straight chain one perpendicular to it.</summary>
        private Vector3D PlaneNormal(List<ICurve> flat)
        {
            List<Point3D> pts = new List<Point3D>();
            foreach (Point3D[] pl in GetWire()) pts.AddRange(pl);
            Vector3D n = EntGeom.NewellNormal(pts);
            double scale = 0;
            foreach (Point3D p in pts) scale = Math.Max(scale, p.DistanceTo(pts[0]));
            if (EntGeom.Len(n) > 1e-9 * scale * scale) return EntGeom.Unit(n);
            foreach (ICurve c in flat)
                if (c is Circle) return EntGeom.Unit(((Circle)c).Plane.AxisZ);
            Point3D s, e;
            Ends(flat[0], out s, out e);
            Vector3D t = EntGeom.Unit(EntGeom.Sub(e, s));
            Vector3D z = Math.Abs(t.Z) < 0.9 ? new Vector3D(0, 0, 1) : new Vector3D(0, 1, 0);
            double d = EntGeom.Dot(z, t);
            return EntGeom.Unit(new Vector3D(z.X - t.X * d, z.Y - t.Y * d, z.Z - t.Z * d));
        }

        internal static bool Ends(ICurve c, out Point3D start, out Point3D end)
        {
            start = end = null;
            if (c is Line) { start = ((Line)c).StartPoint; end = ((Line)c).EndPoint; }
            else if (c is Arc) { start = ((Arc)c).StartPoint; end = ((Arc)c).EndPoint; }
            else if (c is Circle) { start = end = ((Circle)c).PointAtAngle(0); }
            else if (c is LinearPath)
            {
                Point3D[] v = ((LinearPath)c).Vertices;
                if (v.Length == 0) return false;
                start = v[0]; end = v[v.Length - 1];
            }
            else if (c is CompositeCurve)
            {
                Point3D[] v = ((CompositeCurve)c).Vertices;
                if (v.Length == 0) return false;
                start = v[0]; end = v[v.Length - 1];
            }
            return start != null;
        }

        private static double CurveLength(ICurve c)
        {
            if (c is Line) return ((Line)c).Length();
            if (c is Circle) return ((Circle)c).Length();
            if (c is LinearPath) return ((LinearPath)c).Length();
            if (c is CompositeCurve) return ((CompositeCurve)c).Length();
            return 0;
        }

        public override void TransformBy(Transformation transformation)
        {
            foreach (ICurve c in curveList)
                if (c is Entity) ((Entity)c).TransformBy(transformation);
        }

        public override object Clone()
        {
            CompositeCurve cc = (CompositeCurve)MemberwiseClone();
            cc.curveList = new List<ICurve>();
            foreach (ICurve c in curveList)
                cc.curveList.Add(c is Entity ? (ICurve)((Entity)c).Clone() : c);
            return cc;
        }

        public override bool IsValid()
        {
            if (curveList.Count == 0) return false;
            foreach (ICurve c in curveList)
                if (!(c is Entity) || !((Entity)c).IsValid()) return false;
            return true;
        }

        /// <summary>One polyline through all the curves, joints not repeated.</summary>
        internal override List<Point3D[]> GetWire()
        {
            List<Point3D> pts = new List<Point3D>();
            foreach (ICurve c in curveList)
            {
                if (!(c is Entity)) continue;
                foreach (Point3D[] pl in ((Entity)c).GetWire())
                    for (int i = 0; i < pl.Length; i++)
                    {
                        if (i == 0 && pts.Count > 0 && pts[pts.Count - 1].DistanceTo(pl[0]) <= 1e-9) continue;
                        pts.Add(pl[i]);
                    }
            }
            return new List<Point3D[]> { pts.ToArray() };
        }
    }
}
