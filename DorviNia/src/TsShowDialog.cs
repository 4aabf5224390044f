/*
 * Shows modal forms and message boxes while TopMost is cleared on every open form, so the dialog
 * is not hidden behind them. Afterwards it restores exactly the forms it changed. The static list
 * is shared state between the turn-off and turn-on steps, and each show call pairs those steps
 * around a single dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DorviNia
{
    public static class TsShowDialog
    {
        /// <summary>
        /// Forms whose TopMost was cleared by the last turn-off and are waiting to be restored.
        /// </summary>
        static readonly List<Form> listToPMostForms = new List<Form>();

        static void TopMostTurnOff()
        {
            // Turn off TopMost property og all opened dialogs
            // to make the MessageBox shown

            for (int i = Application.OpenForms.Count - 1; i > -1; i--)
            {
                Form frm = Application.OpenForms[i];
                if (frm.TopMost)
                {
                    listToPMostForms.Add(frm);
                    frm.TopMost = false;
                }
            }
        }

        /// <summary>
        /// Clearing the list afterwards stops the next call from restoring the same forms twice.
        /// </summary>
        static void TopMostTurnOn()
        {
            // Turn on back TopMost property for all opened dialogs
            
            foreach (Form frm in listToPMostForms)
                frm.TopMost = true;
            listToPMostForms.Clear();
        }

        public static DialogResult ShowDialog(Form formToShow)
        {
            TopMostTurnOff();
            DialogResult ret = formToShow.ShowDialog();
            TopMostTurnOn();
            return ret;
        }

        public static void Message(string msg, string tit = null)
        {
            TopMostTurnOff();

            // When no title is given, a fixed caption is used.
            if (tit == null)
                tit = "TorriNor-3D";
            MessageBox.Show(msg, tit);

            TopMostTurnOn();
        }

        public static DialogResult Message(string msg, string tit, MessageBoxButtons buttons)
        {
            TopMostTurnOff();

            DialogResult ret = MessageBox.Show(msg, tit, buttons);

            TopMostTurnOn();
            return ret;
        }

    }
}
