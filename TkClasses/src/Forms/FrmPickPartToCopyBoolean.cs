using System;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Lists the parts that a copied boolean touches, so the user picks the one that gets it.
    /// </summary>
    public partial class FrmPickPartToCopyBoolean : Form
    {
        readonly TkPeca[] pecas;

        public FrmPickPartToCopyBoolean(TkPeca[] pecas)
        {
            this.pecas = pecas;
            InitializeComponent();
            foreach (TkPeca p in pecas)
                lbPecas.Items.Add(p.Identificador.ID + "  " + p.Nome + "  " + TkFiltroItem.StringFiltro(p, TkFiltroItem.eTipoItem.bitola));
            if (pecas.Length > 0) lbPecas.SelectedIndex = 0;
        }

        /// <summary>
        /// The part chosen in the list, or null when none is.
        /// </summary>
        public TkPeca GetSelected()
        {
            int i = lbPecas.SelectedIndex;
            return i < 0 ? null : pecas[i];
        }

        private void lbPecas_DoubleClick(object sender, EventArgs e)
        {
            if (lbPecas.SelectedIndex < 0) return;
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
