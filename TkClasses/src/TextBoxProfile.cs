/*
 * A text box that shows black text when the current model's tables accept the text as a profile
 * name (BitolaValida) and red otherwise. It is not checked while no model is current.
 */
using System;
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxProfile : TextBox
    {
        public TextBoxProfile()
        {
            this.TextChanged += new EventHandler(TextBoxProfile_TextChanged);
        }

        void TextBoxProfile_TextChanged(object sender, System.EventArgs e)
        {
            if (TkModel.Current == null) return;

            string name = this.Text;
            if (TkModel.Current.Tabelas.BitolaValida(name)) this.ForeColor = System.Drawing.Color.Black; // black
            else this.ForeColor = System.Drawing.Color.Red; // red
        }
    }
}
