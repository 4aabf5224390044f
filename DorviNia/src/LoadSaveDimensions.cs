/*
 * Writes and reads Eyeshot dimension annotations (linear, radial, diametric, angular) and leaders
 * as tagged binary records through a BinaryWriter and BinaryReader. Each record starts with a
 * type-name string and a version byte, then the geometry needed to rebuild the entity through its
 * constructor, then type-specific settings. Every dimension record ends with a shared block
 * written by SaveDimensionProperties and read back by ReadDimensionProperties. Readers must take
 * fields in exactly the order the matching writer put them, because nothing in the stream marks
 * field boundaries. Every method returns false instead of throwing, whether a LoadSave helper
 * reports failure or an exception occurs.
 */
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using System;
using System.Drawing;
using devDept.Geometry;
using devDept.Eyeshot;
using System.IO;

namespace DorviNia
{
    public class LoadSaveDimensions
    {
        /// <summary>
        /// Appends the settings that every Dimension subtype shares, so each Save*Dim method calls
        /// it last, after its own fields. It returns false as soon as a string or color helper
        /// fails, and any exception also becomes false, which leaves a partial block in the stream.
        /// </summary>
        static bool SaveDimensionProperties(BinaryWriter writer, Dimension dimension)
        {
            try
            {
                // The block carries its own version byte, separate from the outer record's
                // version. It is always 0 here, and ReadDimensionProperties reads it without
                // branching on it.
                writer.Write((byte)0);
                writer.Write(dimension.ArrowheadSize);
                // Enum values are stored as single bytes, so they round-trip only while their
                // numeric values fit in 0–255. TextLocation uses the same encoding.
                writer.Write((byte)dimension.ArrowsLocation);
                if (!LoadSave.SaveString(writer, dimension.DimStyle)) return false;
                writer.Write((byte)dimension.LinearDimensionUnits);
                writer.Write(dimension.LinearScale);
                writer.Write(dimension.Precision);
                writer.Write(dimension.ScaleOverall);
                writer.Write(dimension.SuppressLeadingZeros);
                writer.Write(dimension.SuppressTrailingZeros);
                writer.Write(dimension.TextGap);
                writer.Write((byte)dimension.TextLocation);
                if (!LoadSave.SaveString(writer, dimension.TextOverride)) return false;
                if (!LoadSave.SaveCor(writer, dimension.Color)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Mirror of SaveDimensionProperties that fills an already constructed dimension in place.
        /// The reads must follow the write order exactly: for example, Precision is read as an
        /// Int32 between two doubles, so any change in a field's width shifts every later field.
        /// </summary>
        static bool ReadDimensionProperties(BinaryReader reader, Dimension dimension)
        {
            try
            {
                // Read only to consume the block's version byte and keep the stream aligned; no
                // field depends on its value.
                byte ver = reader.ReadByte();

                dimension.ArrowheadSize = reader.ReadDouble();
                dimension.ArrowsLocation = (elementPositionType)reader.ReadByte();

                string dimStyle;
                if (!LoadSave.ReadString(reader, out dimStyle)) return false;
                dimension.DimStyle = dimStyle;

                dimension.LinearDimensionUnits = (linearDimensionUnitsType)reader.ReadByte();
                dimension.LinearScale = reader.ReadDouble();
                dimension.Precision = reader.ReadInt32();
                dimension.ScaleOverall = reader.ReadDouble();
                dimension.SuppressLeadingZeros = reader.ReadBoolean();
                dimension.SuppressTrailingZeros = reader.ReadBoolean();
                dimension.TextGap = reader.ReadDouble();
                dimension.TextLocation = (elementPositionType)reader.ReadByte();

                string textOR;
                if (!LoadSave.ReadString(reader, out textOR)) return false;
                dimension.TextOverride = textOR;

                Color dc;
                if (!LoadSave.ReadCor(reader, out dc)) return false;
                dimension.Color = dc;
                // The color is forced to by-entity after loading, so the stored color shows
                // instead of a layer color.
                dimension.ColorMethod = colorMethodType.byEntity;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Record layout: the tag "lineardim", version 0, the plane, the two extension-line points
        /// and the dimension-line position, the height, the linear-only settings, then the shared
        /// dimension block. ReadLinearDim depends on this exact order.
        /// </summary>
        public static bool SaveLinearDim(BinaryWriter writer, LinearDim linearDim)
        {
            try
            {
                // BinaryWriter writes a length-prefixed string here, which the reader's ReadString
                // compares against the same literal to reject a record of another type.
                writer.Write("lineardim");
                writer.Write((byte)0);

                if (!LoadSave.SavePlane(writer, linearDim.Plane)) return false;
                if (!LoadSave.SavePoint3D(writer, linearDim.ExtLine1)) return false;
                if (!LoadSave.SavePoint3D(writer, linearDim.ExtLine2)) return false;
                if (!LoadSave.SavePoint3D(writer, linearDim.DimLinePosition)) return false;

                writer.Write(linearDim.Height);
                writer.Write((byte)linearDim.Alignment);
                writer.Write(linearDim.LinearScale);
                writer.Write(linearDim.ExtLineExt);
                writer.Write(linearDim.ExtLineOffset);
                writer.Write((byte)linearDim.LeftArrowhead);
                writer.Write((byte)linearDim.RightArrowhead);
                writer.Write(linearDim.ScalingForHeight);
                writer.Write(linearDim.ShowExtLine1);
                writer.Write(linearDim.ShowExtLine2);
                // SymbolSize is widened to a double on write, and ReadLinearDim narrows it back to
                // float, so it occupies 8 bytes in the stream.
                writer.Write((Double)linearDim.SymbolSize);                writer.Write(linearDim.WidthFactor);

                if (!SaveDimensionProperties(writer, linearDim)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Checks the tag, then rebuilds the dimension from plane, extension points, dimension-line
        /// point and height through the constructor, and only then sets the remaining properties.
        /// On any false return after the common block starts, the out parameter already holds the
        /// partly filled object instead of null.
        /// </summary>
        public static bool ReadLinearDim(BinaryReader reader, out LinearDim linearDim)
        {
            linearDim = null;

            try
            {
                string name = reader.ReadString();
                if (name != "lineardim") return false;

                byte ver = reader.ReadByte();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                Point3D ext1;
                if (!LoadSave.ReadPoint3D(reader, out ext1)) return false;

                Point3D ext2;
                if (!LoadSave.ReadPoint3D(reader, out ext2)) return false;

                Point3D dim;
                if (!LoadSave.ReadPoint3D(reader, out dim)) return false;

                double h = reader.ReadDouble();

                LinearDim ld = new LinearDim(plane, ext1, ext2, dim, h);

                // The alignment was saved as one byte, so it is widened through int before the
                // cast to Text.alignmentType.
                ld.Alignment = (Text.alignmentType)(int)reader.ReadByte();
                ld.LinearScale = reader.ReadDouble();
                ld.ExtLineExt = reader.ReadDouble();
                ld.ExtLineOffset = reader.ReadDouble();
                ld.LeftArrowhead = (arrowheadType)reader.ReadByte();
                ld.RightArrowhead = (arrowheadType)reader.ReadByte();
                ld.ScalingForHeight = reader.ReadDouble();
                ld.ShowExtLine1 = reader.ReadBoolean();
                ld.ShowExtLine2 = reader.ReadBoolean();
                ld.SymbolSize = (float)reader.ReadDouble();
                ld.WidthFactor = reader.ReadDouble();

                // The out value is set before the common block is read, so a failure in
                // ReadDimensionProperties returns false with a non-null linearDim.
                linearDim = ld;

                if (!ReadDimensionProperties(reader, linearDim)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the plane, the dimension-line position, the radius and the height, which is
        /// enough for ReadRadialDim to rebuild the measured circle. Arrowhead, center-mark and
        /// leader settings follow, then the shared dimension block.
        /// </summary>
        public static bool SaveRadialDim(BinaryWriter writer, RadialDim radialDim)
        {
            try
            {
                writer.Write("radialdim");
                writer.Write((byte)0);

                if (!LoadSave.SavePlane(writer, radialDim.Plane)) return false;
                if (!LoadSave.SavePoint3D(writer, radialDim.DimLinePosition)) return false;
                writer.Write(radialDim.Radius);
                writer.Write(radialDim.Height);
                writer.Write((byte)radialDim.Arrowhead);
                writer.Write(radialDim.CenterMarkSize);
                writer.Write(radialDim.ShowCenterMark);
                writer.Write(radialDim.TrimLeader);
                if (!SaveDimensionProperties(writer, radialDim)) return false;

                return true;
            }
            catch
            {
                return false;
            }

        }
        public static bool ReadRadialDim(BinaryReader reader, out RadialDim radialDim)
        {
            radialDim = null;
            try
            {
                string name = reader.ReadString();
                if (name != "radialdim") return false;

                byte ver = reader.ReadByte();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                Point3D pt;
                if (!LoadSave.ReadPoint3D(reader, out pt)) return false;

                double radius = reader.ReadDouble();
                double h = reader.ReadDouble();

                // The measured circle is not stored as an entity; it is recreated from the saved
                // plane and radius, so its center is wherever that plane places it.
                radialDim = new RadialDim(new Circle(plane, radius), pt, h);

                radialDim.Arrowhead = (arrowheadType)(reader.ReadByte());
                radialDim.CenterMarkSize = reader.ReadDouble();
                radialDim.ShowCenterMark = reader.ReadBoolean();
                radialDim.TrimLeader = reader.ReadBoolean();

                if (!ReadDimensionProperties(reader, radialDim)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same layout as the radial record but with separate left and right arrowheads and no
        /// center-mark fields, followed by the shared dimension block.
        /// </summary>
        public static bool SaveDiametricDim(BinaryWriter writer, DiametricDim diametricDim)
        {
            try
            {
                writer.Write("diametricdim");
                writer.Write((byte)0);

                if (!LoadSave.SavePlane(writer, diametricDim.Plane)) return false;
                if (!LoadSave.SavePoint3D(writer, diametricDim.DimLinePosition)) return false;
                writer.Write(diametricDim.Radius);
                writer.Write(diametricDim.Height);
                writer.Write((byte)diametricDim.LeftArrowhead);
                writer.Write((byte)diametricDim.RightArrowhead);
                writer.Write(diametricDim.TrimLeader);

                if (!SaveDimensionProperties(writer, diametricDim)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool ReadDiametricDim(BinaryReader reader, out DiametricDim diametricDim)
        {
            diametricDim = null;
            try
            {
                string name = reader.ReadString();
                if (name != "diametricdim") return false;

                byte ver = reader.ReadByte();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                Point3D pt;
                if (!LoadSave.ReadPoint3D(reader, out pt)) return false;

                double radius = reader.ReadDouble();
                double h = reader.ReadDouble();

                // As in ReadRadialDim, the circle passed to the constructor is rebuilt from plane
                // and radius instead of being read as an entity.
                diametricDim = new DiametricDim(new Circle(plane, radius), pt, h);

                diametricDim.LeftArrowhead = (arrowheadType)(reader.ReadByte());
                diametricDim.RightArrowhead = (arrowheadType)(reader.ReadByte());
                diametricDim.TrimLeader = reader.ReadBoolean();

                if (!ReadDimensionProperties(reader, diametricDim)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The angle is stored through its plane, two extension-line points and the dimension-line
        /// position, then height and the extension settings. Origin sits between the left and right
        /// arrowheads, so ReadAngularDim must read it at that exact point.
        /// </summary>
        public static bool SaveAngularDim(BinaryWriter writer, AngularDim angularDim)
        {
            try
            {
                writer.Write("angulardim");
                writer.Write((byte)0);

                if (!LoadSave.SavePlane(writer, angularDim.Plane)) return false;
                if (!LoadSave.SavePoint3D(writer, angularDim.ExtLine1)) return false;
                if (!LoadSave.SavePoint3D(writer, angularDim.ExtLine2)) return false;
                if (!LoadSave.SavePoint3D(writer, angularDim.DimLinePosition)) return false;

                writer.Write(angularDim.Height);

                writer.Write(angularDim.ExtLineExt);
                writer.Write(angularDim.ExtLineOffset);
                writer.Write((byte)angularDim.LeftArrowhead);

                // Origin is saved separately because the reader sets it after construction instead
                // of deriving it from the extension points.
                if (!LoadSave.SavePoint3D(writer, angularDim.Origin)) return false;

                writer.Write((byte)angularDim.RightArrowhead);

                if (!SaveDimensionProperties(writer, angularDim)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool ReadAngularDim(BinaryReader reader, out AngularDim angularDim)
        {
            angularDim = null;

            try
            {
                string name = reader.ReadString();
                if (name != "angulardim") return false;

                byte ver = reader.ReadByte();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                Point3D ext1;
                if (!LoadSave.ReadPoint3D(reader, out ext1)) return false;

                Point3D ext2;
                if (!LoadSave.ReadPoint3D(reader, out ext2)) return false;

                Point3D dim;
                if (!LoadSave.ReadPoint3D(reader, out dim)) return false;

                double h = reader.ReadDouble();

                angularDim = new AngularDim(plane, ext1, ext2, dim, h);

                angularDim.ExtLineExt = reader.ReadDouble();
                angularDim.ExtLineOffset = reader.ReadDouble();
                angularDim.LeftArrowhead = (arrowheadType)reader.ReadByte();

                // This read must come after LeftArrowhead and before RightArrowhead to match
                // SaveAngularDim.
                Point3D origin;
                if (!LoadSave.ReadPoint3D(reader, out origin)) return false;
                angularDim.Origin = origin;

                angularDim.RightArrowhead = (arrowheadType)reader.ReadByte();

                if (!ReadDimensionProperties(reader, angularDim)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Leaders do not use the shared dimension block; the record holds the plane, a vertex
        /// count with the vertices, the arrowhead settings and the color.
        /// </summary>
        public static bool SaveLeader(BinaryWriter writer, Leader leader)
        {
            try
            {
                writer.Write("leader");
                writer.Write((byte)0);

                if (!LoadSave.SavePlane(writer, leader.Plane)) return false;
                // The count is written as an Int32 before the points so ReadLeader can size its
                // array. For example, three vertices give 3 followed by three point records.
                writer.Write(leader.Vertices.Length);
                foreach (Point3D pt in leader.Vertices)
                    if (!LoadSave.SavePoint3D(writer, pt)) return false;

                writer.Write((byte)leader.Arrowhead);
                writer.Write(leader.ArrowheadSize);
                writer.Write(leader.Scale);
                writer.Write(leader.ShowArrowHead);
                if (!LoadSave.SaveCor(writer, leader.Color)) return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool ReadLeader(BinaryReader reader, out Leader leader)
        {
            leader = null;
            try
            {
                string name = reader.ReadString();
                if (name != "leader") return false;

                byte ver = reader.ReadByte();

                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;

                // The count sizes the array directly, so a negative value from a corrupt stream
                // makes the allocation throw, and the catch turns that into false.
                int cnt = reader.ReadInt32();
                Point3D[] vert = new Point3D[cnt];
                for (int i = 0; i < cnt; i++)
                    if (!LoadSave.ReadPoint3D(reader, out vert[i])) return false;

                leader = new Leader(plane, vert);
                leader.Arrowhead = (arrowheadType)reader.ReadByte();
                leader.ArrowheadSize = reader.ReadDouble();
                leader.Scale = reader.ReadDouble();
                leader.ShowArrowHead = reader.ReadBoolean();

                Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;
                leader.Color = c;
                // As with dimensions, the saved color takes effect only because the color method
                // is set to by-entity.
                leader.ColorMethod = colorMethodType.byEntity;

                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
