// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;

namespace devDept.Geometry
{
    /// <summary>Mutable 3D vector. Transforming it ignores the translation part.</summary>
    public partial class Vector3D : Point3D
    {
        public Vector3D() { }

        public Vector3D(double x, double y, double z) : base(x, y, z) { }

        /// <summary>The vector from one point to another (to - from).</summary>
        public Vector3D(Point3D from, Point3D to) : base(to.X - from.X, to.Y - from.Y, to.Z - from.Z) { }

        public static Vector3D AxisX { get { return new Vector3D(1, 0, 0); } }
        public static Vector3D AxisY { get { return new Vector3D(0, 1, 0); } }
        public static Vector3D AxisZ { get { return new Vector3D(0, 0, 1); } }

        public override object Clone()
        {
            return new Vector3D(X, Y, Z);
        }

        /// <summary>Setting it rescales the vector; a negative value also reverses it.</summary>
        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
            set
            {
                double len = Length;
                if (len == 0)
                    return;
                double f = value / len;
                X *= f;
                Y *= f;
                Z *= f;
            }
        }

        /// <summary>Azimuth: the angle of the XY projection from the X axis, atan2(y, x).</summary>
        public double AngleInXY
        {
            get { return Math.Atan2(Y, X); }
        }

        /// <summary>Elevation: the angle between the vector and the XY plane.</summary>
        public double AngleFromXY
        {
            get { return Math.Atan2(Z, Math.Sqrt(X * X + Y * Y)); }
        }

        public bool IsZero
        {
            get { return X == 0 && Y == 0 && Z == 0; }
        }

        public void Normalize()
        {
            double len = Length;
            if (len == 0)
                return;
            X /= len;
            Y /= len;
            Z /= len;
        }

        public void Negate()
        {
            X = -X;
            Y = -Y;
            Z = -Z;
        }

        /// <summary>False for NaN/infinite components or a zero vector.</summary>
        public bool IsValid()
        {
            if (double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Z) ||
                double.IsInfinity(X) || double.IsInfinity(Y) || double.IsInfinity(Z))
                return false;
            return !IsZero;
        }

        /// <summary>Rotates/scales the direction; the translation part is not applied.</summary>
        public override void TransformBy(Transformation transformation)
        {
            double x, y, z;
            transformation.ApplyToVector(X, Y, Z, out x, out y, out z);
            X = x;
            Y = y;
            Z = z;
        }

        public static double Dot(Vector3D a, Vector3D b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y,
                                a.Z * b.X - a.X * b.Z,
                                a.X * b.Y - a.Y * b.X);
        }

        /// <summary>Angle in radians (0..PI) between two vectors.</summary>
        public static double AngleBetween(Vector3D a, Vector3D b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0 || lb == 0)
                return 0;
            double c = Dot(a, b) / (la * lb);
            if (c > 1) c = 1;
            if (c < -1) c = -1;
            return Math.Acos(c);
        }

        /// <summary>True when both vectors point the same way (parallel, same sense).</summary>
        public static bool AreCoincident(Vector3D a, Vector3D b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0 || lb == 0)
                return la == lb;
            Vector3D c = Cross(a, b);
            return c.Length / (la * lb) < 1e-6 && Dot(a, b) > 0;
        }

        /// <summary>True when the vectors are parallel with opposite senses.</summary>
        public static bool AreOpposite(Vector3D a, Vector3D b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0 || lb == 0)
                return false;
            Vector3D c = Cross(a, b);
            return c.Length / (la * lb) < 1e-6 && Dot(a, b) < 0;
        }

        /// <summary>a - b.</summary>
        public static Vector3D Subtract(Point3D a, Point3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3D operator *(Vector3D v, double d)
        {
            return new Vector3D(v.X * d, v.Y * d, v.Z * d);
        }
    }
}
