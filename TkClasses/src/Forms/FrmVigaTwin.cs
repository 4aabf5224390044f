using System;
using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Settings of the next twin beam (two profiles, usually angles, paired as T, U or X): the
    /// pairing, the distance between the two profiles and the usual part data, kept in
    /// TkBarraViga.default_twin.
    /// </summary>
    public partial class FrmVigaTwin : Form
    {
        readonly TkModel model;
        readonly TkViewPort vp;

        /// <summary>
        /// One picture per pairing, in the order of TkBarraTwin.eTipo and TkBarraTwin.descr.
        /// </summary>
        readonly Bitmap[] figuras = new Bitmap[] { Properties.Resources.T1, Properties.Resources.T2, Properties.Resources.U1,
                                                   Properties.Resources.U2, Properties.Resources.X1, Properties.Resources.X2 };

        public FrmVigaTwin(TkModel model, TkViewPort vp)
        {
            this.model = model;
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            TkBarraVigaDefault d = TkBarraViga.default_twin;
            cbTipo.Items.AddRange(TkBarraTwin.descr);
            cbTipo.SelectedIndex = (int)d.TipoTwin;
            tbDistancia.Number = d.DistanciaTwin;
            gbDados.SetValues(d.Nome, d.Bitola, d.NomeMaterial, d.Classe, d.finishing, d.PartNumber, d.AssemblyNumber);
            gbPosicao.SetPosition(d.Position);
        }

        private void cbTipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            pbTipo.Image = figuras[cbTipo.SelectedIndex];
        }

        /// <summary>
        /// TkBarraTwin keeps the position it is given, so a new position object is stored here
        /// rather than the old one changed.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            TkBarraVigaDefault d = TkBarraViga.default_twin;
            d.TipoTwin = (TkBarraTwin.eTipo)cbTipo.SelectedIndex;
            d.DistanciaTwin = tbDistancia.Number;
            d.Nome = gbDados.tbNome.Text;
            d.Bitola = gbDados.tbBitola.Text;
            d.NomeMaterial = gbDados.tbMaterial.Text;
            d.Classe = gbDados.tbClasse.Text;
            d.finishing = gbDados.tbFinishing.Text;
            d.PartNumber = gbDados.PartNumber;
            d.AssemblyNumber = gbDados.AssemblyNumber;
            d.Position = gbPosicao.GetPosition();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
