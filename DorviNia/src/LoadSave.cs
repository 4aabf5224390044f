using System;
using System.Drawing;
using System.IO;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Attribute = devDept.Eyeshot.Entities.Attribute;

namespace DorviNia
{
    /// <summary>
    /// Kinds of entity that LoadSave can write and read back.
    /// </summary>
    public enum TypeEntity
    {
        unknown = 0,
        line,
        circle,
        arc,
        linearPath,
        compositeCurve,
        mesh,
        text,
        multilineText,
        attribute,
        linearDim,
        radialDim,
        diametricDim,
        angularDim,
        leader,
        blockReference
    }

    /// <summary>
    /// Binary persistence of the project's objects. A file is the string "Zalnovan" followed by
    /// the object's own record, which starts with its Int32 ID (IDObjectEnum), so
    /// LoadSaveUtil.IsZalnovanFileFormat can tell the kind of a file from its first bytes.
    /// Every helper returns false instead of throwing.
    /// </summary>
    public static class LoadSave
    {
        public const string Assinatura = "Zalnovan";

        /// <summary>
        /// Type codes written as Int32 at the head of each object record (GetLoadSaveID).
        /// </summary>
        public enum IDObjectEnum
        {
            TkPeca = 1,
            TkPlanoCorte = 2,
            TkAssembly = 3,
            TkBarra = 4,
            BarraMista = 5,
            BarraPoly = 6,
            BarraTwin = 7,
            TkBitolaIW = 9,
            TkBitolaL = 10,
            TkBitolaU = 11,
            TkBitolaUE = 12,
            TkBitolaBarra = 13,
            TkBitolaBarraRedonda = 14,
            TkBitolaTuboRedondo = 15,
            TkBitolaTuboRetangular = 16,
            TkBitolaT = 17,
            TkBitolaZ = 18,
            TkCircle = 19,
            TkComponent = 20,
            TkContourPlate = 21,
            TkGrid = 22,
            Grids = 23,
            TkGroupParafuso = 24,
            TkLine = 25,
            TkMaterial = 26,
            TkPonto = 27,
            TkModel = 28,
            TkFiltro = 29,
            TkFiltro2 = 30,
            TkView = 31,
            PlanoTrabalho = 32,
            TabelaBitolas = 33,
            TabelaMateriais = 34,
            TsBoltStd = 35,
            TsWasherStd = 36,
            TsNutStd = 37,
            TsBoltsCatalog = 38,
            TsEntitiesCollection = 39,
            TkReferenceDrawing = 40,
            TkMacro = 41,
            TkBitolaIW2 = 55,
            TkBoltGroup = 58,
            TkBitolaPorca = 71,
            TkBitolaArruela = 72,
            TkBitolaArruelaQuadrada = 73
        }

        #region Whole file

        public static bool Save(ITsLoadSave_R1 obj, string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(Assinatura);
                bool ok = obj.SaveToFile(writer);
                writer.Flush();
                stream.Close();
                return ok;
            }
            catch
            {
                if (stream != null) stream.Close();
                return false;
            }
        }

