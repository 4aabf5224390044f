/*
 * Describes a round tube by outer diameter and wall thickness, marked symmetric by both
 * constructors. Area is the annulus in cm². The section is two polygonal loops with the same
 * number of sides. Persistence uses ID 15, a version byte, two doubles, then the base data.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;

namespace WeldeTia
{
    public class TkBitolaTuboRedondo : TkBitola
    {
        protected double diametro;
        protected double esp;

        public TkBitolaTuboRedondo(string bitola, double diametro, double esp, double area)
            :base(bitola, area, eTipoBitola.Laminado)
        {
            this.diametro = diametro;
            this.esp = esp;
            this.isSimetrica = true;
        }

        public TkBitolaTuboRedondo()
        {
            this.isSimetrica = true;
        }

        public override bool IsValida()
        {
            // The wall must exceed 0.1 mm, and the diameter must be at least 0.2 mm larger than
            // two walls, which keeps the bore positive.
            if (esp <= 0.1 || diametro <= esp * 2 + 0.2) return false;
            return true;
        }

        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);

            // "BitTBProp" must supply at least two labels, for diameter and wall in that order.
            string[] lang = TkLanguages.cLanguage.GetArrayString("BitTBProp");
            nomes.Add(lang[0]);
            nomes.Add(lang[1]);
            props.Add(diametro);
            props.Add(esp);
            unidades.Add("mm");
            unidades.Add("mm");
        }


        public double Diam
        {
            get { return diametro; }
        }
        public double Esp
        {
            get { return esp; }
        }

        public override void SetDefaultArea()
        {
            // Each disc is divided by 100 for cm². Example: diametro 100, esp 5 gives 78.54 -
            // 63.62 = 14.92 cm².
            double area1 = Math.PI * diametro * diametro / 4 / 100;
            double diam2 = diametro - (esp * 2);
            double area2 = Math.PI * diam2 * diam2 / 4 / 100;
            this.area = area1 - area2;
        }

        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = diametro;
            Largura = diametro;
        }

        public override Region GetSecaoTransversal()
        {
            // Both loops take the side count from NumFacesSecaoRedonda. The inner radius is the
            // outer radius minus the wall.
            int faces = NumFacesSecaoRedonda;
            LinearPath exterior = Poligono(faces, diametro / 2);
            LinearPath interior = Poligono(faces, diametro / 2 - esp);

            Region secao = new Region(new ICurve[] { exterior, interior }, Plane.XY, false);
            return secao;
        }

        public override int GetLoadSaveID()
        {
            return 15;
        }

        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Literal 15 must match GetLoadSaveID and the check in ReadFromFile.
                writer.Write(15);
                byte versao = 0;
                writer.Write(versao);

                double[] doubles = new double[] { diametro, esp };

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
                if (loadID != 15) return false;

                // Read only to advance the stream.
                int versao = reader.ReadByte();

                diametro = reader.ReadDouble();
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
