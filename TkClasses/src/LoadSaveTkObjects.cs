/*
 * Turns a stored integer type code into a new, empty TkObject of the matching class, and reads and
 * writes TkPosition and TkContour records on binary streams. CreateTkObject tries its built-in
 * switch first and asks the optional CreateTkMacroObject hook only when the switch gives nothing.
 * Each Read/Save pair must keep the same field order and widths, or every value after the first
 * mismatch is read wrongly. The read methods catch any exception and return false with a null
 * output. The save methods return false on null input or on an exception.
 */
using System;
using System.IO;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot.Translators;
using DorviNia;
using System.Windows.Forms;

namespace TkClasses
{
    public class LoadSaveTkObjects
    {
        /// <summary>
        /// Default implementation returns null. A subclass assigned to the static property can
        /// create objects for type codes the built-in switch does not handle.
        /// </summary>
        public class cCreateTkMacroObject
        {
            public virtual TkMacro CreateTkMacroObject(DorviNia.LoadSave.IDObjectEnum tipoID)
            {
                return null;
            }
        }
        /// <summary>
        /// While this stays null, a code that matches no case makes CreateTkObject return null.
        /// </summary>
        static public cCreateTkMacroObject CreateTkMacroObject { get; set; }=null;

       

        static public TkObject CreateTkObject(int tipoID)
        {
            // The int is cast to the enum without a range check. A value that matches no case
            // leaves tk null.
            DorviNia.LoadSave.IDObjectEnum id = (DorviNia.LoadSave.IDObjectEnum)tipoID;
            TkObject tk = null;
            switch (id)
            {
                // Several codes map to classes with other names: BarraMista gives TkBarraViga and
                // TkGroupParafuso gives TkOldGroupParafuso.
                case DorviNia.LoadSave.IDObjectEnum.BarraMista: tk = new TkBarraViga() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.BarraTwin: tk = new TkBarraTwin() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.BarraPoly: tk = new TkBarraPoly() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkAssembly: tk = new TkAssembly() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkCircle: tk = new TkCircle() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkComponent: tk = new TkComponent() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkContourPlate: tk = new TkContourPlate() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkGroupParafuso:
                    {
                        tk = new TkOldGroupParafuso() as TkObject;
                    }
                    break;
                case DorviNia.LoadSave.IDObjectEnum.TkLine: tk = new TkLine() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkPonto: tk = new TkPonto() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkGrid: tk = new TkGrid() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkReferenceDrawing: tk = new TkReferenceDrawing() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkPlanoCorte: tk = new TkPlanoCorte() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkMacro: tk = new TkMacro() as TkObject; break;
                case DorviNia.LoadSave.IDObjectEnum.TkBoltGroup: tk = new TkBoltGroup() as TkObject; break;
            }

            // The hook runs only after the switch has produced nothing, so it cannot replace a
            // built-in code.
            if (tk == null&&CreateTkMacroObject!=null)
            {
                tk = CreateTkMacroObject.CreateTkMacroObject(id);
            }

            return tk;
        }

        /// <summary>
        /// Layout is byte plane, double plane offset, byte depth, double depth offset, byte
        /// rotation, double angle. A stream that ends early throws, and the catch turns that into
        /// position = null and false.
        /// </summary>
        static public bool ReadPosition(BinaryReader reader, out TkPosition position)
        {
            try
            {
                position = new TkPosition();
                // Bytes are cast to the enums without validation, so an unknown byte gives an
                // undefined enum value rather than a failure.
                position.Plano = (TkPosition.eTkVigaPlane)reader.ReadByte();
                position.DeslocPlane = reader.ReadDouble();
                position.Depth = (TkPosition.eTkVigaDepth)reader.ReadByte();
                position.DeslocDepth = reader.ReadDouble();
                position.Rotacao = (TkPosition.eTkRotation)reader.ReadByte();
                position.AngRotacao = reader.ReadDouble();
                return true;
            }
            catch
            {
                position = null;
                return false;
            }
        }
        static public bool SavePosition(BinaryWriter writer, TkPosition position)
        {
            if (position == null) return false;
            try
            {
                writer.Write((byte)position.Plano);
                writer.Write(position.DeslocPlane);
                writer.Write((byte)position.Depth);
                writer.Write(position.DeslocDepth);
                writer.Write((byte)position.Rotacao);
                writer.Write(position.AngRotacao);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Layout is an Int32 count followed by that many records: a Point3D read by LoadSave, a
        /// byte chamfer type, then the Raio, dx and dy doubles. A count of zero or less gives an
        /// empty contour and true.
        /// </summary>
        static public bool ReadTkContour(BinaryReader reader, out TkContour contour)
        {
            try
            {
                contour = new TkContour();
                Int32 count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    Point3D p = null;
                    // On this path the method returns false but leaves contour holding the points
                    // read so far, not null.
                    if (!LoadSave.ReadPoint3D(reader, out p)) return false;
                    TkContourPoint.eTipoChamfer tipo = (TkContourPoint.eTipoChamfer)reader.ReadByte();
                    TkContourPoint tkPoint = new TkContourPoint(p, tipo);
                    tkPoint.Raio = reader.ReadDouble();
                    tkPoint.dx = reader.ReadDouble();
                    tkPoint.dy = reader.ReadDouble();
                    contour.PointCollection.Points.Add(tkPoint);
                }
                return true;
            }
            catch
            {
                contour = null;
                return false;
            }
        }
        static public bool SaveTkContour(BinaryWriter writer, TkContour contour)
        {
            if (contour == null) return false;
            try
            {
                // The count comes first so the reader knows how many records follow. If a later
                // point fails, false is returned after the earlier records are already written.
                writer.Write(contour.PointCollection.Points.Count);
                foreach (TkContourPoint tk in contour.PointCollection.Points)
                {
                    if (!LoadSave.SavePoint3D(writer, tk)) return false;
                    writer.Write((byte)tk.Tipo);
                    writer.Write(tk.Raio);
                    writer.Write(tk.dx);
                    writer.Write(tk.dy);
                }
                return true;
            }
            catch { return false; }
        }
    }
}
