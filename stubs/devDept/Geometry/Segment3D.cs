// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;

namespace devDept.Geometry
{
    /// <summary>
    /// Segment between two points. Parameters (PointAt, Project, the t outs of Intersection) are
    /// lengths measured from P0 toward P1. The bool "lines" arguments make the test use the
    /// infinite line through the segment instead of the segment only.
    /// </summary>
    public partial class Segment3D
    {
        public Segment3D(Point3D p0, Point3D p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public Point3D P0 { get; private set; }
        public Point3D P1 { get; private set; }

        public double Length
        {
            get { return P0.DistanceTo(P1); }
        }

        public Point3D MidPoint
        {
            get { return new Point3D((P0.X + P1.X) / 2, (P0.Y + P1.Y) / 2, (P0.Z + P1.Z) / 2); }
        }

        public bool IsPoint
        {
            get { return Length < 1e-9; }
        }

        /// <summary>Unit direction from P0 to P1 (zero for a point segment).</summary>
        internal Vector3D Direction
        {
            get
            {
                Vector3D d = new Vector3D(P0, P1);
                d.Normalize();
                return d;
            }
        }

        /// <summary>The point at the given length from P0 along the segment's line (any sign).</summary>
        public Point3D PointAt(double length)
        {
            Vector3D d = Direction;
            return new Point3D(P0.X + d.X * length, P0.Y + d.Y * length, P0.Z + d.Z * length);
        }

        /// <summary>The length from P0 of the foot of the perpendicular from p on the line (unclamped).</summary>
        public double Project(Point3D p)
        {
            Vector3D d = Direction;
            return (p.X - P0.X) * d.X + (p.Y - P0.Y) * d.Y + (p.Z - P0.Z) * d.Z;
        }

        public object Clone()
        {
            return new Segment3D((Point3D)P0.Clone(), (Point3D)P1.Clone());
        }

        /// <summary>The segment (lines = false) or its infinite line (lines = true) meets the plane.</summary>
        public bool IntersectWith(Plane plane, bool lines, out Point3D intersection)
        {
            intersection = null;
            double d0 = plane.DistanceTo(P0), d1 = plane.DistanceTo(P1);
            if (Math.Abs(d0 - d1) < 1e-12)
                return false;
            double t = d0 / (d0 - d1);
            const double tol = 1e-9;
            if (!lines && (t < -tol || t > 1 + tol))
                return false;
            intersection = new Point3D(P0.X + (P1.X - P0.X) * t, P0.Y + (P1.Y - P0.Y) * t, P0.Z + (P1.Z - P0.Z) * t);
            return true;
        }

        /// <summary>The segment itself meets the plane.</summary>
        public bool IntersectWith(Plane plane, out Point3D intersection)
        {
            return IntersectWith(plane, false, out intersection);
        }

        /// <summary>The segment meets the triangle abc (edges included).</summary>
        public bool IntersectWith(Point3D a, Point3D b, Point3D c, out Point3D intersection)
        {
            intersection = null;
            Vector3D e1 = new Vector3D(a, b), e2 = new Vector3D(a, c);
            Vector3D n = Vector3D.Cross(e1, e2);
            if (n.Length < 1e-12)
                return false;
            Vector3D dir = new Vector3D(P0, P1);
            double denom = Vector3D.Dot(n, dir);
            if (Math.Abs(denom) < 1e-12 * n.Length * Math.Max(dir.Length, 1e-12))
                return false;
            double t = Vector3D.Dot(n, new Vector3D(P0, a)) / denom;
            const double tol = 1e-9;
            if (t < -tol || t > 1 + tol)
                return false;
            Point3D p = new Point3D(P0.X + dir.X * t, P0.Y + dir.Y * t, P0.Z + dir.Z * t);
            // Barycentric test.
            Vector3D vp = new Vector3D(a, p);
            double d00 = Vector3D.Dot(e1, e1), d01 = Vector3D.Dot(e1, e2), d11 = Vector3D.Dot(e2, e2);
            double d20 = Vector3D.Dot(vp, e1), d21 = Vector3D.Dot(vp, e2);
            double den = d00 * d11 - d01 * d01;
            double v = (d11 * d20 - d01 * d21) / den;
            double w = (d00 * d21 - d01 * d20) / den;
            if (v < -tol || w < -tol || v + w > 1 + tol)
                return false;
            intersection = p;
            return true;
        }

        /// <summary>Both end points lie within tolerance of the plane.</summary>
        public bool IsInPlane(Plane plane, double tolerance)
        {
            return Math.Abs(plane.DistanceTo(P0)) <= tolerance && Math.Abs(plane.DistanceTo(P1)) <= tolerance;
        }

        /// <summary>
        /// Closest points of two segments (lines = false) or of their infinite lines (lines = true).
        /// False for parallel or point segments, and, for segments, when a closest point falls
        /// outside its segment.
        /// </summary>
        public static bool Intersection(Segment3D s1, Segment3D s2, bool lines, out Point3D p1, out Point3D p2)
        {
            double t1, t2;
            return Intersection(s1, s2, lines, out p1, out p2, out t1, out t2);
        }

        /// <summary>As above; t1 and t2 are the lengths of the closest points from each P0.</summary>
        public static bool Intersection(Segment3D s1, Segment3D s2, bool lines, out Point3D p1, out Point3D p2,
            out double t1, out double t2)
        {
            p1 = null;
            p2 = null;
            t1 = 0;
            t2 = 0;
            double l1 = s1.Length, l2 = s2.Length;
            if (l1 < 1e-12 || l2 < 1e-12)
                return false;
            Vector3D d1 = s1.Direction, d2 = s2.Direction;
            Vector3D r = new Vector3D(s2.P0, s1.P0);
            double b = Vector3D.Dot(d1, d2);
            double denom = 1 - b * b;
            if (denom < 1e-12)
                return false;
            double c = Vector3D.Dot(d1, r), f = Vector3D.Dot(d2, r);
            t1 = (b * f - c) / denom;
            t2 = (f - b * c) / denom;
            const double tol = 1e-9;
            if (!lines && (t1 < -tol * l1 || t1 > l1 * (1 + tol) || t2 < -tol * l2 || t2 > l2 * (1 + tol)))
                return false;
            p1 = s1.PointAt(t1);
            p2 = s2.PointAt(t2);
            return true;
        }

        /// <summary>Both segments lie on one line.</summary>
        public static bool AreCollinear(Segment3D s1, Segment3D s2)
        {
            const double tol = 1e-6;
            double l1 = s1.Length;
            if (l1 < 1e-12)
                return false;
            Vector3D d1 = s1.Direction;
            return DistanceToLine(s2.P0, s1.P0, d1) <= tol * Math.Max(1, l1) &&
                   DistanceToLine(s2.P1, s1.P0, d1) <= tol * Math.Max(1, l1);
        }

        private static double DistanceToLine(Point3D p, Point3D origin, Vector3D unitDir)
        {
            return Vector3D.Cross(new Vector3D(origin, p), unitDir).Length;
        }

        public override string ToString()
        {
            return P0 + " - " + P1;
        }
    }
}
