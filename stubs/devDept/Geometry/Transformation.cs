// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;

namespace devDept.Geometry
{
    /// <summary>
    /// 4x4 affine transformation (row-major, the last row is 0 0 0 1).
    /// p' = M * p for points; vectors use the upper-left 3x3 block only.
    /// </summary>
    public partial class Transformation
    {
        protected readonly double[,] m = new double[4, 4];

        /// <summary>The identity.</summary>
        public Transformation()
        {
            SetIdentity();
        }

        /// <summary>
        /// Local frame to world: maps local (x, y, z) to origin + x*axisX + y*axisY + z*axisZ.
        /// </summary>
        public Transformation(Point3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
        {
            SetIdentity();
            m[0, 0] = axisX.X; m[0, 1] = axisY.X; m[0, 2] = axisZ.X; m[0, 3] = origin.X;
            m[1, 0] = axisX.Y; m[1, 1] = axisY.Y; m[1, 2] = axisZ.Y; m[1, 3] = origin.Y;
            m[2, 0] = axisX.Z; m[2, 1] = axisY.Z; m[2, 2] = axisZ.Z; m[2, 3] = origin.Z;
        }

        public double this[int row, int column]
        {
            get { return m[row, column]; }
            set { m[row, column] = value; }
        }

        protected void SetIdentity()
        {
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    m[i, j] = i == j ? 1 : 0;
        }

        public void Apply(double x, double y, double z, out double rx, out double ry, out double rz)
        {
            rx = m[0, 0] * x + m[0, 1] * y + m[0, 2] * z + m[0, 3];
            ry = m[1, 0] * x + m[1, 1] * y + m[1, 2] * z + m[1, 3];
            rz = m[2, 0] * x + m[2, 1] * y + m[2, 2] * z + m[2, 3];
        }

        public void ApplyToVector(double x, double y, double z, out double rx, out double ry, out double rz)
        {
            rx = m[0, 0] * x + m[0, 1] * y + m[0, 2] * z;
            ry = m[1, 0] * x + m[1, 1] * y + m[1, 2] * z;
            rz = m[2, 0] * x + m[2, 1] * y + m[2, 2] * z;
        }

        /// <summary>A new point: the transformed copy of p.</summary>
        public Point3D Apply(Point3D p)
        {
            double x, y, z;
            Apply(p.X, p.Y, p.Z, out x, out y, out z);
            return new Point3D(x, y, z);
        }

        /// <summary>A new vector: v transformed without the translation.</summary>
        public Vector3D Apply(Vector3D v)
        {
            double x, y, z;
            ApplyToVector(v.X, v.Y, v.Z, out x, out y, out z);
            return new Vector3D(x, y, z);
        }

        /// <summary>Composition: (a * b) applies b first, then a.</summary>
        public static Transformation operator *(Transformation a, Transformation b)
        {
            Transformation r = new Transformation();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++)
                        s += a.m[i, k] * b.m[k, j];
                    r.m[i, j] = s;
                }
            return r;
        }

        /// <summary>Inverts this affine transformation in place.</summary>
        public void Invert()
        {
            double a = m[0, 0], b = m[0, 1], c = m[0, 2];
            double d = m[1, 0], e = m[1, 1], f = m[1, 2];
            double g = m[2, 0], h = m[2, 1], k = m[2, 2];
            double det = a * (e * k - f * h) - b * (d * k - f * g) + c * (d * h - e * g);
            if (det == 0)
                throw new InvalidOperationException("Transformation is not invertible.");
            double[,] r = new double[3, 3];
            r[0, 0] = (e * k - f * h) / det; r[0, 1] = (c * h - b * k) / det; r[0, 2] = (b * f - c * e) / det;
            r[1, 0] = (f * g - d * k) / det; r[1, 1] = (a * k - c * g) / det; r[1, 2] = (c * d - a * f) / det;
            r[2, 0] = (d * h - e * g) / det; r[2, 1] = (b * g - a * h) / det; r[2, 2] = (a * e - b * d) / det;
            double tx = m[0, 3], ty = m[1, 3], tz = m[2, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                    m[i, j] = r[i, j];
                m[i, 3] = -(r[i, 0] * tx + r[i, 1] * ty + r[i, 2] * tz);
            }
        }

        public object Clone()
        {
            Transformation t = new Transformation();
            Array.Copy(m, t.m, 16);
            return t;
        }
    }

    public partial class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz)
        {
            m[0, 3] = dx;
            m[1, 3] = dy;
            m[2, 3] = dz;
        }

        public Translation(Vector3D v) : this(v.X, v.Y, v.Z) { }
    }

    /// <summary>Rotation by an angle (radians, right hand rule) about an axis through a center point.</summary>
    public partial class Rotation : Transformation
    {
        public Rotation(double angleInRadians, Vector3D axis) : this(angleInRadians, axis, new Point3D(0, 0, 0)) { }

        public Rotation(double angleInRadians, Vector3D axis, Point3D center)
        {
            double len = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            if (len == 0)
                return;
            double x = axis.X / len, y = axis.Y / len, z = axis.Z / len;
            double c = Math.Cos(angleInRadians), s = Math.Sin(angleInRadians), t = 1 - c;
            m[0, 0] = t * x * x + c; m[0, 1] = t * x * y - s * z; m[0, 2] = t * x * z + s * y;
            m[1, 0] = t * x * y + s * z; m[1, 1] = t * y * y + c; m[1, 2] = t * y * z - s * x;
            m[2, 0] = t * x * z - s * y; m[2, 1] = t * y * z + s * x; m[2, 2] = t * z * z + c;
            // p' = R (p - center) + center
            m[0, 3] = center.X - (m[0, 0] * center.X + m[0, 1] * center.Y + m[0, 2] * center.Z);
            m[1, 3] = center.Y - (m[1, 0] * center.X + m[1, 1] * center.Y + m[1, 2] * center.Z);
            m[2, 3] = center.Z - (m[2, 0] * center.X + m[2, 1] * center.Y + m[2, 2] * center.Z);
        }
    }

    /// <summary>Uniform scaling about a center point.</summary>
    public partial class Scaling : Transformation
    {
        public Scaling(Point3D center, double factor)
        {
            m[0, 0] = factor;
            m[1, 1] = factor;
            m[2, 2] = factor;
            m[0, 3] = center.X * (1 - factor);
            m[1, 3] = center.Y * (1 - factor);
            m[2, 3] = center.Z * (1 - factor);
        }
    }
}
