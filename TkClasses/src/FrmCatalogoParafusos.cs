/*
 * Implements a dialog for editing the bolt catalogue of the current model, with four tabs for bolt
 * standards, nut standards, washer standards and the shared list of diameters. OnLoad runs four
 * refresh methods. Each one clears a list box, reloads it from model.Tabelas.BoltCatalogo and
 * selects the first entry, and the SelectedIndexChanged handlers then fill the dependent diameter
 * list and length boxes. Button handlers read the selected names from the lists, call the
 * catalogue to add, change or delete entries, and refresh the affected list. The listDiam array is
 * loaded on the diameter tab and read by the include handlers of the other tabs to find which
 * diameters each standard lacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using TkBolts;

namespace TkClasses
{
    /// <summary>
    /// A fixed-border dialog with no minimize or maximize box, as set in InitializeComponent. All
    /// catalogue data stays in the model, and the form keeps only the model reference and the
    /// listDiam array.
    /// </summary>
    public class FrmCatalogoParafusos : Form
    {
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Catalogue diameters in the same order as listDiametros, so item i of the list box is
        /// listDiam[i]. The include handlers on the other tabs use it to work out which diameters a
        /// standard still lacks. Only AtualizaDiametros reloads it.
        /// </summary>
        private Diametro[] listDiam;
        /// <summary>
        /// Tab pages as filled in InitializeComponent: tabPage1 holds the bolt controls, tabPage2
        /// the nut controls, tabPage3 the washer controls and tabPage4 the diameter controls.
        /// tabControl1 adds them in that order, so the bolt tab comes first.
        /// </summary>
        private TabPage tabPage3;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private TabControl tabControl1;
        private TabPage tabPage4;
        private Button btExcluiDiametro;
        private Button btIncluiDiametro;
        private Button btAlteraDiametro;
        /// <summary>
        /// tbDiam holds the numeric diameter and tbDiamNome its name. Both show the selected
        /// diameter and are also read when a new diameter is added.
        /// </summary>
        private TextBox tbDiam;
        private TextBox tbDiamNome;
        private Label label3;
        private Label label2;
        private ListBox listDiametros;
        /// <summary>
        /// tbEspArruela is read and written as the selected washer's Altura, and tbDiamArruela as
        /// its Diametro.
        /// </summary>
        private TextBox tbEspArruela;
        private TextBox tbDiamArruela;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label1;
        private ListBox listArruelas;
        private ListBox listDiamArruelas;
        private Button btAdicionarArrStandard;
        private Button btRemoveArruela;
        private Button btIncluiArruela;
        private Button btAltArruela;
        private Button btRemoveArrStandard;
        /// <summary>
        /// tbTipoArruela and tbNovaTipPorca are only read, as the name of a new washer or nut
        /// standard.
        /// </summary>
        private TextBox tbTipoArruela;
        private TextBox tbNovaTipPorca;
        private Button btPorcaDelDiam;
        private Button btPorcaIncluiDiam;
        private Button btPorcaAltDiam;
        private Button btDelTipoPorca;
        private Button btAddTipoPorca;
        private ListBox listDiamPorcas;
        /// <summary>
        /// tbPorcaAlt maps to the selected nut's Altura, and tbPorcaDiamExt to its Diametro.
        /// </summary>
        private TextBox tbPorcaAlt;
        private TextBox tbPorcaDiamExt;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private ListBox listPorcas;
        private Label label16;
        private Label label15;
        /// <summary>
        /// tbTipoPorcas and tbTipoArruelas show the names of the nut and washer standards linked to
        /// the selected bolt standard. No handler here reads them back.
        /// </summary>
        private TextBox tbTipoPorcas;
        private TextBox tbTipoArruelas;
        private Button btDelParaf;
        private Button btIncluiParaf;
        private Button btAltParaf;
        private Button btIncluiTipoParaf;
        private ListBox listDiamBolts;
        /// <summary>
        /// tbAltHead, tbDiamHead and tbThread map to HeadAlt, HeadDiam and Thread of the selected
        /// Bolt.
        /// </summary>
        private TextBox tbAltHead;
        private TextBox tbDiamHead;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private ListBox listBolts;
        private TextBox tbThread;
        private Label label17;

        /// <summary>
        /// Catalogue of TkModel.Current at construction time; every edit in this dialog goes to
        /// model.Tabelas.BoltCatalogo.
        /// </summary>
        private TkModel model = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public FrmCatalogoParafusos()
        {
            // The UI culture is set before InitializeComponent because ApplyResources there loads
            // the localized texts and layout for the current UI culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(TkLanguages.cLanguage.Cultura);
            InitializeComponent();
            // The model is captured once. If TkModel.Current later points elsewhere, this dialog
            // keeps editing the catalogue it started with.
            model = TkModel.Current;
        }

        /// <summary>
        /// Evita problemas de multi-threaded ao acessar Tkmodel como static
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The base call raises the Load event before the lists are filled.
            base.OnLoad(e);

            // The title shows the user's length unit, which is the unit the length boxes are read
            // and written through.
            this.Text = "Bolt Catalog (" + DorviNia.UserUnits.LengthUnit.ToString() + ")";

            // Each refresh selects the first entry when there is one. That fires the matching
            // SelectedIndexChanged handler, which fills the dependent list and text boxes.
            AtualizaDiametros();
            // AtualizaDiametros has already run at this point, so listDiam is loaded before any
            // include handler on the other tabs iterates over it.
            AtualizaWashers();
            AtualizaPorcas();
            AtualizaBolts();
        }

        /// <summary>
        /// Clear sets SelectedIndex to -1, so setting it to 0 afterwards always raises
        /// SelectedIndexChanged. On an empty catalogue nothing is selected, and the text boxes keep
        /// their previous contents.
        /// </summary>
        private void AtualizaDiametros()
        {
            // The returned array replaces the cached one, so the list box and listDiam always come
            // from the same call.
            listDiam = model.Tabelas.BoltCatalogo.ListDiametros();
            listDiametros.Items.Clear();
            // Only the names are shown. Index i still matches listDiam[i] because items are added
            // in array order.
            for (int i = 0; i < listDiam.Length; i++) listDiametros.Items.Add(listDiam[i].nome);
            if (listDiam.Length > 0) listDiametros.SelectedIndex = 0;
        }


        private void AtualizaWashers()
        {
            // When no washer standards remain, the diameter list on this tab is not cleared and
            // keeps its last entries.
            listArruelas.Items.Clear();
            // Washer standards come back as plain names, and those names are the lookup keys used
            // by every washer handler.
            string[] washers = model.Tabelas.BoltCatalogo.ListWasherStandards();
            for (int i = 0; i < washers.Length; i++) listArruelas.Items.Add(washers[i]);
            // Selecting the first standard makes listArruelas_SelectedIndexChanged fill
            // listDiamArruelas and, through it, the washer boxes.
            if (washers.Length > 0) listArruelas.SelectedIndex = 0;

        }
        private void AtualizaPorcas()
        {
            listPorcas.Items.Clear();
            // Same pattern as the washers. Selecting index 0 cascades into
            // listPorcas_SelectedIndexChanged and then listDiamPorcas_SelectedIndexChanged.
            string[] nuts = model.Tabelas.BoltCatalogo.ListNutStandards();
            for (int i = 0; i < nuts.Length; i++) listPorcas.Items.Add(nuts[i]);
            if (nuts.Length > 0) listPorcas.SelectedIndex = 0;
        }

        private void AtualizaBolts()
        {
            listBolts.Items.Clear();
            // Same pattern again. The first bolt standard's diameters, linked standard names and
            // first bolt dimensions are shown through the two bolt selection handlers.
            string[] bolts = model.Tabelas.BoltCatalogo.ListBoltStandards();
            for (int i = 0; i < bolts.Length; i++) listBolts.Items.Add(bolts[i]);
            if (bolts.Length > 0) listBolts.SelectedIndex = 0;
        }

        private void listDiametros_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard skips the state with no selection, which is -1.
            int index = listDiametros.SelectedIndex;
            if (index > -1)
            {
                // The index is used directly on listDiam, which relies on the list box and the
                // array being filled together.
                tbDiamNome.Text = listDiam[index].nome;
                // The stored value is shown through the length helper, which is the same route
                // used for every length box in this form.
                DorviNia.TsDlg.SetTextBoxLength(ref tbDiam, listDiam[index].diam, 2);
            }
        }

        private void btAlteraDiametro_Click(object sender, EventArgs e)
        {
            // Nothing happens when no diameter is selected.
            int index = listDiametros.SelectedIndex;
            if (index > -1)
            {
                // Names containing a double quote are refused, both here and when a diameter is
                // added.
                if (tbDiamNome.Text.Contains('"'))
                {
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantUseChar", 93), null);
                }
                else
                { 
                    // The edit is written into the cached listDiam element, and the list is then
                    // rebuilt from the catalogue.
                    listDiam[index].nome = tbDiamNome.Text;
                    // The current diameter is passed as the second argument, the same pattern used
                    // by every edit here. The add handler passes 0 instead and rejects a result of
                    // 0.
                    listDiam[index].diam = DorviNia.TsDlg.GetTextBoxLength(tbDiam, listDiam[index].diam);
                    // The list box is rebuilt so that a renamed diameter shows its new name.
                    AtualizaDiametros();
                    // AtualizaDiametros reloads from the catalogue and selects the first entry, so
                    // the edited row is reselected.
                    listDiametros.SelectedIndex = index;
                }
            }

        }

        private void btIncluiDiametro_Click(object sender, EventArgs e)
        {
            // The same double-quote rule as in the change handler is checked first, before the
            // value is read.
            if (tbDiamNome.Text.Contains('"'))
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantUseChar", 106), null);
            }
            else
            {
                // Only a result of exactly 0 is rejected here.
                double diam = DorviNia.TsDlg.GetTextBoxLength(tbDiam, 0);
                if (diam == 0.0)
                {
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("DiamNotValid", 110), null);
                }
                else
                {
                    // Unlike the standard handlers, this one makes no check for an existing name
                    // before calling AddDiametro. The refresh afterwards selects the first
                    // diameter, not the new one.
                    model.Tabelas.BoltCatalogo.AddDiametro(tbDiamNome.Text, diam);
                    AtualizaDiametros();
                }
            }
        }

        private void btExcluiDiametro_Click(object sender, EventArgs e)
        {
            int index = listDiametros.SelectedIndex;
            if (index > -1)
            {
                // DelDiametro returns false when the catalogue refuses the removal, and the list
                // is then left unchanged.
                if (model.Tabelas.BoltCatalogo.DelDiametro(listDiam[index].nome)) AtualizaDiametros();
                else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("DiamCantDel", 125), null);
            }
        }

        private void listArruelas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is done when no washer standard is selected.
            int index = listArruelas.SelectedIndex;
            if (index > -1)
            {
                // The list text is the standard's name and serves as the lookup key for the
                // catalogue.
                string washerStandard = listArruelas.Items[index].ToString();
                Diametro[] diams = model.Tabelas.BoltCatalogo.ListDiametrosWasherStandard(washerStandard);
                // A null result leaves the diameter list as it was.
                if (diams != null)
                {
                    listDiamArruelas.Items.Clear();
                    // Only diameter names are listed. CurrentWasher later uses the selected name
                    // together with the standard name to find the washer.
                    for (int i = 0; i < diams.Length; i++) listDiamArruelas.Items.Add(diams[i].nome);
                    if (diams.Length > 0) listDiamArruelas.SelectedIndex = 0;
                }
            }        
        }

        /// <summary>
        /// Returns null when either list has no selection; otherwise it returns the result of
        /// FindWasher for the selected standard and diameter name.
        /// </summary>
        private Washer CurrentWasher()
        {
            // Both the standard and the diameter selection are needed to identify a washer.
            int index = listArruelas.SelectedIndex;
            int indexD = listDiamArruelas.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string washerStandard = listArruelas.Items[index].ToString();
                string washerDiam = listDiamArruelas.Items[indexD].ToString();
                // The result is passed back as is, so callers must handle a null from FindWasher.
                Washer w = model.Tabelas.BoltCatalogo.FindWasher(washerStandard, washerDiam);
                return w; 
            }
            else return null;
        }

        private void listDiamArruelas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without a selected washer, the boxes keep whatever they showed before.
            Washer w = CurrentWasher();
            if (w != null)
            {
                // Both dimensions are refreshed together, so the boxes always belong to the same
                // washer.
                DorviNia.TsDlg.SetTextBoxLength(ref tbDiamArruela, w.Diametro, 2);
                DorviNia.TsDlg.SetTextBoxLength(ref tbEspArruela, w.Altura, 2);
            }
        }

        private void btAltArruela_Click(object sender, EventArgs e)
        {
            // The same null check as the selection handler, so a click with nothing selected does
            // nothing.
            Washer w = CurrentWasher();
            if (w != null)
            {
                // The values are written to the Washer returned by the catalogue. The names are
                // unchanged, so the lists are not reloaded.
                w.Altura = DorviNia.TsDlg.GetTextBoxLength(tbEspArruela, w.Altura);
                // The diameter box is read after the height. Each box falls back to the washer's
                // current value through the second argument.
                w.Diametro = DorviNia.TsDlg.GetTextBoxLength(tbDiamArruela, w.Diametro);
            }
        }

        /// <summary>
        /// Only catalogue diameters that this washer standard does not yet have are offered. With
        /// catalogue diameters 12, 16 and 20 and a standard holding 16, the dialog offers 12 and
        /// 20. If the standard is not found, nothing is offered and the "no diameter" message is
        /// shown.
        /// </summary>
        private void btIncluiArruela_Click(object sender, EventArgs e)
        {
            // The include works on the selected washer standard only.
            int index = listArruelas.SelectedIndex;
            if (index > -1)
            {
                string name = listArruelas.Items[index].ToString();
                WasherStandard w = model.Tabelas.BoltCatalogo.FindWasherStandard(name);
                // The list starts empty, so a standard that is not found ends in the "no diameter"
                // message.
                List<string> missingDiams = new List<string>();

                if (w != null)
                {
                    // listDiam is the full catalogue loaded on the diameter tab. Each name missing
                    // from the standard becomes a choice in the item dialog.
                    foreach (Diametro dd in listDiam)
                    {
                        if (w.FindWasher(dd.nome) == null) missingDiams.Add(dd.nome);
                    }
                }
                if (missingDiams.Count > 0)
                {
                    // The item dialog is opened in its washer mode with only the missing diameter
                    // names to choose from.
                    FrmItemBoltCatalog frm = new FrmItemBoltCatalog(FrmItemBoltCatalog.tipo.Arruela, missingDiams.ToArray());
                    
                    // Nothing is added unless the dialog closes with OK.
                    if (DorviNia.TsShowDialog.ShowDialog(frm) == DialogResult.OK)
                    {
                        string diam = frm.DiamParafuso;
                        double alt = frm.Altura;
                        double dw = frm.DiamExterno;
                        // A diameter must be chosen, and both dimensions must be greater than
                        // zero.
                        if ((diam != null) && (alt > 0) && (dw > 0))
                        {
                            // AddWasher takes the outer diameter before the height. AddNut in the
                            // nut handler takes the height first.
                            model.Tabelas.BoltCatalogo.AddWasher(name, diam, dw, alt);
                            // The refresh selects the first washer standard, not the one just
                            // extended.
                            this.AtualizaWashers();
                        }
                        else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("InvalidValues", 208), null);
                    }
                }
                else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NoDiamToAdd", 211), null);
            }
        }

        private void btRemoveArruela_Click(object sender, EventArgs e)
        {
            // Removal needs both a standard and one of its diameters selected.
            int index = listArruelas.SelectedIndex;
            int indexD = listDiamArruelas.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string name = listArruelas.Items[index].ToString();
                string diam = listDiamArruelas.Items[indexD].ToString();
                // A false result from DelWasher shows CantDelArr and leaves the lists as they are.
                // On success the standards are reloaded and the first one is selected.
                if (!model.Tabelas.BoltCatalogo.DelWasher(name, diam))
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantDelArr", 223), null);
                else AtualizaWashers();
            }
        }

        private void btAdicionarArrStandard_Click(object sender, EventArgs e)
        {
            // The name is used as typed, without trimming, for the length check, the duplicate
            // lookup and the add.
            string name = tbTipoArruela.Text;
            // Names shorter than three characters, including an empty box, are refused before the
            // duplicate check.
            if (name.Length < 3)
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NomeInv", 231), null);
                return;
            }
            // An existing standard with the same name blocks the add and shows BoltJaExTip.
            WasherStandard w = model.Tabelas.BoltCatalogo.FindWasherStandard(tbTipoArruela.Text);
            if (w == null)
            {
                // The refresh selects the first washer standard, which may not be the one just
                // added.
                model.Tabelas.BoltCatalogo.AddWasherStandard(name);
                AtualizaWashers();
            }
            else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("BoltJaExTip", 241), null);
        }

        private void btRemoveArrStandard_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected standard.
            int index = listArruelas.SelectedIndex;
            if (index > -1)
            {
                string name = listArruelas.Items[index].ToString();
                // The standard is deleted only after the user confirms. A false return from
                // DelWasherStandard means the catalogue kept it.
                if (DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("DelTipConfirm", 252), TkLanguages.cLanguage.GetString("DelTipol", 252) + " " + name, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    if (!model.Tabelas.BoltCatalogo.DelWasherStandard(name))
                        DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantDelTipol", 254), null);
                    else AtualizaWashers();
                }
            }
        }

        private void listPorcas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the washer standard handler: the standard name selects the nut diameters to
            // list.
            int index = listPorcas.SelectedIndex;
            if (index > -1)
            {
                string nutStandard = listPorcas.Items[index].ToString();
                Diametro[] diams = model.Tabelas.BoltCatalogo.ListDiametrosNutStandard(nutStandard);
                // A null result leaves listDiamPorcas as it was.
                if (diams != null)
                {
                    listDiamPorcas.Items.Clear();
                    for (int i = 0; i < diams.Length; i++) listDiamPorcas.Items.Add(diams[i].nome);
                    // Selecting the first diameter makes listDiamPorcas_SelectedIndexChanged fill
                    // the nut boxes.
                    if (diams.Length > 0) listDiamPorcas.SelectedIndex = 0;
                }
            }
        }

        private void listDiamPorcas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both selections are needed to find a nut.
            int index = listPorcas.SelectedIndex;
            int indexD = listDiamPorcas.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string nutStandard = listPorcas.Items[index].ToString();
                string nutDiam = listDiamPorcas.Items[indexD].ToString();
                // The nut is found by standard name and diameter name, and its outer diameter and
                // height are shown.
                Nut n = model.Tabelas.BoltCatalogo.FindNut(nutStandard, nutDiam);
                DorviNia.TsDlg.SetTextBoxLength(ref tbPorcaDiamExt, n.Diametro, 2);
                DorviNia.TsDlg.SetTextBoxLength(ref tbPorcaAlt, n.Altura, 2);
            }
        }

        private void btPorcaAltDiam_Click(object sender, EventArgs e)
        {
            int index = listPorcas.SelectedIndex;
            int indexD = listDiamPorcas.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string nutStandard = listPorcas.Items[index].ToString();
                string nutDiam = listDiamPorcas.Items[indexD].ToString();
                // The same lookup as the selection handler, so the nut edited is the one whose
                // values are shown.
                Nut n = model.Tabelas.BoltCatalogo.FindNut(nutStandard, nutDiam);
                // The new values are written into the Nut returned by FindNut. The names do not
                // change, so no list is reloaded.
                n.Altura = DorviNia.TsDlg.GetTextBoxLength(tbPorcaAlt, n.Altura);
                n.Diametro = DorviNia.TsDlg.GetTextBoxLength(tbPorcaDiamExt, n.Diametro);
            }
        }

        /// <summary>
        /// Works like the washer version: only catalogue diameters missing from this nut standard
        /// are offered.
        /// </summary>
        private void btPorcaIncluiDiam_Click(object sender, EventArgs e)
        {
            int index = listPorcas.SelectedIndex;
            if (index > -1)
            {
                string name = listPorcas.Items[index].ToString();
                // The standard is looked up by the selected name. When it is not found,
                // missingDiams stays empty.
                NutStandard w = model.Tabelas.BoltCatalogo.FindNutStandard(name);
                List<string> missingDiams = new List<string>();
                if (w != null)
                {
                    // Every catalogue diameter that the nut standard lacks becomes a choice.
                    foreach (Diametro dd in listDiam)
                    {
                        if (w.FindNut(dd.nome) == null) missingDiams.Add(dd.nome);
                    }
                }
                if (missingDiams.Count > 0)
                {
                    // The item dialog is opened in its nut mode with the missing diameter names.
                    FrmItemBoltCatalog frm = new FrmItemBoltCatalog(FrmItemBoltCatalog.tipo.Porca, missingDiams.ToArray());

                    if (DorviNia.TsShowDialog.ShowDialog(frm) == DialogResult.OK)
                    {
                        string diam = frm.DiamParafuso;
                        double alt = frm.Altura;
                        double dw = frm.DiamExterno;
                        // Same acceptance rule as washers: a chosen diameter and both dimensions
                        // greater than zero.
                        if ((diam != null) && (alt > 0) && (dw > 0))
                        {
                            // AddNut receives the height before the outer diameter.
                            model.Tabelas.BoltCatalogo.AddNut(name, diam, alt, dw);
                            // The refresh moves the selection to the first nut standard.
                            this.AtualizaPorcas();
                        }
                        else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("InvalidValues", 335), null);
                    }
                }
                else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NoNewDiamToAdd", 338), null);
            }
        }

        private void btPorcaDelDiam_Click(object sender, EventArgs e)
        {
            // Deleting a nut size needs both a standard and a diameter selected.
            int index = listPorcas.SelectedIndex;
            int indexD = listDiamPorcas.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string nutStandard = listPorcas.Items[index].ToString();
                string nutDiam = listDiamPorcas.Items[indexD].ToString();
                // A false return means the catalogue kept the nut, and the list is not reloaded.
                if (!model.Tabelas.BoltCatalogo.DelNut(nutStandard, nutDiam))
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantDelNut", 351), null);
                else AtualizaPorcas();
            }
        }

        private void btAddTipoPorca_Click(object sender, EventArgs e)
        {
            // Names shorter than three characters, including an empty box, are refused first.
            string name = tbNovaTipPorca.Text;
            if (name.Length < 3)
            {
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NomeInv", 359), null);
                return;
            }
            // A nut standard with an existing name is not added again.
            NutStandard w = model.Tabelas.BoltCatalogo.FindNutStandard(name);
            if (w == null)
            {
                // The refresh selects the first nut standard, not necessarily the new one.
                model.Tabelas.BoltCatalogo.AddNutStandard(name);
                AtualizaPorcas();
            }
            else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("BoltJaExTip", 369), null);
        }

        private void btDelTipoPorca_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected nut standard.
            int index = listPorcas.SelectedIndex;
            if (index > -1)
            {
                string name = listPorcas.Items[index].ToString();
                // The confirmation shows the standard's name, and only OK goes on to
                // DelNutStandard.
                if (DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("DelTipConfirm", 379), TkLanguages.cLanguage.GetString("DelTipol", 379) + " " + name, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // A false result shows CantDelTipol and the list keeps the standard. On
                    // success the list is reloaded.
                    if (!model.Tabelas.BoltCatalogo.DelNutStandard(name))
                        DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantDelTipol", 381), null);
                    else AtualizaPorcas();
                }
            }
        }

        /// <summary>
        /// Escape closes the catalogue, whichever control has the focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Every key except Escape goes to the base processing unchanged.
            if (keyData != Keys.Escape) return base.ProcessCmdKey(ref msg, keyData);
            Close();
            // Returning true marks Escape as handled, so no control on the form receives it.
            return true;
        }

        private void listBolts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is done when no bolt standard is selected.
            int index = listBolts.SelectedIndex;
            if (index > -1)
            {
                string boltStandard = listBolts.Items[index].ToString();
                Diametro[] diams = model.Tabelas.BoltCatalogo.ListDiametrosBoltStandard(boltStandard);
                // The diameter list and the linked standard names are refreshed only when the
                // catalogue returns a list for this standard.
                if (diams != null)
                {
                    listDiamBolts.Items.Clear();
                    for (int i = 0; i < diams.Length; i++) listDiamBolts.Items.Add(diams[i].nome);
                    if (diams.Length > 0) listDiamBolts.SelectedIndex = 0;
                    // The standard object is looked up separately to read its linked nut and
                    // washer standards.
                    BoltStandard b = model.Tabelas.BoltCatalogo.FindBoltStandard(boltStandard);
                    if (b != null)
                    {
                        // These boxes show the washer and nut standards linked to the selected
                        // bolt standard.
                        tbTipoArruelas.Text = b.WStandard.Nome;
                        tbTipoPorcas.Text = b.NStandard.Nome;
                    }

                }
            }
        }

        private void listDiamBolts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both selections are needed to identify a bolt.
            int index = listBolts.SelectedIndex;
            int indexD = listDiamBolts.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string boltStandard = listBolts.Items[index].ToString();
                string boltDiam = listDiamBolts.Items[indexD].ToString();
                // A null result leaves the three boxes unchanged.
                Bolt b = model.Tabelas.BoltCatalogo.FindBolt(boltStandard, boltDiam);
                if (b != null)
                {
                    // Head diameter, head height and thread are all shown with the same length
                    // helper.
                    DorviNia.TsDlg.SetTextBoxLength(ref tbDiamHead, b.HeadDiam, 2);
                    DorviNia.TsDlg.SetTextBoxLength(ref tbAltHead, b.HeadAlt, 2);
                    DorviNia.TsDlg.SetTextBoxLength(ref tbThread, b.Thread, 2);
                }
            }
        }

        private void btAltParaf_Click(object sender, EventArgs e)
        {
            // Editing needs a selected standard and diameter.
            int index = listBolts.SelectedIndex;
            int indexD = listDiamBolts.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string BoltStandard = listBolts.Items[index].ToString();
                string BoltDiam = listDiamBolts.Items[indexD].ToString();
                Bolt b = model.Tabelas.BoltCatalogo.FindBolt(BoltStandard, BoltDiam);
                if (b != null)
                {
                    // The values are written to the Bolt object returned by FindBolt. The lists
                    // stay as they are because the names do not change.
                    b.HeadAlt = DorviNia.TsDlg.GetTextBoxLength(tbAltHead, b.HeadAlt);
                    b.HeadDiam = DorviNia.TsDlg.GetTextBoxLength(tbDiamHead, b.HeadDiam);
                    // Each value falls back to the bolt's current one through the second argument,
                    // as in the other edit handlers.
                    b.Thread = DorviNia.TsDlg.GetTextBoxLength(tbThread, b.Thread);
                }
            }
        }

        /// <summary>
        /// A bolt size can be added only for a catalogue diameter this bolt standard lacks. Every
        /// such diameter must already exist in both the linked nut standard and the linked washer
        /// standard. The check covers all missing diameters, not only the one the user will pick.
        /// For example, if 20 and 24 are missing and the nut standard has 20 but not 24, no size
        /// can be added until a 24 nut exists.
        /// </summary>
        private void btIncluiParaf_Click(object sender, EventArgs e)
        {
            // The check for missing diameters mirrors the washer and nut versions and uses the
            // same listDiam cache.
            int index = listBolts.SelectedIndex;
            if (index > -1)
            {
                string name = listBolts.Items[index].ToString();
                // When the standard is not found, missingDiams stays empty and the NoDiamToAdd
                // message is shown.
                BoltStandard w = model.Tabelas.BoltCatalogo.FindBoltStandard(name);
                List<string> missingDiams = new List<string>();
                if (w != null)
                {
                    foreach (Diametro dd in listDiam)
                    {
                        if (w.FindBolt(dd.nome) == null) missingDiams.Add(dd.nome);
                    }
                }
                if (missingDiams.Count > 0)
                {
                    // w is not null here because missingDiams is filled only when the standard was
                    // found.
                    NutStandard np = w.NStandard;
                    WasherStandard wp;
                    // Nuts are checked before washers, and the first gap ends the handler with its
                    // message.
                    if (np != null)
                    {
                        foreach (string st in missingDiams)
                        {
                            if (np.FindNut(st) == null)
                            {
                                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NeedToAddNutsFirst", 475), null);
                                return;
                            }
                        }
                    }
                    else
                    {
                        DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ErrorProcNuts", 482), null);
                        return;
                    }
                    // The washer check runs only after every missing diameter has a nut.
                    wp = w.WStandard;
                    if (wp != null)
                    {
                        foreach (string st in missingDiams)
                        {
                            if (wp.FindWasher(st) == null)
                            {
                                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NeedToAddArrFirst", 494), null);
                                return;
                            }
                        }
                    }
                    else
                    {
                        DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("ErroProcArr", 501), null);
                        return;
                    }
                    

                    // The item dialog is opened in its bolt mode with the missing diameter names.
                    // By this point each of them has a matching nut and washer.
                    FrmItemBoltCatalog frm = new FrmItemBoltCatalog(FrmItemBoltCatalog.tipo.Parafuso, missingDiams.ToArray());

                    if (DorviNia.TsShowDialog.ShowDialog(frm) == System.Windows.Forms.DialogResult.OK)
                    {
                        string diam = frm.DiamParafuso;
                        double alt = frm.Altura;
                        double dw = frm.DiamExterno;
                        // The thread value comes from the same dialog as the other dimensions.
                        double thread = frm.BoltThread;
                        // Only the diameter, height and outer diameter are checked; the thread
                        // value goes to AddBolt as entered.
                        if ((diam != null) && (alt > 0) && (dw > 0))
                        {
                            // AddBolt receives the outer diameter, then the height, then the
                            // thread.
                            model.Tabelas.BoltCatalogo.AddBolt(name, diam, dw, alt, thread);
                            this.AtualizaBolts();
                            // AtualizaBolts moves the selection to the first standard, so the
                            // standard that was being edited is reselected.
                            listBolts.SelectedIndex = index;
                        }
                        else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("InvalidValues", 518), null);
                    }
                }
                else DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("NoDiamToAdd", 521), null);
            }
        }

        /// <summary>
        /// Returns the model's bolt groups that use this catalogue entry. A group matches when its
        /// material name equals the standard name and its Diam equals the entry's numeric diameter.
        /// If GetDiametroBolt fails, the list is empty.
        /// </summary>
        private List<TkBoltGroup> FindParafusosModelo(string boltStandard, string boltDiametro)
        {
            // The list starts empty and stays empty when the catalogue cannot give a numeric
            // diameter.
            List<TkBoltGroup> list = new List<TkBoltGroup>();
            double diam;
            // GetDiametroBolt turns the standard and diameter name into the numeric diameter used
            // for matching.
            if (model.Tabelas.BoltCatalogo.GetDiametroBolt(boltStandard, boltDiametro, out diam))
            {
                // Every bolt group in the model is checked. A group counts only when both its
                // material name and its diameter match.
                List<TkBoltGroup> list1 = model.TkObjects.GetListTkBoltGroup;
                foreach (TkBoltGroup p in list1)
                {
                    // Diameters are compared with ==, so a group matches only when its Diam equals
                    // the catalogue value exactly.
                    if (p.Material.MaterialName == boltStandard && p.Diam == diam) list.Add(p);
                }
            }
            // Callers test only Count, so an empty list means the size is not in use.
            return list;
        }

        private void btDelParaf_Click(object sender, EventArgs e)
        {
            // Deleting needs both a bolt standard and a diameter selected.
            int index = listBolts.SelectedIndex;
            int indexD = listDiamBolts.SelectedIndex;
            if (index > -1 && indexD > -1)
            {
                string boltStandard = listBolts.Items[index].ToString();
                string boltDiametro = listDiamBolts.Items[indexD].ToString();
                // A bolt size still used by any bolt group in the current model is kept, and the
                // user is told why. An empty list lets the deletion go ahead.
                List<TkBoltGroup> list = FindParafusosModelo(boltStandard, boltDiametro);
                if (list.Count > 0)
                {
                    DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("CantDelBolt", 566), null);
                }
                else
                {
                    // The delete runs only after the in-use check passes. The refresh then selects
                    // the first bolt standard.
                    model.Tabelas.BoltCatalogo.DelBolt(boltStandard, boltDiametro);
                    AtualizaBolts();
                }
            }
        }

        private void btIncluiTipoParaf_Click(object sender, EventArgs e)
        {
            // The new bolt standard is created through FrmAddBoltStandard. This form only reloads
            // its list afterwards.
            FrmAddBoltStandard frm = new FrmAddBoltStandard();
            // The bolt standards are reloaded only when the add dialog closes with OK.
            if (DorviNia.TsShowDialog.ShowDialog(frm) == DialogResult.OK) AtualizaBolts();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only components is released here. The controls are disposed by the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the form and its child controls.
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCatalogoParafusos));
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tbTipoArruela = new System.Windows.Forms.TextBox();
            this.btRemoveArruela = new System.Windows.Forms.Button();
            this.btIncluiArruela = new System.Windows.Forms.Button();
            this.btAltArruela = new System.Windows.Forms.Button();
            this.btRemoveArrStandard = new System.Windows.Forms.Button();
            this.btAdicionarArrStandard = new System.Windows.Forms.Button();
            this.listDiamArruelas = new System.Windows.Forms.ListBox();
            this.tbEspArruela = new System.Windows.Forms.TextBox();
            this.tbDiamArruela = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listArruelas = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tbNovaTipPorca = new System.Windows.Forms.TextBox();
            this.btPorcaDelDiam = new System.Windows.Forms.Button();
            this.btPorcaIncluiDiam = new System.Windows.Forms.Button();
            this.btPorcaAltDiam = new System.Windows.Forms.Button();
            this.btDelTipoPorca = new System.Windows.Forms.Button();
            this.btAddTipoPorca = new System.Windows.Forms.Button();
            this.listDiamPorcas = new System.Windows.Forms.ListBox();
            this.tbPorcaAlt = new System.Windows.Forms.TextBox();
            this.tbPorcaDiamExt = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.listPorcas = new System.Windows.Forms.ListBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tbThread = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tbTipoPorcas = new System.Windows.Forms.TextBox();
            this.tbTipoArruelas = new System.Windows.Forms.TextBox();
            this.btDelParaf = new System.Windows.Forms.Button();
            this.btIncluiParaf = new System.Windows.Forms.Button();
            this.btAltParaf = new System.Windows.Forms.Button();
            this.btIncluiTipoParaf = new System.Windows.Forms.Button();
            this.listDiamBolts = new System.Windows.Forms.ListBox();
            this.tbAltHead = new System.Windows.Forms.TextBox();
            this.tbDiamHead = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.listBolts = new System.Windows.Forms.ListBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btExcluiDiametro = new System.Windows.Forms.Button();
            this.btIncluiDiametro = new System.Windows.Forms.Button();
            this.btAlteraDiametro = new System.Windows.Forms.Button();
            this.tbDiam = new System.Windows.Forms.TextBox();
            this.tbDiamNome = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listDiametros = new System.Windows.Forms.ListBox();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.tbTipoArruela);
            this.tabPage3.Controls.Add(this.btRemoveArruela);
            this.tabPage3.Controls.Add(this.btIncluiArruela);
            this.tabPage3.Controls.Add(this.btAltArruela);
            this.tabPage3.Controls.Add(this.btRemoveArrStandard);
            this.tabPage3.Controls.Add(this.btAdicionarArrStandard);
            this.tabPage3.Controls.Add(this.listDiamArruelas);
            this.tabPage3.Controls.Add(this.tbEspArruela);
            this.tabPage3.Controls.Add(this.tbDiamArruela);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.listArruelas);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tbTipoArruela
            // 
            resources.ApplyResources(this.tbTipoArruela, "tbTipoArruela");
            this.tbTipoArruela.Name = "tbTipoArruela";
            // 
            // btRemoveArruela
            // 
            resources.ApplyResources(this.btRemoveArruela, "btRemoveArruela");
            this.btRemoveArruela.Name = "btRemoveArruela";
            this.btRemoveArruela.UseVisualStyleBackColor = true;
            this.btRemoveArruela.Click += new System.EventHandler(this.btRemoveArruela_Click);
            // 
            // btIncluiArruela
            // 
            resources.ApplyResources(this.btIncluiArruela, "btIncluiArruela");
            this.btIncluiArruela.Name = "btIncluiArruela";
            this.btIncluiArruela.UseVisualStyleBackColor = true;
            this.btIncluiArruela.Click += new System.EventHandler(this.btIncluiArruela_Click);
            // 
            // btAltArruela
            // 
            resources.ApplyResources(this.btAltArruela, "btAltArruela");
            this.btAltArruela.Name = "btAltArruela";
            this.btAltArruela.UseVisualStyleBackColor = true;
            this.btAltArruela.Click += new System.EventHandler(this.btAltArruela_Click);
            // 
            // btRemoveArrStandard
            // 
            resources.ApplyResources(this.btRemoveArrStandard, "btRemoveArrStandard");
            this.btRemoveArrStandard.Name = "btRemoveArrStandard";
            this.btRemoveArrStandard.UseVisualStyleBackColor = true;
            this.btRemoveArrStandard.Click += new System.EventHandler(this.btRemoveArrStandard_Click);
            // 
            // btAdicionarArrStandard
            // 
            resources.ApplyResources(this.btAdicionarArrStandard, "btAdicionarArrStandard");
            this.btAdicionarArrStandard.Name = "btAdicionarArrStandard";
            this.btAdicionarArrStandard.UseVisualStyleBackColor = true;
            this.btAdicionarArrStandard.Click += new System.EventHandler(this.btAdicionarArrStandard_Click);
            // 
            // listDiamArruelas
            // 
            resources.ApplyResources(this.listDiamArruelas, "listDiamArruelas");
            this.listDiamArruelas.FormattingEnabled = true;
            this.listDiamArruelas.Name = "listDiamArruelas";
            this.listDiamArruelas.SelectedIndexChanged += new System.EventHandler(this.listDiamArruelas_SelectedIndexChanged);
            // 
            // tbEspArruela
            // 
            resources.ApplyResources(this.tbEspArruela, "tbEspArruela");
            this.tbEspArruela.Name = "tbEspArruela";
            // 
            // tbDiamArruela
            // 
            resources.ApplyResources(this.tbDiamArruela, "tbDiamArruela");
            this.tbDiamArruela.Name = "tbDiamArruela";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listArruelas
            // 
            resources.ApplyResources(this.listArruelas, "listArruelas");
            this.listArruelas.FormattingEnabled = true;
            this.listArruelas.Name = "listArruelas";
            this.listArruelas.SelectedIndexChanged += new System.EventHandler(this.listArruelas_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.tbNovaTipPorca);
            this.tabPage2.Controls.Add(this.btPorcaDelDiam);
            this.tabPage2.Controls.Add(this.btPorcaIncluiDiam);
            this.tabPage2.Controls.Add(this.btPorcaAltDiam);
            this.tabPage2.Controls.Add(this.btDelTipoPorca);
            this.tabPage2.Controls.Add(this.btAddTipoPorca);
            this.tabPage2.Controls.Add(this.listDiamPorcas);
            this.tabPage2.Controls.Add(this.tbPorcaAlt);
            this.tabPage2.Controls.Add(this.tbPorcaDiamExt);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.listPorcas);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tbNovaTipPorca
            // 
            resources.ApplyResources(this.tbNovaTipPorca, "tbNovaTipPorca");
            this.tbNovaTipPorca.Name = "tbNovaTipPorca";
            // 
            // btPorcaDelDiam
            // 
            resources.ApplyResources(this.btPorcaDelDiam, "btPorcaDelDiam");
            this.btPorcaDelDiam.Name = "btPorcaDelDiam";
            this.btPorcaDelDiam.UseVisualStyleBackColor = true;
            this.btPorcaDelDiam.Click += new System.EventHandler(this.btPorcaDelDiam_Click);
            // 
            // btPorcaIncluiDiam
            // 
            resources.ApplyResources(this.btPorcaIncluiDiam, "btPorcaIncluiDiam");
            this.btPorcaIncluiDiam.Name = "btPorcaIncluiDiam";
            this.btPorcaIncluiDiam.UseVisualStyleBackColor = true;
            this.btPorcaIncluiDiam.Click += new System.EventHandler(this.btPorcaIncluiDiam_Click);
            // 
            // btPorcaAltDiam
            // 
            resources.ApplyResources(this.btPorcaAltDiam, "btPorcaAltDiam");
            this.btPorcaAltDiam.Name = "btPorcaAltDiam";
            this.btPorcaAltDiam.UseVisualStyleBackColor = true;
            this.btPorcaAltDiam.Click += new System.EventHandler(this.btPorcaAltDiam_Click);
            // 
            // btDelTipoPorca
            // 
            resources.ApplyResources(this.btDelTipoPorca, "btDelTipoPorca");
            this.btDelTipoPorca.Name = "btDelTipoPorca";
            this.btDelTipoPorca.UseVisualStyleBackColor = true;
            this.btDelTipoPorca.Click += new System.EventHandler(this.btDelTipoPorca_Click);
            // 
            // btAddTipoPorca
            // 
            resources.ApplyResources(this.btAddTipoPorca, "btAddTipoPorca");
            this.btAddTipoPorca.Name = "btAddTipoPorca";
            this.btAddTipoPorca.UseVisualStyleBackColor = true;
            this.btAddTipoPorca.Click += new System.EventHandler(this.btAddTipoPorca_Click);
            // 
            // listDiamPorcas
            // 
            resources.ApplyResources(this.listDiamPorcas, "listDiamPorcas");
            this.listDiamPorcas.FormattingEnabled = true;
            this.listDiamPorcas.Name = "listDiamPorcas";
            this.listDiamPorcas.SelectedIndexChanged += new System.EventHandler(this.listDiamPorcas_SelectedIndexChanged);
            // 
            // tbPorcaAlt
            // 
            resources.ApplyResources(this.tbPorcaAlt, "tbPorcaAlt");
            this.tbPorcaAlt.Name = "tbPorcaAlt";
            // 
            // tbPorcaDiamExt
            // 
            resources.ApplyResources(this.tbPorcaDiamExt, "tbPorcaDiamExt");
            this.tbPorcaDiamExt.Name = "tbPorcaDiamExt";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // listPorcas
            // 
            resources.ApplyResources(this.listPorcas, "listPorcas");
            this.listPorcas.FormattingEnabled = true;
            this.listPorcas.Name = "listPorcas";
            this.listPorcas.SelectedIndexChanged += new System.EventHandler(this.listPorcas_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.tbThread);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.tbTipoPorcas);
            this.tabPage1.Controls.Add(this.tbTipoArruelas);
            this.tabPage1.Controls.Add(this.btDelParaf);
            this.tabPage1.Controls.Add(this.btIncluiParaf);
            this.tabPage1.Controls.Add(this.btAltParaf);
            this.tabPage1.Controls.Add(this.btIncluiTipoParaf);
            this.tabPage1.Controls.Add(this.listDiamBolts);
            this.tabPage1.Controls.Add(this.tbAltHead);
            this.tabPage1.Controls.Add(this.tbDiamHead);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.listBolts);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tbThread
            // 
            resources.ApplyResources(this.tbThread, "tbThread");
            this.tbThread.Name = "tbThread";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // tbTipoPorcas
            // 
            resources.ApplyResources(this.tbTipoPorcas, "tbTipoPorcas");
            this.tbTipoPorcas.Name = "tbTipoPorcas";
            // 
            // tbTipoArruelas
            // 
            resources.ApplyResources(this.tbTipoArruelas, "tbTipoArruelas");
            this.tbTipoArruelas.Name = "tbTipoArruelas";
            // 
            // btDelParaf
            // 
            resources.ApplyResources(this.btDelParaf, "btDelParaf");
            this.btDelParaf.Name = "btDelParaf";
            this.btDelParaf.UseVisualStyleBackColor = true;
            this.btDelParaf.Click += new System.EventHandler(this.btDelParaf_Click);
            // 
            // btIncluiParaf
            // 
            resources.ApplyResources(this.btIncluiParaf, "btIncluiParaf");
            this.btIncluiParaf.Name = "btIncluiParaf";
            this.btIncluiParaf.UseVisualStyleBackColor = true;
            this.btIncluiParaf.Click += new System.EventHandler(this.btIncluiParaf_Click);
            // 
            // btAltParaf
            // 
            resources.ApplyResources(this.btAltParaf, "btAltParaf");
            this.btAltParaf.Name = "btAltParaf";
            this.btAltParaf.UseVisualStyleBackColor = true;
            this.btAltParaf.Click += new System.EventHandler(this.btAltParaf_Click);
            // 
            // btIncluiTipoParaf
            // 
            resources.ApplyResources(this.btIncluiTipoParaf, "btIncluiTipoParaf");
            this.btIncluiTipoParaf.Name = "btIncluiTipoParaf";
            this.btIncluiTipoParaf.UseVisualStyleBackColor = true;
            this.btIncluiTipoParaf.Click += new System.EventHandler(this.btIncluiTipoParaf_Click);
            // 
            // listDiamBolts
            // 
            resources.ApplyResources(this.listDiamBolts, "listDiamBolts");
            this.listDiamBolts.FormattingEnabled = true;
            this.listDiamBolts.Name = "listDiamBolts";
            this.listDiamBolts.SelectedIndexChanged += new System.EventHandler(this.listDiamBolts_SelectedIndexChanged);
            // 
            // tbAltHead
            // 
            resources.ApplyResources(this.tbAltHead, "tbAltHead");
            this.tbAltHead.Name = "tbAltHead";
            // 
            // tbDiamHead
            // 
            resources.ApplyResources(this.tbDiamHead, "tbDiamHead");
            this.tbDiamHead.Name = "tbDiamHead";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // listBolts
            // 
            resources.ApplyResources(this.listBolts, "listBolts");
            this.listBolts.FormattingEnabled = true;
            this.listBolts.Name = "listBolts";
            this.listBolts.SelectedIndexChanged += new System.EventHandler(this.listBolts_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.btExcluiDiametro);
            this.tabPage4.Controls.Add(this.btIncluiDiametro);
            this.tabPage4.Controls.Add(this.btAlteraDiametro);
            this.tabPage4.Controls.Add(this.tbDiam);
            this.tabPage4.Controls.Add(this.tbDiamNome);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.listDiametros);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // btExcluiDiametro
            // 
            resources.ApplyResources(this.btExcluiDiametro, "btExcluiDiametro");
            this.btExcluiDiametro.Name = "btExcluiDiametro";
            this.btExcluiDiametro.UseVisualStyleBackColor = true;
            this.btExcluiDiametro.Click += new System.EventHandler(this.btExcluiDiametro_Click);
            // 
            // btIncluiDiametro
            // 
            resources.ApplyResources(this.btIncluiDiametro, "btIncluiDiametro");
            this.btIncluiDiametro.Name = "btIncluiDiametro";
            this.btIncluiDiametro.UseVisualStyleBackColor = true;
            this.btIncluiDiametro.Click += new System.EventHandler(this.btIncluiDiametro_Click);
            // 
            // btAlteraDiametro
            // 
            resources.ApplyResources(this.btAlteraDiametro, "btAlteraDiametro");
            this.btAlteraDiametro.Name = "btAlteraDiametro";
            this.btAlteraDiametro.UseVisualStyleBackColor = true;
            this.btAlteraDiametro.Click += new System.EventHandler(this.btAlteraDiametro_Click);
            // 
            // tbDiam
            // 
            resources.ApplyResources(this.tbDiam, "tbDiam");
            this.tbDiam.Name = "tbDiam";
            // 
            // tbDiamNome
            // 
            resources.ApplyResources(this.tbDiamNome, "tbDiamNome");
            this.tbDiamNome.Name = "tbDiamNome";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listDiametros
            // 
            resources.ApplyResources(this.listDiametros, "listDiametros");
            this.listDiametros.FormattingEnabled = true;
            this.listDiametros.Name = "listDiametros";
            this.listDiametros.SelectedIndexChanged += new System.EventHandler(this.listDiametros_SelectedIndexChanged);
            // 
            // FrmCatalogoParafusos
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCatalogoParafusos";
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
