using System;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// The parts a bolt group joins, in their order along the bolt axis (PartesParafusadas).
    /// Picking a row selects that part in the viewports.
    /// </summary>
    public partial class FrmPecasParafusadas : Form
    {
        readonly TkObject[] pecas;

        public FrmPecasParafusadas(TkBoltGroup bolt)
        {
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);
            pecas = new PartesParafusadas(bolt).ListPartsEmOrdem;
            foreach (TkObject tk in pecas)
            {
                ListViewItem item = new ListViewItem(tk.Identificador.ID.ToString());
                item.SubItems.Add(tk.Nome);
                item.SubItems.Add(TkFiltroItem.StringFiltro(tk, TkFiltroItem.eTipoItem.bitola) ?? "");
                item.SubItems.Add(tk.Material.MaterialName);
                item.SubItems.Add(tk.Mark);
                lvPecas.Items.Add(item);
            }
        }

        private void lvPecas_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (int i in lvPecas.SelectedIndices)
                pecas[i].Select();
        }
    }
}
