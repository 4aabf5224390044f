using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Edits the items of a TkFiltro2, one row each, and saves or loads it by name. As a view
    /// filter (exibicao) OK redraws the viewport with it; otherwise OK selects what passes it.
    /// </summary>
    public partial class FrmTkFiltro2 : Form
    {
        readonly TkViewPort vp;
        readonly TkFiltro2 filtro;
        readonly bool exibicao;

        public FrmTkFiltro2(TkViewPort vp, TkFiltro2 filtro, bool exibicao)
        {
            this.vp = vp;
            this.filtro = filtro;
            this.exibicao = exibicao;
            InitializeComponent();
            // The names follow the order of TkFiltroItem.eTipoItem and eTipoCriterio; the two
            // marks come after the names of "FiltroVar".
            string[] vars = cLanguage.GetArrayString("FiltroVar").Concat(new string[] { cLanguage.GetString("InfoMarca"), cLanguage.GetString("InfoAssembMark") }).ToArray();
            string[] crits = cLanguage.GetArrayString("FiltroCrit");
            for (int i = 0; i < NumLinhas; i++)
            {
                cbVar[i].Items.AddRange(vars);
                cbCrit[i].Items.AddRange(crits);
            }
            MostraFiltro();
            MostraNomes();
            TsTopMostForms.RegisterForm(this);
        }

        /// <summary>
        /// Rows past the filter's items are left empty.
        /// </summary>
        private void MostraFiltro()
        {
            for (int i = 0; i < NumLinhas; i++)
            {
                TkFiltroItem item = i < filtro.Filtros.Count ? filtro.Filtros[i] : null;
                ckLinha[i].Checked = item != null && item.check;
                cbVar[i].SelectedIndex = item == null ? 0 : (int)item.tipo;
                cbCrit[i].SelectedIndex = item == null ? 0 : (int)item.criterio;
                tbDados[i].Text = item == null ? "" : item.dados;
            }
        }

        private void MostraNomes()
        {
            cbNome.Items.Clear();
            if (TkFiltro2.listFiltrosSalvos != null)
                foreach (TkFiltro2 f in TkFiltro2.listFiltrosSalvos)
                    cbNome.Items.Add(f.nome);
        }

        /// <summary>
        /// The filter gets one item per row that has data.
        /// </summary>
        private void PassaParaFiltro()
        {
            filtro.Filtros.Clear();
            for (int i = 0; i < NumLinhas; i++)
            {
                if (tbDados[i].Text.Trim() == "") continue;
                filtro.Filtros.Add(new TkFiltroItem(ckLinha[i].Checked, (TkFiltroItem.eTipoItem)cbVar[i].SelectedIndex,
                    (TkFiltroItem.eTipoCriterio)cbCrit[i].SelectedIndex, tbDados[i].Text));
            }
        }

        private void btSalvar_Click(object sender, EventArgs e)
        {
            string nome = cbNome.Text.Trim();
            if (nome == "")
            {
                TsShowDialog.Message(cLanguage.GetString("FiltNomeSave"));
                return;
            }
            PassaParaFiltro();
            filtro.SaveInListFiltros(nome);
            MostraNomes();
        }

        private void btCarregar_Click(object sender, EventArgs e)
        {
            string nome = cbNome.Text.Trim();
            if (nome == "")
            {
                TsShowDialog.Message(cLanguage.GetString("FiltNomeLoad"));
                return;
            }
            filtro.LoadInListFiltros(nome);
            MostraFiltro();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            PassaParaFiltro();
            if (exibicao)
                TsDraw.ReDrawAll(vp);
            else
            {
                List<TkObject> todos = vp.Model.TkObjects.GetListTkObject;
                if (filtro.GetListFiltrados(todos).Count == 0)
                {
                    TsShowDialog.Message(cLanguage.GetString("FiltNoElemEnc"));
                    return;
                }
                filtro.SelecionaFiltrados(todos, vp);
            }
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
