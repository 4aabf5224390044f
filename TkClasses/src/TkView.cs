/*
 * Holds one named view of the model: its view type, a base plane with depth limits above and below
 * it, a working plane, a filter and per-view display flags taken from the global
 * TkClasses.ConfigView defaults. PlanoView hands out clones, and PlanoUp and PlanoDown build their
 * bounding planes from such a clone offset by the two depths. SaveToFile and ReadFromFile write
 * and read the view as a record tagged with ID 31 and a version byte. The field order in both
 * methods must stay identical, because the reader consumes values by position.
 */
using System;
using devDept.Geometry;
using System.IO;
using DorviNia;
using System.Windows.Forms;

namespace TkClasses
{
    public class TkView : ITsLoadSave_R1
    {
        #region Propriedades

        public string Nome;
        /// <summary>
        /// May be null, as after the default constructor; PlanoView then returns null.
        /// </summary>
        private Plane planoView;
        public PlanoTrabalho PlanoTrabalho;
        public TkFiltro2 Filtro;

        /// <summary>
        /// DepthUp and DepthDown store magnitudes through Math.Abs, but the constructors and
        /// ReadFromFile assign these fields directly.
        /// </summary>
        private double depthUp;
        private double depthDown;
        /// <summary>
        /// Only SetAsViewPrincipal changes this, and only to true; nothing resets it, and
        /// SaveToFile does not write it.
        /// </summary>
        private bool viewPrincipal = false;

        public enum eTipoView
        {
            AllModel3D,
            Plano3D,
            Plano2D
        }

        protected eTipoView tipoView = eTipoView.AllModel3D;

        public void SetAsViewPrincipal()
        {
            viewPrincipal = true;
        }

        /// <summary>
        /// Copied from the global setting when the instance is built, so later changes to the
        /// global value do not reach existing views; ReadFromFile overwrites it.
        /// </summary>
        public double TamTexto = TkClasses.ConfigView.TamTexto;

        /// <summary>
        /// Each view gets its own flag set, so toggling a flag affects only this view.
        /// </summary>
        public cTkConfigView ConfigView = new cTkConfigView();

        #endregion

        public TkView(string nome, TkView.eTipoView tipoView, Plane plano, PlanoTrabalho planoTrabalho, TkFiltro2 filtro)
        {
            this.Nome = nome;
            this.planoView = plano;
            this.PlanoTrabalho = planoTrabalho;
            this.Filtro = filtro;

            this.tipoView = tipoView;

            depthUp = TkClasses.ConfigView.ProfundidadeAcima;
            depthDown = TkClasses.ConfigView.ProfundidadeAbaixo;
        }

        public bool ViewPrincipal
        {
            get { return viewPrincipal; }
        }

        /// <summary>
        /// Leaves planoView null and tipoView at AllModel3D, and creates an empty filter and an
        /// empty working plane.
        /// </summary>
        public TkView()
        {
            this.Nome = "";
            this.planoView = null;
            this.Filtro = new TkFiltro2();
            this.depthUp = TkClasses.ConfigView.ProfundidadeAcima;
            this.depthDown = TkClasses.ConfigView.ProfundidadeAbaixo;
            PlanoTrabalho = new PlanoTrabalho();
        }

        public devDept.Geometry.Plane PlanoView
        {
            get
            {
                // Returns a clone, so callers that translate or rotate the result, as PlanoUp and
                // PlanoDown do, never move the stored plane.
                if (planoView == null)
                    return null;
                else
                    return planoView.Clone() as devDept.Geometry.Plane;
            }
        }

        public eTipoView TipoView
        {
            get { return tipoView; }
            set { tipoView = value; }
        }

        public double DepthUp
        {
            get { return depthUp; }
            set { depthUp = Math.Abs(value); }
        }

        public double DepthDown
        {
            // Stored as a positive magnitude but exposed as a negative value: setting 5 or -5
            // stores 5, and the getter returns -5.
            get { return -depthDown; }
            set { this.depthDown = Math.Abs(value); }
        }

        public devDept.Geometry.Plane PlanoUp
        {
            get
            {
                // Needs a plane to be set: with planoView null, PlanoView returns null and p.AxisZ
                // then throws.
                devDept.Geometry.Plane p = this.PlanoView;
                // Copies the plane's Z axis into a vector and gives it length DepthUp, so the
                // returned plane is the view plane shifted DepthUp along its normal.
                Vector3D v = ((Point3D)p.AxisZ).Clone() as Vector3D;
                v.Length = this.DepthUp;
                p.Translate(v);
                return p;
            }
        }

        public devDept.Geometry.Plane PlanoDown
        {
            get
            {
                devDept.Geometry.Plane p = this.PlanoView;
                Vector3D v = ((Point3D)p.AxisZ).Clone() as Vector3D;
                // Uses the negative DepthDown value as the length, where PlanoUp uses the positive
                // DepthUp.
                v.Length = this.DepthDown;
                p.Translate(v);
                // A half turn about the plane's own X axis through its origin reverses its Z and Y
                // axes.
                p.Rotate(Math.PI, p.AxisX, p.Origin);
                return p;
            }
        }

        public void SetNewPlanoView(devDept.Geometry.Plane plano)
        {
            // Stores a clone, so later edits to the caller's plane do not change the view.
            this.planoView = plano.Clone() as Plane;
        }

        #region Objeto que armazenará as configurações que estarão na janela

