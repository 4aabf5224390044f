/*
 * Models a twin bar: two member bars (TkBarraViga) built from the default twin settings and laid
 * side by side in one of six arrangements chosen by eTipo. Geometry holds the shared start and end
 * points, distance and end offsets. CantCollection holds the two members and passes name,
 * material, class, bitola, prefix, finishing and numbering changes on to them. Members are created
 * once by GeraBarras in the public constructor. After that, AtualizaPosicao (called by Redraw)
 * copies the twin's geometry into them. SaveToFile and ReadFromFile use the same fixed field
 * order, with key 7.
 */
using System.Text;
using System.IO;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;
using DorviNia;
using WeldeTia;
using TkLanguages;


namespace TkClasses
{
    public class TkBarraTwin : TkObject
    {
        /// <summary>
        /// Selects which TwinPosition calculator CalculaPositions uses. It is stored as a single
        /// byte on save.
        /// </summary>
        protected eTipo tipo;
        /// <summary>
        /// Owns the two member bars and relays the twin's shared properties (name, material, class,
        /// bitola, prefix, numbering) to them.
        /// </summary>
        internal CollectionBarraTwin CantCollection;
        /// <summary>
        /// Shared geometry of the twin: start and end points, distance and offsets; the members
        /// copy it in AtualizaPosicao.
        /// </summary>
        internal BarraTwinGeometry Geometry;
        protected TkPosition position;
        protected string bitola;

        /// <summary>
        /// Display texts, listed in the same order as the eTipo members.
        /// </summary>
        public readonly static string[] descr = { cLanguage.GetString("TwinT1"), cLanguage.GetString("TwinT2"), cLanguage.GetString("TwinU1"), cLanguage.GetString("TwinU2"), 
                                                           cLanguage.GetString("TwinX1"), cLanguage.GetString("TwinX2") };

        /// <summary>
        /// Values 0 to 5; SaveToFile writes them as a byte and ReadFromFile casts the byte back.
        /// </summary>
        public enum eTipo : int { T1, T2, U1, U2, X1, X2 }

        //#####################

        public TkBarraTwin(eTipo tipo, string bitola, Point3D startPoint, Point3D endPoint, double distancia, TkPosition position)
            : base("TWIN", TkBarraViga.default_twin.Classe)
        {
            // CantCollection and Geometry are created before the fields are set, because
            // GeraBarras and the position calculators read them through this object.
            CantCollection = new CollectionBarraTwin(this);
            Geometry = new BarraTwinGeometry(this, distancia, startPoint, endPoint);
            this.tipo = tipo;
            this.bitola = bitola;
            this.position = position;
            // Runs last because CalculaPositions reads tipo (and passes this to the calculators)
            // and GeraBarras looks up bitola, so both must already be set.
            GeraBarras();
        }

        /// <summary>
        /// Copy used by GetCopy: duplicates points, distance, type, bitola and offsets into a fresh
        /// Geometry. Unlike the public constructor it does not call GeraBarras, so no member bars
        /// are inserted.
        /// </summary>
        private TkBarraTwin(TkBarraTwin refTwin) : base("TWIN", TkBarraViga.default_twin.Classe)
        {
            CantCollection = new CollectionBarraTwin(this);
            Geometry = new BarraTwinGeometry(this, refTwin.Distancia, refTwin.StartPoint, refTwin.EndPoint);
            tipo = refTwin.Tipo;
            bitola = refTwin.Bitola;
            Position = refTwin.Position;
            Nome = refTwin.Nome;
            Material.MaterialName = refTwin.Material.MaterialName;
            Prefixo = refTwin.Prefixo;
            Classe = refTwin.Classe;
            Identificador.TsMod = refTwin.Identificador.TsMod;
            // The offsets are copied value by value after the new Geometry exists, so the copy
            // does not share the source's offset object.
            Geometry.StartEndOffset.Dx1 = refTwin.Geometry.StartEndOffset.Dx1;
            Geometry.StartEndOffset.Dy1 = refTwin.Geometry.StartEndOffset.Dy1;
            Geometry.StartEndOffset.Dz1 = refTwin.Geometry.StartEndOffset.Dz1;
            Geometry.StartEndOffset.Dx2 = refTwin.Geometry.StartEndOffset.Dx2;
            Geometry.StartEndOffset.Dy2 = refTwin.Geometry.StartEndOffset.Dy2;
            Geometry.StartEndOffset.Dz2 = refTwin.Geometry.StartEndOffset.Dz2;
            Classe = refTwin.Classe;
        }

