using System.Collections.Generic;
using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace DorviNia
{
    /// <summary>
    /// Reads and writes block definitions and the references that insert them, as tagged records
    /// like the other LoadSave* classes. A block's entities are full LoadSave entity records.
    /// </summary>
    public class LoadSaveBlocks
    {
        public static bool SaveBlock(BinaryWriter writer, Block block)
        {
            try
            {
                writer.Write("block");
                writer.Write((byte)0);
                if (!LoadSave.SaveString(writer, block.Name)) return false;

                // Only the kinds LoadSave knows are written, so the count is taken from them.
                List<Entity> list = new List<Entity>();
                foreach (Entity ent in block.Entities)
                    if (LoadSave.GetTypeEntity(ent) != TypeEntity.unknown) list.Add(ent);
                writer.Write(list.Count);
                foreach (Entity ent in list)
                {
                    bool sub;
                    if (!LoadSave.SaveEntity(writer, ent, out sub)) return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The block's entities keep the line types and layers they were saved with.
        /// </summary>
        public static bool ReadBlock(BinaryReader reader, ref Block block)
        {
            try
            {
                if (reader.ReadString() != "block") return false;
                byte ver = reader.ReadByte();
                string name;
                if (!LoadSave.ReadString(reader, out name)) return false;

                Block bl = new Block(name);
                int n = reader.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    Entity ent;
                    if (!LoadSave.ReadEntity(reader, out ent, true, true)) return false;
                    bl.Entities.Add(ent);
                }
                block = bl;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Record: tag, version, block name, the 3x4 placement matrix (row by row), colour, the
        /// attribute values (tag and value) and the line-type and layer names.
        /// </summary>
        public static bool SaveBlockReference(BinaryWriter writer, BlockReference br)
        {
            try
            {
                writer.Write("blockreference");
                writer.Write((byte)0);
                if (!LoadSave.SaveString(writer, br.BlockName)) return false;
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 4; j++)
                        writer.Write(br.Transformation[i, j]);
                if (!LoadSave.SaveCor(writer, br.Color)) return false;
                writer.Write((byte)br.ColorMethod);

                writer.Write(br.Attributes.Count);
                foreach (KeyValuePair<string, AttributeReference> pair in br.Attributes)
                {
                    if (!LoadSave.SaveString(writer, pair.Key)) return false;
                    if (!LoadSave.SaveString(writer, pair.Value.Value)) return false;
                }

                if (!LoadSave.SaveString(writer, br.LineTypeName)) return false;
                if (!LoadSave.SaveString(writer, br.LayerName)) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ReadBlockReference(BinaryReader reader, out BlockReference br, bool AddLineTypes, bool AddLayers)
        {
            br = null;
            try
            {
                if (reader.ReadString() != "blockreference") return false;
                byte ver = reader.ReadByte();
                string blockName;
                if (!LoadSave.ReadString(reader, out blockName)) return false;
                Transformation t = new Transformation();
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 4; j++)
                        t[i, j] = reader.ReadDouble();
                System.Drawing.Color c;
                if (!LoadSave.ReadCor(reader, out c)) return false;
                colorMethodType cm = (colorMethodType)reader.ReadByte();

                BlockReference b = new BlockReference(t, blockName);
                b.Color = c;
                b.ColorMethod = cm;

                int n = reader.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    string tag, value;
                    if (!LoadSave.ReadString(reader, out tag)) return false;
                    if (!LoadSave.ReadString(reader, out value)) return false;
                    b.Attributes[tag] = new AttributeReference(value);
                }

                string lineType, layer;
                if (!LoadSave.ReadString(reader, out lineType)) return false;
                if (!LoadSave.ReadString(reader, out layer)) return false;
                if (AddLineTypes && lineType != null)
                {
                    b.LineTypeName = lineType;
                    b.LineTypeMethod = colorMethodType.byEntity;
                }
                if (AddLayers && layer != null) b.LayerName = layer;

                br = b;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
