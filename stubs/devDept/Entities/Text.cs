// Stand-in for the 3D CAD library, written from the project's calls (not from the library itself).
using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Single-line text lying in a plane whose origin is the insertion point.</summary>
    public partial class Text : Entity
    {
        /// <summary>Where the insertion point sits on the text box. Persisted as a byte.</summary>
        public enum alignmentType
        {
            TopLeft = 0,
            TopCenter = 1,
            TopRight = 2,
            MiddleLeft = 3,
            MiddleCenter = 4,
            MiddleRight = 5,
            BaselineLeft = 6,
            BaselineCenter = 7,
            BaselineRight = 8,
            BottomLeft = 9,
            BottomCenter = 10,
            BottomRight = 11
        }

        protected Plane plane;

        /// <summary>Text at in-plane coordinates of the given plane.</summary>
        public Text(Plane plane, Point2D insertionPoint, string textString, double height)
            : this(plane, EntGeom.At(plane, insertionPoint.X, insertionPoint.Y), textString, height) { }

        /// <summary>Text at a world point, oriented like the given plane.</summary>
        public Text(Plane plane, Point3D insertionPoint, string textString, double height)
        {
            this.plane = EntGeom.MakePlane(insertionPoint, plane.AxisX, plane.AxisZ);
            TextString = textString;
            Height = height;
        }

        /// <summary>Text in the XY plane at (x, y, 0).</summary>
        public Text(double x, double y, string textString, double height)
            : this(Plane.XY, new Point3D(x, y, 0), textString, height) { }

        /// <summary>Text at the plane's origin.</summary>
        public Text(Plane plane, string textString, double height)
            : this(plane, plane.Origin, textString, height) { }

        public alignmentType Alignment { get; set; } = alignmentType.BaselineLeft;
        public string TextString { get; set; }
        public double Height { get; set; }
        public string StyleName { get; set; } = "Default";

        /// <summary>The text plane; its origin is the insertion point.</summary>
        public Plane Plane
        {
            get { return plane; }
            set { plane = EntGeom.MakePlane(value.Origin, value.AxisX, value.AxisZ); }
        }

        public Point3D InsertionPoint
        {
            get { return plane.Origin; }
            set { plane = EntGeom.MakePlane(value, plane.AxisX, plane.AxisZ); }
        }

        public override void TransformBy(Transformation transformation)
        {
            double f = EntGeom.ScaleFactor(plane, transformation);
            plane = EntGeom.Transform(plane, transformation);
            Height *= f;
        }

        public override object Clone()
        {
            Text t = (Text)MemberwiseClone();
            t.plane = EntGeom.MakePlane(plane.Origin, plane.AxisX, plane.AxisZ);
            return t;
        }

        public override bool IsValid()
        {
            return plane != null && EntGeom.IsFinite(plane.Origin) && Height > 0;
        }

        /// <summary>Estimated width of the text box (characters about 0.6 of the height wide).</summary>
        protected virtual double BoxWidth()
        {
            return 0.6 * Height * (TextString == null ? 0 : TextString.Length);
        }

        protected virtual double BoxHeight()
        {
            return Height;
        }

        /// <summary>The outline of the text box placed according to Alignment.</summary>
        internal override List<Point3D[]> GetWire()
        {
            double w = BoxWidth(), h = BoxHeight();
            int a = (int)Alignment;
            int col = a % 3, row = a / 3;
            double u0 = col == 0 ? 0 : col == 1 ? -w / 2 : -w;
            double v0 = row == 0 ? -h : row == 1 ? -h / 2 : row == 2 ? 0 : 0.2 * Height;
            return new List<Point3D[]> { new[] {
                EntGeom.At(plane, u0, v0), EntGeom.At(plane, u0 + w, v0), EntGeom.At(plane, u0 + w, v0 + h),
                EntGeom.At(plane, u0, v0 + h), EntGeom.At(plane, u0, v0) } };
        }
    }

    /// <summary>Paragraph text wrapped in a rectangle of the given width.</summary>
    public partial class MultilineText : Text
    {
        public MultilineText(Plane plane, string textString, double rectWidth, double height, double lineSpaceDistance)
            : base(plane, textString, height)
        {
            RectWidth = rectWidth;
            LineSpaceDistance = lineSpaceDistance;
            Contents = textString;
            Alignment = alignmentType.TopLeft;
        }

        public string Contents { get; set; }
        public double[] WidthFactors { get; set; } = new double[0];
        public bool Wrap { get; set; }
        public double RectWidth { get; private set; }
        public double LineSpaceDistance { get; private set; }

        protected override double BoxWidth()
        {
            return RectWidth > 0 ? RectWidth : base.BoxWidth();
        }

        protected override double BoxHeight()
        {
            int lines = TextString == null ? 1 : Math.Max(1, TextString.Split('\n').Length);
            return Height + (lines - 1) * Math.Max(LineSpaceDistance, Height);
        }

        public override object Clone()
        {
            MultilineText t = (MultilineText)base.Clone();
            t.WidthFactors = WidthFactors == null ? null : (double[])WidthFactors.Clone();
            return t;
        }
    }

    /// <summary>Tagged text of a block definition; a reference supplies its value by tag.</summary>
    public partial class Attribute : Text
    {
        public Attribute(Plane plane, Point3D insertionPoint, string tag, string value, double height)
            : base(plane, insertionPoint, value, height)
        {
            Tag = tag;
            Value = value;
        }

        public string Tag { get; private set; }
        public string Value { get; private set; }
        public bool Invisible { get; set; }
    }

    /// <summary>The value a block reference gives to one attribute tag.</summary>
    public partial class AttributeReference
    {
        public AttributeReference(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }
}