        /// <summary>
        /// Builds an empty twin with no member bars and an empty class; ReadFromFile later supplies
        /// the points, member IDs and Geometry.
        /// </summary>
        public TkBarraTwin() : base("TWIN", "")
        {
            CantCollection = new CollectionBarraTwin(this);
            Geometry = new BarraTwinGeometry(this);
            position = new TkPosition();
        }

        public override devDept.Eyeshot.Entities.Entity[] EntitiesToDraw(TkView view)
        {
            // The twin draws nothing itself; what shows on screen is the two member bars, which
            // GeraBarras inserted as separate objects.
            return new Entity[0];
        }
        public Point3D StartPoint
        {
            get { return Geometry.StartPoint; }
            set { Geometry.StartPoint = value; }
        }
        public Point3D EndPoint
        {
            get { return Geometry.EndPoint; }
            set { Geometry.EndPoint = value; }
        }
        public override TkObject GetCopy()
        {
            TkBarraTwin c = new TkBarraTwin(this);
            return c;
        }
        public override void Move(double dx, double dy, double dz)
        {
            // Only the twin's Geometry moves; the members follow the next time AtualizaPosicao
            // runs (for example through Redraw). Rotate and Mirror behave the same way.
            Geometry.Move(dx, dy, dz);
        }
        public override void Redraw()
        {
            // Members must get the updated geometry before they redraw; a member slot that is null
            // is skipped.
            AtualizaPosicao();
            for (int i = 0; i < 2; i++)
            {
                TkBarraViga c = CantCollection.GetViga(i);
                if (c != null) c.Redraw();
            }
        }
        public override void Rotate(double angGraus, Vector3D vector, Point3D origem)
        {
            Geometry.Rotate(angGraus, vector, origem);
        }
        public override void Mirror(Plane planoMirror)
        {
            Geometry.Mirror(planoMirror);
        }
        public eTipo Tipo { get { return tipo; } set { tipo = value; } }
        public double Distancia { get { return Geometry.Distancia; } set { Geometry.Distancia = value; } }
        public TkPosition Position { get { return position; } set { position = value; } }
        /// <summary>
        /// Recomputes both member positions from tipo, then resets each member's start, end,
        /// offsets, position and class from the twin. Because the points are reset every time, the
        /// optional start/end inversion is applied to fresh points and does not build up over
        /// repeated calls.
        /// </summary>
        public void AtualizaPosicao()
        {
            TkPosition[] positions = new TkPosition[2];
            bool[] inverte = new bool[2];
            CalculaPositions(out positions[0], out positions[1], out inverte[0], out inverte[1]);
            for (int i = 0; i < 2; i++)
            {
                TkBarraViga c = CantCollection.GetViga(i);
                if (c != null)
                {
                    c.Geometry.StartPoint = Geometry.StartPoint;
                    c.Geometry.EndPoint = Geometry.EndPoint;
                    // Each member gets its own copy of the offsets, so later edits to a member do
                    // not change the twin's offsets.
                    c.Geometry.SetStartEndOffset(Geometry.StartEndOffset.GetCopy());
                    c.Geometry.Position = positions[i];
                    c.Classe = Classe;
                    if (inverte[i]) c.Modify.InverteStartEnd();
                }
            }
        }
        public string Bitola
        {
            get { return bitola; }
            set
            {
                bitola = value;
                // The new profile name is passed straight to both members.
                CantCollection.SetNewBitola(bitola);
            }
        }
        protected override void NameWasModified()
        {
            base.NameWasModified();
            CantCollection.SetNewNome(Nome);
        }
        internal override void MaterialWasModified()
        {
            base.MaterialWasModified();
            CantCollection.SetNewMaterial(Material.MaterialName);
        }
        public TkNumberingSeries PartNumber
        {
            get { return CantCollection.PartNumber; }
            set { CantCollection.PartNumber = value; }
        }
        public TkNumberingSeries AssemblyNumber
        {
            get { return CantCollection.AssemblyNumber; }
            set { CantCollection.AssemblyNumber = value; }
        }
        /// <summary>
        /// Returns null when bitola is null, and otherwise whatever the model's table lookup gives.
        /// </summary>
        private TkBitola GetTkBitola
        {
            get
            {
                string bitola = this.bitola;
                if (bitola != null)
                {
                    TkBitola b = model.Tabelas.FindBitola(bitola);
                    return b;
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// True only when the profile is an angle (TkBitolaL). In every other case, including a
        /// missing profile, both outputs are 0 and the result is false.
        /// </summary>
        internal bool IsCantoneira(out double altura, out double largura)
        {
            TkBitola b = GetTkBitola;
            if (b is TkBitolaL)
            {
                b.GetAltLarg(out altura, out largura);
                return true;
            }
            else
            {
                altura = 0;
                largura = 0;
                return false;
            }
        }
        public override string Prefixo
        {
            get { return CantCollection.Prefixo; }
            set { CantCollection.Prefixo = value; }
        }
        public string Finishing
        {
            get { return CantCollection.Finishing; }
            set { CantCollection.Finishing = value; }
        }
        protected override void ClassWasModified()
        {
            base.ClassWasModified();
            CantCollection.SetNewClasse(classe);
        }
        
        /// <summary>
        /// Creates and inserts the two member bars. If the default twin material or the twin's
        /// bitola is not found in the model tables, it adds a warning and returns before creating
        /// any members, so the twin stays without parts.
        /// </summary>
        private void GeraBarras()
        {
            // A twin built before being attached to a model falls back to the current model, so
            // that the table lookups below have something to search.
            if (model == null)
                model = TkModel.Current;
            

            TkMaterial twinMat = model.Tabelas.FindMaterial(TkBarraViga.default_twin.NomeMaterial);
            TkBitola twinBitola = model.Tabelas.FindBitola(bitola);
            if (twinMat == null || twinBitola == null)
            {
                cWarnings.Add(new cWarning(new string[] { cLanguage.GetString("TwinError"), cLanguage.GetString("TwinErroMatBit")}));
                return;
            }
            // Set only after the lookups succeed; going through the property may also pass the
            // name on via MaterialWasModified.
            Material.MaterialName = TkBarraViga.default_twin.NomeMaterial;
            TkPosition position1, position2;
            bool[] inverte = new bool[2];
            CalculaPositions(out position1, out position2, out inverte[0], out inverte[1]);
            TkBarraViga[] cants = new TkBarraViga[2];
            TkPosition[] positions = new TkPosition[] { position1, position2 };
            for (int i = 0; i < 2; i++)
            {
                // Each member takes its name, class, offsets and prefix from default_twin. The
                // twin's own offsets reach the members only when AtualizaPosicao runs later.
                cants[i] = new TkBarraViga(TkBarraViga.default_twin.Nome, Geometry.StartPoint, Geometry.EndPoint, twinBitola, twinMat, TkBarraViga.default_twin.Classe);
                cants[i].Geometry.Position = positions[i];
                cants[i].Geometry.SetStartEndOffset(TkBarraViga.default_twin.StartEndOffset);
                cants[i].Prefixo = TkBarraViga.default_twin.Prefixo;
                if (inverte[i]) cants[i].Modify.InverteStartEnd();
                cants[i].InsertAndDraw();
            }
            // The members are registered only after both have been inserted, so the collection
            // never holds just one of them.
            CantCollection.SetNewParts(cants[0], cants[1]);
        }
        private void CalculaPositions(out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2)
        {
            // Defaults (new positions, no inversion) remain if tipo is outside the six known
            // values, for example after a bad byte was read from a file.
            position1 = new TkPosition();
            position2 = new TkPosition();
            Inverte1 = false;
            Inverte2 = false; 
            switch (tipo)
            {
                case TkBarraTwin.eTipo.T1:
                    TwinPositionT1.CalcPosition(this, out position1, out position2, out Inverte1, out Inverte2);
                    break;
                case TkBarraTwin.eTipo.T2:
                    TwinPositionT2.CalcPosition(this, out position1, out position2, out Inverte1, out Inverte2);
                    break;
                case TkBarraTwin.eTipo.U1:
                    TwinPositionU1.CalcPosition(this, out position1, out position2, out Inverte1, out Inverte2);
                    break;
                case TkBarraTwin.eTipo.U2:
                    TwinPositionU2.CalcPosition(this, out position1, out position2, out Inverte1, out Inverte2);
                    break;
                case TkBarraTwin.eTipo.X1:
                    TwinPositionX1.CalcPosition(this, out position1, out position2, out Inverte1, out Inverte2);
                    break;
                case TkBarraTwin.eTipo.X2:
                    TwinPositionX2.CalcPosition(this, out position1, out position2, out Inverte1, out Inverte2);
                    break;
                default:
                    break;
            }
        }

        public override int GetLoadSaveID()
        {
            // Must match the key that SaveToFile writes and ReadFromFile checks.
            return 7;
        }
        /// <summary>
        /// Layout: int 7, a zero byte, tipo byte, start point, end point, two member IDs, distance,
        /// position, six offset doubles, bitola string, then the base data. Any exception,
        /// including Write on a null bitola, makes the method return false.
        /// </summary>
        public override bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                writer.Write(7);
                writer.Write((byte)0);     // Executabilidade!

                writer.Write((byte)tipo);
                if (!LoadSave.SavePoint3D(writer, Geometry.StartPoint)) return false;
                if (!LoadSave.SavePoint3D(writer, Geometry.EndPoint)) return false;
                for (int i = 0; i < 2; i++)
                    writer.Write(CantCollection.IDBarras[i]);
                writer.Write(Geometry.Distancia);
                if (!LoadSaveTkObjects.SavePosition(writer, position)) return false;

                double[] deslocs = Geometry.StartEndOffset.Deslocs;
                for (int i = 0; i < 6; i++)
                    writer.Write(deslocs[i]);

                writer.Write(bitola);
                return base.SaveToFile(writer);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reads fields in exactly the order SaveToFile writes them and returns false on a wrong
        /// key or any read error. The members are linked by their saved IDs rather than rebuilt.
        /// </summary>
        public override bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                int key = reader.ReadInt32();
                if (key != 7) return false;

                // Reading this byte keeps the stream aligned with the zero byte that SaveToFile
                // writes after the key.
                int tam = reader.ReadByte();

                tipo = (eTipo)reader.ReadByte();

                Point3D startPoint = default(Point3D);
                if (!LoadSave.ReadPoint3D(reader, out startPoint)) return false;
                Point3D endPoint = default(Point3D);
                if (!LoadSave.ReadPoint3D(reader, out endPoint)) return false;

                int[] IDBarras = new int[2];
                for (int i = 0; i < 2; i++)
                    IDBarras[i] = reader.ReadInt32();
                CantCollection.SetNewParts(IDBarras[0], IDBarras[1]);

                double distancia = reader.ReadDouble();
                // Replaces the Geometry from the default constructor with one built from the
                // loaded points and distance; the offsets are assigned to it afterwards.
                Geometry = new BarraTwinGeometry(this, distancia, startPoint, endPoint);

                if (!LoadSaveTkObjects.ReadPosition(reader, out position)) return false;

                double[] desloc = new double[6];
                for (int i = 0; i < 6; i++)
                    desloc[i] = reader.ReadDouble();
                Geometry.StartEndOffset.Deslocs = desloc;
                bitola = reader.ReadString();
                return base.ReadFromFile(reader);
            }
            catch
            {
                return false;
            }
        }
    }
}
