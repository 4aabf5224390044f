/*
 * A rectangular flat bar given by two sides in mm. The constructor stores the larger side in width
 * and the smaller in alt. GetSecaoTransversal repeats that ordering before drawing, so the
 * outline's long side runs along Z. Area is width × alt in cm², and the bar is flagged symmetric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;
using TkLanguages;


namespace WeldeTia
{
    public class TkBitolaBarraChata : TkBitola
    {
        protected double width;
        protected double alt;

        public TkBitolaBarraChata(String bitola, double width, double alt, double area) :
            base(bitola, area, eTipoBitola.Laminado)
        {

            // Orders the sides: for example, width 20 and alt 50 are stored as width 50 and alt
            // 20. When the sides are equal, both keep the same value.
            if (alt < width)
            {
                this.width = width;
                this.alt = alt;
            }
            else
            {
                this.width = alt;
                this.alt = width;
            }

            this.isSimetrica = true;
        }
        //****************************************
        public TkBitolaBarraChata()
        {
            isSimetrica = true;
        }
        //****************************************
        public override bool IsValida()
        {
            // Both sides must exceed 0.1 mm.
            return width > 0.1 && alt > 0.1;
        }
        //****************************************
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            // The labels come from the language table as an array, and only its first two entries
            // are used.
            String[] props2 = cLanguage.GetArrayString("BitBCProp");
            nomes.Add(props2[0]);
            nomes.Add(props2[1]);
            props.Add(this.width);
            props.Add(this.alt);
            unidades.Add("mm");
            unidades.Add("mm");
        }
        //****************************************
        public double Alt
        {
            get
            { return alt; }
        }
        //****************************************
        public double Larg
        {
            get
            { return width; }
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // Converts mm² to cm²; for example, 50 × 20 = 1000 mm² gives 10.
            this.area = (width * alt) / 100;
        }
        //****************************************
        public override void GetAltLarg(out double Altura, out double Largura)
        {
            // Height is the larger side (width) and width is the smaller one (alt).
            Altura = width;
            Largura = alt;
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {
            // Values read from a file are not reordered, so the swap is repeated here. It changes
            // the fields themselves, not local copies.
            if (alt > width)
            {
                double TkTemp = width;
                width = alt;
                alt = TkTemp;
            }
            double r11 = width / 2, r22 = alt / 2;


            // Half of alt spans Y and half of width spans Z; for example, a 50 × 20 bar spans Y
            // ±10 and Z ±25. The fifth point repeats the first to close the rectangle.
            Point3D[] pts = new Point3D[5]{ 
                new Point3D( 0,-r22,r11), new Point3D(0,r22,r11),
                new Point3D(0,r22,-r11), new Point3D( 0,-r22,-r11),
                new Point3D( 0,-r22,r11) };
           
            LinearPath l1 = new LinearPath(pts);            
            // The point order is reversed before the path becomes the Region.
            l1.Reverse();
            return new Region(l1, Plane.YZ, false);
        }

        //*******************************************************************
        public override int GetLoadSaveID()
        {
            return 13;
        }
        //*******************************************************************
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // This block holds tag 13, version 0, width and alt, followed by the base block.
                writer.Write(13);
                writer.Write((byte)0);
                double[] tmp = new double[2] { width, alt };

                for (int i = 0; i < tmp.Length; ++i)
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
                // Fields are read in the same order SaveToFile wrote them.
                if (reader.ReadInt32() != 13)
                    return false;
                int version = reader.ReadByte();
                this.width = reader.ReadDouble();
                this.alt = reader.ReadDouble();

                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }

}
