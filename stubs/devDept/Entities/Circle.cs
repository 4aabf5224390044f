// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Circle lying in a plane whose origin is the centre.</summary>
    public partial class Circle : Entity, ICurve
    {
        protected Plane plane;

        public Circle(Plane plane, double radius)
            : this(plane, plane.Origin, radius) { }

        public Circle(Plane plane, Point3D center, double radius)
        {
            this.plane = EntGeom.MakePlane(center, plane.AxisX, plane.AxisZ);
            Radius = radius;
        }

        protected Circle() { }

        /// <summary>The circle's plane; its origin is the centre.</summary>
        public Plane Plane
        {
            get { return plane; }
        }

        public Point3D Center
        {
            get { return plane.Origin; }
            set { plane = EntGeom.MakePlane(value, plane.AxisX, plane.AxisZ); }
        }

        public double Radius { get; set; }

        /// <summary>Point of the circle at the given angle from the plane's X axis.</summary>
        internal Point3D PointAtAngle(double angle)
        {
            return EntGeom.At(plane, Radius * Math.Cos(angle), Radius * Math.Sin(angle));
        }

        /// <summary>Start and sweep (counterclockwise about the plane normal) of the drawn curve.</summary>
        internal virtual void Domain(out double start, out double sweep)
        {
            start = 0;
            sweep = 2 * Math.PI;
        }

        public virtual double Length()
        {
            double s, w;
            Domain(out s, out w);
            return Radius * w;
        }

        public override void TransformBy(Transformation transformation)
        {
            double f = EntGeom.ScaleFactor(plane, transformation);
            plane = EntGeom.Transform(plane, transformation);
            Radius *= f;
        }

        public override object Clone()
        {
            Circle c = (Circle)MemberwiseClone();
            c.plane = EntGeom.MakePlane(plane.Origin, plane.AxisX, plane.AxisZ);
            return c;
        }

        public override bool IsValid()
        {
            return plane != null && EntGeom.IsFinite(plane.Origin) && Radius > 0 &&
                   !double.IsNaN(Radius) && !double.IsInfinity(Radius);
        }

        internal override List<Point3D[]> GetWire()
        {
            double s, w;
            Domain(out s, out w);
            int n = EntGeom.ArcSegments(w);
            Point3D[] pts = new Point3D[n + 1];
            for (int i = 0; i <= n; i++)
                pts[i] = PointAtAngle(s + w * i / n);
            if (w >= 2 * Math.PI) pts[n] = EntGeom.Copy(pts[0]);
            return new List<Point3D[]> { pts };
        }
    }

    /// <summary>
    /// Circular arc: runs counterclockwise about its plane's normal from StartAngle to
    /// StartAngle + sweep. The plane's origin is the centre.
    /// </summary>
    public partial class Arc : Circle
    {
        private double startAngle;
        private double sweepAngle;
        private bool valid = true;

        /// <summary>Arc centred at center from start to end (the shorter way round).</summary>
        public Arc(Point3D center, Point3D start, Point3D end)
        {
            Vector3D a = EntGeom.Sub(start, center), b = EntGeom.Sub(end, center);
            Vector3D n = EntGeom.Cross(a, b);
            double r = EntGeom.Len(a);
            if (r <= 1e-12 || EntGeom.Len(n) <= 1e-9 * r * Math.Max(r, EntGeom.Len(b)))
            {
                // Degenerate: no plane through the three points.
                valid = false;
                n = EntGeom.Len(a) > 0 ? EntGeom.AnyPerpendicular(EntGeom.Unit(a)) : new Vector3D(0, 0, 1);
                if (r <= 1e-12) a = EntGeom.AnyPerpendicular(EntGeom.Unit(n));
            }
            plane = EntGeom.MakePlane(center, a, n);
            Radius = r;
            startAngle = 0;
            double u, v;
            EntGeom.Local(plane, end, out u, out v);
            sweepAngle = Norm(Math.Atan2(v, u));
        }

        /// <summary>Arc through three points, from first through mid to last.</summary>
        public Arc(Point3D first, Point3D mid, Point3D last, bool flag)
        {
            Vector3D ab = EntGeom.Sub(mid, first), ac = EntGeom.Sub(last, first);
            Vector3D n = EntGeom.Cross(ab, ac);
            double n2 = EntGeom.Dot(n, n);
            double scale = Math.Max(EntGeom.Len(ab), EntGeom.Len(ac));
            if (n2 <= 1e-18 * scale * scale * scale * scale || scale == 0)
            {
                // Collinear points: there is no circle through them.
                valid = false;
                plane = EntGeom.MakePlane(first, ab.IsZero ? new Vector3D(1, 0, 0) : ab,
                                          ab.IsZero ? new Vector3D(0, 0, 1) : EntGeom.AnyPerpendicular(EntGeom.Unit(ab)));
                Radius = 0;
                return;
            }
            // Circumcentre: first + ((|ac|^2 (n x ab)) + (|ab|^2 (ac x n))) / (2 |n|^2)
            Vector3D t1 = EntGeom.Cross(n, ab), t2 = EntGeom.Cross(ac, n);
            double ab2 = EntGeom.Dot(ab, ab), ac2 = EntGeom.Dot(ac, ac);
            Point3D c = new Point3D(first.X + (ac2 * t1.X + ab2 * t2.X) / (2 * n2),
                                    first.Y + (ac2 * t1.Y + ab2 * t2.Y) / (2 * n2),
                                    first.Z + (ac2 * t1.Z + ab2 * t2.Z) / (2 * n2));
            plane = EntGeom.MakePlane(c, EntGeom.Sub(first, c), n);
            Radius = c.DistanceTo(first);
            startAngle = 0;
            double u, v;
            EntGeom.Local(plane, last, out u, out v);
            sweepAngle = Norm(Math.Atan2(v, u));
        }

        /// <summary>Arc in plane coordinates: centre, start and end given as (u, v) in the plane.</summary>
        public Arc(Plane plane, Point2D center, Point2D start, Point2D end)
        {
            Point3D c = EntGeom.At(plane, center.X, center.Y);
            this.plane = EntGeom.MakePlane(c, plane.AxisX, plane.AxisZ);
            Radius = Math.Sqrt((start.X - center.X) * (start.X - center.X) + (start.Y - center.Y) * (start.Y - center.Y));
            startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double endAngle = Math.Atan2(end.Y - center.Y, end.X - center.X);
            sweepAngle = Norm(endAngle - startAngle);
            if (Radius <= 1e-12) valid = false;
        }

        private static double Norm(double a)
        {
            while (a <= 1e-12) a += 2 * Math.PI;
            while (a > 2 * Math.PI + 1e-12) a -= 2 * Math.PI;
            return a;
        }

        internal override void Domain(out double start, out double sweep)
        {
            start = startAngle;
            sweep = sweepAngle;
        }

        public Point3D StartPoint
        {
            get { return PointAtAngle(startAngle); }
        }

        public Point3D EndPoint
        {
            get { return PointAtAngle(startAngle + sweepAngle); }
        }

        /// <summary>Unit tangent at the start point, in the direction of travel.</summary>
        public Vector3D StartTangent
        {
            get
            {
                Vector3D x = plane.AxisX, y = plane.AxisY;
                double s = Math.Sin(startAngle), c = Math.Cos(startAngle);
                return EntGeom.Unit(new Vector3D(-s * x.X + c * y.X, -s * x.Y + c * y.Y, -s * x.Z + c * y.Z));
            }
        }

        /// <summary>Unit tangent at the end point, in the direction of travel.</summary>
        internal Vector3D EndTangent
        {
            get
            {
                Vector3D x = plane.AxisX, y = plane.AxisY;
                double a = startAngle + sweepAngle;
                double s = Math.Sin(a), c = Math.Cos(a);
                return EntGeom.Unit(new Vector3D(-s * x.X + c * y.X, -s * x.Y + c * y.Y, -s * x.Z + c * y.Z));
            }
        }

        /// <summary>A copy with another radius and the same angles (used by CompositeCurve.Offset).</summary>
        internal Arc WithRadius(double radius)
        {
            Arc a = (Arc)Clone();
            a.Radius = radius;
            return a;
        }

        public override bool IsValid()
        {
            return valid && base.IsValid() && sweepAngle > 0;
        }
    }
}