        /// <summary>
        /// Per-view display flags, each initialised from the matching global TkClasses.ConfigView
        /// setting. SaveToFile writes only some of them; the rest keep their current values when a
        /// record is read.
        /// </summary>
        public class cTkConfigView
        {
            public bool ShowProblemsBooleans = TkClasses.ConfigView.ShowProblemsBooleans;
            public bool showMesh = TkClasses.ConfigView.ShowSolidContorno;
            public bool showAxis = TkClasses.ConfigView.ShowLinhaEixo;
            public bool showPlanosCorte = TkClasses.ConfigView.ShowPlanosCorte;
            public bool showParafusos = TkClasses.ConfigView.ShowParafusos;
            public bool showTextoBitola = TkClasses.ConfigView.ShowTextoBitola;
            public bool showGrid = TkClasses.ConfigView.ShowGrid;
            public bool showLinhasPontos = TkClasses.ConfigView.ShowLinesPontos;
            public bool consideraPlanoCorte = TkClasses.ConfigView.ConsideraPlanoCorte;
            public bool showLocalAxis = TkClasses.ConfigView.ShowLocalAxis;
            public bool showPlanoParafusos = TkClasses.ConfigView.ShowPlanoParafusos;
            public bool showPlanoTeklaParafusos = TkClasses.ConfigView.ShowPlanoTeklaParafusos;
            public bool showPlanosCorteAtPick = TkClasses.ConfigView.ShowPlanosCorteAtPick;
            public bool showBooleansAtPick = TkClasses.ConfigView.ShowBooleanAtPick;
            public bool showPlanoContourPlateAtPick = TkClasses.ConfigView.ShowPlanoContouPlateAtPick;
            public bool showBooleanParts = TkClasses.ConfigView.ShowBooleanParts;
            public bool showComponentSymbols = TkClasses.ConfigView.ShowComponentSymbols;

            /// <summary>
            /// Determina se deve mostrar os eixos X, Y e Z
            /// </summary>
            public bool showOriginSymbol = TkClasses.ConfigView.ShowOriginSymbol;
        }

        #endregion

        #region Load Save

        public int GetLoadSaveID()
        {
            // Record tag that SaveToFile writes first and ReadFromFile checks; both use 31.
            return 31;
        }

        public bool SaveToFile(BinaryWriter writer)
        {
            try
            {
                // Layout: int ID, version byte, name, plane, view type byte, twelve flags,
                // depthUp, depthDown, TamTexto, working plane, filter.
                writer.Write(this.GetLoadSaveID());
                int version = 1;
                writer.Write((byte)version); // a partir da versão 01

                writer.Write(this.Nome);

                // If any sub-save fails or anything throws, the method returns false and the
                // stream is left partly written.
                if (!LoadSave.SavePlane(writer, planoView))
                    return false;
                // The enum is written as a single byte; its three values are 0 to 2.
                writer.Write((byte)this.tipoView);
                writer.Write(this.ConfigView.showMesh);
                writer.Write(this.ConfigView.showAxis);
                writer.Write(this.ConfigView.showPlanosCorte);
                writer.Write(this.ConfigView.showParafusos);
                writer.Write(this.ConfigView.showTextoBitola);
                writer.Write(this.ConfigView.showGrid);
                writer.Write(this.ConfigView.showLinhasPontos);
                writer.Write(this.ConfigView.consideraPlanoCorte);
                writer.Write(this.ConfigView.showLocalAxis);
                writer.Write(this.ConfigView.showPlanoParafusos);
                writer.Write(this.ConfigView.showPlanosCorteAtPick);
                writer.Write(this.ConfigView.showOriginSymbol);

                // The raw fields are written, not the properties, so depthDown goes out as stored
                // and is not negated.
                writer.Write(this.depthUp);
                writer.Write(this.depthDown);
                writer.Write(this.TamTexto);

                if (!this.PlanoTrabalho.SaveToFile(writer))
                    return false;

                if (!this.Filtro.SaveToFile(writer))
                    return false;

                return true;
            }
            catch { return false; }
        }

        public bool ReadFromFile(BinaryReader reader)
        {
            try
            {
                // Reading mirrors SaveToFile position by position; a wrong ID returns false after
                // four bytes have been consumed.
                int id = reader.ReadInt32();
                if (id != 31)
                    return false;

                int version = reader.ReadByte();

                this.Nome = reader.ReadString();
                // On any failure from here on, the fields already read stay assigned.
                if (!LoadSave.ReadPlane(reader, out planoView))
                    return false;

                tipoView = (eTipoView)reader.ReadByte();
                ConfigView.showMesh = reader.ReadBoolean();
                ConfigView.showAxis = reader.ReadBoolean();
                ConfigView.showPlanosCorte = reader.ReadBoolean();
                ConfigView.showParafusos = reader.ReadBoolean();
                ConfigView.showTextoBitola = reader.ReadBoolean();
                ConfigView.showGrid = reader.ReadBoolean();
                ConfigView.showLinhasPontos = reader.ReadBoolean();
                ConfigView.consideraPlanoCorte = reader.ReadBoolean();
                ConfigView.showLocalAxis = reader.ReadBoolean();
                ConfigView.showPlanoParafusos = reader.ReadBoolean();
                ConfigView.showPlanosCorteAtPick = reader.ReadBoolean();
                // This flag is present only in records whose version byte is at least 1; for older
                // records showOriginSymbol keeps its current value.
                if (version >= 1)
                    ConfigView.showOriginSymbol = reader.ReadBoolean();

                depthUp = reader.ReadDouble();
                depthDown = reader.ReadDouble();
                TamTexto = reader.ReadDouble();

                // Replaced with fresh objects before reading, so no state from the previous
                // working plane or filter mixes with the loaded data.
                this.PlanoTrabalho = new PlanoTrabalho();
                if (!this.PlanoTrabalho.ReadFromFile(reader))
                    return false;

                this.Filtro = new TkFiltro2();
                if (!this.Filtro.ReadFromFile(reader))
                    return false;

                return true;
            }
            catch { return false; }
        }

        #endregion
    }
}
