/*
 * An I-shaped profile with equal flanges, given by height h, flange width bf, flange thickness tf,
 * web thickness tw and a flange slope angMesaRad in radians. SecPtos turns these into a 13-point
 * closed outline mirrored about both axes, with the flange inner faces sloped by the angle.
 * GetSecaoTransversal wraps that outline in a Region in the YZ plane. The default area ignores the
 * slope and treats the flanges as rectangles beside a full-height web. Binary blocks carry tag 9
 * and the five dimensions before the base block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace WeldeTia
{
    public class TkBitolaIW : TkBitola
    {
        protected double h;
        protected double bf;
        protected double tf;
        protected double tw;
        protected double angMesaRad;

        public TkBitolaIW(String bitola, double h,double bf, double tf, double tw,  double angMesaRad, double area) :
            base(bitola, area, eTipoBitola.Laminado)
        {
            this.h = h;
            this.bf = bf;
            this.tf = tf;
            this.tw = tw;
            this.angMesaRad = angMesaRad;                       
            this.isSimetrica = true;
        }
        //****************************************
        public TkBitolaIW()
        {       
            isSimetrica = true;
        }
        //****************************************
        public override bool IsValida()
        {            
            // Each thickness must exceed 0.1 mm. The flange must be wider than the web, and the
            // height greater than both flanges together, by more than 0.2 mm in each case.
            return (this.tf > 0.1 && this.tw>0.1 && this.bf > (this.tw + 0.2) && this.h > (2*this.tf + 0.2));
        }
        //****************************************
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            nomes.Add("H");
            nomes.Add("bf");
            nomes.Add("tf");
            nomes.Add("tw");
            nomes.Add("Angle");                         
            props.Add(this.h);
            props.Add(this.bf);
            props.Add(this.tf);
            props.Add(this.tw);
            // The angle is listed as stored, in radians.
            props.Add(this.angMesaRad);            
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("Rad");            
        }
        //****************************************
        public double H
        {
            get 
            {return h;  }
        }
        //****************************************
        public double Bf
        {
            get
            { return bf; }
        }
        //****************************************
        public double Tf
        {
            get
            { return tf; }
        }
        //****************************************
        public double Tw
        {
            get
            { return tw; }
        }
        //****************************************
        public double AngMesaRad
        {
            get
            { return angMesaRad; }
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // The web is counted over the full height and the two flanges only outside the web,
            // all converted from mm² to cm². For example, h 200, bf 100, tf 10, tw 6 give a web of
            // 12, xx of 47 and flanges of 18.8, for a total of 30.8.
            double Afw = (this.h * this.tw) / 100;
            double xx = (this.bf - this.tw) / 2;
            double Af = (xx * 2 * this.tf) / 100 * 2;

            this.area = Af + Afw;
                
        }
        //****************************************
        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = h ;
            Largura = bf;
        }
        //****************************************
        private Point3D[] SecPtos()
        {
            double _h2 = this.h / 2;
            double _bf2 = this.bf / 2;

            double _tw2 = this.tw / 2;
            // Height of the flange's inner face at the flange tip: tf applies on the centre line,
            // and the face rises by tan(angle) per mm outward. For example, h 200, bf 100, tf 10
            // and angle 0.1 rad give 100 − 10 + 50 × 0.1003 ≈ 95.0.
            double aux1 = _h2 - this.tf + _bf2 * Math.Tan(this.angMesaRad);
            // Caps the tip so that its inner face stays at least 0.1 mm below the outer face, even
            // for steep slopes.
            if (aux1 > _h2 - 0.1)
                aux1 = _h2 - 0.1;
            // The same inner face where it meets the web, tw/2 from the centre: 90 − 3 × 0.1003 ≈
            // 89.7 with tw 6. With an angle of 0, both values equal h/2 − tf.
            double aux2 = _h2 - this.tf - _tw2 * Math.Tan(this.angMesaRad);

           

          // The outline runs across the top flange, down the +Y side of the web and bottom flange,
          // across the bottom and back up the −Y side. The thirteenth point repeats the first.
          Point3D[] p1 = new Point3D[13]{
                new Point3D(0,-_bf2, _h2),
                new Point3D(0,_bf2, _h2),                
                new Point3D(0,_bf2, aux1),   //pto3 mesa
                new Point3D(0,_tw2,aux2), //pto4                
                new Point3D(0,_tw2,-aux2),  //pto5
                new Point3D(0,_bf2,-aux1),                
                new Point3D(0,_bf2,-_h2),
                new Point3D(0,-_bf2,-_h2),
                new Point3D(0,-_bf2,-aux1),
                new Point3D(0,-_tw2,-aux2),
                new Point3D(0,-_tw2, aux2),
                new Point3D(0,-_bf2,aux1),
                new Point3D(0,-_bf2,_h2) 
                };

            return p1;
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {
            Point3D[] p1 = this.SecPtos();
            LinearPath l1 = new LinearPath(p1);
            // The point order is reversed before the Region is built, as in the other profile
            // outlines.
            l1.Reverse();
            return new Region(l1, Plane.YZ, false);
        }

        //*******************************************************************
        public override int GetLoadSaveID()
        {
            return 9;
        }
        //*******************************************************************
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // The order h, bf, tf, tw, angMesaRad must match ReadFromFile.
                writer.Write(9);
                writer.Write((byte)0);
                double[] tmp = new double[5]{h,bf,tf,tw,angMesaRad};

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
                // A different tag returns false before any field is overwritten.
                if (reader.ReadInt32() != 9)
                    return false;
                int version = reader.ReadByte();
                h = reader.ReadDouble();
                bf = reader.ReadDouble();
                tf = reader.ReadDouble();
                tw = reader.ReadDouble();      
                this.angMesaRad = reader.ReadDouble();
               
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }

    }

}
