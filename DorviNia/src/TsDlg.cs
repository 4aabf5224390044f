/*
 * Moves values between WinForms text or combo boxes and numbers or strings. When text cannot be
 * read, it shows a message through TsShowDialog and returns the caller's default.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace DorviNia
{
    public static class TsDlg
    {
        public static void SetTextBox(ref TextBox tb, int valor)
        {
            tb.Text = valor.ToString();
        }

        /// <summary>
        /// The N format adds group separators, so 1234.5 with two decimals shows as 1,234.50 in an
        /// English culture. A precision outside 0 to 10 falls back to 2.
        /// </summary>
        public static void SetTextBox(ref TextBox tb, double valor, int precisao = 2)
        {
            string decimais = "2";
            if (precisao >= 0 && precisao <= 10)
                decimais = precisao.ToString();
            tb.Text = valor.ToString("N" + decimais);
        }

        public static void SetTextBoxLength(ref TextBox tb, double valor, int precisao = 2)
        {
            if (precisao < 0 || precisao > 8)
                precisao = 2;
            tb.Text = UserUnits.LengthString(valor, precisao);
        }

        public static double GetTextBox (TextBox tb, double valorDefault, double Multiplicador)
        {
            return GetTextBox(tb, valorDefault) * Multiplicador;
        }

        /// <summary>
        /// Empty text gives 0, not valorDefault. Convert.ToInt32 follows the current culture and
        /// rejects decimals, so "2.5" or an out-of-range number shows a message and returns
        /// valorDefault.
        /// </summary>
        public static int GetTextBox(TextBox tb, int valorDefault)
        {
            int r;
            try
            {
                if (tb.Text == "")
                    r = 0;
                else
                {
                    int num = Convert.ToInt32(tb.Text);
                    r = num;
                }
            }
            catch
            {
                TsShowDialog.Message("Invalid integer number");
                r = valorDefault;
            }
            return r;
        }


        /// <summary>
        /// Reads through StringUtil.GetNumber, so either decimal mark works and text written by
        /// SetTextBox reads back: 1,234.50 has its marks swapped and gives 1234.5. Only the first
        /// number counts, so trailing text such as a unit is ignored. Empty text gives 0.
        /// </summary>
        public static double GetTextBox(TextBox tb, double valorDefault)
        {
            string s = tb.Text;
            if (s == "")
                return 0;

            bool resultOk;
            double result = StringUtil.GetNumber(ref s, out resultOk);
            if (resultOk)
                return result;
            else
            {
                TsShowDialog.Message("Invalid number in text box");
                return valorDefault;
            }
        }

        public static double GetTextBoxLength(TextBox tb, double valorDefault, double Multiplicador)
        {
            return GetTextBoxLength(tb, valorDefault) * Multiplicador;
        }

        public static double GetTextBoxLength(TextBox tb, double valorDefault)
        {
            return UserUnits.LengthToMillimeters(tb.Text);
        }

        private static string FormatDecimalSeparator(string s)
        {
            char caracterDecimal = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            if (caracterDecimal == ',')
            {
                if (!s.Contains(','))
                    s = s.Replace('.', ',');
            }
            else
            {
                if (!s.Contains('.'))
                    s = s.Replace(',', '.');
            }
            return s;
        }

        /// <summary>
        /// Selects the last item equal to seleciona. If nothing matches, the combo is left with no
        /// selection (index -1).
        /// </summary>
        public static void SetCombo(ref ComboBox cb, string[] items, string seleciona)
        {
            int index = -1;
            for (int i = 0; i < items.Length; i++ )
            {
                if (items[i] == seleciona)
                    index = i;
            }
            SetCombo(ref cb, items, index);
        }

        public static void SetCombo(ref ComboBox cb, string[] items, int index)
        {
            cb.Items.Clear();
            for (int i = 0; i < items.Length; i++)
                cb.Items.Add(items[i]);
            // An index outside -1 to Count-1 makes the ComboBox throw ArgumentOutOfRangeException.
            cb.SelectedIndex = index;
        }

        /// <summary>
        /// No selection gives an empty string.
        /// </summary>
        public static string GetCombo(ComboBox cb)
        {
            if (cb.SelectedIndex == -1)
                return "";
            return cb.Items[cb.SelectedIndex].ToString();
        }
    }
}
