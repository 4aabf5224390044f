/*
 * Describes a channel (U) section by height, flange width, web and flange thicknesses and a flange
 * slope. Rolled channels keep their own flange thickness and slope, while other types get a
 * uniform thickness and flat flanges. The area formula branches on the type. The outline is one
 * closed path in the YZ plane with the web on the +y side. Persistence writes ID 11, a version
 * byte, five doubles and then the base data.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WeldeTia
{
    public class TkBitolaU : TkBitola
    {
        protected double alt;
        protected double bf;
        protected double espAlma;
        protected double espMesa;
        protected double angMesaRad;

        public TkBitolaU(string bitola, double alt, double bf, double espAlma, double espMesa, double angMesaRad, double area, eTipoBitola tipo)
            : base(bitola, area, tipo)
        {
            this.alt = alt;
            this.bf = bf;
            this.espAlma = espAlma;
            // Non-rolled types force espMesa to espAlma and the slope to 0.
            if (tipo == eTipoBitola.Laminado)
            {
                this.espMesa = espMesa;
                this.angMesaRad = angMesaRad;
            }
            else
            {
                this.espMesa = espAlma;
                this.angMesaRad = 0;
            }
        }

        public TkBitolaU()
        {

        }

        public override bool IsValida()
        {
            // The height must exceed both flange thicknesses plus 0.2 mm, and the width must
            // exceed the web plus 0.2 mm.
            if (espAlma <= 0.1 || espMesa <= 0.1 || alt <= espMesa * 2 + 0.2 || bf <= espAlma + 0.2) return false;
            return true;
        }

        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            // Labels are fixed text here. Values follow h, bf, tf = espMesa, tw = espAlma, angle.
            nomes.Add("h");
            nomes.Add("bf");
            nomes.Add("tf");
            nomes.Add("tw");
            nomes.Add("Angle");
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

        public double H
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
            // Only Dobrado takes this branch; every other type uses the rolled formula. Example:
            // alt 100, bf 50, esp 3 gives 300 + 2·44·3 = 564 mm², which is 5.64 cm².
            if (tipo == eTipoBitola.Dobrado)
            {
                area = (alt) * espAlma + 2 * (bf - 2 * espAlma) * espAlma;
            }
            else
            {
                // Example: alt 100, bf 50, espAlma 6, espMesa 8 gives 600 + 44·16 = 1304 mm²,
                // which is 13.04 cm².
                double areaAlma = (alt) * espAlma;
                double areaMesa = (bf - espAlma) * 2 * espMesa;
                area = areaAlma + areaMesa;
            }
            // A single mm²-to-cm² step shared by both branches.
            area /= 100;
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = alt;
            Largura = bf;
        }

        public override Region GetSecaoTransversal()
        {
            double alt2 = alt / 2;
            double bf2 = bf / 2;
            // bf3 is the y of the web's inner face. The web fills bf3..bf2 and the open side faces
            // -y.
            double bf3 = bf2 - espAlma;
            // The flange inner face is a line of slope tan(angle) through height alt2 - espMesa at
            // y = 0, evaluated at the tip (y = -bf2) and at the web (y = bf3). With angle 0 the
            // flange has a constant thickness of espMesa.
            double ycentroMesa = alt2 - espMesa + bf2 * (Math.Tan(angMesaRad));
            double ycentroMesa2 = alt2 - espMesa - bf3 * (Math.Tan(angMesaRad));

            // Traces the outer back and bottom, then the bottom flange's inner face using negated
            // heights, up the web face, then the top flange; the last point closes the path.
            Point3D[] pontos = new Point3D[]{
                new Point3D(0, -bf2, alt2),//0
                new Point3D(0, bf2, alt2),//1
                new Point3D(0, bf2, -alt2),//2
                new Point3D(0, -bf2, -alt2),//3
                new Point3D(0, -bf2, -ycentroMesa),//4
                new Point3D(0, bf3, -ycentroMesa2),//5
                new Point3D(0, bf3, ycentroMesa2),//6
                new Point3D(0, -bf2, ycentroMesa),//7
                new Point3D(0, -bf2, alt2)//0
            };
            LinearPath poly = new LinearPath(pontos);
            poly.Reverse();
            return new Region(poly, Plane.YZ, false);

        }

        public override int GetLoadSaveID()
        {
            return 11;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Literal 11 must match GetLoadSaveID and the check in ReadFromFile.
                writer.Write(11);
                byte versao = 0;
                writer.Write(versao);

                // Stored as alt, bf, espAlma, espMesa, angle, unlike the property list;
                // ReadFromFile follows this order.
                double[] doubles = new double[] { alt, bf, espAlma, espMesa, angMesaRad };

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
                if (loadID != 11) return false;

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
