/*
 * Edits the profile table of a TkModel. On load, the tree view is filled with the profiles, and
 * the combos are filled with the profile kinds and with Rolled/Cold Formed. Selecting a tree node
 * looks up its text in the model and loads that profile into the editor fields through Atualiza.
 * The New, Alter and Delete buttons use GetNewBitola to build a TkBitola from the current fields,
 * then add, update or remove it, rebuild the tree and reselect the name. The measurement helpers
 * all index lbUn, which is filled only in OnLoad, so they must not run before the form loads.
 */
using System;
using System.Windows.Forms;
using WeldeTia;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using DorviNia;
using System.Linq;
using TsDraft;
using TkLanguages;

#region FrmTabPerfis

namespace TkClasses
{
    /// <summary>
    /// Form para editar os perfis, criar novos, excluir e alterar.
    /// </summary>
    public partial class FrmTabPerfis : Form
    {
        private TkModel model;
        /// <summary>
        /// Helper that fills treeView1 from the model; every rebuild goes through PreencheTreeView.
        /// </summary>
        private BitolasTreeNode BitolasTreeNode;
        /// <summary>
        /// BitolaTreeNode atual.
        /// </summary>
        public string SelecBitola = null;
        /// <summary>
        /// Unit labels, where index i belongs to tbMed(i+1); the array stays empty until OnLoad, so
        /// any earlier indexing would throw.
        /// </summary>
        private Label[] lbUn = new Label[0];
        /// <summary>
        /// Unit texts that GetMedidas treats as lengths; a box whose unit label shows one of these
        /// is read with length conversion from the user's unit.
        /// </summary>
        private string[] validLenght = new string[] { "mm", "cm", "m", "in_dec", "ft_dec", "ft_in" };//no nosso caso, no caso das bitolas o unico digno de tal nome é o mm.
        /// <summary>
        /// Construtor do Form.
        /// </summary>
        /// <param name="model"></param>
        public FrmTabPerfis(TkModel model)
        {
            // Set before InitializeComponent so that ApplyResources loads the resources for the
            // chosen culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cLanguage.Cultura);
            InitializeComponent();
            this.model = model;
            List<TkBitola> x = model.Tabelas.TabelaPerfis.ListaPerfis;
            List<TkBitola> y = model.Tabelas.TabelaPerfis.ListPerfisParametricos;
            BitolasTreeNode = new BitolasTreeNode();
            TsTopMostForms.RegisterForm(this);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Apresenta na tela os valores iniciais
            lbUn = new Label[] { lbLenght1, lbLenght2, lbLenght3, lbLenght4, lbLenght5, lbLenght6 };
            lbArea.Text = UserUnits.AreaUnit.ToString();
            TsDlg.SetCombo(ref cbTipoLaminado, new string[] { "Rolled", "Cold Formed" }, 0);
            string[] y = new string[cTipoBitola.TiposBitola.Length];
            for (int i = 0; i < cTipoBitola.TiposBitola.Length; i++)
                y[i] = cTipoBitola.TiposBitola[i].Nome;
            TsDlg.SetCombo(ref cbTipoBit, y, 0);
            PreencheTreeView();
        }

        /// <summary>
        /// Depth-first search that compares only leaf nodes, ignoring case, so "w200x15" finds a
        /// leaf "W200X15"; a branch whose text matches is never returned.
        /// </summary>
        private TreeNode FindNodeBitola(TreeNode node, string bit)
        {
            if (node.Nodes.Count == 0)
            {
                if (node.Text.ToUpper() == bit.ToUpper()) return node;
                else return null;
            }
            else
            {
                foreach (TreeNode child in node.Nodes)
                {
                    TreeNode x = FindNodeBitola(child, bit);
                    if (x != null) return x;
                }
                return null;
            }
        }

        /// <summary>
        /// After a rebuild, SelecBitola (when a caller has set it) is selected again, which loads
        /// it into the editor.
        /// </summary>
        private void PreencheTreeView()
        {
            BitolasTreeNode.PreencheTreeView(ref this.treeView1, model);
            if (SelecBitola != null) SelectBitola(SelecBitola);
        }

