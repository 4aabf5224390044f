/*
 * Builds weld lines from two meshes, draws them into the Eyeshot model passed in, and lists them
 * so that picking an entry highlights the matching line. The constructor runs CreateWelds, styles
 * each resulting line and adds it to the model through DesenhaSoldas, then fills the list through
 * AtualizaSoldas. List position i always stands for soldas[i], so both must keep the same order.
 */
using devDept.Eyeshot.Entities;
using System;
using System.Drawing;
using System.Windows.Forms;
using DorviNia;
using devDept.Eyeshot;

namespace TkWelds
{
    public partial class FrmShowWeldsCreated : Form
    {
        public FrmShowWeldsCreated(Mesh m1, Mesh m2, devDept.Eyeshot.Model model)
        {
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);
            // Must be set before DesenhaSoldas, which adds the lines to this model.
            this.model = model;
            CreateWelds weldCreator = new CreateWelds(m1, m2);
            soldas = weldCreator.Welds;

            DesenhaSoldas();
            AtualizaSoldas();
        }
        private LineCollection soldas;
        devDept.Eyeshot.Model model;

        private void DesenhaSoldas()
        {
            foreach (Line line in soldas)
            {
                line.Color = Color.Red;
                line.ColorMethod = colorMethodType.byEntity;
                line.LineWeight = 5;
                line.LineWeightMethod = colorMethodType.byEntity;

                model.Entities.Add(line);
            }
            model.Invalidate();
        }

        private void AtualizaSoldas()
        {
            listBoxWelds.Items.Clear();
            for (int i = 0; i < soldas.Count; i++)
            {
                // One entry per line, in soldas order; this index match is what the selection
                // handler relies on.
                listBoxWelds.Items.Add("weld " + i.ToString());
            }
        }

        private void ListBoxWelds_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = listBoxWelds.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, for example right after Items.Clear.
            if (i > -1)
            {
                // Clearing first leaves only the picked weld highlighted.
                model.Entities.ClearSelection();
                soldas[i].Selected = true;
                model.Invalidate();
            }
        }
    }
}
