using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Beam settings. Opened from the insert-beam commands it edits TkBarraViga.default_viga, the
    /// values the next inserted beam takes; opened with a beam it edits that beam. Nothing changes
    /// before OK.
    /// </summary>
    public partial class FrmViga : Form
    {
        readonly TkModel model;
        readonly TkViewPort vp;
        readonly TkBarraViga viga = null;

        public FrmViga(TkModel model, TkViewPort vp)
        {
            this.model = model;
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
        }

        public FrmViga(TkBarraViga viga)
            : this(viga.Model, TkViewPort.CurrentTkViewPort)
        {
            this.viga = viga;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (viga == null)
            {
                TkBarraVigaDefault d = TkBarraViga.default_viga;
                gbDados.SetValues(d.Nome, d.Bitola, d.NomeMaterial, d.Classe, d.finishing, d.PartNumber, d.AssemblyNumber);
                gbPosicao.SetPosition(d.Position);
                gbOffsets.SetValues(d.StartEndOffset.Dx1, d.StartEndOffset.Dy1, d.StartEndOffset.Dz1, d.StartEndOffset.Dx2, d.StartEndOffset.Dy2, d.StartEndOffset.Dz2);
            }
            else
            {
                gbDados.SetValues(viga.Nome, viga.Bitola, viga.Material.MaterialName, viga.Classe, viga.Finishing, viga.PartNumber, viga.AssemblyNumber);
                gbPosicao.SetPosition(viga.Geometry.GetPositionCopy());
                BarraGeometry g = viga.Geometry;
                gbOffsets.SetValues(g.Dx1, g.Dy1, g.Dz1, g.Dx2, g.Dy2, g.Dz2);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (viga == null) SetDefault();
            else ModifyViga();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The insert command reads profile, material and class itself and the rest through
        /// ModifyByTkViga.
        /// </summary>
        void SetDefault()
        {
            TkBarraVigaDefault d = TkBarraViga.default_viga;
            d.Nome = gbDados.tbNome.Text;
            d.Bitola = gbDados.tbBitola.Text;
            d.NomeMaterial = gbDados.tbMaterial.Text;
            d.Classe = gbDados.tbClasse.Text;
            d.finishing = gbDados.tbFinishing.Text;
            d.PartNumber = gbDados.PartNumber;
            d.AssemblyNumber = gbDados.AssemblyNumber;
            d.Position = gbPosicao.GetPosition();
            d.StartEndOffset.Dx1 = gbOffsets[0];
            d.StartEndOffset.Dy1 = gbOffsets[1];
            d.StartEndOffset.Dz1 = gbOffsets[2];
            d.StartEndOffset.Dx2 = gbOffsets[3];
            d.StartEndOffset.Dy2 = gbOffsets[4];
            d.StartEndOffset.Dz2 = gbOffsets[5];
        }

        /// <summary>
        /// The undo step copies the beam before anything is written to it.
        /// </summary>
        void ModifyViga()
        {
            UndoBarraProps undo = new UndoBarraProps(model, new List<TkBarraViga>() { viga });
            gbDados.ApplyTo(viga);
            gbPosicao.ApplyTo(viga.Geometry);
            viga.Geometry.SetOffsets(gbOffsets[0], gbOffsets[1], gbOffsets[2], gbOffsets[3], gbOffsets[4], gbOffsets[5]);
            viga.Redraw();
            DorviNia.UndoManager.AddUndoComm(undo);
        }
    }
}
