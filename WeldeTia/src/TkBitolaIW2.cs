/*
 * An I-shaped profile whose two flanges can differ. bfs and tfs give the flange drawn at +Z, and
 * bfi and tfi the one at −Z, with height h and web thickness tw, all in mm. It is flagged
 * non-symmetric, and its reported width is that of the wider flange. SecPtos builds a 13-point
 * closed outline with square flange corners, and GetSecaoTransversal turns it into a Region in the
 * YZ plane. The binary block holds tag 55 and the six dimensions in constructor order, followed by
 * the base block.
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
    public class TkBitolaIW2 : TkBitola
    {
        protected double h;
        protected double bfs;
        protected double bfi;
        protected double tfs;
        protected double tfi;
        protected double tw;       

        /// <summary>
        /// The parameters follow the order h, bfs, tfs, bfi, tfi, tw, which is also the serialised
        /// order.
        /// </summary>
        public TkBitolaIW2(String bitola, double h, double bfs, double tfs, double bfi, double tfi, double tw,  double area) :
            base(bitola, area, eTipoBitola.Laminado)
        {
            this.h = h;
            this.bfs = bfs;
            this.tfs = tfs;
            this.bfi = bfi;
            this.tfi = tfi;
            this.tw = tw;    
            this.isSimetrica = false;

        }
        //****************************************
        public TkBitolaIW2()
        {
            this.isSimetrica = false;
        }
        //****************************************
        public override bool IsValida()
        {
            // Each thickness must exceed 0.1 mm, and each flange must be wider than the web by
            // more than 0.2 mm. h must exceed the two flange thicknesses together by more than 0.2
            // mm.
            return (this.tfs > 0.1 && tfi > 0.1 && this.tw > 0.1 && this.bfs > (this.tw + 0.2) &&
                this.bfi >(tw+0.2) && this.h > (this.tfs+this.tfi + 0.2));
        }
        //****************************************
        public override void GetListProperties(out List<string> nomes, out List<object> props, out List<string> unidades)
        {
            base.GetListProperties(out nomes, out props, out unidades);
            nomes.Add("H");
            nomes.Add("bfs");
            nomes.Add("tfs");
            nomes.Add("bfi");
            nomes.Add("tfi");
            nomes.Add("tw");           
            props.Add(this.h);
            props.Add(this.bfs);
            props.Add(this.tfs);
            props.Add(this.bfi);
            props.Add(this.tfi);
            props.Add(this.tw);            
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");
            unidades.Add("mm");           
        }
        //****************************************
        public double H
        {
            get
            { return h; }
        }
        //****************************************
        public double Bfs
        {
            get
            { return bfs; }
        }
        //****************************************
        public double Tfs
        {
            get
            { return tfs; }
        }
        //****************************************
        public double Bfi
        {
            get
            { return bfi; }
        }
        //****************************************
        public double Tfi
        {
            get
            { return tfi; }
        }
        //****************************************
        public double Tw
        {
            get
            { return tw; }
        }
        //****************************************
        public override void SetDefaultArea()
        {
            // Both flanges at full width plus the web between them, converted from mm² to cm². For
            // example, h 300, bfs 150, tfs 12, bfi 200, tfi 16, tw 8 give 18 + 32 + 272 × 8 / 100
            // = 71.76.
            double Af1 = this.bfs*this.tfs / 100;
            double Af2 = this.bfi*this.tfi/ 100;       
            double Afw = (this.h - this.tfs - this.tfi) * this.tw/100;           

            this.area = Af1+Af2 + Afw;

        }
        //****************************************
        public override void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = this.h;
            // The wider of the two flanges; for example, 150 and 200 give 200.
            Largura = Math.Max(this.bfs, this.bfi);
        }
        //****************************************
        private Point3D[] SecPtos()
        {
            double _h2 = this.h / 2;

            double _bfs2 = this.bfs / 2;
            double _bfi2 = this.bfi/2;

            double _tw2 = this.tw / 2;           
            
            // Z of each flange's inner face: dfs lies below the +Z edge, and −dfi lies above the
            // −Z edge. For example, h 300, tfs 12 and tfi 16 give 138 and −134.
            double dfs = _h2 - this.tfs;
            double dfi = _h2 - this.tfi;

            // The +Z flange uses half of bfs and the −Z flange half of bfi, while the web stays at
            // ±tw/2. The thirteenth point repeats the first to close the outline.
            Point3D[] p1 = new Point3D[13]{
                new Point3D(0,-_bfs2, _h2),
                new Point3D(0,_bfs2, _h2),                
                new Point3D(0,_bfs2, dfs),   //pto3 mesa
                new Point3D(0,_tw2,dfs), //pto4                
                new Point3D(0,_tw2,-dfi),  //pto5
                new Point3D(0,_bfi2,-dfi),                
                new Point3D(0,_bfi2,-_h2),
                new Point3D(0,-_bfi2,-_h2),
                new Point3D(0,-_bfi2,-dfi),
                new Point3D(0,-_tw2,-dfi),
                new Point3D(0,-_tw2, dfs),
                new Point3D(0,-_bfs2,dfs),
                new Point3D(0,-_bfs2,_h2) 
                };

            return p1;
        }
        //****************************************
        public override Region GetSecaoTransversal()
        {
            Point3D[] p1 = this.SecPtos();
            LinearPath l1 = new LinearPath(p1);
            // The point order is reversed before the Region is built, matching the other outlines.
            l1.Reverse();
            return new Region(l1, Plane.YZ, false);
        }

        //*******************************************************************
        public override int GetLoadSaveID()
        {
            return 55;
        }
        //*******************************************************************
        public override bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // This block holds tag 55, version 0 and six doubles, followed by the base block.
                writer.Write(55);
                writer.Write((byte)0);
                double[] tmp = new double[6] { h, bfs, tfs,bfi,tfi, tw};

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
                // A different tag returns false with no field changed.
                if (reader.ReadInt32() != 55)
                    return false;
                int version = reader.ReadByte();
                // Fields are read in the order they were written: h, bfs, tfs, bfi, tfi, tw.
                h = reader.ReadDouble();
                bfs = reader.ReadDouble();
                tfs = reader.ReadDouble();
                bfi = reader.ReadDouble();
                tfi = reader.ReadDouble();
                tw = reader.ReadDouble();
               
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }

    }

}
