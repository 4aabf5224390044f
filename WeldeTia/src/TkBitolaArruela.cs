/*
 * Describes a round washer by outer diameter, hole diameter and thickness, all in mm. The
 * constructor passes an area of 0 so that the base Area getter computes the ring area from the
 * diameters. The section is a 12-sided outer outline with a 12-sided inner one. Saving writes its
 * own tagged block and then the base block, taking the tag from the virtual GetLoadSaveID, so a
 * subclass that overrides only that method reuses this layout under its own tag.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;
using TkLanguages;


namespace WeldeTia
{
    public class TkBitolaArruela : TkBitola
    {

        public double DiamExt { get; private set; }
        public double DiamInt { get; private set; }
        public double EspArr { get; private set; }


        public TkBitolaArruela(String bitola, double diamExt, double diamInt, double espArr) :
            base(bitola, 0, eTipoBitola.Laminado)
        {
            this.DiamExt = diamExt;
            this.DiamInt = diamInt;
            this.EspArr = espArr;

        }
        //****************************************
        public TkBitolaArruela()
        {
        }
        //****************************************
        public override bool IsValida()
        {
            // Requires a hole smaller than the outer diameter and a thickness above 1 mm.
            return DiamExt > DiamInt && EspArr > 1;
        }
        //****************************************
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            nomes.Add("Diam Ext.");
            nomes.Add("Diam Int.");
            nomes.Add("Thickness");

            props.Add(this.DiamExt);
            props.Add(this.DiamInt);
            props.Add(this.EspArr);

            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // Ring area in mm², divided by 100 to give cm². For example, diameters 40 and 22 give
            // 1256.6 − 380.1 = 876.5 mm², stored as 8.77.
            double Area1 = (Math.PI * DiamExt * DiamExt) / 4;
            double Area2 = (Math.PI * DiamInt * DiamInt) / 4;

            area = ((Area1 - Area2) / 100);
        }
        //****************************************
        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = DiamExt;
            Largura = DiamExt;
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {
            LinearPath L1, L2;


            // Both outlines use 12 faces regardless of NumFacesSecaoRedonda.
            L1 = Poligono(12, DiamExt / 2);
            L2 = Poligono(12, DiamInt / 2);

            // The outer and inner paths are passed together as the contours of one Region.
            Region secPlate1 = new Region(new ICurve[] { L1, L2 }, Plane.XY, false);

            return secPlate1;
        }


        //*******************************************************************
        public override int GetLoadSaveID()
        {
            return 72;
        }
        //*******************************************************************
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // Written through the virtual GetLoadSaveID, so TkBitolaArruelaQuadrada stores 73
                // here instead of 72.
                writer.Write(this.GetLoadSaveID());
                writer.Write((byte)0);
                // The order DiamExt, DiamInt, EspArr must match ReadFromFile.
                double[] tmp = new double[3]{DiamExt,DiamInt,EspArr};

                for (int i = 0 ; i < tmp.Length ; ++i )
                      writer.Write(tmp[i]);
              
                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }
        //*******************************************************************
        public override bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                // Compared with the virtual tag, so a round washer rejects a square-washer record
                // and vice versa.
                if (reader.ReadInt32() != GetLoadSaveID())
                    return false;
                int version = reader.ReadByte();
                this.DiamExt = reader.ReadDouble();
                this.DiamInt = reader.ReadDouble();
                this.EspArr = reader.ReadDouble();

                // The base block follows and is read with its own tag check.
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }

}
