// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>
    /// Straight segment. Parameters of PointAt/Project/ClosestPointTo are lengths measured from
    /// the start point along the line (negative or beyond Length() for points outside it).
    /// </summary>
    public partial class Line : Entity, ICurve
    {
        private Point3D startPoint;
        private Point3D endPoint;

        public Line(Point3D start, Point3D end)
        {
            startPoint = EntGeom.Copy(start);
            endPoint = EntGeom.Copy(end);
        }

        public Line(double x1, double y1, double x2, double y2)
            : this(new Point3D(x1, y1, 0), new Point3D(x2, y2, 0)) { }

        public Line(double x1, double y1, double z1, double x2, double y2, double z2)
            : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2)) { }

        public Point3D StartPoint
        {
            get { return startPoint; }
            set { startPoint = EntGeom.Copy(value); }
        }

        public Point3D EndPoint
        {
            get { return endPoint; }
            set { endPoint = EntGeom.Copy(value); }
        }

        public Point3D MidPoint
        {
            get
            {
                return new Point3D((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2,
                                   (startPoint.Z + endPoint.Z) / 2);
            }
        }

        public bool IsPoint
        {
            get { return Length() <= 1e-9; }
        }

        public double Length()
        {
            return startPoint.DistanceTo(endPoint);
        }

        private Vector3D UnitDirection()
        {
            return EntGeom.Unit(EntGeom.Sub(endPoint, startPoint));
        }

        /// <summary>The point at distance t from the start point along the line.</summary>
        public Point3D PointAt(double t)
        {
            return EntGeom.Add(startPoint, UnitDirection(), t);
        }

        /// <summary>
        /// Distance t along the line of the foot point of p (not limited to the segment). False
        /// only for a zero-length line.
        /// </summary>
        public bool Project(Point3D p, out double t)
        {
            t = 0;
            if (IsPoint) return false;
            t = EntGeom.Dot(EntGeom.Sub(p, startPoint), UnitDirection());
            return true;
        }

        /// <summary>Foot point of p on the infinite line; t is its distance from the start point.</summary>
        public Point3D ClosestPointTo(Point3D p, out double t)
        {
            Project(p, out t);
            return PointAt(t);
        }

        public bool IsInPlane(Plane plane, double tolerance)
        {
            return Math.Abs(plane.DistanceTo(startPoint)) <= tolerance &&
                   Math.Abs(plane.DistanceTo(endPoint)) <= tolerance;
        }

        /// <summary>True when both ends of l2 lie on the infinite line of l1.</summary>
        public static bool AreCollinear(Line l1, Line l2)
        {
            if (l1.IsPoint) return false;
            double scale = Math.Max(1.0, Math.Max(l1.Length(), l2.Length()));
            double tol = 1e-6 * scale;
            return DistanceToInfiniteLine(l1, l2.StartPoint) <= tol &&
                   DistanceToInfiniteLine(l1, l2.EndPoint) <= tol;
        }

        private static double DistanceToInfiniteLine(Line l, Point3D p)
        {
            double t;
            l.Project(p, out t);
            return l.PointAt(t).DistanceTo(p);
        }

        public override void TransformBy(Transformation transformation)
        {
            EntGeom.Transform(startPoint, transformation);
            EntGeom.Transform(endPoint, transformation);
        }

        public override object Clone()
        {
            Line l = (Line)MemberwiseClone();
            l.startPoint = EntGeom.Copy(startPoint);
            l.endPoint = EntGeom.Copy(endPoint);
            return l;
        }

        public override bool IsValid()
        {
            return startPoint != null && endPoint != null && EntGeom.IsFinite(startPoint) && EntGeom.IsFinite(endPoint);
        }

        internal override List<Point3D[]> GetWire()
        {
            return new List<Point3D[]> { new[] { EntGeom.Copy(startPoint), EntGeom.Copy(endPoint) } };
        }
    }
}
