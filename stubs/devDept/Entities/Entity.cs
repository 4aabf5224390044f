// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Where an entity takes its colour, line type or line weight from.</summary>
    public enum colorMethodType
    {
        byLayer = 0,
        byEntity = 1
    }

    /// <summary>
    /// Base of every drawable entity. Translate/Rotate/Scale build a Transformation and call
    /// TransformBy, which each subclass overrides to move its own points.
    /// </summary>
    public partial class Entity
    {
        public object EntityData { get; set; }
        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public bool Selected { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public string LayerName { get; set; } = "Default";
        public string LineTypeName { get; set; } = "Continuous";
        public colorMethodType LineTypeMethod { get; set; } = colorMethodType.byLayer;
        public float LineTypeScale { get; set; } = 1f;
        public float LineWeight { get; set; } = 1f;
        public colorMethodType LineWeightMethod { get; set; } = colorMethodType.byLayer;

        /// <summary>Copies the display and data properties (not the geometry) from another entity.</summary>
        protected void CopyPropertiesFrom(Entity other)
        {
            EntityData = other.EntityData;
            Color = other.Color;
            ColorMethod = other.ColorMethod;
            Selected = other.Selected;
            Visible = other.Visible;
            Selectable = other.Selectable;
            LayerName = other.LayerName;
            LineTypeName = other.LineTypeName;
            LineTypeMethod = other.LineTypeMethod;
            LineTypeScale = other.LineTypeScale;
            LineWeight = other.LineWeight;
            LineWeightMethod = other.LineWeightMethod;
        }

        /// <summary>Deep copy. Subclasses override it to copy their geometry.</summary>
        public virtual object Clone()
        {
            Entity e = (Entity)MemberwiseClone();
            return e;
        }

        /// <summary>True when the entity has geometry and all of its coordinates are finite.</summary>
        public virtual bool IsValid()
        {
            List<Point3D[]> wire = GetWire();
            if (wire == null || wire.Count == 0) return false;
            foreach (Point3D[] pl in wire)
                foreach (Point3D p in pl)
                    if (p == null || !EntGeom.IsFinite(p)) return false;
            return true;
        }

        /// <summary>Moves the entity's points. The base entity has none.</summary>
        public virtual void TransformBy(Transformation transformation)
        {
        }

        public void Translate(double dx, double dy, double dz)
        {
            TransformBy(new Translation(dx, dy, dz));
        }

        public void Translate(Vector3D movement)
        {
            TransformBy(new Translation(movement));
        }

        public void Rotate(double angleInRadians, Vector3D axis)
        {
            TransformBy(new Rotation(angleInRadians, axis));
        }

        public void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            TransformBy(new Rotation(angleInRadians, axis, center));
        }

        public void Scale(Point3D center, double factor)
        {
            TransformBy(new Scaling(center, factor));
        }

        /// <summary>
        /// World-space polylines that show the entity as a wireframe. Curves give one polyline
        /// sampled along them; closed curves end on their first point.
        /// </summary>
        internal virtual List<Point3D[]> GetWire()
        {
            return new List<Point3D[]>();
        }

        /// <summary>Lower corner of the axis-aligned box around GetWire(), or null when empty.</summary>
        public virtual Point3D BoxMin
        {
            get { Point3D min, max; return EntGeom.Box(GetWire(), out min, out max) ? min : null; }
        }

        /// <summary>Upper corner of the axis-aligned box around GetWire(), or null when empty.</summary>
        public virtual Point3D BoxMax
        {
            get { Point3D min, max; return EntGeom.Box(GetWire(), out min, out max) ? max : null; }
        }

        // Draw hooks. The stand-in viewport paints from GetWire(); these only give subclasses
        // (the project's WireMesh) something to override and call through.
        protected virtual void Draw(DrawParams data) { }
        protected virtual void DrawFlat(DrawParams data) { }
        protected virtual void DrawEdges(DrawParams data) { }
        protected virtual void DrawSilhouettes(DrawSilhouettesParams data) { }
        protected virtual void SetShader(DrawParams data) { }
        protected virtual void DrawForShadow(RenderParams data) { }
        protected virtual void Render(RenderParams data) { }
        protected virtual void DrawSelected(DrawParams data) { }
        protected virtual void DrawForSelection(GfxDrawForSelectionParams data) { }
    }

    /// <summary>Small vector helpers shared by the entity stand-ins.</summary>
    internal static class EntGeom
    {
        internal static bool IsFinite(Point3D p)
        {
            return !(double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsNaN(p.Z) ||
                     double.IsInfinity(p.X) || double.IsInfinity(p.Y) || double.IsInfinity(p.Z));
        }

        internal static Point3D Copy(Point3D p)
        {
            return p == null ? null : new Point3D(p.X, p.Y, p.Z);
        }

        internal static Point3D[] Copy(Point3D[] pts)
        {
            if (pts == null) return null;
            Point3D[] r = new Point3D[pts.Length];
            for (int i = 0; i < pts.Length; i++) r[i] = Copy(pts[i]);
            return r;
        }

        internal static void Transform(Point3D p, Transformation t)
        {
            if (p == null) return;
            double x, y, z;
            t.Apply(p.X, p.Y, p.Z, out x, out y, out z);
            p.X = x; p.Y = y; p.Z = z;
        }

        internal static Vector3D Sub(Point3D a, Point3D b)
        {
            return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        internal static Point3D Add(Point3D p, Vector3D v, double f)
        {
            return new Point3D(p.X + v.X * f, p.Y + v.Y * f, p.Z + v.Z * f);
        }

        internal static double Dot(Point3D a, Point3D b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        internal static Vector3D Cross(Point3D a, Point3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal static double Len(Point3D v)
        {
            return Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
        }

        internal static Vector3D Unit(Point3D v)
        {
            double l = Len(v);
            return l == 0 ? new Vector3D(0, 0, 0) : new Vector3D(v.X / l, v.Y / l, v.Z / l);
        }

        /// <summary>A vector perpendicular to n (unit), used when no in-plane direction is given.</summary>
        internal static Vector3D AnyPerpendicular(Vector3D n)
        {
            Vector3D a = Math.Abs(n.X) < 0.9 ? new Vector3D(1, 0, 0) : new Vector3D(0, 1, 0);
            return Unit(Cross(n, a));
        }

        /// <summary>
        /// Newell normal of a point chain (closed implicitly): its direction sees the chain turn
        /// counterclockwise. Zero for collinear points.
        /// </summary>
        internal static Vector3D NewellNormal(IList<Point3D> pts)
        {
            double nx = 0, ny = 0, nz = 0;
            if (pts.Count == 0) return new Vector3D(0, 0, 0);
            Point3D o = pts[0];
            for (int i = 0; i < pts.Count; i++)
            {
                Point3D a = pts[i], b = pts[(i + 1) % pts.Count];
                double ax = a.X - o.X, ay = a.Y - o.Y, az = a.Z - o.Z;
                double bx = b.X - o.X, by = b.Y - o.Y, bz = b.Z - o.Z;
                nx += (ay - by) * (az + bz);
                ny += (az - bz) * (ax + bx);
                nz += (ax - bx) * (ay + by);
            }
            return new Vector3D(nx, ny, nz);
        }

        /// <summary>A plane through origin with the given (unit) X axis direction and normal.</summary>
        internal static Plane MakePlane(Point3D origin, Vector3D axisX, Vector3D normal)
        {
            Vector3D z = Unit(normal);
            Vector3D x = Unit(Sub(axisX, new Point3D(0, 0, 0)));
            double d = Dot(x, z);
            x = Unit(new Vector3D(x.X - z.X * d, x.Y - z.Y * d, x.Z - z.Z * d));
            if (Len(x) == 0) x = AnyPerpendicular(z);
            Vector3D y = Cross(z, x);
            return new Plane(Copy(origin), x, y);
        }

        /// <summary>The plane moved by the transformation (origin and axes), axes renormalised.</summary>
        internal static Plane Transform(Plane plane, Transformation t)
        {
            Point3D o = t.Apply(EntGeom.Copy(plane.Origin));
            Vector3D x = TransformVector(plane.AxisX, t);
            Vector3D y = TransformVector(plane.AxisY, t);
            Vector3D z = Cross(x, y);
            return MakePlane(o, x, z);
        }

        internal static Vector3D TransformVector(Point3D v, Transformation t)
        {
            double x, y, z;
            t.ApplyToVector(v.X, v.Y, v.Z, out x, out y, out z);
            return new Vector3D(x, y, z);
        }

        /// <summary>Point of a plane at local coordinates (u, v).</summary>
        internal static Point3D At(Plane pl, double u, double v)
        {
            Point3D o = pl.Origin;
            Vector3D x = pl.AxisX, y = pl.AxisY;
            return new Point3D(o.X + x.X * u + y.X * v, o.Y + x.Y * u + y.Y * v, o.Z + x.Z * u + y.Z * v);
        }

        /// <summary>Local (u, v) coordinates of a point in a plane.</summary>
        internal static void Local(Plane pl, Point3D p, out double u, out double v)
        {
            Vector3D d = Sub(p, pl.Origin);
            u = Dot(d, pl.AxisX);
            v = Dot(d, pl.AxisY);
        }

        internal static bool Box(List<Point3D[]> wire, out Point3D min, out Point3D max)
        {
            min = null; max = null;
            if (wire == null) return false;
            foreach (Point3D[] pl in wire)
                foreach (Point3D p in pl)
                {
                    if (min == null)
                    {
                        min = Copy(p); max = Copy(p);
                        continue;
                    }
                    min.X = Math.Min(min.X, p.X); min.Y = Math.Min(min.Y, p.Y); min.Z = Math.Min(min.Z, p.Z);
                    max.X = Math.Max(max.X, p.X); max.Y = Math.Max(max.Y, p.Y); max.Z = Math.Max(max.Z, p.Z);
                }
            return min != null;
        }

        /// <summary>Number of chords used to draw an arc of the given sweep (10 degrees at most each).</summary>
        internal static int ArcSegments(double sweep)
        {
            return Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / (Math.PI / 18) - 1e-9));
        }

        /// <summary>Factor by which the transformation scales lengths lying in the plane.</summary>
        internal static double ScaleFactor(Plane plane, Transformation t)
        {
            return Len(TransformVector(plane.AxisX, t));
        }
    }
}
