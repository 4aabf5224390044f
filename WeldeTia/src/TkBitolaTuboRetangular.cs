/*
 * Describes a rectangular tube from outer height, outer width and two wall thicknesses. Non-rolled
 * types collapse to one uniform wall. The area formula depends on the type. The section is an
 * outer and an inner rectangle. Persistence writes ID 16, a version byte, four doubles and then
 * the base data, and reading must use the same order.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WeldeTia
{
    public class TkBitolaTuboRetangular : TkBitola
    {
        /// <summary>
        /// As the section insets show, espMesa is the wall across the height (top and bottom) and
        /// espAlma the wall across the width (sides).
        /// </summary>
        protected double alt;
        protected double larg;
        protected double espAlma;
        protected double espMesa;

        public TkBitolaTuboRetangular(string bitola, double alt, double larg, double espAlma, double espMesa, double area, eTipoBitola tipo)
            :base(bitola, area, tipo)
        {
            this.alt = alt;
            this.larg = larg;
            this.espAlma = espAlma;
            // Only rolled tubes keep a separate top/bottom wall. Other types use espAlma on all
            // four sides, which the non-rolled area formula relies on.
            if (tipo == eTipoBitola.Laminado) this.espMesa = espMesa;
            else this.espMesa = espAlma;
            this.isSimetrica = true;
        }

        public TkBitolaTuboRetangular()
        {
            this.isSimetrica = true;
        }

        public override bool IsValida()
        {
            // Each outer size must exceed twice the wall across it plus 0.2 mm.
            if (espAlma <= 0.1 || espMesa <= 0.1 || alt <= espMesa * 2 + 0.2 || larg <= espAlma * 2 + 0.2) return false;
            return true;
        }

        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            // "BitTRProp" must give four labels for the order alt, larg, espMesa, espAlma.
            string[] lang = TkLanguages.cLanguage.GetArrayString("BitTRProp");
            nomes.Add(lang[0]);
            nomes.Add(lang[1]);
            nomes.Add(lang[2]);
            nomes.Add(lang[3]);
            props.Add(alt);
            props.Add(larg);
            props.Add(espMesa);
            props.Add(espAlma);
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
        }


        public double Alt
        {
            get { return alt; }
        }
        public double Larg
        {
            get { return larg; }
        }
        public double EspMesa
        {
            get { return espMesa; }
        }
        public double EspAlma
        {
            get { return espAlma; }
        }

        public override void SetDefaultArea()
        {
            if (tipo == eTipoBitola.Laminado)
            {
                // Outer rectangle minus inner rectangle in cm². Example: alt 100, larg 50, espMesa
                // 5, espAlma 4 gives 50 - 90·42/100 = 12.2 cm².
                double area1 = alt * larg / 100;
                double alt1 = alt - (espMesa * 2);
                double larg1 = larg - (espAlma * 2);
                double area2 = alt1 * larg1 / 100;
                area = area1 - area2;
            }
            else
            {
                // Uses espAlma alone. Example: alt 100, larg 50, espAlma 4 gives (200 + 100 -
                // 32)·4/100 = 10.72 cm².
                area = (2 * alt + 2 * larg - 8 * espAlma) * espAlma / 100;
            }
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = alt;
            Largura = larg;
        }

        public override Region GetSecaoTransversal()
        {
            double larg2 = larg / 2;
            double alt2 = alt / 2;

            Point3D[] externo = new Point3D[]{
                new Point3D(0, -larg2, alt2),
                new Point3D(0, larg2, alt2),
                new Point3D(0, larg2, -alt2),
                new Point3D(0, -larg2, -alt2),
                new Point3D(0, -larg2, alt2),
            };

            // Shrinking the half-sizes by the walls turns the outer corners into the inner ones.
            larg2 -= espAlma;
            alt2 -= espMesa;
            Point3D[] interno = new Point3D[]{
                new Point3D(0, -larg2, alt2),
                new Point3D(0, larg2, alt2),
                new Point3D(0, larg2, -alt2),
                new Point3D(0, -larg2, -alt2),
                new Point3D(0, -larg2, alt2),
            };

            // Both loops are reversed, so they keep the same direction relative to each other.
            LinearPath pl1 = new LinearPath(externo);
            pl1.Reverse();
            LinearPath pl2 = new LinearPath(interno);
            pl2.Reverse();
            Region result = new Region(new ICurve[] { pl1, pl2 }, Plane.XY, false);

            return result;
        }

        public override int GetLoadSaveID()
        {
            return 16;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Literal 16 must match GetLoadSaveID and the check in ReadFromFile.
                writer.Write(16);
                byte versao = 0;
                writer.Write(versao);

                // Stored as alt, larg, espAlma, espMesa, unlike the property list order;
                // ReadFromFile follows this order.
                double[] doubles = new double[] { alt, larg, espAlma, espMesa };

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
                if (loadID != 16) return false;

                // Read only to advance the stream.
                int versao = reader.ReadByte();

                alt = reader.ReadDouble();
                larg = reader.ReadDouble();
                espAlma = reader.ReadDouble();
                espMesa = reader.ReadDouble();

                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }
}
