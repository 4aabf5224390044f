/*
 * Describes a folded Z section with separate top and bottom flange widths and lip lengths and a
 * single thickness. The web is centred on y = 0, the top flange runs toward +y and the bottom
 * flange toward -y. The area is computed in cm², and the overall width counts the web thickness
 * once. Persistence writes ID 18, a version byte, six doubles and then the base data, in the same
 * order as the property list.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WeldeTia
{
    public class TkBitolaZ : TkBitola
    {
        /// <summary>
        /// Flange widths are measured from the web's far face to the flange tip; lip lengths are
        /// measured from the flange's outer face.
        /// </summary>
        protected double alt;
        protected double mesaSup;
        protected double mesaInf;
        protected double abaSup;
        protected double abaInf;
        protected double esp;

        public TkBitolaZ(string bitola, double alt, double mesaSup, double mesaInf, double abaSup, double abaInf, double esp, double area)
            :base(bitola, area, eTipoBitola.Dobrado)
        {
            this.alt = alt;
            this.mesaSup = mesaSup;
            this.mesaInf = mesaInf;
            this.abaSup = abaSup;
            this.abaInf = abaInf;
            this.esp = esp;
        }

        public TkBitolaZ()
        {

        }

        public override bool IsValida()
        {
            // The height must clear both lips plus 0.2 mm, each flange must clear two thicknesses,
            // and each lip one thickness. AbaInf returns the abaInf field.
            if (esp <= 0.1 || alt <= (abaSup + AbaInf + 0.2) || mesaSup <= esp * 2 + 0.2 || 
                mesaInf <= esp * 2 + 0.2 || abaSup <= esp + 0.2 || abaInf <= esp + 0.2) return false;
            return true;
        }

        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            // "BitZProp" must provide six labels, ordered as the values below.
            string[] lang = TkLanguages.cLanguage.GetArrayString("BitZProp");
            nomes.Add(lang[0]);
            nomes.Add(lang[1]);
            nomes.Add(lang[2]);
            nomes.Add(lang[3]);
            nomes.Add(lang[4]);
            nomes.Add(lang[5]);
            props.Add(alt);
            props.Add(mesaSup);
            props.Add(mesaInf);
            props.Add(abaSup);
            props.Add(abaInf);
            props.Add(esp);
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
        }

        public double Alt
        {
            get { return alt; }
        }

        public double MesaSup
        {
            get { return mesaSup; }
        }

        public double MesaInf
        {
            get { return mesaInf; }
        }

        public double AbaSup
        {
            get { return abaSup; }
        }

        public double AbaInf
        {
            get { return abaInf; }
        }

        public double Esp
        {
            get { return esp; }
        }

        public override void SetDefaultArea()
        {
            // Example: alt 200, both flanges 75, both lips 20, esp 2 gives (200 + 150 + 40 - 16)·2
            // = 748 mm², which is 7.48 cm² after the next line.
            area = (alt + mesaSup + mesaInf + abaSup + abaInf - (8 * esp)) * (esp);
            area /= 100;
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = alt;
            // The two flanges share the web thickness. For 75, 75 and esp 2 this gives 148, which
            // equals the section's y extent from -lokMesaInf to locMesaSup.
            Largura = (mesaInf + mesaSup - esp);
        }

        public override Region GetSecaoTransversal()
        {
            //consideramos que a espessura do meio

            double espMeio = esp / 2;


            // The web spans ±espMeio; these are the flange tips measured from y = 0. Example:
            // mesaSup 75, esp 2 gives 74, so the top flange spans -1..74, which is 75 wide.
            double lokMesaInf = mesaInf - espMeio;
            double locMesaSup = mesaSup - espMeio;

            // The lips' inner faces sit one thickness back from the tips.
            double lokMesaInf2 = lokMesaInf - esp;
            double locMesaSup2 = locMesaSup - esp;

            double alt2 = alt / 2;

            // altAbaSup and altAbaInf are the same value, because both flanges use esp.
            double altAbaSup = alt2 - (esp);//Local da Mesa Superior
            double altAbaSup2 = alt2 - (abaSup);//Local da Aba Superior

            double altAbaInf = alt2 - (esp);//Local da Mesa Inferior
            double altAbaInf2 = alt2 - (abaInf);//Local da Aba Inferior


            // Goes out along the top flange, down the top lip, back under the flange to the web,
            // down the web to the bottom, out along the bottom flange toward -y, up the bottom lip
            // and back to the web; point 12 closes the path.
            Point3D[] pontos = new Point3D[]{

                new Point3D(0, -espMeio, alt2),//0
                new Point3D(0, locMesaSup, alt2),//1

                new Point3D(0, locMesaSup, altAbaSup2),//2
                new Point3D(0, locMesaSup2, altAbaSup2),//3

                new Point3D(0, locMesaSup2, altAbaSup),//4
                new Point3D(0, espMeio, altAbaSup),//5

                new Point3D(0, espMeio, -alt2),//6
                new Point3D(0, -lokMesaInf, -alt2),//7

                new Point3D(0, -lokMesaInf, -altAbaInf2),//8
                new Point3D(0, -lokMesaInf2, -altAbaInf2),//9

                new Point3D(0, -lokMesaInf2, -altAbaInf),//10
                new Point3D(0, -espMeio, -altAbaInf),//11

                new Point3D(0, -espMeio, alt2)//12


            };

            LinearPath poly = new LinearPath(pontos);
            poly.Reverse();
            return new Region(poly, Plane.YZ, false);
        }

        public override int GetLoadSaveID()
        {
            return 18;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Literal 18 must match GetLoadSaveID and the check in ReadFromFile.
                writer.Write(18);
                byte versao = 0;
                writer.Write(versao);

                double[] doubles = new double[] { alt, mesaSup, mesaInf, abaSup, abaInf, esp };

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
                if (loadID != 18) return false;

                // Read only to advance the stream.
                int versao = reader.ReadByte();

                alt = reader.ReadDouble();
                mesaSup = reader.ReadDouble();
                mesaInf = reader.ReadDouble();
                abaSup = reader.ReadDouble();
                abaInf = reader.ReadDouble();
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
