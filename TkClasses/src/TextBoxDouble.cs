/*
 * A numeric text box that parses its text on every change, turns red when the text fails to parse
 * or falls outside Minimo..Maximo, and on Leave clamps the value and rewrites the text with
 * Precision decimals. Subclasses change both the text format and the parsing by overriding
 * ConvertString and ConvertNumber.
 */
using System.Drawing;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxDouble : TextBox
    {
        public double Minimo { get; set; } = double.MinValue;
        public double Maximo { get; set; } = double.MaxValue;
        public double DefaultValue { get; set; } = 0;  // if ilegal value
        public int Precision { get; set; } = 2;   // decimal cases

        public TextBoxDouble()
        {
            this.TextChanged += new System.EventHandler(this.TextBoxDouble_TextChanged);
            this.Leave += new System.EventHandler(this.TextBoxDouble_Leave);
        }

        /// <summary>
        /// Overwritten by every TextChanged parse, so it always holds the last value ConvertNumber
        /// produced, even for invalid text.
        /// </summary>
        double number = 0;

        public double Number
        {
            get { return number; }
            // Assigning Text raises TextChanged, so number is then replaced by ConvertNumber's
            // reading of the formatted text.
            set { number = value; Text = ConvertString(); }
        }

        void TextBoxDouble_Leave(object sender, System.EventArgs e)
        {
            // Clamping goes through Number, so the text is rewritten as well; in range, the text
            // is only reformatted.
            if (number < Minimo) Number = Minimo;
            else if (number > Maximo) Number = Maximo;
            else Text = ConvertString();
        }

        void TextBoxDouble_TextChanged(object sender, System.EventArgs e)
        {
            // Parses straight into the backing field, without going through the Number setter.
            if (ConvertNumber(out number))
            {
                if (number < Minimo || number > Maximo) this.ForeColor = Color.Red; // red
                else this.ForeColor = Color.Black; // black
            }
            else this.ForeColor = Color.Red; // red
        }


        protected virtual string ConvertString()
        {
            string s = "2";
            // Precision outside 0..10 falls back to two decimals. For example, Precision 12 gives
            // format "F2", and Precision 3 gives "F3", which turns 1.5 into "1.500".
            if (Precision >= 0 && Precision <= 10) s = Precision.ToString();
            string ss = number.ToString("F" + s);
            return ss;
        }

        protected virtual bool ConvertNumber(out double doubleValue)
        {
            string s = this.Text;
            bool id = false;

            doubleValue = StringUtil.GetNumber(ref s, out id);
            return id;
        }
    }
}