        /// <summary>
        /// Enables the first num boxes; the rest are disabled and cleared together with their name
        /// and unit labels. With num = 3, boxes 1–3 stay usable and 4–6 are blanked; any num of 6
        /// or more enables all six.
        /// </summary>
        private void EnabledMedidas(int num)
        {
            TextBox[] tbMeds = new TextBox[] { tbMed1, tbMed2, tbMed3, tbMed4, tbMed5, tbMed6 };
            Label[] lbMeds = new Label[] { lbMed1, lbMed2, lbMed3, lbMed4, lbMed5, lbMed6 };
            for (int i = 0; i < tbMeds.Length; i++)
            {
                if (i < num)
                {
                    tbMeds[i].Enabled = true;
                }
                else
                {
                    tbMeds[i].Enabled = false;
                    tbMeds[i].Text = "";
                    lbMeds[i].Text = "";
                    lbUn[i].Text = "";
                }
            }
        }

        /// <summary>
        /// Needs nomes and unidades at least as long as medidas, and medidas no longer than six.
        /// After filling, the unused boxes are disabled by EnabledMedidas.
        /// </summary>
        private void SetMedidas(double[] medidas, string[] nomes, string[] unidades)
        {
            TextBox[] tbMeds = new TextBox[] { tbMed1, tbMed2, tbMed3, tbMed4, tbMed5, tbMed6 };
            Label[] lbMeds = new Label[] { lbMed1, lbMed2, lbMed3, lbMed4, lbMed5, lbMed6 };
            for (int i = 0; i < medidas.Length; i++)
            {
                lbMeds[i].Text = nomes[i];
                // Values stored in mm are shown in the user's length unit, and that unit's name
                // goes on the label. Other units are shown as stored, with their own text.
                if (unidades[i] == "mm")
                {
                    TsDlg.SetTextBoxLength(ref tbMeds[i], medidas[i]);
                    lbUn[i].Text = UserUnits.LengthUnit.ToString();
                }
                else
                {
                    TsDlg.SetTextBox(ref tbMeds[i], medidas[i]);
                    lbUn[i].Text = unidades[i];
                }
            }
            EnabledMedidas(medidas.Length);
        }

        /// <summary>
        /// True when the name exists in the parametric table of the model.
        /// </summary>
        private bool IsParametrico(string nomeBit)
        {
            TkBitola TkBit = model.Tabelas.TabelaPerfis.FindBitolaParametrica(nomeBit);
            return (TkBit != null);
        }

        private void Atualiza(TkBitola bit)
        {
            // Atualiza os parâmetros de acordo com uma bitola de perfil.
            string nomeBit = bit.Bitola;
            // Parametric profiles are shown read-only here, with Alter and Delete disabled.
            if (IsParametrico(nomeBit))
            {
                btAlterar.Enabled = false;
                btExcluir.Enabled = false;
                groupBox1.Text = cLanguage.GetString("PerfParamProp");
            }
            else
            {
                btAlterar.Enabled = true;
                btExcluir.Enabled = true;
                groupBox1.Text = cLanguage.GetString("PerfCatProp");
            }
            // Preenche os valores:
            tbBit.Text = bit.Bitola;
            tbArea.Text = UserUnits.AreaString(bit.Area, 2);
            // Tipo 0 selects Rolled; any other value selects Cold Formed.
            if (bit.Tipo == 0)
                cbTipoLaminado.SelectedIndex = 0;
            else
                cbTipoLaminado.SelectedIndex = 1;
            int index;
            cTipoBitola tipobit = cTipoBitola.GetTipoBitola(bit, out index);
            if (tipobit != null)
            {
                cbTipoBit.SelectedIndex = index;
                SetMedidas(tipobit.Medidas(bit), tipobit.NomesPropriedades, tipobit.Unidades);
            }
            else
            {
                // For an unrecognized kind, empty arrays make EnabledMedidas(0) clear and disable
                // all six boxes.
                TsShowDialog.Message(cLanguage.GetString("BitNotImp"));
                SetMedidas(new double[] { }, new string[] { }, new string[] { });
            }
        }

