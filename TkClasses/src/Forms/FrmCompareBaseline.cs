using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Lists the ids that BaselineModel.CompareBaselines found added, removed and changed. The
    /// ids picked in the added and changed lists are selected in the viewport; removed parts are
    /// no longer there to select.
    /// </summary>
    public partial class FrmCompareBaseline : Form
    {
        readonly BaselineDiferences diferencas;
        readonly devDept.Eyeshot.Model vp;

        public FrmCompareBaseline(BaselineDiferences diferencas, devDept.Eyeshot.Model vp)
        {
            this.diferencas = diferencas;
            this.vp = vp;
            InitializeComponent();
            foreach (int id in diferencas.PecasNaoEncontradasEmBaseLine) lbNovas.Items.Add(id);
            foreach (int id in diferencas.PecasNaoEncontradasNoModel) lbRemovidas.Items.Add(id);
            foreach (int id in diferencas.PecasComMeshDiferentes) lbAlteradas.Items.Add(id);
            TsTopMostForms.RegisterForm(this);
        }

        private void lista_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<int> ids = new List<int>();
            foreach (int id in lbNovas.SelectedItems) ids.Add(id);
            foreach (int id in lbAlteradas.SelectedItems) ids.Add(id);
            Seleciona(ids);
        }

        /// <summary>
        /// Selects the entities of the objects with the given ids, TeklaIDs when the baseline was
        /// made with them, and clears the rest of the selection.
        /// </summary>
        private void Seleciona(List<int> ids)
        {
            foreach (Entity ent in vp.Entities)
            {
                TkObject tk = ent.EntityData as TkObject;
                int id = tk == null ? 0 : (diferencas.UsingTeklaID ? tk.Identificador.TeklaID : tk.Identificador.ID);
                ent.Selected = tk != null && ids.Contains(id);
            }
            vp.Invalidate();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
