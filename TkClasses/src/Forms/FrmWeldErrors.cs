using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// The welds that CheckWeld found wrong. Picking one shows its errors and selects it alone in
    /// the viewport; Edit, or a double click, opens its settings.
    /// </summary>
    public partial class FrmWeldErrors : Form
    {
        readonly TkSolda[] soldas;
        readonly devDept.Eyeshot.Model vp;

        public FrmWeldErrors(TkSolda[] soldas, devDept.Eyeshot.Model vp)
        {
            this.soldas = soldas;
            this.vp = vp;
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);
            foreach (TkSolda solda in soldas)
                lbSoldas.Items.Add(solda.ToString() + "  (" + solda.WeldMainPart.ToString() + "-" + solda.WeldSecnPart.ToString() + ")");
        }

        private TkSolda Selecionada
        {
            get { return lbSoldas.SelectedIndex > -1 ? soldas[lbSoldas.SelectedIndex] : null; }
        }

        private void lbSoldas_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbErros.Items.Clear();
            TkSolda solda = Selecionada;
            if (solda == null) return;

            CheckWeld.FindErros(solda, out CheckWeld.ErrosEnum[] erros);
            foreach (CheckWeld.ErrosEnum erro in erros)
                lbErros.Items.Add(CheckWeld.DescrErro(erro));

            Entity[] ents = Welding.Redraw(vp, new List<TkSolda>() { solda });
            vp.Entities.ClearSelection();
            foreach (Entity ent in ents)
                ent.Selected = true;
            vp.Invalidate();
        }

        private void btEditar_Click(object sender, EventArgs e)
        {
            TkSolda solda = Selecionada;
            if (solda != null && vp is TkViewPortBase tkvp)
            {
                FrmWeld frm = new FrmWeld(tkvp, solda);
                frm.Show();
            }
        }
    }
}
