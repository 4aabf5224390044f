using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Bolt group settings. Without a bolt group it edits the TkParaf values that the next
    /// inserted group takes; with Parafuso set it edits that group. The X and Y coordinates stay
    /// text, as the bolt group keeps them.
    /// </summary>
    public partial class FrmParafuso : Form
    {
        readonly TkViewPort vp;
        TkBoltGroup parafuso = null;

        public FrmParafuso(TkViewPort vp)
        {
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            pbParaf.Image = Properties.Resources.paraf;
            cbRotacao.SetItems();
            tbDiam.Number = TkParaf.Diam;
            tbQualidade.Text = TkParaf.Qualidade;
            tbTolerancia.Number = TkParaf.Tolerancia;
            tbCoordX.Text = TkParaf.CoordX;
            tbCoordY.Text = TkParaf.CoordY;
            ckSoFuro.Checked = TkParaf.SoFuro;
            ckArruelaAnt.Checked = TkParaf.ArruelaAnterior;
            ckArruelaPost.Checked = TkParaf.ArruelaPosterior;
            ckSegundaPorca.Checked = TkParaf.SegundaPorca;
            cbRotacao.Rotation = TkParaf.Position.Rotacao;
            tbAngRotacao.Number = TkParaf.Position.AngRotacao;
            tbDeslocPlano.Number = TkParaf.Position.DeslocPlane;
            tbDeslocDepth.Number = TkParaf.Position.DeslocDepth;
            gbOffsets.SetValues(TkParaf.Dx1, TkParaf.Dy1, TkParaf.Dz1, TkParaf.Dx2, TkParaf.Dy2, TkParaf.Dz2);
        }

        /// <summary>
        /// The bolt group that OK modifies; setting it shows its values.
        /// </summary>
        public TkBoltGroup Parafuso
        {
            get { return parafuso; }
            set
            {
                parafuso = value;
                tbDiam.Number = parafuso.Diam;
                tbQualidade.Text = parafuso.Material.MaterialName;
                tbTolerancia.Number = parafuso.Config.Tolerancia;
                tbCoordX.Text = parafuso.CoordX;
                tbCoordY.Text = parafuso.CoordY;
                ckSoFuro.Checked = parafuso.Config.SoFuro;
                ckArruelaAnt.Checked = parafuso.Config.ArruelaAnterior;
                ckArruelaPost.Checked = parafuso.Config.ArruelaPosterior;
                ckSegundaPorca.Checked = parafuso.Config.SegundaPorca;
                BarraGeometry g = parafuso.Geometry;
                cbRotacao.Rotation = g.Rotacao;
                tbAngRotacao.Number = g.AngRotacao;
                tbDeslocPlano.Number = g.DeslocPlane;
                tbDeslocDepth.Number = g.DeslocDepth;
                gbOffsets.SetValues(g.Dx1, g.Dy1, g.Dz1, g.Dx2, g.Dy2, g.Dz2);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (parafuso == null) SetDefault();
            else ModifyParafuso();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The position is a new object, since TkParaf hands its own to the insert command.
        /// </summary>
        void SetDefault()
        {
            TkParaf.Diam = tbDiam.Number;
            TkParaf.Qualidade = tbQualidade.Text;
            TkParaf.Tolerancia = tbTolerancia.Number;
            TkParaf.CoordX = tbCoordX.Text;
            TkParaf.CoordY = tbCoordY.Text;
            TkParaf.SoFuro = ckSoFuro.Checked;
            TkParaf.ArruelaAnterior = ckArruelaAnt.Checked;
            TkParaf.ArruelaPosterior = ckArruelaPost.Checked;
            TkParaf.SegundaPorca = ckSegundaPorca.Checked;
            TkPosition pos = new TkPosition();
            pos.Rotacao = cbRotacao.Rotation;
            pos.DeslocPlane = tbDeslocPlano.Number;
            pos.DeslocDepth = tbDeslocDepth.Number;
            pos.AngRotacao = tbAngRotacao.Number;
            TkParaf.Position = pos;
            TkParaf.Dx1 = gbOffsets[0];
            TkParaf.Dy1 = gbOffsets[1];
            TkParaf.Dz1 = gbOffsets[2];
            TkParaf.Dx2 = gbOffsets[3];
            TkParaf.Dy2 = gbOffsets[4];
            TkParaf.Dz2 = gbOffsets[5];
        }

        /// <summary>
        /// As in the insert command, a grade missing from the material table leaves the bolt's
        /// material as it was.
        /// </summary>
        void ModifyParafuso()
        {
            UndoParafusosProperties undo = new UndoParafusosProperties(parafuso.Model, new List<TkBoltGroup>() { parafuso });
            parafuso.Diam = tbDiam.Number;
            TkMaterial mat = parafuso.Model.Tabelas.FindMaterial(tbQualidade.Text);
            if (mat != null) parafuso.Material.SetMaterial(mat);
            parafuso.Config.Tolerancia = tbTolerancia.Number;
            parafuso.CoordX = tbCoordX.Text;
            parafuso.CoordY = tbCoordY.Text;
            parafuso.Config.SoFuro = ckSoFuro.Checked;
            parafuso.Config.ArruelaAnterior = ckArruelaAnt.Checked;
            parafuso.Config.ArruelaPosterior = ckArruelaPost.Checked;
            parafuso.Config.SegundaPorca = ckSegundaPorca.Checked;
            BarraGeometry g = parafuso.Geometry;
            g.Rotacao = cbRotacao.Rotation;
            g.DeslocPlane = tbDeslocPlano.Number;
            g.DeslocDepth = tbDeslocDepth.Number;
            g.AngRotacao = tbAngRotacao.Number;
            g.SetOffsets(gbOffsets[0], gbOffsets[1], gbOffsets[2], gbOffsets[3], gbOffsets[4], gbOffsets[5]);
            parafuso.Redraw();
            DorviNia.UndoManager.AddUndoComm(undo);
        }
    }
}
