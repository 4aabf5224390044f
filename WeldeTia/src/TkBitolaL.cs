/*
 * An angle profile given by leg height alt, leg width larg and thickness esp, in mm. Unlike the
 * other profiles here, it takes its Laminado or Dobrado type from the caller, and it is left
 * non-symmetric. Its outline is a seven-point L centred on its bounding box, with one leg along
 * the −Z edge and the other along the +Y edge. Its area counts the two legs without counting the
 * corner twice.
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
    public class TkBitolaL : TkBitola
    {
        protected double alt;
        protected double larg;
        protected double esp;

        /// <summary>
        /// tipo is passed through to the base, where GetListProperties shows it as folded or
        /// rolled.
        /// </summary>
        public TkBitolaL(String bitola, double alt, double larg, double esp, double area, eTipoBitola tipo) :
            base(bitola, area, tipo)
        {
            this.alt = alt;
            this.larg = larg;
            this.esp = esp;
        }
        //****************************************
        public TkBitolaL()
        {            
        }
        //****************************************
        public override bool IsValida()
        {
            // Thickness must exceed 0.1 mm, and each leg must be longer than the thickness by more
            // than 0.1 mm. The & operator evaluates all three tests.
            return esp > 0.1 & alt > esp + 0.1 & larg > esp + 0.1;
        }
        //****************************************
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            // The labels come from the language table, and only its first three entries are used.
            String[] props2 =cLanguage.GetArrayString("BitLProp");
            nomes.Add(props2[0]);
            nomes.Add(props2[1]);
            nomes.Add(props2[2]);
            props.Add(this.alt);
            props.Add(this.larg);
            props.Add(this.esp);
            unidades.Add("mm");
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
            { return larg; }
        }
        //****************************************
        public double Esp
        {
            get
            { return esp; }
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // The full vertical leg plus the horizontal leg beyond it, so the shared corner counts
            // once. For example, a 50 × 50 × 5 angle gives 2.5 + 2.25 = 4.75 cm².
            double Af1 = this.alt*this.esp/100;
            double Af2 = (this.larg - this.esp) * this.esp / 100;
            this.area = Af1 + Af2;

        }
        //****************************************
        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = this.alt;
            Largura = this.larg;
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {
            // The outline is placed on the centre of the larg × alt box, not on the section's
            // centroid.
            double r11 = larg / 2, r22 = alt / 2;
            // aux1 is the inner face of the leg at +Y, and −aux2 is the inner face of the leg at
            // −Z. For example, a 50 × 50 × 5 angle gives r11 = r22 = 25 and aux1 = aux2 = 20.
            double aux1=r11-esp, aux2 =r22-esp;


            // Starting from the −Y/−Z corner, the outline runs along the bottom, up the +Y side,
            // across the top of the vertical leg, down its inner face, out to −Y along the top of
            // the bottom leg, then down to the start.
            Point3D[] pts = new Point3D[7]{ 
                new Point3D( 0,-r11,-r22), new Point3D(0,r11,-r22),
                new Point3D(0,r11,r22), new Point3D( 0,aux1,r22),
                new Point3D(0,aux1, -aux2), new Point3D(0,-r11,-aux2) ,
                new Point3D( 0,-r11,-r22)
              };

            LinearPath l1 = new LinearPath(pts);
            l1.Reverse();
            return new Region(l1, Plane.YZ, false);
        }
       



        //*******************************************************************
        public override int GetLoadSaveID()
        {
            return 10;
        }
        //*******************************************************************
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // This block holds tag 10, version 0, alt, larg and esp, followed by the base
                // block.
                writer.Write(10);
                writer.Write((byte)0);
                double[] tmp = new double[3] { alt,larg,esp };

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
                // A different tag ends the load with false before any field is changed.
                if (reader.ReadInt32() != 10)
                    return false;
                int version = reader.ReadByte();
                alt = reader.ReadDouble();
                larg = reader.ReadDouble();
                esp = reader.ReadDouble();
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }
}