        /// <summary>
        /// Ambos leaves the rolled/cold-formed choice to the user; Dobrado forces Cold Formed and
        /// Laminado forces Rolled, and both lock the combo.
        /// </summary>
        private void TiposPerfil(cTipoBitola.eTpPerfil tipo)
        {
            switch (tipo)
            {
                case cTipoBitola.eTpPerfil.Ambos:
                    cbTipoLaminado.Enabled = true;
                    break;
                case cTipoBitola.eTpPerfil.Dobrado:
                    cbTipoLaminado.SelectedIndex = 1;
                    cbTipoLaminado.Enabled = false;
                    break;
                case cTipoBitola.eTpPerfil.Laminado:
                    cbTipoLaminado.SelectedIndex = 0;
                    cbTipoLaminado.Enabled = false;
                    break;
            }
        }

        private void cbTipoBit_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cbTipoBit.SelectedIndex;
            if (index < 0) return;
            cTipoBitola tipobit = cTipoBitola.TiposBitola[index];
            // Refreshes the boxes for the kind with Medidas(null), then limits the
            // rolled/cold-formed choice for that kind.
            SetMedidas(tipobit.Medidas(null),tipobit.NomesPropriedades,tipobit.Unidades);
            TiposPerfil(tipobit.TipoLamDob);
            string[] lbs = tipobit.HelpParametrico;
            // The help labels are overwritten only when the kind supplies text, otherwise they
            // keep the previous kind's text.
            if (lbs.Length > 0) lbParametrico.Text = lbs[0];
            if (lbs.Length > 1) lbParametrico2.Text = lbs[1];
        }

        /// <summary>
        /// Reads all six boxes, disabled ones included. Because SetMedidas writes
        /// UserUnits.LengthUnit into the label for mm values, those boxes match validLenght and are
        /// read as lengths.
        /// </summary>
        private double[] GetMedidas()
        {
            TextBox[] tbMeds = new TextBox[] { tbMed1, tbMed2, tbMed3, tbMed4, tbMed5, tbMed6 };
            double[] medidas = new double[tbMeds.Length];

            for (int i = 0; i < tbMeds.Length; i++)
            {
                if (validLenght.Contains(lbUn[i].Text))
                    medidas[i] = TsDlg.GetTextBoxLength(tbMeds[i], 0, 1);
                else // No caso das bitolas o unico digno de tal nome é o mm.
                    medidas[i] = TsDlg.GetTextBox(tbMeds[i], 0, 1);
            }
            return medidas;
        }

        /// <summary>
        /// Returns null when no kind is selected. Otherwise it builds the profile from the area,
        /// all six measurements and the rolled/cold-formed choice.
        /// </summary>
        private TkBitola GetNewBitola(string nomeBit)
        {
            int index = cbTipoBit.SelectedIndex;
            if (index > -1 && index < cTipoBitola.TiposBitola.Length)
            {
                // An empty area box is written back as "0" before it is converted.
                if (tbArea.Text == "") tbArea.Text = "0";
                double area = UserUnits.AreaToCm2(tbArea.Text);
                double[] medidas = GetMedidas();
                cTipoBitola tipobit = cTipoBitola.TiposBitola[index];
                // The kind comes from the Rolled / Cold Formed combo, whose items follow
                // eTpPerfil.Laminado and eTpPerfil.Dobrado.
                cTipoBitola.eTpPerfil tipolamdob = (cTipoBitola.eTpPerfil)(cbTipoLaminado.SelectedIndex + 1);
                TkBitola clone = tipobit.GetNewBitola(nomeBit, medidas, area, tipolamdob);
                return clone;
            }
            else return null;
        }

