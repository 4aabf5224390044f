/*
 * A text box that shows black text when the current model's tables find a material with that name
 * and red otherwise. It is not checked while no model is current.
 */
using System;
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxMaterial : TextBox // identifica um material
    {
        public TextBoxMaterial()
        {
            this.TextChanged += new EventHandler(TextBoxMaterial_TextChanged);
        }

        void TextBoxMaterial_TextChanged(object sender, System.EventArgs e)
        {
            if (TkModel.Current == null) return;

            string name = this.Text;
            TkMaterial m = TkModel.Current.Tabelas.FindMaterial(name);
            if (m == null) this.ForeColor = System.Drawing.Color.Red; // red
            else this.ForeColor = System.Drawing.Color.Black; // black
        }
    }
}
