using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// The parts of an assembly, one row per mark (TkAssembly.GetListParts, main part first), with
    /// the assembly's total weight. Picking a row selects its parts in the viewports.
    /// </summary>
    public partial class FrmPecasAssembly : Form
    {
        readonly List<TkAssembly.AssemblyPart> parts;

        public FrmPecasAssembly(TkAssembly assembly)
        {
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);
            this.Text = TkLanguages.cLanguage.GetString("ShowAssembly") + " - " + assembly.Nome;

            parts = assembly.GetListParts();
            foreach (TkAssembly.AssemblyPart part in parts)
            {
                ListViewItem item = new ListViewItem(part.mark);
                item.SubItems.Add(part.listMarks[0].Nome);
                item.SubItems.Add(part.listMarks.Count.ToString());
                item.SubItems.Add(part.Bitola);
                item.SubItems.Add(part.Peso.ToString("N2"));
                lvPecas.Items.Add(item);
            }
            lbPeso.Text = TkLanguages.cLanguage.GetString("LMPeso") + ": " + assembly.Peso.ToString("N2");
        }

        private void lvPecas_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (int i in lvPecas.SelectedIndices)
            {
                foreach (TkObject tk in parts[i].listMarks)
                    tk.Select();
            }
        }
    }
}
