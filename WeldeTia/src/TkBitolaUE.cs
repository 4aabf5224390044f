/*
 * Describes a lipped channel with one thickness throughout, fixed to the Dobrado type. It gives
 * validation, a language-labelled property list, a centreline-style area in cm² and a 13-point
 * closed outline in the YZ plane. Persistence writes ID 12, a version byte, four doubles and then
 * the base data, matching the property order.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WeldeTia
{
    public class TkBitolaUE : TkBitola
    {
        /// <summary>
        /// alt is the height, bf the flange width, aba the lip length measured from the flange's
        /// outer face, and esp the single thickness.
        /// </summary>
        protected double alt;
        protected double bf;
        protected double aba;
        protected double esp;

        public TkBitolaUE(string bitola, double alt, double bf, double aba, double esp, double area)
            :base(bitola, area, eTipoBitola.Dobrado)
        {
            this.alt = alt;
            this.bf = bf;
            this.aba = aba;
            this.esp = esp;
        }

        public TkBitolaUE()
        {

        }

        public override bool IsValida()
        {
            // The thickness must exceed 0.1 mm. The width must clear two thicknesses, the height
            // must clear two lips, and each lip must clear one thickness, each by 0.2 mm.
            if (esp <= 0.1 || bf <= esp * 2 + 0.2 || alt <= aba * 2 + 0.2 || aba <= esp + 0.2) return false;
            return true;
        }

        //Metodos das Propriedades
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            // "BitUEProp" must provide four labels for alt, bf, aba, esp.
            string[] lang = TkLanguages.cLanguage.GetArrayString("BitUEProp");
            nomes.Add(lang[0]);
            nomes.Add(lang[1]);
            nomes.Add(lang[2]);
            nomes.Add(lang[3]);
            props.Add(alt);
            props.Add(bf);
            props.Add(aba);
            props.Add(esp);
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
        }

        public double H
        {
            get { return alt; }
        }

        public double Bf
        {
            get { return bf; }
        }

        public double Aba
        {
            get { return aba; }
        }

        public double Esp
        {
            get { return esp; }
        }

        public override void SetDefaultArea()
        {
            // Developed length times thickness, with 8·esp removed. Example: alt 100, bf 50, aba
            // 17, esp 2 gives (100 + 100 + 34 - 16)·2/100 = 4.36 cm².
            area = (alt + (2 * bf) + (2 * aba) - (8 * esp)) * esp / 100;
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = alt;
            Largura = bf;
        }

        public override Region GetSecaoTransversal()
        {
            double alt2 = alt / 2;
            // alt2_1 is the inner face of both flanges; alt2_2 is where the lips end.
            double alt2_1 = alt2 - esp;
            double alt2_2 = alt2 - aba;

            double loc1 = bf / 2;

            // loc2 is the inner face of the web on +y and also the inner face of the lips on -y.
            double loc2 = bf / 2 - esp;

            // Runs around the outside to the bottom lip, in along the lip and the bottom flange,
            // up the web face, back along the top flange and out through the top lip; point 12
            // repeats point 0.
            Point3D[] pontos = new Point3D[]{
                new Point3D(0, -loc1, alt2),//0
                new Point3D(0, loc1, alt2),//1
                new Point3D(0, loc1, -alt2),//2
                new Point3D(0, -loc1, -alt2),//3
                new Point3D(0, -loc1, -alt2_2),//4
                new Point3D(0, -loc2, -alt2_2),//5
                new Point3D(0, -loc2, -alt2_1),//6
                new Point3D(0, loc2, -alt2_1),//7
                new Point3D(0, loc2, alt2_1),//8
                new Point3D(0, -loc2, alt2_1),//9
                new Point3D(0, -loc2, alt2_2),//10
                new Point3D(0, -loc1, alt2_2),//11
                new Point3D(0, -loc1, alt2),//12
            };

            LinearPath poly = new LinearPath(pontos);
            poly.Reverse();
            return new Region(poly, Plane.YZ, false);
        }

        public override int GetLoadSaveID()
        {
            return 12;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Literal 12 must match GetLoadSaveID and the check in ReadFromFile.
                writer.Write(12);
                byte versao = 0;
                writer.Write(versao);

                double[] doubles = new double[] { alt, bf, aba, esp };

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
                if (loadID != 12) return false;

                // Read only to advance the stream.
                int versao = reader.ReadByte();

                alt = reader.ReadDouble();
                bf = reader.ReadDouble();
                aba = reader.ReadDouble();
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