        public static bool Load(ITsLoadSave_R1 obj, string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(stream);
                bool ok = reader.ReadString() == Assinatura && obj.ReadFromFile(reader);
                stream.Close();
                return ok;
            }
            catch
            {
                if (stream != null) stream.Close();
                return false;
            }
        }

        #endregion

        #region Primitives

        /// <summary>
        /// A flag tells whether a string follows, so null strings round-trip.
        /// </summary>
        public static bool SaveString(BinaryWriter writer, string s)
        {
            try
            {
                writer.Write(s != null);
                if (s != null) writer.Write(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ReadString(BinaryReader reader, out string s)
        {
            s = null;
            try
            {
                if (reader.ReadBoolean()) s = reader.ReadString();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SaveCor(BinaryWriter writer, Color cor)
        {
            try
            {
                writer.Write(cor.ToArgb());
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ReadCor(BinaryReader reader, out Color cor)
        {
            cor = Color.Empty;
            try
            {
                cor = Color.FromArgb(reader.ReadInt32());
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SavePoint3D(BinaryWriter writer, Point3D p)
        {
            try
            {
                writer.Write(p.X);
                writer.Write(p.Y);
                writer.Write(p.Z);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ReadPoint3D(BinaryReader reader, out Point3D p)
        {
            p = null;
            try
            {
                double x = reader.ReadDouble();
                double y = reader.ReadDouble();
                double z = reader.ReadDouble();
                p = new Point3D(x, y, z);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A plane is a flag (false for a null plane, which the callers keep for "no plane"), then
        /// its origin and its X and Y axes.
        /// </summary>
        public static bool SavePlane(BinaryWriter writer, Plane plane)
        {
            try
            {
                writer.Write(plane != null);
                if (plane == null) return true;
                return SavePoint3D(writer, plane.Origin)
                    && SavePoint3D(writer, plane.AxisX)
                    && SavePoint3D(writer, plane.AxisY);
            }
            catch
            {
                return false;
            }
        }

        public static bool ReadPlane(BinaryReader reader, out Plane plane)
        {
            plane = null;
            try
            {
                if (!reader.ReadBoolean()) return true;
                Point3D origin, axisX, axisY;
                if (!ReadPoint3D(reader, out origin)) return false;
                if (!ReadPoint3D(reader, out axisX)) return false;
                if (!ReadPoint3D(reader, out axisY)) return false;
                plane = new Plane(origin, new Vector3D(axisX.X, axisX.Y, axisX.Z), new Vector3D(axisY.X, axisY.Y, axisY.Z));
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Entities

        /// <summary>
        /// Subclasses are tested before their bases (Arc before Circle, the texts before Text,
        /// the dimensions before their base).
        /// </summary>
        public static TypeEntity GetTypeEntity(Entity ent)
        {
            if (ent is Line) return TypeEntity.line;
            if (ent is Arc) return TypeEntity.arc;
            if (ent is Circle) return TypeEntity.circle;
            if (ent is LinearPath) return TypeEntity.linearPath;
            if (ent is CompositeCurve) return TypeEntity.compositeCurve;
            if (ent is Mesh) return TypeEntity.mesh;
            if (ent is MultilineText) return TypeEntity.multilineText;
            if (ent is Attribute) return TypeEntity.attribute;
            if (ent is Text) return TypeEntity.text;
            if (ent is LinearDim) return TypeEntity.linearDim;
            if (ent is DiametricDim) return TypeEntity.diametricDim;
            if (ent is RadialDim) return TypeEntity.radialDim;
            if (ent is AngularDim) return TypeEntity.angularDim;
            if (ent is Leader) return TypeEntity.leader;
            if (ent is BlockReference) return TypeEntity.blockReference;
            return TypeEntity.unknown;
        }

        /// <summary>
        /// Writes the kind (Int32) and then the entity's own record. subEntidades tells whether
        /// the record holds nested entity records (composite curves).
        /// </summary>
        public static bool SaveEntity(BinaryWriter writer, Entity ent, out bool subEntidades)
        {
            subEntidades = false;
            try
            {
                TypeEntity tipo = GetTypeEntity(ent);
                if (tipo == TypeEntity.unknown) return false;
                writer.Write((int)tipo);
                switch (tipo)
                {
                    case TypeEntity.line: return LoadSaveEntities.SaveLine(writer, (Line)ent);
                    case TypeEntity.circle: return LoadSaveEntities.SaveCircle(writer, (Circle)ent);
                    case TypeEntity.arc: return LoadSaveEntities.SaveArc(writer, (Arc)ent);
                    case TypeEntity.linearPath: return LoadSaveEntities.SaveLinearPath(writer, (LinearPath)ent);
                    case TypeEntity.compositeCurve:
                        subEntidades = true;
                        return LoadSaveEntities.SaveCompositeCurve(writer, (CompositeCurve)ent);
                    case TypeEntity.mesh: return LoadSaveEntities.SaveMesh(writer, (Mesh)ent);
                    case TypeEntity.text: return LoadSaveText.SaveText(writer, (Text)ent);
                    case TypeEntity.multilineText: return LoadSaveText.SaveMultilineText(writer, (MultilineText)ent);
                    case TypeEntity.attribute: return LoadSaveText.SaveAttribute(writer, (Attribute)ent);
                    case TypeEntity.linearDim: return LoadSaveDimensions.SaveLinearDim(writer, (LinearDim)ent);
                    case TypeEntity.radialDim: return LoadSaveDimensions.SaveRadialDim(writer, (RadialDim)ent);
                    case TypeEntity.diametricDim: return LoadSaveDimensions.SaveDiametricDim(writer, (DiametricDim)ent);
                    case TypeEntity.angularDim: return LoadSaveDimensions.SaveAngularDim(writer, (AngularDim)ent);
                    case TypeEntity.leader: return LoadSaveDimensions.SaveLeader(writer, (Leader)ent);
                    case TypeEntity.blockReference: return LoadSaveBlocks.SaveBlockReference(writer, (BlockReference)ent);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads what SaveEntity wrote. The two flags say whether the stored line type and layer
        /// are applied to the entity.
        /// </summary>
        public static bool ReadEntity(BinaryReader reader, out Entity ent, bool addLineTypes, bool addLayers)
        {
            ent = null;
            try
            {
                TypeEntity tipo = (TypeEntity)reader.ReadInt32();
                bool ok = false;
                switch (tipo)
                {
                    case TypeEntity.line: { Line e; ok = LoadSaveEntities.ReadLine(reader, out e, addLineTypes, addLayers); ent = e; break; }
                    case TypeEntity.circle: { Circle e; ok = LoadSaveEntities.ReadCircle(reader, out e, addLineTypes, addLayers); ent = e; break; }
                    case TypeEntity.arc: { Arc e; ok = LoadSaveEntities.ReadArc(reader, out e, addLineTypes, addLayers); ent = e; break; }
                    case TypeEntity.linearPath: { LinearPath e; ok = LoadSaveEntities.ReadLinearPath(reader, out e, addLineTypes, addLayers); ent = e; break; }
                    case TypeEntity.compositeCurve: { CompositeCurve e; ok = LoadSaveEntities.ReadCompositeCurve(reader, out e, addLineTypes, addLayers); ent = e; break; }
                    case TypeEntity.mesh: { Mesh e; ok = LoadSaveEntities.ReadMesh(reader, out e); ent = e; break; }
                    case TypeEntity.text: { Text e; ok = LoadSaveText.ReadText(reader, out e); ent = e; break; }
                    case TypeEntity.multilineText: { MultilineText e; ok = LoadSaveText.ReadMultilineText(reader, out e); ent = e; break; }
                    case TypeEntity.attribute: { Attribute e; ok = LoadSaveText.ReadAttribute(reader, out e); ent = e; break; }
                    case TypeEntity.linearDim: { LinearDim e; ok = LoadSaveDimensions.ReadLinearDim(reader, out e); ent = e; break; }
                    case TypeEntity.radialDim: { RadialDim e; ok = LoadSaveDimensions.ReadRadialDim(reader, out e); ent = e; break; }
                    case TypeEntity.diametricDim: { DiametricDim e; ok = LoadSaveDimensions.ReadDiametricDim(reader, out e); ent = e; break; }
                    case TypeEntity.angularDim: { AngularDim e; ok = LoadSaveDimensions.ReadAngularDim(reader, out e); ent = e; break; }
                    case TypeEntity.leader: { Leader e; ok = LoadSaveDimensions.ReadLeader(reader, out e); ent = e; break; }
                    case TypeEntity.blockReference: { BlockReference e; ok = LoadSaveBlocks.ReadBlockReference(reader, out e, addLineTypes, addLayers); ent = e; break; }
                }
                if (!ok) ent = null;
                return ok;
            }
            catch
            {
                ent = null;
                return false;
            }
        }

        #endregion
    }
}
