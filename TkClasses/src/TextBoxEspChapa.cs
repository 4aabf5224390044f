/*
 * An internal text box for plate thickness. It shows black text when TkContourPlate.DecifraBitola
 * accepts the text and red otherwise, and skips the check while no model is current.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    class TextBoxEspChapa : TextBox //espessura de perfil chapa
    {
        public TextBoxEspChapa()
        {
            this.TextChanged += new System.EventHandler(this.TextBoxEspChapa_TextChanged);
        }


        void TextBoxEspChapa_TextChanged(object sender, System.EventArgs e)
        {
            if (TkModel.Current == null) return;

            string s = this.Text;
            double d;
            string perf;
            // The parsed profile and thickness are discarded; only whether the text parses
            // matters.
            if (TkContourPlate.DecifraBitola(s, out perf, out d)) this.ForeColor = System.Drawing.Color.Black; // black
            else this.ForeColor = System.Drawing.Color.Red; // red
        }
    }
}
