// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>A single point entity.</summary>
    public partial class Point : Entity
    {
        private Point3D position;

        public Point(Point3D position)
        {
            this.position = EntGeom.Copy(position);
        }

        public Point3D Position
        {
            get { return position; }
            set { position = EntGeom.Copy(value); }
        }

        public override void TransformBy(Transformation transformation)
        {
            EntGeom.Transform(position, transformation);
        }

        public override object Clone()
        {
            Point p = (Point)MemberwiseClone();
            p.position = EntGeom.Copy(position);
            return p;
        }

        public override bool IsValid()
        {
            return position != null && EntGeom.IsFinite(position);
        }

        internal override List<Point3D[]> GetWire()
        {
            return new List<Point3D[]> { new[] { EntGeom.Copy(position) } };
        }
    }
}
