/*
 * Models a weld between two parts identified by integer IDs. It is either a simple weld with an
 * upper and a lower side, or a polygon of points, and it can carry an optional plane. Copy, move,
 * rotate and mirror apply to both the plane (when present) and the polygon. Persistence writes a
 * signature string and a version byte, and reading picks one of two record layouts from that byte.
 * Clash detection asks WeldMesh for the welded lines of this weld and of every weld in the current
 * model's collection, then compares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using TkWelds;
using DorviNia;

namespace TkClasses
{
    public class TkSolda
    {
        /// <summary>
        /// Integer IDs of the main and the secondary part. ReadNewFormat replaces them with the
        /// values stored in Identificador.
        /// </summary>
        private int mainPart;
        private int secnPart;

        public TkIdentificador Identificador { get; set; }

        public enum WeldTipologyEnum { Weld, Polygon };

        //
        // A solda pode ser do tipo simples (um sinal, dois lados)
        // ou do tipo Polygonal
        //

        public LadoDaSolda Above { get; set; } = new LadoDaSolda();

        public LadoDaSolda Below { get; set; } = new LadoDaSolda();

        /// <summary>
        /// Optional plane. It stays null for template welds and polygon welds, so every geometry
        /// method checks it before use.
        /// </summary>
        private Plane weldPlane = null;

        public WeldTipologyEnum WeldTipology { get; set; } = WeldTipologyEnum.Weld;
        
        public WeldPolygon Polygon { get; set; } = null;

        public string ReferenceText = TkSoldaDefault.ReferenceText;
        public TeklaWeldData TeklaData { get; set; } = new TeklaWeldData();

        /// <summary>
        /// SaveToFile writes this first, and ReadFromFile compares it to reject streams that do not
        /// start with a weld record.
        /// </summary>
        readonly string assinatura = "tkSolda";

        /// <summary>
        /// Clones the given plane so later Move, Rotate or Mirror calls on this weld leave the
        /// caller's instance untouched. The weld starts with an empty polygon.
        /// </summary>
        public TkSolda(int mainPart, int secnPart, Plane weldPlane = null)
        {
            Identificador = new TkIdentificador();
            WeldTipology = WeldTipologyEnum.Weld;
            this.mainPart = mainPart;
            this.secnPart = secnPart;

            if (weldPlane != null)
                this.weldPlane = (Plane)weldPlane.Clone();

            Polygon = new WeldPolygon();
        }

        // solda modelo, sem partes nem plano (configuracoes de solda)
        public TkSolda() : this(0, 0, (Plane)null)
        {
        }

        /// <summary>
        /// Polygon welds use only the upper side. The lower side is set to Nenhuma with size zero,
        /// so ToString prints a single size, and weldPlane stays null.
        /// </summary>
        public TkSolda(int mainPart, int secnPart, Point3D[] weldPoints)
        {
            Identificador = new TkIdentificador();
            this.mainPart = mainPart;
            this.secnPart = secnPart;
            WeldTipology = WeldTipologyEnum.Polygon;
            Polygon = new WeldPolygon(weldPoints.ToList());
            Below.Type = TkWelds.WeldTypes.WeldTypeEnum.Nenhuma;
            Below.Size = 0.0;
        }

        public double SizeAbove
        {
            get { return Above.Size; }
            set { Above.Size = value; }
        }

        public double SizeBelow
        {
            get { return Below.Size; }
            set { Below.Size = value; }
        }

        //
        // Verifica se esta solda esta por cima de outra
        //
        public bool OverwritesOtherWeld(out TkSolda WeldClash)
        {
            WeldClash = null;
            
            TkWelds.LineCollection lines = WeldMesh.GetWeldedLines(this);

            TkSolda[] weldsToCompare = TkModel.Current.Welds.AllWelds;

            foreach (TkSolda ws in weldsToCompare)
            {
                // Only welds that share the main part, or share the secondary part, are compared.
                // The first pair of coinciding lines, in either direction, ends the search and
                // reports that weld.
                if (ws.WeldMainPart == this.WeldMainPart ||
                     ws.WeldSecnPart == this.WeldSecnPart )
                {
                    TkWelds.LineCollection wslines = WeldMesh.GetWeldedLines(ws);

                    foreach (devDept.Eyeshot.Entities.Line l1 in lines)
                    {
                        foreach (devDept.Eyeshot.Entities.Line l2 in wslines)
                        {
                            if (DuasLinhasIguais(l1, l2))
                            {
                                WeldClash = ws;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override string ToString()
        {
            string s = "Weld " + Above.Size.ToString();
            // A lower size is appended only when it is positive and its type is not Nenhuma. For
            // example, Above 6 and Below 4 give "Weld 6-4", while a polygon weld gives "Weld 6".
            if (Below.Size > 0.0 && Below.Type != WeldTypes.WeldTypeEnum.Nenhuma)
                s += "-" + Below.Size.ToString();

            return s;
        }

        //
        // Insere a solda em todos os ViewPorts e no Model
        //
        public void Insert()
        {
            // The welds collection takes a list, so the single weld is wrapped in a one-item list;
            // Remove does the same.
            List<TkSolda> weldSaved = new List<TkSolda>();
            weldSaved.Add(this);
            TkModel.Current.Welds.Add(weldSaved);
        }

        //
        // Remove weld
        //
        public void Remove()
        {
            List<TkSolda> weldToRemove = new List<TkSolda>();
            weldToRemove.Add(this);
            TkModel.Current.Welds.Remove(weldToRemove);
        }


        // Copia os parametros principais de SOLDAS
        public void CopyMainParametrosFrom(TkSolda otherWeld)
        {
            // Copies both sides, the reference text and a copy of the Tekla data. Part IDs, plane,
            // polygon and tipology are left unchanged; GetCopy sets those separately.
            Above.CopyParametrosFrom(otherWeld.Above);
            Below.CopyParametrosFrom(otherWeld.Below);        
            this.ReferenceText = otherWeld.ReferenceText;
            this.TeklaData = otherWeld.TeklaData.GetCopy();
        }

        // Cria uma copia
        public TkSolda GetCopy(int mainID, int secID)
        {
            // The constructor clones weldPlane and the polygon is copied as well, so the new weld
            // shares no geometry objects with this one.
            TkSolda ws = new TkSolda(mainID, secID, weldPlane);
            ws.Polygon = this.Polygon.GetCopy();
            ws.WeldTipology = this.WeldTipology;
            ws.CopyMainParametrosFrom(this);
            return ws;
        }

        public void Move(double dx, double dy, double dz)
        {
            if (weldPlane != null)
                weldPlane.Translate(dx, dy, dz);
            Polygon.Move(dx, dy, dz);
        }

        public void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            // Only the plane takes radians, so 90 degrees becomes about 1.5708 here.
            // Polygon.Rotate still receives the angle in degrees.
            double rad = (angGraus * Math.PI) / 180;
            if (weldPlane != null)
                weldPlane.Rotate(rad, vector, origem);
            Polygon.Rotate(angGraus, vector, origem);
        }

        public void Mirror(Plane planoMirror)
        {
            // WeldPlane returns a clone, and the mirrored result is stored back through the
            // setter.
            if (weldPlane != null)
                WeldPlane = TsGeometry.PlaneMirror(WeldPlane, planoMirror);
            Polygon.Mirror(planoMirror);
        }

        // main e sec passem a ser sempre inteiros
        public int WeldMainPart
        {
            get { return mainPart; }
        }

        public int WeldSecnPart
        {
            get { return secnPart; }
        }

        public Plane WeldPlane
        {
            // The getter hands out a clone so callers cannot move the stored plane. The setter
            // keeps the given instance as it is.
            get { if (weldPlane != null) return (Plane)weldPlane.Clone(); else return null; }
            set { weldPlane = value; }
        }

        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Record layout is: signature, version 3, the two part IDs, upper side, lower
                // side, plane, identifier, tipology byte, polygon, reference text, Tekla data.
                // ReadNewFormat reads in exactly this order.
                writer.Write(assinatura);
                writer.Write((byte)3);

                writer.Write(mainPart);  // int partes
                writer.Write(secnPart);

                // Each ok && step skips the remaining Save calls once one reports failure. Any
                // exception makes the whole method return false.
                bool ok = true;
                ok = ok && Above.Save(writer);
                ok = ok && Below.Save(writer);
                ok = ok && LoadSave.SavePlane(writer, weldPlane);

                // The part IDs are copied into the identifier before saving, so both places where
                // the record holds the IDs agree.
                Identificador.PartMainID = mainPart;
                Identificador.PartSecID = secnPart;
                ok = ok && Identificador.Save(writer);

                writer.Write((byte)WeldTipology);

                ok = ok && Polygon.Save(writer);

                writer.Write(ReferenceText);
                ok = ok && TeklaData.Save(writer);

                return ok;
            }
            catch
            {
                return false;
            }
        }

        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                string s = reader.ReadString();
                if (s != assinatura)
                    return false;

                byte versao = reader.ReadByte();

                // Versions 0 to 2 use the older layout. Version 3 and any higher value are read
                // with the current layout.
                if (versao < 3)
                    return ReadOldFormat(reader, versao);
                else
                    return ReadNewFormat(reader, versao);
            }
            catch
            {
                return false;
            }
        }

        private bool ReadNewFormat(BinaryReader reader, byte versao)
        {
            try
            {
                bool ok = true;
                mainPart = reader.ReadInt32();
                secnPart = reader.ReadInt32();

                ok = ok && Above.Load(reader);
                ok = ok && Below.Load(reader);
                ok = ok && LoadSave.ReadPlane(reader, out weldPlane);

                // TkIdentificador.Load returns a new object, and a null result marks the read as
                // failed.
                Identificador = TkIdentificador.Load(reader);
                ok = ok && Identificador != null;

                // para garantia do unique name no model em caso de erro na gravacao de uma solda
                mainPart = Identificador.PartMainID;
                secnPart = Identificador.PartSecID;

                // The byte is cast straight to the enum: 0 is Weld and 1 is Polygon.
                WeldTipology = (WeldTipologyEnum)reader.ReadByte();
                
                ok = ok && Polygon.Load(reader);

                ReferenceText = reader.ReadString();
                ok = ok && TeklaData.Load(reader);

                return ok;

            }
            catch
            {
                return false;
            }
        }


        private bool ReadOldFormat(BinaryReader reader, byte versao)
        {
            try
            {
                // The old layout stores the identifier first and the part IDs after it, and has no
                // separate side records. Angles and Tekla data are filled into this weld by the
                // OldSoldaFormatFile helpers.
                TkIdentificador identificador;
                bool ok = OldSoldaFormatFile.ReadOldFormatIdentificador(reader, versao, out identificador);
                Identificador = identificador;

                mainPart = reader.ReadInt32();
                secnPart = reader.ReadInt32(); // int partes
                ok = ok && LoadSave.ReadPlane(reader, out weldPlane);

                WeldTipology = (WeldTipologyEnum)reader.ReadByte();
                // Old records keep the weld position as a byte right after the tipology.
                TeklaData.Position = (TeklaWeldData.WeldPositionEnum)reader.ReadByte();

                WeldPolygon pol = null;
                ok = ok && OldSoldaFormatFile.LoadPolygon(reader, out pol);
                Polygon = pol;

                ok = ok && OldSoldaFormatFile.LoadAngles(reader, this);

                ok = ok && OldSoldaFormatFile.LoadTeklaData1(reader, this);

                ok = ok && OldSoldaFormatFile.LoadTeklaData2(reader, this);

                return ok;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lines match when their ends coincide in the same or in reversed order, so A→B equals
        /// B→A.
        /// </summary>
        internal static bool DuasLinhasIguais(Line l1, Line l2)
        {
            if (PointsIguais(l1.StartPoint, l2.StartPoint)
             && PointsIguais(l1.EndPoint, l2.EndPoint))
            {
                return true;
            }
            else if (PointsIguais(l1.StartPoint, l2.EndPoint)
                    && PointsIguais(l1.EndPoint, l2.StartPoint))
            {
                return true;
            }
            else
                return false;
        }

        internal static bool PointsIguais(Point3D p1, Point3D p2)
        {
            // Points count as equal when closer than 0.1 model units: 0.05 apart matches, 0.1
            // apart does not.
            return (p1.DistanceTo(p2) < 0.1);
        }
    }
}
