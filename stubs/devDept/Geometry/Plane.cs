// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;

namespace devDept.Geometry
{
    /// <summary>
    /// Mutable plane: an origin and an orthonormal frame (AxisX, AxisY in the plane, AxisZ the normal).
    /// Plane coordinates (u, v) are measured along AxisX and AxisY from the origin.
    /// </summary>
    public partial class Plane
    {
        private Point3D origin;
        private Vector3D axisX, axisY, axisZ;

        /// <summary>The world XY plane.</summary>
        public Plane() : this(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)) { }

        /// <summary>Origin, a point on +AxisX and a point in the +AxisY half-plane.</summary>
        public Plane(Point3D origin, Point3D pointOnX, Point3D pointInXY)
            : this(origin, new Vector3D(origin, pointOnX), new Vector3D(origin, pointInXY)) { }

        /// <summary>Origin and two in-plane directions; AxisY is made orthogonal to AxisX.</summary>
        public Plane(Point3D origin, Vector3D xAxis, Vector3D yAxis)
        {
            this.origin = new Point3D(origin.X, origin.Y, origin.Z);
            SetAxes(xAxis, yAxis);
        }

        /// <summary>Through the world origin, normal to the given vector.</summary>
        public Plane(Vector3D normal)
        {
            origin = new Point3D(0, 0, 0);
            SetNormal(normal);
        }

        /// <summary>From the equation a*x + b*y + c*z + d = 0 given as {a, b, c, d}.</summary>
        public Plane(double[] equation)
        {
            double a = equation[0], b = equation[1], c = equation[2], d = equation[3];
            double n2 = a * a + b * b + c * c;
            origin = n2 == 0 ? new Point3D(double.NaN, double.NaN, double.NaN)
                             : new Point3D(-d * a / n2, -d * b / n2, -d * c / n2);
            SetNormal(new Vector3D(a, b, c));
        }

        private void SetAxes(Vector3D xAxis, Vector3D yAxis)
        {
            axisX = new Vector3D(xAxis.X, xAxis.Y, xAxis.Z);
            axisX.Normalize();
            axisZ = Vector3D.Cross(axisX, yAxis);
            // Parallel (or nearly parallel) directions span no plane: the normal stays zero and
            // IsValid() is false.
            if (axisZ.Length <= 1e-10 * yAxis.Length)
                axisZ = new Vector3D(0, 0, 0);
            axisZ.Normalize();
            axisY = Vector3D.Cross(axisZ, axisX);
        }

        /// <summary>Normal given; AxisX chosen from the world axis least parallel to it.</summary>
        private void SetNormal(Vector3D normal)
        {
            axisZ = new Vector3D(normal.X, normal.Y, normal.Z);
            axisZ.Normalize();
            Vector3D w = Math.Abs(axisZ.X) < 1.0 / 64 && Math.Abs(axisZ.Y) < 1.0 / 64
                ? new Vector3D(0, 1, 0) : new Vector3D(0, 0, 1);
            axisX = Vector3D.Cross(w, axisZ);
            axisX.Normalize();
            axisY = Vector3D.Cross(axisZ, axisX);
        }

