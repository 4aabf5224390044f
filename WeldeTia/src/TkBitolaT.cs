/*
 * Models a T section from overall height, flange width, web and flange thicknesses and a flange
 * slope in radians. The area is computed in cm² from mm inputs, and the outline is built as a
 * single closed path in the YZ plane. Persistence writes ID 17, a version byte, five doubles, then
 * the base data, and reading must follow that exact order.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WeldeTia
{
    public class TkBitolaT : TkBitola
    {
        /// <summary>
        /// alt is the total height and bf the flange width; espMesa is the flange thickness and
        /// espAlma the web thickness; angMesaRad slopes the flange underside.
        /// </summary>
        protected double alt;
        protected double bf;
        protected double espAlma;
        protected double espMesa;
        protected double angMesaRad;

        /// <summary>
        /// espMesa comes before espAlma in this parameter list, and angMesa is stored unconverted
        /// as radians.
        /// </summary>
        public TkBitolaT(string bitola, double alt, double bf, double espMesa, double espAlma, double angMesa, double area)
            :base(bitola, area, eTipoBitola.Laminado)
        {
            this.alt = alt;
            this.bf = bf;
            this.espAlma = espAlma;
            this.espMesa = espMesa;
            angMesaRad = angMesa;
            this.isSimetrica = false;
        }

        public TkBitolaT()
        {
            this.isSimetrica = false;
        }

        public override bool IsValida()
        {
            // Both thicknesses must exceed 0.1 mm, and each outer size must be at least 0.2 mm
            // beyond the thickness it contains.
            if (espAlma <= 0.1 || espMesa <= 0.1 || bf <= espAlma + 0.2 || alt <= espMesa + 0.2) return false;
            return true;
        }

        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            // The "BitTProp" entry must hold at least five labels, matched by position to the five
            // values added below.
            string[] lang = TkLanguages.cLanguage.GetArrayString("BitTProp");
            nomes.Add(lang[0]);
            nomes.Add(lang[1]);
            nomes.Add(lang[2]);
            nomes.Add(lang[3]);
            nomes.Add(lang[4]);
            props.Add(alt);
            props.Add(bf);
            props.Add(espMesa);
            props.Add(espAlma);
            props.Add(angMesaRad);
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("Rad");
        }

        public double Alt
        {
            get { return alt; }
        }

        public double Bf
        {
            get { return bf; }
        }

        public double EspAlma
        {
            get { return espAlma; }
        }

        public double EspMesa
        {
            get { return espMesa; }
        }

        public double AngMesaRad
        {
            get { return angMesaRad; }
        }

        public override void SetDefaultArea()
        {

            // The web spans the full height, so the flanges add only the parts beside it. Example:
            // alt 100, bf 100, both thicknesses 10 gives web 10 cm², overhang 45 mm each side,
            // flanges 2·45·10/100 = 9 cm², area 19 cm².
            double areaAlma = alt * espAlma / 100.0;
            double areamesa1 = (bf - espAlma) / 2;
            double areamesa2 = 2 * areamesa1 * espMesa / 100.0;
            area = areaAlma + areamesa2;
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = alt;
            Largura = bf;
        }

        public override Region GetSecaoTransversal()
        {
            double bf2 = bf / 2;
            double alt2 = alt / 2;
            double espalma2 = espAlma / 2;

            // Flange underside height at the tip (y = ±bf2) and at the web face (y = ±espalma2). A
            // positive angle raises the tip and lowers the root; with angle 0 both equal alt2 -
            // espMesa.
            double ycentroMesa = alt2 - espMesa + bf2 * Math.Tan(AngMesaRad);
            double ycentroMesa2 = alt2 - espMesa - (bf2 - espalma2) * Math.Tan(AngMesaRad);

            // Points are (x, y, z) with x = 0, so the outline lies in the YZ plane. The flange is
            // on top, the web is centred on y = 0, and the last point repeats the first to close
            // the path.
            Point3D[] pontos = new Point3D[]{
                new Point3D(0, -bf2, alt2),//0
                new Point3D(0, bf2, alt2),//1
                new Point3D(0, bf2, ycentroMesa),//2
                new Point3D(0, espalma2,ycentroMesa2),//3
                new Point3D(0, espalma2, -alt2),//4
                new Point3D(0, -espalma2, -alt2),//5
                new Point3D(0, -espalma2,ycentroMesa2),//6
                new Point3D(0, -bf2, ycentroMesa),//7
                new Point3D(0, -bf2, alt2)//0
            };
            LinearPath poly = new LinearPath(pontos);
            // Flips the traversal direction of the path before the region is built.
            poly.Reverse();
            return new Region(poly, Plane.YZ, false);
        }



        public override int GetLoadSaveID()
        {
            return 17;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Literal 17 must stay equal to GetLoadSaveID and to the check in ReadFromFile.
                writer.Write(17);
                byte versao = 0;
                writer.Write(versao);

                // Stored order is alt, bf, espAlma, espMesa, angle. This differs from both the
                // constructor and the property list, and ReadFromFile follows this one.
                double[] doubles = new double[] { alt, bf, espAlma, espMesa, angMesaRad};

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
                if (loadID != 17) return false;

                // Read only to advance the stream.
                int versao = reader.ReadByte();

                alt = reader.ReadDouble();
                bf = reader.ReadDouble();
                espAlma = reader.ReadDouble();
                espMesa = reader.ReadDouble();
                angMesaRad = reader.ReadDouble();

                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }
}
