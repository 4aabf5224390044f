/*
 * Base type for steel cross-section profiles. It holds a profile's name, area, rolled or folded
 * type, symmetry flag and bitolaTekla name, and it declares the virtual members that subclasses
 * override for validation, property listing, default area, height and width, and the cross-section
 * outline. The Area getter calls SetDefaultArea lazily when the stored area is 0, so a subclass
 * that passes 0 to the constructor gets its area from its own dimensions on first read. Protected
 * helpers build a closed polygon in the YZ plane and orient a mesh along a start–end segment.
 * Binary save and load nest: the subclasses write their own tag, version byte and dimensions, then
 * call down here, which appends a block tagged 8, so reads must follow the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using DorviNia;
using TkLanguages;

namespace WeldeTia
{
    public abstract class TkBitola : ITsLoadSave_R1
    {
        //**********************************************************
        public enum eTipoBitola
        {
            Laminado,
            Dobrado
        }
        //**********************************************************
        protected String bitola = "";
        /// <summary>
        /// Area in cm², matching the "cm2" unit that GetListProperties reports. A value of 0 makes
        /// the Area getter compute it.
        /// </summary>
        protected double area = 0;
        protected eTipoBitola tipo = eTipoBitola.Laminado;
        /// <summary>
        /// Left false unless a subclass constructor sets it.
        /// </summary>
        protected bool isSimetrica = false;
        protected string bitolaTekla = "";    
        /// <summary>
        /// Number of polygon faces used for a round bar's section. It is static, so changing it
        /// affects every round section built afterwards.
        /// </summary>
        public static int NumFacesSecaoRedonda = 8;
        //**********************************************************
        public TkBitola(string bitola, double area, eTipoBitola tipo)
        {
            // The name is sanitised before it is stored; for example, "L 2½" becomes "L 2_".
            ValidaNomeBitola(ref bitola);
            this.bitola = bitola;
            this.area = area;
            this.tipo = tipo;            
        }
        //****************************************
        public TkBitola()
        {
            // Leaves an empty name, an area of 0 (so Area will compute it) and the Laminado type.
            // The subclasses' parameterless constructors chain here.
            this.bitola = "";
            this.area = 0;
            this.tipo = eTipoBitola.Laminado;
        }
        //****************************************
        public virtual bool IsValida()
        {
            return true;
        }
        public bool IsSimetrica
        {
            get
            { return this.isSimetrica; }
        }
        //****************************************
        public void ChangeNomeBitola(String password, String novoNome)
        {
            // The name changes only when the supplied string equals a fixed literal; otherwise the
            // call does nothing. Unlike the constructor, novoNome is stored without passing
            // through ValidaNomeBitola.
            if (password == "ts2017")
                this.bitola = novoNome;
        }
        //****************************************
        public static void ValidaNomeBitola(ref String nomeBitola)
        {
            String newName = "";

            // The allowed set is rebuilt on each call. It starts with space, double quote, #,
            // underscore and Ø, and the loops below add character ranges.
            List<int> acceptChar = new List<int>();
            acceptChar.AddRange(new int[]{' ','"','#','_', (char)'Ø'});

            // Covers the apostrophe through '9', which is ' ( ) * + , - . / and the ten digits.
            for (int i = '\'' ; i<'9'+1;i++)
                acceptChar.Add(i);
            
            for (int i = 'A';i<'Z'+1;i++)
                acceptChar.Add(i);
            for (int i = 'a';i<'z'+1;++i)
                acceptChar.Add(i);
            // Each character outside the set is replaced by one underscore, so the length never
            // changes. For example, "W 150x18.0" passes through unchanged because every character
            // is allowed.
            for (int i = 0; i < nomeBitola.Length; ++i)
            {                
                if(acceptChar.Contains( (int)nomeBitola[i]) )                
                    newName += nomeBitola[i].ToString();                
                else
                    newName += "_";                
            }
            nomeBitola = newName;
        }

        //****************************************
        public virtual void GetListProperties(out List<String> nomes, out List<Object> props, out List<String> unidades)
        {
            // The three lists are parallel: index i of nomes, props and unidades describes the
            // same property. Overrides append their entries after these three base entries.
            nomes = new List<string>();
            props = new List<Object>();
            unidades = new List<string>();

            nomes.Add(cLanguage.GetString("PropBitola"));
            nomes.Add(cLanguage.GetString("PropTipo"));
            nomes.Add(cLanguage.GetString("PropArea"));

            props.Add(this.bitola);
            if (tipo == eTipoBitola.Dobrado)
                props.Add(cLanguage.GetString("PropDob"));
            else
                props.Add(cLanguage.GetString("PropLam"));
            
            // Reads the field, not the Area property, so this shows 0 until an area was passed in
            // or Area has been read once.
            props.Add(this.area);

            unidades.Add("");
            unidades.Add("");
            unidades.Add("cm2");
        }
        //****************************************
        public String Bitola
        {
            get
            { return bitola; }
        }

        //****************************************
        public string BitolaTekla
        {
            get
            {
                return bitolaTekla;
            }
            set
            {
                bitolaTekla = value;
            }
        }
        //****************************************
        public double Area
        {
            get
            {
                // Lazy default: a zero area triggers the subclass formula. The result stays cached
                // in the field unless the formula also yields 0, in which case it is recomputed on
                // every read.
                if (this.area == 0)
                    SetDefaultArea();
                return area;
            }
        }
        //****************************************
        public eTipoBitola Tipo
        {
            get
            { return tipo; }

        }
        //****************************************
        public virtual Region GetSecaoTransversal()
        {
            // Returns null here; subclasses return a closed outline wrapped in a Region.
            return null;
        }
        //****************************************
        public virtual void SetDefaultArea()
        {

        }
        //****************************************
        public virtual void GetAltLarg(out double Altura, out double Largura)
        {
            Altura = 0;
            Largura = 0;

        }
        //****************************************
        protected LinearPath Poligono(int numFaces, double raio)
        {
            // Vertices lie in the YZ plane at distance raio from the origin: a segment along +Z is
            // turned about the X axis by ang*i. For example, with numFaces 8 and raio 10, ang is
            // π/4 and i = 2 gives a point 10 from the origin on the Y axis. numFaces must be
            // positive.
            double ang = 2 * Math.PI / numFaces;
            Point3D[] pontos = new Point3D[numFaces + 1];

            for (int i = 0; i < numFaces; ++i)
            {
                devDept.Eyeshot.Entities.Line TKtemp = new Line(new Point3D(0, 0, 0), new Point3D(0, 0, raio));
                TKtemp.Rotate(ang * i, Vector3D.AxisX, new devDept.Geometry.Point3D(0, 0, 0));
                pontos[i] = TKtemp.EndPoint.Clone() as Point3D;
            }

            // An extra point equal to the first closes the path. It is cloned, so the two ends are
            // separate objects.
            pontos[numFaces] = pontos[0].Clone() as Point3D;


            LinearPath curva = new LinearPath(pontos);
            return curva;
        }
        //****************************************
        protected void GiraEMove(ref Mesh ms, Point3D StartPoint, Point3D EndPoint, double angRotacao)
        {
            // A null mesh is left untouched.
            if (ms == null)
                return;

            devDept.Geometry.Vector3D vet = new devDept.Geometry.Vector3D(StartPoint, EndPoint);
            Line lineAux = new Line(new Point3D(0, 0, 0), new Point3D(0, 100, 0));

            double AngFor = Math.Abs(vet.AngleFromXY);
            double angRotZ;

            // When the segment is within 0.0001 rad of vertical, its heading in plan has no
            // meaning, so the turn about Z is skipped.
            if ((Math.PI / 2 - Math.Abs(AngFor)) < 0.0001)
                angRotZ = 0;
            else
                angRotZ = vet.AngleInXY;

            if (ms != null)
                ms.Rotate(angRotZ, devDept.Geometry.Vector3D.AxisZ);
            // The helper line along Y is turned by the same heading. This gives a horizontal axis
            // perpendicular to the segment's plan direction, which the tilt below rotates about.
            lineAux.Rotate(angRotZ, devDept.Geometry.Vector3D.AxisZ);

            devDept.Geometry.Vector3D eixoGiro = new Vector3D(lineAux.StartPoint, lineAux.EndPoint);
            double angInclinacao = -vet.AngleFromXY;
            ms.Rotate(angInclinacao, eixoGiro);

            // angRotacao is in degrees; for example, 90 becomes π/2 ≈ 1.571 rad, applied as a spin
            // about the start–end direction.
            double angRad = Math.PI * angRotacao / 180;
            if (angRad != 0)
            {
                devDept.Geometry.Vector3D eixoGiro2 = new Vector3D(StartPoint, EndPoint);
                ms.Rotate(angRad, eixoGiro2);
            }

            // Translation comes last so that all the rotations act on the mesh before it is moved
            // to StartPoint.
            ms.Translate(StartPoint.X, StartPoint.Y, StartPoint.Z);
        }

        //*******************************************************************
        public virtual int GetLoadSaveID()
        {
            // Tag 8 for this block; each subclass overrides it with its own value.
            return 8;
        }
        //*******************************************************************
        public virtual bool SaveToFile(System.IO.BinaryWriter writer)
        {
            try
            {
                // This block's layout is: int tag 8, version byte 0, name string, area double,
                // bitolaTekla string. It writes 8 even when called from a subclass, which writes
                // its own tag ahead of its dimensions.
                writer.Write(8);
                writer.Write((byte)0);
                writer.Write(this.bitola);
                writer.Write(this.area);
                writer.Write(this.bitolaTekla);
                return true;
            }
            catch
            {
                // Any exception while writing is reported as false instead of being thrown.
                return false;
            }
        }
        //*******************************************************************
        public virtual bool ReadFromFile(System.IO.BinaryReader reader)
        {
            try
            {
                // A tag other than 8 means the reader is not at this block, so loading stops with
                // false.
                if (reader.ReadInt32() != 8)
                    return false;
                // The version byte is consumed to keep the reader aligned with the written layout.
                int version = reader.ReadByte();
                this.bitola = reader.ReadString();
                this.area = reader.ReadDouble();
                this.bitolaTekla = reader.ReadString();

                return true;
            }
            catch
            {
                return false;
            }
        }
        //*******************************************************************
    }
}
