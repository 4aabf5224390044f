using System;
using System.Windows.Forms;

namespace DorviNia
{
    /// <summary>
    /// Shows a message sent by the server (its date and lines). The check box lets the user ask
    /// not to see it again; ServerMessage.ShowMessage reads DoNotShowAgain after the dialog.
    /// </summary>
    public partial class frmShowServerMessage : Form
    {
        public frmShowServerMessage(ServerMessage sm)
        {
            InitializeComponent();
            Text = "Message - " + sm.msgDate.ToShortDateString();
            if (sm.message != null)
                tbMessage.Lines = sm.message;
        }

        public bool DoNotShowAgain
        {
            get { return cbDoNotShowAgain.Checked; }
        }
    }
}
