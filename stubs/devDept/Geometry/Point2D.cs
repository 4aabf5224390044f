// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;

namespace devDept.Geometry
{
    /// <summary>Mutable 2D point (also the base of Point3D and Vector3D).</summary>
    public partial class Point2D
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2D() { }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public virtual object Clone()
        {
            return new Point2D(X, Y);
        }

        public override string ToString()
        {
            return X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " +
                   Y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
