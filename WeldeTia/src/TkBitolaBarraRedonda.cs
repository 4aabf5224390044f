/*
 * A solid round bar given by its diameter in mm, flagged symmetric. Its default area is the circle
 * area in cm². Its section is a regular polygon with TkBitola.NumFacesSecaoRedonda faces whose
 * vertices lie on the circle. A private Poligono with the same body hides the inherited protected
 * one, and GetSecaoTransversal calls this private copy.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace WeldeTia
{
    public class TkBitolaBarraRedonda : TkBitola
    {
        protected double diametro;

        public TkBitolaBarraRedonda(String bitola, double diametro, double area) :
            base(bitola, area, eTipoBitola.Laminado)
        {

            this.diametro = diametro;
            this.isSimetrica = true;
          
          
        }
        //****************************************
        public TkBitolaBarraRedonda() {
            this.isSimetrica = true;
        }
        //****************************************
        public override bool IsValida()
        {
            // Only the diameter is checked, and it must exceed 0.1 mm.
            return diametro > 0.1 ;
        }
        //****************************************
        public override void GetListProperties(out List<String> nomes, out List<Object> props, out List<String> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            nomes.Add("Diam.");
            props.Add(diametro);
            unidades.Add("mm");
        }
        //****************************************
        public double Diam
        {
            get
            {   return diametro;}
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // Circle area converted to cm²; for example, diameter 20 gives 314.16 mm², stored as
            // 3.14.
            area = (Math.PI * diametro * diametro) / 4 / 100;
        }
        //****************************************
        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = diametro;
            Largura = diametro;

        }
        //****************************************
        private LinearPath Poligono(int numFaces, double raio)
        {
            double ang = 2 * Math.PI / numFaces;
            Point3D[] pontos = new Point3D[numFaces+1];

            for (int i = 0; i < numFaces; ++i)
            {
                devDept.Eyeshot.Entities.Line TKtemp = new Line(new Point3D(0, 0, 0), new Point3D(0, 0, raio));
                TKtemp.Rotate(ang * i, Vector3D.AxisX, new devDept.Geometry.Point3D(0, 0, 0));
                pontos[i] = TKtemp.EndPoint.Clone() as Point3D;
            }

            pontos[numFaces] = pontos[0].Clone()as Point3D;


            LinearPath curva = new LinearPath(pontos);
            return curva;
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {
            // Read on every call, so a change to the static value affects sections built
            // afterwards. With the value 8, the bar is drawn as an octagon of radius diametro / 2.
            int nfaces = TkBitola.NumFacesSecaoRedonda;
            LinearPath curva = Poligono(nfaces, diametro / 2);

            // The polygon is inscribed, so its flat sides lie slightly inside the true circle.
            Region sec = new Region(curva, Plane.YZ, false);

            return sec;
        }

        //*******************************************************************
        public override int GetLoadSaveID()
        {
            return 14;
        }
        //*******************************************************************
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // This block holds tag 14, version 0 and the diameter, followed by the base block.
                writer.Write(14);
                writer.Write((byte)0);
                double[] tmp = new double[1] { this.diametro };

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
                // A different tag stops the load with false before any field changes.
                if (reader.ReadInt32() != 14)
                    return false;
                int version = reader.ReadByte();
                this.diametro = reader.ReadDouble();

                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }

}
