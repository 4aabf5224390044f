/*
 * Inverts the Checked state of every CheckBox on the button's parent form when the button is
 * clicked, walking nested container controls recursively.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TkClasses
{
    [ToolboxItem(true)]
    public class ButtonCheck : Button
    {
        public ButtonCheck()
        {
            this.Click += new System.EventHandler(ButtonCheck_Click);
        }

        private void ButtonCheck_Click(object sender, System.EventArgs e)
        {
            Form frm = TkControls.GetParentForm(this);
            InverteCheckBox(frm);
        }

        private void InverteCheckBox(Control control)
        {
            foreach (Control c in control.Controls)
            {
                CheckBox cb = c as CheckBox;
                if (cb != null)
                {
                    cb.Checked = !cb.Checked;
                }
                else
                {
                    // Only controls that are not CheckBoxes are searched further, so anything
                    // nested inside a CheckBox is never visited.
                    InverteCheckBox(c);
                }
            }
        }
    }
}
