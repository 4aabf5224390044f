/*
 * Wraps a WinForms TextBox as a bounded numeric input. When focus leaves the box, it parses the
 * text, clamps it to the minimum or maximum and shows a short tooltip warning. On error it colours
 * the text red until the next key press. Parsing, formatting and comparison are virtual and throw
 * here, so a subclass must supply them. Values travel as boxed objects whose runtime type must
 * match what that subclass checks for.
 */
using System;
using System.Windows.Forms;

namespace DorviNia
{
    public class TsTextBox
    {
        protected TextBox textBox;
        protected object defaultValue;
        protected object minimo;
        protected object maximo;

        /// <summary>
        /// Hooks the box's Leave and KeyDown events; the handlers stay attached for the box's
        /// lifetime.
        /// </summary>
        public TsTextBox(ref TextBox textBox, object defaultValue, object minimo, object maximo)
        {
            this.textBox = textBox;
            this.defaultValue = defaultValue;
            this.minimo = minimo;
            this.maximo = maximo;

            textBox.Leave += new EventHandler(TextBox_Leave);
            textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
        }

        /// <summary>
        /// Any key press clears the red error colour set by validation.
        /// </summary>
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            textBox.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Shows the text to the right of the box, offset by its width, for 1000 ms.
        /// </summary>
        private void Warning(string texto)
        {
            int timeToShow = 1000;//ms

            ToolTip tip = new ToolTip();
            int horizOffset = textBox.Width;
            tip.Show(texto, textBox, horizOffset, 0, timeToShow);
        }

        /// <summary>
        /// Reading Number can itself warn and return the subclass's fallback value when parsing
        /// fails, and that value is then compared to the bounds. In-range values are rewritten
        /// through ConvertString, which normalises how the text is formatted.
        /// </summary>
        private void TextBox_Leave(object sender, EventArgs e)
        {
            object temp;
            temp = Number;
            if (MenorQueMinimo(temp) || MaiorQueMaximo(temp))
            {
                if (MenorQueMinimo(temp))
                {
                    Number = minimo;
                    Warning("It can't be less than " + minimo.ToString());
                }
                else
                {
                    Number = maximo;
                    Warning("It can't be more than " + maximo.ToString());
                }
                textBox.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                textBox.Text = ConvertString(Number);
            }
        }

        protected virtual bool MenorQueMinimo(object valor)
        {
            throw new System.Exception("Not implemented");
        }

        protected virtual bool MaiorQueMaximo(object valor)
        {
            throw new System.Exception("Not implemented");
        }

        protected virtual bool ConvertNumber(string s, out object number)
        {
            throw new System.Exception("Not implemented");
        }

        protected virtual string ConvertString(object valor)
        {
            throw new System.Exception("Not implemented");
        }

        /// <summary>
        /// The getter parses the current text; on failure it turns the text red and returns the
        /// fallback that ConvertNumber put in its out value. The setter formats the value and
        /// writes it with no range check.
        /// </summary>
        public object Number
        {
            get
            {
                object ret;
                if (!ConvertNumber(this.textBox.Text, out ret))
                {
                    textBox.ForeColor = System.Drawing.Color.Red;
                    Warning("Invalid number!");
                }
                return ret;
            }
            set
            {
                textBox.Text = ConvertString(value);
            }
        }
    }
}
