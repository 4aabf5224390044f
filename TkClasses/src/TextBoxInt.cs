/*
 * An integer text box that parses on every change, turns red on unparsable or out-of-range text,
 * and on Leave clamps the value to Minimo..Maximo and rewrites the text.
 */
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxInt : TextBox       // text box int
    {
        public int Minimo { get; set; } = int.MinValue;
        public int Maximo { get; set; } = int.MaxValue;
        public int DefaultValue { get; set; } = 0;  // if ilegal value

        public TextBoxInt()
        {
            this.TextChanged += new System.EventHandler(this.TextBoxInt_TextChanged);
            this.Leave += new System.EventHandler(this.TextBoxInt_Leave);
        }

        int number = 0;

        public int Number
        {
            get { return number; }
            // Assigning Text raises TextChanged, which parses the new text back into number.
            set { number = value; Text = value.ToString(); }
        }

        void TextBoxInt_Leave(object sender, System.EventArgs e)
        {
            // Example: Minimo 1 and text "0" become 1 on Leave. Unparsable text has already set
            // number to DefaultValue, and that value is then clamped and shown.
            if (number < Minimo) Number = Minimo;
            else if (number > Maximo) Number = Maximo;
            else Text = number.ToString();
        }

        void TextBoxInt_TextChanged(object sender, System.EventArgs e)
        {
            // Parses straight into the backing field, so Number tracks the text as it is typed.
            if (ConvertNumber(out number))
            {
                if (number < Minimo || number > Maximo) this.ForeColor = System.Drawing.Color.Red; // red
                else this.ForeColor = System.Drawing.Color.Black; // black
            }
            else this.ForeColor = System.Drawing.Color.Red; // red
        }

        bool ConvertNumber(out int intValue)
        {
            try
            {
                string s = this.Text;
                int ss = DefaultValue;
                // Empty text counts as valid and yields DefaultValue. Text such as "12a", or a
                // value beyond the int range, makes Convert.ToInt32 throw, and the catch returns
                // DefaultValue with false, so the text turns red.
                if (s != "") { ss = System.Convert.ToInt32(s); }
                intValue = ss;
                return true;
            }
            catch
            {
                intValue = DefaultValue;
                return false;
            }
        }
    }
}
