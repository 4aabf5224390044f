using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Column settings. As opened by the insert-column command it edits
    /// TkBarraViga.default_coluna, with Bottom and Top measured from the work plane; after
    /// BuscaSelecionadas it edits that column instead, with its own bottom and top Z. Nothing
    /// changes before OK.
    /// </summary>
    public partial class FrmColuna : Form
    {
        readonly TkModel model;
        readonly TkViewPort vp;
        TkBarraViga coluna = null;

        public FrmColuna(TkModel model, TkViewPort vp)
        {
            this.model = model;
            this.vp = vp;
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            TkBarraVigaDefault d = TkBarraViga.default_coluna;
            gbDados.SetValues(d.Nome, d.Bitola, d.NomeMaterial, d.Classe, d.finishing, d.PartNumber, d.AssemblyNumber);
            gbPosicao.SetPosition(d.Position);
            tbBottom.Number = d.Bottom;
            tbTop.Number = d.Top;
        }

        /// <summary>
        /// Shows the given column and makes it the one that OK modifies.
        /// </summary>
        public void BuscaSelecionadas(TkBarraViga coluna)
        {
            this.coluna = coluna;
            gbDados.SetValues(coluna.Nome, coluna.Bitola, coluna.Material.MaterialName, coluna.Classe, coluna.Finishing, coluna.PartNumber, coluna.AssemblyNumber);
            gbPosicao.SetPosition(coluna.Geometry.GetPositionCopy());
            tbBottom.Number = coluna.Geometry.Bottom;
            tbTop.Number = coluna.Geometry.Top;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (coluna == null) SetDefault();
            else ModifyColuna();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The insert command reads profile, material, class, Bottom and Top itself and the rest
        /// through ModifyByTkColuna.
        /// </summary>
        void SetDefault()
        {
            TkBarraVigaDefault d = TkBarraViga.default_coluna;
            d.Nome = gbDados.tbNome.Text;
            d.Bitola = gbDados.tbBitola.Text;
            d.NomeMaterial = gbDados.tbMaterial.Text;
            d.Classe = gbDados.tbClasse.Text;
            d.finishing = gbDados.tbFinishing.Text;
            d.PartNumber = gbDados.PartNumber;
            d.AssemblyNumber = gbDados.AssemblyNumber;
            d.Position = gbPosicao.GetPosition();
            d.Bottom = tbBottom.Number;
            d.Top = tbTop.Number;
        }

        void ModifyColuna()
        {
            UndoBarraProps undo = new UndoBarraProps(model, new List<TkBarraViga>() { coluna });
            gbDados.ApplyTo(coluna);
            gbPosicao.ApplyTo(coluna.Geometry);
            coluna.Geometry.Bottom = tbBottom.Number;
            coluna.Geometry.Top = tbTop.Number;
            coluna.Redraw();
            DorviNia.UndoManager.AddUndoComm(undo);
        }
    }
}
