using System.IO;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace DorviNia
{

    public class LoadSaveText
    {
        public static bool SaveText(BinaryWriter writer, Text text)
        {
            try
            {
                writer.Write("text" );
                writer.Write((byte)1);      // versao
                if (!LoadSave.SavePlane(writer, text.Plane)) return false;
                if (!LoadSave.SaveString(writer, text.TextString)) return false;
                writer.Write(text.Height);
                writer.Write((byte)text.Alignment);
                if (!LoadSave.SaveCor(writer, text.Color)) return false;
                writer.Write(text.StyleName);
                return true;
            }
            catch {
                return false;
            }
        }
        public static bool ReadText( BinaryReader reader, out Text text ) {
            text = null;
            try {
                string id = reader.ReadString();
                if (id != "text") return false;
                byte version = reader.ReadByte();
                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;
                string text2;
                if (!LoadSave.ReadString(reader, out text2)) return false;
                double height = reader.ReadDouble();
                Text.alignmentType alignment = (Text.alignmentType) reader.ReadByte();
                Color cor;
                if (!LoadSave.ReadCor(reader, out cor)) return false;
                text = new Text(plane, text2, height ) { Alignment = alignment};
                text.Color = cor;
                text.ColorMethod = colorMethodType.byEntity;
                if (version >= 1) {
                    text.StyleName = reader.ReadString();
                }
                return true;
            }
            catch {
                return false;
            }
        }


        public static bool SaveMultilineText(BinaryWriter writer, MultilineText multiLineText)
        {
            try
            {
                writer.Write("multilinetext");
                writer.Write((byte)0);      // versao
                if (!LoadSave.SavePlane(writer, multiLineText.Plane)) return false;
                if (!LoadSave.SaveString(writer, multiLineText.TextString)) return false;
                writer.Write(multiLineText.RectWidth);
                writer.Write(multiLineText.Height);
                writer.Write(multiLineText.LineSpaceDistance);
                if (!LoadSave.SaveString(writer, multiLineText.Contents)) return false;
                writer.Write(multiLineText.WidthFactors.Length);
                foreach (double value in multiLineText.WidthFactors)
                    writer.Write(value);
                writer.Write(multiLineText.Wrap);
                writer.Write((byte)multiLineText.Alignment );
                if (!LoadSave.SaveCor(writer, multiLineText.Color)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool ReadMultilineText(BinaryReader reader, out MultilineText multiLineText)
        {
            multiLineText = null;
            try
            {
                string id = reader.ReadString();
                if (id != "multilinetext") return false;
                byte version = reader.ReadByte();
                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;
                string text;
                if (!LoadSave.ReadString(reader, out text)) return false;
                double rectWidth = reader.ReadDouble();
                double height = reader.ReadDouble();
                double lineSpaceDistance = reader.ReadDouble();
                multiLineText = new MultilineText(plane, text, rectWidth, height, lineSpaceDistance);
                string contents;
                if (!LoadSave.ReadString(reader, out contents)) return false;
                multiLineText.Contents = contents;
                int nWidthFactor = reader.ReadInt32();
                double[] widthFactor = new double[nWidthFactor];
                for (int i = 0; i < nWidthFactor; i++)
                    widthFactor[i] = reader.ReadDouble();
                multiLineText.WidthFactors = widthFactor;
                multiLineText.Wrap = reader.ReadBoolean();
                multiLineText.Alignment = (Text.alignmentType)reader.ReadByte();
                Color cor;
                if (!LoadSave.ReadCor(reader, out cor)) return false;
                multiLineText.Color = cor;
                multiLineText.ColorMethod = colorMethodType.byEntity;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SaveAttribute(BinaryWriter writer, Attribute attribute)
        {
            try
            {
                writer.Write("attribute");
                writer.Write((byte)0);      // versao
                if (!LoadSave.SavePlane(writer, attribute.Plane)) return false;
                if (!LoadSave.SavePoint3D(writer, attribute.InsertionPoint)) return false;
                writer.Write(attribute.Tag);
                writer.Write(attribute.Value);
                writer.Write(attribute.Height);
                writer.Write((byte)attribute.Alignment);
                if (!LoadSave.SaveCor(writer, attribute.Color)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool ReadAttribute(BinaryReader reader, out Attribute attribute)
        {
            attribute = null;
            try
            {
                string id = reader.ReadString();
                if (id != "attribute") return false;
                byte version = reader.ReadByte();
                Plane plane;
                if (!LoadSave.ReadPlane(reader, out plane)) return false;
                Point3D insertionPoint;
                if (!LoadSave.ReadPoint3D(reader, out insertionPoint)) return false;
                string tag = reader.ReadString();
                string value = reader.ReadString();
                double height = reader.ReadDouble();
                Text.alignmentType alignment = (Text.alignmentType)reader.ReadByte();
                Color cor;
                if (!LoadSave.ReadCor(reader, out cor)) return false;
                attribute = new Attribute(plane, insertionPoint, tag, value, height) { Alignment = alignment };
                attribute.Color = cor;
                attribute.ColorMethod = colorMethodType.byEntity;
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
