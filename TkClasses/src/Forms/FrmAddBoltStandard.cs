using System;
using System.Linq;
using System.Windows.Forms;
using DorviNia;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// A new bolt standard in the bolt catalogue of the current model: its name, the nut and washer
    /// standards it uses and, optionally, an existing bolt standard whose bolts it starts with.
    /// The dialog closes with OK only once the standard is in the catalogue.
    /// </summary>
    public partial class FrmAddBoltStandard : Form
    {
        readonly TkBolts.TkBoltCatalog catalogo;

        public FrmAddBoltStandard()
        {
            InitializeComponent();
            catalogo = TkModel.Current.Tabelas.BoltCatalogo;
            string[] porcas = catalogo.ListNutStandards();
            string[] arruelas = catalogo.ListWasherStandards();
            TsDlg.SetCombo(ref cbPorca, porcas, porcas.Length > 0 ? 0 : -1);
            TsDlg.SetCombo(ref cbArruela, arruelas, arruelas.Length > 0 ? 0 : -1);
            // The first entry, empty, starts the standard with no bolts.
            TsDlg.SetCombo(ref cbCopiar, new string[] { "" }.Concat(catalogo.ListBoltStandards()).ToArray(), 0);
        }

        /// <summary>
        /// Names shorter than three characters and names already in the catalogue are refused, as
        /// for the nut and washer standards of the catalogue form.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            string nome = tbNome.Text;
            if (nome.Length < 3)
            {
                TsShowDialog.Message(cLanguage.GetString("NomeInv"), null);
                return;
            }
            if (catalogo.FindBoltStandard(nome) != null)
            {
                TsShowDialog.Message(cLanguage.GetString("BoltJaExTip"), null);
                return;
            }
            if (catalogo.AddBoltStandard(nome, TsDlg.GetCombo(cbPorca), TsDlg.GetCombo(cbArruela), TsDlg.GetCombo(cbCopiar)))
            {
                // The bolt's grade is the material of the standard's name, as the copied standard has it.
                TkMaterial mat = TkModel.Current.Tabelas.FindMaterial(TsDlg.GetCombo(cbCopiar));
                if (mat != null) TkModel.Current.Tabelas.TabelaMateriais.Add(new TkMaterial(nome, mat.Densidade, mat.TipoMaterial));
                this.DialogResult = DialogResult.OK;
                Close();
            }
            else TsShowDialog.Message(cLanguage.GetString("BoltErrAddTip"), null);
        }
    }
}
