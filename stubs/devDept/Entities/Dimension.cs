// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Arrowhead shapes. Persisted as a byte.</summary>
    public enum arrowheadType
    {
        None = 0,
        ClosedFilled = 1,
        Closed = 2,
        Open = 3,
        Oblique = 4,
        Dot = 5
    }

    /// <summary>Placement of dimension text or arrows. Persisted as a byte.</summary>
    public enum elementPositionType
    {
        Automatic = 0,
        Inside = 1,
        Outside = 2
    }

    /// <summary>Number format of linear dimensions. Persisted as a byte.</summary>
    public enum linearDimensionUnitsType
    {
        Decimal = 0,
        Engineering = 1,
        Architectural = 2,
        Fractional = 3,
        Scientific = 4
    }

    /// <summary>Base of the dimension entities: a plane, the dimension line position and the format settings.</summary>
    public partial class Dimension : Entity
    {
        protected Plane plane;
        protected Point3D dimLinePosition;

        protected Dimension(Plane plane, Point3D dimLinePosition, double height)
        {
            this.plane = EntGeom.MakePlane(plane.Origin, plane.AxisX, plane.AxisZ);
            this.dimLinePosition = EntGeom.Copy(dimLinePosition);
            Height = height;
        }

        public Plane Plane
        {
            get { return plane; }
        }

        public Point3D DimLinePosition
        {
            get { return dimLinePosition; }
            set { dimLinePosition = EntGeom.Copy(value); }
        }

        /// <summary>Text height.</summary>
        public double Height { get; set; }
        /// <summary>
        /// These format settings are only stored: this stub never builds or draws a dimension text
        /// from them, while the library's dimensions show their measured value formatted by them.
        /// </summary>
        public Text.alignmentType Alignment { get; set; } = Text.alignmentType.MiddleCenter;
        public double ArrowheadSize { get; set; } = 1;
        public elementPositionType ArrowsLocation { get; set; } = elementPositionType.Automatic;
        public string DimStyle { get; set; } = "Default";
        public linearDimensionUnitsType LinearDimensionUnits { get; set; } = linearDimensionUnitsType.Decimal;
        public double LinearScale { get; set; } = 1;
        public int Precision { get; set; } = 2;
        public double ScaleOverall { get; set; } = 1;
        public bool SuppressLeadingZeros { get; set; }
        public bool SuppressTrailingZeros { get; set; }
        public double TextGap { get; set; }
        public elementPositionType TextLocation { get; set; } = elementPositionType.Automatic;
        public string TextOverride { get; set; } = "";

        /// <summary>Moves the plane and the dimension line position; subclasses move their own points too.</summary>
        public override void TransformBy(Transformation transformation)
        {
            double f = EntGeom.ScaleFactor(plane, transformation);
            plane = EntGeom.Transform(plane, transformation);
            EntGeom.Transform(dimLinePosition, transformation);
            Height *= f;
        }

        public override object Clone()
        {
            Dimension d = (Dimension)MemberwiseClone();
            d.plane = EntGeom.MakePlane(plane.Origin, plane.AxisX, plane.AxisZ);
            d.dimLinePosition = EntGeom.Copy(dimLinePosition);
            return d;
        }

        public override bool IsValid()
        {
            return plane != null && dimLinePosition != null && base.IsValid();
        }
    }

    /// <summary>Distance between two extension line points, measured along the dimension line.</summary>
    public partial class LinearDim : Dimension
    {
        private Point3D extLine1, extLine2;

        public LinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePosition, double height)
            : base(plane, dimLinePosition, height)
        {
            this.extLine1 = EntGeom.Copy(extLine1);
            this.extLine2 = EntGeom.Copy(extLine2);
        }

        public Point3D ExtLine1 { get { return extLine1; } set { extLine1 = EntGeom.Copy(value); } }
        public Point3D ExtLine2 { get { return extLine2; } set { extLine2 = EntGeom.Copy(value); } }
        public double ExtLineExt { get; set; }
        public double ExtLineOffset { get; set; }
        public arrowheadType LeftArrowhead { get; set; } = arrowheadType.ClosedFilled;
        public arrowheadType RightArrowhead { get; set; } = arrowheadType.ClosedFilled;
        public double ScalingForHeight { get; set; } = 1;
        public bool ShowExtLine1 { get; set; } = true;
        public bool ShowExtLine2 { get; set; } = true;
        public float SymbolSize { get; set; }
        public double WidthFactor { get; set; } = 1;

        public override void TransformBy(Transformation transformation)
        {
            base.TransformBy(transformation);
            EntGeom.Transform(extLine1, transformation);
            EntGeom.Transform(extLine2, transformation);
        }

        public override object Clone()
        {
            LinearDim d = (LinearDim)base.Clone();
            d.extLine1 = EntGeom.Copy(extLine1);
            d.extLine2 = EntGeom.Copy(extLine2);
            return d;
        }

        /// <summary>Extension lines and the dimension line through DimLinePosition, parallel to ext1-ext2.</summary>
        internal override List<Point3D[]> GetWire()
        {
            Vector3D d = EntGeom.Unit(EntGeom.Sub(extLine2, extLine1));
            Vector3D w = EntGeom.Sub(dimLinePosition, extLine1);
            double k = EntGeom.Dot(w, d);
            Vector3D o = new Vector3D(w.X - d.X * k, w.Y - d.Y * k, w.Z - d.Z * k);
            return new List<Point3D[]> { new[] {
                EntGeom.Copy(extLine1), EntGeom.Add(extLine1, o, 1), EntGeom.Add(extLine2, o, 1), EntGeom.Copy(extLine2) } };
        }
    }

    /// <summary>Radius of a circle, with the leader through DimLinePosition.</summary>
    public partial class RadialDim : Dimension
    {
        public RadialDim(Circle circle, Point3D dimLinePosition, double height)
            : base(circle.Plane, dimLinePosition, height)
        {
            Radius = circle.Radius;
        }

        public double Radius { get; private set; }
        public arrowheadType Arrowhead { get; set; } = arrowheadType.ClosedFilled;
        public double CenterMarkSize { get; set; }
        public bool ShowCenterMark { get; set; }
        public bool TrimLeader { get; set; }

        public override void TransformBy(Transformation transformation)
        {
            Radius *= EntGeom.ScaleFactor(plane, transformation);
            base.TransformBy(transformation);
        }

        /// <summary>
        /// Only a line from the centre to DimLinePosition is drawn here, with no arrowhead, centre
        /// mark or text, which the library's radial dimension can show.
        /// </summary>
        internal override List<Point3D[]> GetWire()
        {
            return new List<Point3D[]> { new[] { EntGeom.Copy(plane.Origin), EntGeom.Copy(dimLinePosition) } };
        }
    }

    /// <summary>Diameter of a circle, the dimension line crossing the centre towards DimLinePosition.</summary>
    public partial class DiametricDim : Dimension
    {
        public DiametricDim(Circle circle, Point3D dimLinePosition, double height)
            : base(circle.Plane, dimLinePosition, height)
        {
            Radius = circle.Radius;
        }

        public double Radius { get; private set; }
        public arrowheadType LeftArrowhead { get; set; } = arrowheadType.ClosedFilled;
        public arrowheadType RightArrowhead { get; set; } = arrowheadType.ClosedFilled;
        public bool TrimLeader { get; set; }

        public override void TransformBy(Transformation transformation)
        {
            Radius *= EntGeom.ScaleFactor(plane, transformation);
            base.TransformBy(transformation);
        }

        internal override List<Point3D[]> GetWire()
        {
            Point3D c = plane.Origin;
            Vector3D d = EntGeom.Unit(EntGeom.Sub(dimLinePosition, c));
            return new List<Point3D[]> { new[] { EntGeom.Add(c, d, -Radius), EntGeom.Add(c, d, Radius) } };
        }
    }

    /// <summary>Angle between the directions from Origin to ExtLine1 and to ExtLine2.</summary>
    public partial class AngularDim : Dimension
    {
        private Point3D extLine1, extLine2, origin;

        public AngularDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePosition, double height)
            : base(plane, dimLinePosition, height)
        {
            this.extLine1 = EntGeom.Copy(extLine1);
            this.extLine2 = EntGeom.Copy(extLine2);
            origin = EntGeom.Copy(plane.Origin);
        }

        public Point3D ExtLine1 { get { return extLine1; } }
        public Point3D ExtLine2 { get { return extLine2; } }
        public Point3D Origin { get { return origin; } set { origin = EntGeom.Copy(value); } }
        public double ExtLineExt { get; set; }
        public double ExtLineOffset { get; set; }
        public arrowheadType LeftArrowhead { get; set; } = arrowheadType.ClosedFilled;
        public arrowheadType RightArrowhead { get; set; } = arrowheadType.ClosedFilled;

        public override void TransformBy(Transformation transformation)
        {
            base.TransformBy(transformation);
            EntGeom.Transform(extLine1, transformation);
            EntGeom.Transform(extLine2, transformation);
            EntGeom.Transform(origin, transformation);
        }

        public override object Clone()
        {
            AngularDim d = (AngularDim)base.Clone();
            d.extLine1 = EntGeom.Copy(extLine1);
            d.extLine2 = EntGeom.Copy(extLine2);
            d.origin = EntGeom.Copy(origin);
            return d;
        }

        internal override List<Point3D[]> GetWire()
        {
            return new List<Point3D[]> { new[] { EntGeom.Copy(extLine1), EntGeom.Copy(origin), EntGeom.Copy(extLine2) } };
        }
    }

    /// <summary>Arrow polyline pointing at its first vertex.</summary>
    public partial class Leader : Entity
    {
        private Plane plane;
        private Point3D[] vertices;

        public Leader(Plane plane, Point3D[] vertices)
        {
            this.plane = EntGeom.MakePlane(plane.Origin, plane.AxisX, plane.AxisZ);
            this.vertices = EntGeom.Copy(vertices) ?? new Point3D[0];
        }

        public Plane Plane { get { return plane; } }
        public Point3D[] Vertices { get { return vertices; } }
        public arrowheadType Arrowhead { get; set; } = arrowheadType.ClosedFilled;
        public double ArrowheadSize { get; set; } = 1;
        public double Scale { get; set; } = 1;
        public bool ShowArrowHead { get; set; } = true;

        public override void TransformBy(Transformation transformation)
        {
            plane = EntGeom.Transform(plane, transformation);
            foreach (Point3D p in vertices) EntGeom.Transform(p, transformation);
        }

        public override object Clone()
        {
            Leader l = (Leader)MemberwiseClone();
            l.plane = EntGeom.MakePlane(plane.Origin, plane.AxisX, plane.AxisZ);
            l.vertices = EntGeom.Copy(vertices);
            return l;
        }

        /// <summary>
        /// Only the polyline is drawn; ShowArrowHead, Arrowhead and ArrowheadSize are ignored,
        /// while the library draws the arrowhead at the first vertex when it is shown.
        /// </summary>
        internal override List<Point3D[]> GetWire()
        {
            return new List<Point3D[]> { EntGeom.Copy(vertices) };
        }
    }
}
