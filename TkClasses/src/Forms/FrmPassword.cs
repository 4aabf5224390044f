using System.Windows.Forms;

namespace TkClasses
{
    /// <summary>
    /// Asks for the password that locks or unlocks the model (TkModel.LockModel, UnlockModel).
    /// </summary>
    public partial class FrmPassword : Form
    {
        public FrmPassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text typed, as it is.
        /// </summary>
        public string Password
        {
            get { return tbSenha.Text; }
        }
    }
}
