using System;
using System.Windows.Forms;

namespace DorviNia
{
    /// <summary>
    /// Entry of a serial key (XXXXX-XXXXX-XXXXX-XXXXX-XXXXX). OK closes with DialogResult.OK and
    /// the typed key in SerialKey; Cancel or closing the window gives DialogResult.Cancel.
    /// </summary>
    public partial class frmRegisterSerialKey : Form
    {
        public frmRegisterSerialKey()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The typed key, without surrounding blanks and in capitals, as serial keys are written.
        /// </summary>
        public string SerialKey
        {
            get { return tbSerialKey.Text.Trim().ToUpper(); }
        }
    }
}