        /// <summary>
        /// First, a name found in the parametric table is removed from that table after the user
        /// confirms; if they decline, nothing happens. Then the name is validated and checked for
        /// duplicates before the profile is added.
        /// </summary>
        private void btNovo_Click(object sender, EventArgs e)
        {
            string nomeBit = tbBit.Text;
            if (IsParametrico(nomeBit)) {
                if (TsShowDialog.Message(cLanguage.GetString("BitCadProf"), cLanguage.GetString("Continuar"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    model.Tabelas.TabelaPerfis.ExcluiBitolaParametrica(nomeBit);
                else
                    return;
            }
            // Verificar se não existe bitola com esse nome, Entrar o Tipo por ComBox e ler valores de área e caixa de texto para as medidas

            TkBitola bit;
            // The length is checked before spaces are replaced, so "ab c" passes and becomes
            // "ab_c".
            if (nomeBit.Length < 4)
            {
                TsShowDialog.Message(cLanguage.GetString("BitNameInval"));
                return;
            }
            nomeBit = nomeBit.Replace(" ", "_");
            bit = model.Tabelas.TabelaPerfis.FindBitola(nomeBit);
            if (bit != null)
            {
                TsShowDialog.Message(cLanguage.GetString("BitJaExist"));
                return;
            }
            bit = GetNewBitola(nomeBit);
            
            if (bit != null)
            {
                model.Tabelas.TabelaPerfis.Add(bit);
                PreencheTreeView();
                SelectBitola(nomeBit);
            }
            SelectBitola(nomeBit);            
        }

        /// <summary>
        /// Searches each root node in turn. Setting SelectedNode raises AfterSelect, which loads
        /// the profile into the editor. The tree gets focus whether or not a match is found.
        /// </summary>
        private void SelectBitola(string bit)
        {
            foreach (TreeNode item in treeView1.Nodes)
            {
                TreeNode nodes = FindNodeBitola(item, bit);
                if (nodes != null)
                {
                    treeView1.SelectedNode = nodes;
                    treeView1.Focus();
                    return;
                }
            }
            treeView1.Focus();
        }

        /// <summary>
        /// The name in tbBit is the key: a fresh profile built from the current fields is handed to
        /// the model under that name.
        /// </summary>
        private void btAlterar_Click(object sender, EventArgs e)
        {
            // o nome do perfil não pode ser alterado
            string nomeBit = tbBit.Text;
            TkBitola bit = GetNewBitola(nomeBit);
            model.Modify.UpdateTkBitolaInModel(bit);
            PreencheTreeView();
            SelectBitola(nomeBit);
        }

        /// <summary>
        /// Bitola atualmente selecionada.
        /// </summary>
        public string Bitola //propriedade
        {
            get { return tbBit.Text; }
        }

        /// <summary>
        /// The dialog closes with OK through the button's DialogResult; this handler adds nothing.
        /// </summary>
        private void BtOK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletion is refused while any bar uses the name, and the message shows how many do. A
        /// name missing from the catalog table removes nothing.
        /// </summary>
        private void btExcluir_Click(object sender, EventArgs e)
        {
            // Verificar se existe bitola
            // se não tiver barras ou chapas que a esteja usando, excluir a bitola da tabela
            string nomeBit = tbBit.Text;
            List<TkBarra> barrasUsandoBit = model.Modify.ListBarrasUsamBit(nomeBit);
            if (barrasUsandoBit.Count > 0)
            {
                TsShowDialog.Message(barrasUsandoBit.Count.ToString() + " " + cLanguage.GetString("BarrasUsamBitNPE"));
                return;
             }
             TkBitola bit = model.Tabelas.TabelaPerfis.FindBitola(nomeBit);
             if (bit != null)
             {
                model.Tabelas.TabelaPerfis.Remove(bit);
                PreencheTreeView();
             }
        }

        /// <summary>
        /// Escape closes the form, like the Cancel button.
        /// </summary>
        private void frmTabPerfis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        /// <summary>
        /// Setting a child's Checked raises AfterCheck for that child, so the state spreads down to
        /// every descendant, one level per call.
        /// </summary>
        private void TreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // If the node has child nodes, set their checked values to be the same
            TreeNode node = e.Node;
            foreach (TreeNode children in node.Nodes)
                children.Checked = node.Checked;
        }

        /// <summary>
        /// Node text that does not resolve to a profile, such as a group node, leaves the editor
        /// unchanged.
        /// </summary>
        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string nomeNode = e.Node.Text;
            
            TkBitola tkBitola = model.Tabelas.FindBitola(nomeNode);
            if (tkBitola != null) Atualiza(tkBitola);
        }

        /// <summary>
        /// A name found in neither table is handed to cTipoBitola.GetBitolaParametrica; when that
        /// returns a profile, its values fill the editor.
        /// </summary>
        private void tbBit_Leave(object sender, EventArgs e)
        {
            // Verificar o perfil
            string nomeBit = tbBit.Text;
            if (model.Tabelas.TabelaPerfis.FindBitola(nomeBit) != null) return;
            if (IsParametrico(nomeBit)) return;
            TkBitola bit = cTipoBitola.GetBitolaParametrica(nomeBit);
            if (bit != null) Atualiza(bit);

        }
    }
}
#endregion FrmTabPerfis
