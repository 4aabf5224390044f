/*
 * Describes a hexagonal nut section from its across-flats size DiamExt, bore DiamInt and thickness
 * EspPorca. It provides validation, a labelled property list, an area in cm², a cross-section
 * region and binary persistence. CalcDiamExternoReal converts across-flats to across-corners, and
 * both the area and the hexagon outline depend on that conversion. SaveToFile and ReadFromFile
 * share one field order: ID, version byte, the three doubles, then the base class data.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;

namespace WeldeTia
{
    public class TkBitolaPorca : TkBitola
    {
        public double DiamExt { get; private set; }
        public double DiamInt { get; private set; }
        public double EspPorca { get; private set; }

        /// <summary>
        /// The base receives area 0, so a real area only comes from SetDefaultArea. EspPorca enters
        /// validation and the property list but neither the area nor the section.
        /// </summary>
        public TkBitolaPorca(string bitola, double diamExt, double diamInt, double espPorca)
            :base(bitola, 0, TkBitola.eTipoBitola.Laminado)
        {
            DiamExt = diamExt;
            DiamInt = diamInt;
            EspPorca = espPorca;
        }

        public TkBitolaPorca()
            :base()
        {

        }

        public override bool IsValida()
        {
            // Rejects a bore that is not smaller than the outer size, and any thickness of 3 mm or
            // less.
            if (DiamExt <= DiamInt || EspPorca <= 3) return false;
            return true;
        }

        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            nomes.Add("Diam Ext.");
            nomes.Add("Diam Int.");
            nomes.Add("Thickness");
            props.Add(DiamExt);
            props.Add(DiamInt);
            props.Add(EspPorca);
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
        }

        public override void SetDefaultArea()
        {
            // Half the across-corners size, which is the hexagon's circumradius.
            double DiamExtReal = CalcDiamExternoReal() / 2;
            // Hexagon area is 6·r²·√3/4 with r = half the across-corners size; for DiamExt 20 that
            // is about 346.4 mm².
            double areaEx = 6 * DiamExtReal * DiamExtReal * Math.Sqrt(3) / 4;//Area do examagono
            double areTube = Math.PI * DiamInt * DiamInt / 4;
            // Hexagon minus bore, divided by 100 to turn mm² into cm². With DiamExt 20 and DiamInt
            // 10: (346.4 - 78.5) / 100 ≈ 2.68.
            this.area = (areaEx - areTube) / 100.0;
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = DiamExt;//GetSecaoTransversal retorna os poligonos no plano XY
            Largura = DiamExt;
        }

        private double CalcDiamExternoReal()
        {
            // Across-flats to across-corners: 20 / cos 30° ≈ 23.09.
            return DiamExt / Math.Cos(30.0 * Math.PI / 180.0);
        }

        public override Region GetSecaoTransversal()
        {
            double diamExterno = CalcDiamExternoReal();

            LinearPath exterior = Poligono(6, diamExterno / 2);
            // The bore is drawn as a 10-sided outline, not a true circle.
            LinearPath interior = Poligono(10, DiamInt / 2);

            Region secao = new Region(new ICurve[] { exterior, interior }, Plane.XY, false);

            return secao;
        }

        public override int GetLoadSaveID()
        {
            return 71;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // The ID goes first so ReadFromFile can reject a record of another shape. An
                // exception anywhere becomes a false return.
                writer.Write(GetLoadSaveID());
                byte versao = 0;
                writer.Write(versao);

                double[] doubles = new double[] { DiamExt, DiamInt, EspPorca };

                int num = doubles.Length;
                for (int i = 0; i < num; i++) writer.Write(doubles[i]);

                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }

        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int loadID = reader.ReadInt32();
                if (loadID != GetLoadSaveID()) return false;

                // Read only to advance the stream; nothing below depends on its value.
                int versao = reader.ReadByte();

                DiamExt = reader.ReadDouble();
                DiamInt = reader.ReadDouble();
                EspPorca = reader.ReadDouble();

                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }
}
