using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// One new washer, nut or bolt of a catalogue standard: the diameter, picked among those the
    /// standard still lacks, its height (thickness for a washer, head height for a bolt), its
    /// outer diameter and, for a bolt, the thread length. Lengths are typed in user units and
    /// given back in millimetres.
    /// </summary>
    public partial class FrmItemBoltCatalog : Form
    {
        public enum tipo { Arruela, Porca, Parafuso };

        public FrmItemBoltCatalog(tipo tipoItem, string[] diametros)
        {
            InitializeComponent();
            this.Text = TkLanguages.cLanguage.GetString(tipoItem.ToString());
            switch (tipoItem)
            {
                case tipo.Arruela:
                    lbAltura.Text = TkLanguages.cLanguage.GetString("EspArruela");
                    break;
                case tipo.Porca:
                    lbAltura.Text = TkLanguages.cLanguage.GetString("NutAlt");
                    break;
                case tipo.Parafuso:
                    lbAltura.Text = TkLanguages.cLanguage.GetString("BoltAlt");
                    break;
            }
            // Only a bolt has a thread length.
            lbThread.Visible = tbThread.Visible = tipoItem == tipo.Parafuso;
            TsDlg.SetCombo(ref cbDiam, diametros, diametros.Length > 0 ? 0 : -1);
        }

        /// <summary>
        /// The catalogue name of the diameter chosen, or null when none is.
        /// </summary>
        public string DiamParafuso
        {
            get { return cbDiam.SelectedIndex > -1 ? cbDiam.Items[cbDiam.SelectedIndex].ToString() : null; }
        }

        public double Altura
        {
            get { return TsDlg.GetTextBoxLength(tbAltura, 0d); }
        }

        public double DiamExterno
        {
            get { return TsDlg.GetTextBoxLength(tbDiamExterno, 0d); }
        }

        public double BoltThread
        {
            get { return TsDlg.GetTextBoxLength(tbThread, 0d); }
        }
    }
}
