using System;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Picks a material from the model's table of materials (name, density in kg/m3 and type).
    /// OK, or a double click on a row, closes with the chosen name in Material.
    /// </summary>
    public partial class FrmMateriais : Form
    {
        readonly TkMaterial[] materiais;

        // Text keys of TkMaterial.eTipoMaterial, in the enum's order.
        static readonly string[] tipos = { "Aço", "Concreto", "Outros" };

        public FrmMateriais(TkModel model)
        {
            InitializeComponent();
            materiais = model.Tabelas.TabelaMateriais.GetMateriais();
            foreach (TkMaterial mat in materiais)
            {
                ListViewItem item = new ListViewItem(mat.Material);
                item.SubItems.Add(mat.Densidade.ToString("N0"));
                item.SubItems.Add(cLanguage.GetString(tipos[(int)mat.TipoMaterial]));
                lvMateriais.Items.Add(item);
            }
            if (lvMateriais.Items.Count > 0) lvMateriais.Items[0].Selected = true;
        }

        /// <summary>
        /// The name of the material chosen, or null when none is.
        /// </summary>
        public string Material
        {
            get { return lvMateriais.SelectedIndices.Count > 0 ? materiais[lvMateriais.SelectedIndices[0]].Material : null; }
        }

        private void lvMateriais_DoubleClick(object sender, EventArgs e)
        {
            if (lvMateriais.SelectedIndices.Count == 0) return;
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