        public static Plane XY
        {
            get { return new Plane(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0)); }
        }

        public static Plane YZ
        {
            get { return new Plane(new Point3D(0, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1)); }
        }

        public static Plane ZX
        {
            get { return new Plane(new Point3D(0, 0, 0), new Vector3D(0, 0, 1), new Vector3D(1, 0, 0)); }
        }

        public Point3D Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        // The axes are handed out as copies: callers rescale or negate what they get.
        public Vector3D AxisX { get { return (Vector3D)axisX.Clone(); } }
        public Vector3D AxisY { get { return (Vector3D)axisY.Clone(); } }
        /// <summary>The unit normal.</summary>
        public Vector3D AxisZ { get { return (Vector3D)axisZ.Clone(); } }

        /// <summary>The equation {a, b, c, d} with (a, b, c) the unit normal.</summary>
        public double[] Equation
        {
            get
            {
                return new double[] { axisZ.X, axisZ.Y, axisZ.Z,
                    -(axisZ.X * origin.X + axisZ.Y * origin.Y + axisZ.Z * origin.Z) };
            }
        }

        public bool IsValid()
        {
            if (origin == null || axisZ == null)
                return false;
            double[] v = { origin.X, origin.Y, origin.Z, axisX.X, axisX.Y, axisX.Z,
                           axisY.X, axisY.Y, axisY.Z, axisZ.X, axisZ.Y, axisZ.Z };
            foreach (double d in v)
                if (double.IsNaN(d) || double.IsInfinity(d))
                    return false;
            return Math.Abs(axisZ.Length - 1) < 1e-6 && Math.Abs(axisX.Length - 1) < 1e-6;
        }

        public object Clone()
        {
            Plane p = (Plane)MemberwiseClone();
            p.origin = origin == null ? null : (Point3D)origin.Clone();
            p.axisX = (Vector3D)axisX.Clone();
            p.axisY = (Vector3D)axisY.Clone();
            p.axisZ = (Vector3D)axisZ.Clone();
            return p;
        }

        /// <summary>The world point with plane coordinates (u, v); a Point3D argument's Z is ignored.</summary>
        public Point3D PointAt(Point2D uv)
        {
            return new Point3D(origin.X + axisX.X * uv.X + axisY.X * uv.Y,
                               origin.Y + axisX.Y * uv.X + axisY.Y * uv.Y,
                               origin.Z + axisX.Z * uv.X + axisY.Z * uv.Y);
        }

        /// <summary>The plane coordinates (u, v) of the point's projection on the plane.</summary>
        public Point2D Project(Point3D p)
        {
            double dx = p.X - origin.X, dy = p.Y - origin.Y, dz = p.Z - origin.Z;
            return new Point2D(dx * axisX.X + dy * axisX.Y + dz * axisX.Z,
                               dx * axisY.X + dy * axisY.Y + dz * axisY.Z);
        }

        /// <summary>Signed distance, positive on the side AxisZ points to.</summary>
        public double DistanceTo(Point3D p)
        {
            return (p.X - origin.X) * axisZ.X + (p.Y - origin.Y) * axisZ.Y + (p.Z - origin.Z) * axisZ.Z;
        }

        /// <summary>The mirror image of a point across the plane (a new point).</summary>
        public Point3D Reflect(Point3D p)
        {
            double d = 2 * DistanceTo(p);
            return new Point3D(p.X - d * axisZ.X, p.Y - d * axisZ.Y, p.Z - d * axisZ.Z);
        }

        /// <summary>The mirror image of a direction across the plane (a new vector).</summary>
        public Vector3D Reflect(Vector3D v)
        {
            double d = 2 * (v.X * axisZ.X + v.Y * axisZ.Y + v.Z * axisZ.Z);
            return new Vector3D(v.X - d * axisZ.X, v.Y - d * axisZ.Y, v.Z - d * axisZ.Z);
        }

        public void Translate(Vector3D v)
        {
            Translate(v.X, v.Y, v.Z);
        }

        public void Translate(double dx, double dy, double dz)
        {
            origin = new Point3D(origin.X + dx, origin.Y + dy, origin.Z + dz);
        }

        public void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            TransformBy(new Rotation(angleInRadians, axis, center));
        }

        /// <summary>Moves the origin as a point and the axes as directions, keeping them orthonormal.</summary>
        public void TransformBy(Transformation transformation)
        {
            origin = transformation.Apply(origin);
            Vector3D x = transformation.Apply(axisX);
            Vector3D y = transformation.Apply(axisY);
            SetAxes(x, y);
        }

        /// <summary>Reverses the normal (and AxisX), keeping AxisY.</summary>
        public void Flip()
        {
            axisX.Negate();
            axisZ.Negate();
        }

        /// <summary>
        /// The intersection line of two planes as a unit-length segment. For parallel planes the
        /// segment is a point (IsPoint) and false is returned.
        /// </summary>
        public static bool Intersection(Plane p1, Plane p2, out Segment3D segment)
        {
            Vector3D dir = Vector3D.Cross(p1.axisZ, p2.axisZ);
            double len = dir.Length;
            if (len < 1e-9)
            {
                segment = new Segment3D((Point3D)p1.origin.Clone(), (Point3D)p1.origin.Clone());
                return false;
            }
            dir.Normalize();
            // Point on both planes: combination of the normals (n1.x = d1, n2.x = d2).
            Vector3D n1 = p1.axisZ, n2 = p2.axisZ;
            double d1 = n1.X * p1.origin.X + n1.Y * p1.origin.Y + n1.Z * p1.origin.Z;
            double d2 = n2.X * p2.origin.X + n2.Y * p2.origin.Y + n2.Z * p2.origin.Z;
            double n12 = Vector3D.Dot(n1, n2);
            double det = 1 - n12 * n12;
            double c1 = (d1 - d2 * n12) / det;
            double c2 = (d2 - d1 * n12) / det;
            Point3D p0 = new Point3D(c1 * n1.X + c2 * n2.X, c1 * n1.Y + c2 * n2.Y, c1 * n1.Z + c2 * n2.Z);
            segment = new Segment3D(p0, new Point3D(p0.X + dir.X, p0.Y + dir.Y, p0.Z + dir.Z));
            return true;
        }

        /// <summary>Where the infinite line through two points meets the plane; false when parallel.</summary>
        public bool IntersectWith(Point3D a, Point3D b, out Point3D point)
        {
            double da = DistanceTo(a), db = DistanceTo(b);
            if (Math.Abs(da - db) < 1e-12)
            {
                point = null;
                return false;
            }
            double t = da / (da - db);
            point = new Point3D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
            return true;
        }
    }
}
