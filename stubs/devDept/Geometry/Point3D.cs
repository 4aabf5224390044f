// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;

namespace devDept.Geometry
{
    /// <summary>Mutable 3D point. Reference type: == compares references.</summary>
    public partial class Point3D : Point2D
    {
        public double Z { get; set; }

        public Point3D() { }

        public Point3D(double x, double y) : base(x, y) { }

        public Point3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        /// <summary>A new point at the world origin on every call.</summary>
        public static Point3D Origin
        {
            get { return new Point3D(0, 0, 0); }
        }

        public override object Clone()
        {
            return new Point3D(X, Y, Z);
        }

        public double DistanceTo(Point3D other)
        {
            double dx = other.X - X, dy = other.Y - Y, dz = other.Z - Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>Signed distance to the plane, positive on the side its normal (AxisZ) points to.</summary>
        public double DistanceTo(Plane plane)
        {
            return plane.DistanceTo(this);
        }

        /// <summary>Distance to the closest point of the segment.</summary>
        public double DistanceTo(Segment3D segment)
        {
            return DistanceTo(ProjectTo(segment));
        }

        /// <summary>Closest point of the segment (the foot point, clamped to its ends).</summary>
        public Point3D ProjectTo(Segment3D segment)
        {
            double len = segment.Length;
            if (len == 0)
                return (Point3D)segment.P0.Clone();
            double t = segment.Project(this);
            if (t < 0) t = 0;
            if (t > len) t = len;
            return segment.PointAt(t);
        }

        /// <summary>Applies the transformation to this point in place.</summary>
        public virtual void TransformBy(Transformation transformation)
        {
            double x, y, z;
            transformation.Apply(X, Y, Z, out x, out y, out z);
            X = x;
            Y = y;
            Z = z;
        }

        public static bool AreEqual(Point3D p1, Point3D p2, double tolerance)
        {
            return Math.Abs(p1.X - p2.X) <= tolerance &&
                   Math.Abs(p1.Y - p2.Y) <= tolerance &&
                   Math.Abs(p1.Z - p2.Z) <= tolerance;
        }

        public static double Distance(Point3D p1, Point3D p2)
        {
            return p1.DistanceTo(p2);
        }

        public override string ToString()
        {
            return base.ToString() + ", " + Z.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
