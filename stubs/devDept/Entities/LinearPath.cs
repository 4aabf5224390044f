// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Polyline through its vertices. A closed path repeats its first point at the end.</summary>
    public partial class LinearPath : Entity, ICurve
    {
        private Point3D[] vertices;

        public LinearPath(Point3D[] points)
        {
            vertices = EntGeom.Copy(points) ?? new Point3D[0];
        }

        public Point3D[] Vertices
        {
            get { return vertices; }
            set { vertices = EntGeom.Copy(value) ?? new Point3D[0]; }
        }

        public bool IsClosed
        {
            get
            {
                return vertices.Length > 2 &&
                       Point3D.AreEqual(vertices[0], vertices[vertices.Length - 1], 1e-9);
            }
        }

        /// <summary>Reverses the order of the vertices (the orientation of the path).</summary>
        public void Reverse()
        {
            Array.Reverse(vertices);
        }

        /// <summary>
        /// True when every vertex lies within tolerance of one plane. The plane passes through the
        /// first vertex, its X axis runs along the first segment and its normal is oriented so the
        /// path turns counterclockwise around it.
        /// </summary>
        public bool IsPlanar(double tolerance, out Plane plane)
        {
            plane = null;
            if (vertices.Length < 3) return false;
            Vector3D n = EntGeom.NewellNormal(vertices);
            if (EntGeom.Len(n) <= 1e-12) return false;
            Vector3D x = null;
            for (int i = 1; i < vertices.Length && x == null; i++)
                if (vertices[i].DistanceTo(vertices[0]) > 1e-9)
                    x = EntGeom.Sub(vertices[i], vertices[0]);
            if (x == null) return false;
            Plane p = EntGeom.MakePlane(vertices[0], x, n);
            foreach (Point3D v in vertices)
                if (Math.Abs(EntGeom.Dot(EntGeom.Sub(v, p.Origin), p.AxisZ)) > tolerance)
                    return false;
            plane = p;
            return true;
        }

        public double Length()
        {
            double l = 0;
            for (int i = 1; i < vertices.Length; i++) l += vertices[i - 1].DistanceTo(vertices[i]);
            return l;
        }

        public override void TransformBy(Transformation transformation)
        {
            foreach (Point3D p in vertices) EntGeom.Transform(p, transformation);
        }

        public override object Clone()
        {
            LinearPath l = (LinearPath)MemberwiseClone();
            l.vertices = EntGeom.Copy(vertices);
            return l;
        }

        public override bool IsValid()
        {
            if (vertices.Length < 2) return false;
            foreach (Point3D p in vertices)
                if (p == null || !EntGeom.IsFinite(p)) return false;
            return true;
        }

        internal override List<Point3D[]> GetWire()
        {
            return new List<Point3D[]> { EntGeom.Copy(vertices) };
        }
    }
}
