// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;

namespace devDept.Geometry
{
    /// <summary>A curve entity (Line, LinearPath, CompositeCurve, Circle, Arc). The code only type-tests it.</summary>
    public partial interface ICurve
    {
    }

    /// <summary>Rotation as plain data (x, y, z, w).</summary>
    public partial class Quaternion
    {
        public Quaternion(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }
    }

    /// <summary>A triangle given by three vertex indices.</summary>
    public partial class IndexTriangle
    {
        public IndexTriangle(int v1, int v2, int v3)
        {
            V1 = v1;
            V2 = v2;
            V3 = v3;
        }

        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }

        public object Clone()
        {
            return new IndexTriangle(V1, V2, V3);
        }
    }

    /// <summary>An edge given by two vertex indices.</summary>
    public partial class IndexLine
    {
        public IndexLine(int v1, int v2)
        {
            V1 = v1;
            V2 = v2;
        }

        public int V1 { get; set; }
        public int V2 { get; set; }
    }

    /// <summary>Area of a planar polygon (Newell's normal).</summary>
    public partial class AreaProperties
    {
        public AreaProperties(List<Point3D> polygon)
        {
            double nx = 0, ny = 0, nz = 0;
            int n = polygon.Count;
            for (int i = 0; i < n; i++)
            {
                Point3D a = polygon[i], b = polygon[(i + 1) % n];
                nx += (a.Y - b.Y) * (a.Z + b.Z);
                ny += (a.Z - b.Z) * (a.X + b.X);
                nz += (a.X - b.X) * (a.Y + b.Y);
            }
            Area = 0.5 * Math.Sqrt(nx * nx + ny * ny + nz * nz);
        }

        public double Area { get; private set; }
    }

    /// <summary>Volume enclosed by a closed triangle mesh (divergence theorem; outward winding gives a positive value).</summary>
    public partial class VolumeProperties
    {
        public VolumeProperties(Point3D[] vertices, IndexTriangle[] triangles)
        {
            double v = 0;
            foreach (IndexTriangle t in triangles)
            {
                Point3D a = vertices[t.V1], b = vertices[t.V2], c = vertices[t.V3];
                v += a.X * (b.Y * c.Z - b.Z * c.Y) - a.Y * (b.X * c.Z - b.Z * c.X) + a.Z * (b.X * c.Y - b.Y * c.X);
            }
            Volume = Math.Abs(v / 6.0);
        }

        public double Volume { get; private set; }
    }

    public static partial class Utility
    {
        /// <summary>RGBA components in 0..1.</summary>
        public static float[] ColorToFloatArray(System.Drawing.Color color)
        {
            return new float[] { color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f };
        }
    }
}
