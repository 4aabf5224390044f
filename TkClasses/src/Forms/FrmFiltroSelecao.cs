using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Sets FiltroSelecao: either every type can be selected, or only the checked types of model
    /// object and weld.
    /// </summary>
    public partial class FrmFiltroSelecao : Form
    {
        /// <summary>
        /// Same order as the names of the "FiltroSelTipos" text.
        /// </summary>
        readonly Type[] tipos =
        {
            typeof(TkBarraViga), typeof(TkBarraPoly), typeof(TkContourPlate), typeof(TkBoltGroup),
            typeof(TkSolda), typeof(TkPlanoCorte), typeof(TkLine), typeof(TkCircle), typeof(TkPonto),
            typeof(TkGrid), typeof(TkBarraTwin), typeof(TkAssembly)
        };

        public FrmFiltroSelecao()
        {
            InitializeComponent();
            string[] nomes = cLanguage.GetArrayString("FiltroSelTipos");
            for (int i = 0; i < tipos.Length; i++)
            {
                bool marcado = FiltroSelecao.Filtro != null && FiltroSelecao.Filtro.Contains(tipos[i]);
                clbTipos.Items.Add(i < nomes.Length ? nomes[i] : tipos[i].Name, marcado);
            }
            cbTodos.Checked = FiltroSelecao.SelectAll;
            clbTipos.Enabled = !cbTodos.Checked;
        }

        private void cbTodos_CheckedChanged(object sender, EventArgs e)
        {
            clbTipos.Enabled = !cbTodos.Checked;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            List<Type> filtro = new List<Type>();
            foreach (int i in clbTipos.CheckedIndices)
                filtro.Add(tipos[i]);
            FiltroSelecao.Filtro = filtro.ToArray();
            FiltroSelecao.SelectAll = cbTodos.Checked;
        }
    }
}
