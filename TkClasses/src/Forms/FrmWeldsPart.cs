using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// The welds of one part, whether it is their main or their secondary part. Picking one selects
    /// it alone in the viewport; Edit, or a double click, opens its settings.
    /// </summary>
    public partial class FrmWeldsPart : Form
    {
        readonly TkViewPort vp;
        readonly TkSolda[] soldas;

        public FrmWeldsPart(TkViewPort vp, TkPeca peca)
        {
            this.vp = vp;
            this.soldas = peca.GetWelds();
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);
            this.Text = TkLanguages.cLanguage.GetString("SoldasDaPeca") + " - " + peca.ToString();
            foreach (TkSolda solda in soldas)
                lbSoldas.Items.Add(solda.ToString() + "  (" + solda.WeldMainPart.ToString() + "-" + solda.WeldSecnPart.ToString() + ")");
        }

        private TkSolda Selecionada
        {
            get { return lbSoldas.SelectedIndex > -1 ? soldas[lbSoldas.SelectedIndex] : null; }
        }

        private void lbSoldas_SelectedIndexChanged(object sender, EventArgs e)
        {
            TkSolda solda = Selecionada;
            if (solda == null) return;
            Entity[] ents = Welding.Redraw(vp, new List<TkSolda>() { solda });
            vp.Entities.ClearSelection();
            foreach (Entity ent in ents)
                ent.Selected = true;
            vp.Invalidate();
        }

        private void btEditar_Click(object sender, EventArgs e)
        {
            TkSolda solda = Selecionada;
            if (solda != null)
            {
                FrmWeld frm = new FrmWeld(vp, solda);
                frm.Show();
            }
        }
    }
}
