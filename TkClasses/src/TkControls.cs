/*
 * Static helpers for control trees: one walks up the Parent chain to the nearest Form, the other
 * counts checked CheckBoxes among all descendants of a control.
 */
using System.Windows.Forms;

namespace TkClasses
{
    public static class TkControls
    {
        public static Form GetParentForm(Control control)
        {
            // The search starts at the parent, so a Form passed in is not returned itself. If no
            // ancestor is a Form, the result is null.
            Control c = control.Parent;
            while (c != null && !(c is Form)) c = c.Parent;
            if (c is Form form) return form;
            else return null;
        }

        public static int QtosCheckBoxesMarcados(Control control)
        {
            return SomaCheckBoxesMarcados(control);
        }

        /// <summary>
        /// CheckBoxes are counted but never searched inside; every other child is searched
        /// recursively. Example: a panel with two checked boxes plus a group box holding one more
        /// checked box gives 3.
        /// </summary>
        static int SomaCheckBoxesMarcados(Control control)
        {
            int total = 0;
            foreach (Control c in control.Controls)
            {
                if (c is CheckBox checkB)
                {
                    if (checkB.Checked) total += 1;
                }
                else
                {
                    total += SomaCheckBoxesMarcados(c);
                }
            }
            return total;
        }

    }
}
