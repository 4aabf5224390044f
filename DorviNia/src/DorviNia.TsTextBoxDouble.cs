/*
 * Specialises the bounded text box for doubles shown with a fixed number of decimals. The
 * constructor stores the precision before assigning the default value. The order matters because
 * assigning the default formats through ConvertString, which reads the precision.
 */
namespace DorviNia
{
    public class TsTextBoxDouble : TsTextBox
    {
        byte precisao;

        /// <summary>
        /// The double arguments are boxed as double in the base class, which is the type the
        /// overrides below check for.
        /// </summary>
        public TsTextBoxDouble(ref System.Windows.Forms.TextBox textBox, byte precisao, 
                               double defaultValue, double minimo, double maximo)
            : base(ref textBox, defaultValue, minimo, maximo)
        {
            this.precisao = precisao;
            this.Number = defaultValue;
        }

        /// <summary>
        /// Parses through StringUtil.GetNumber on a copy of the text; a failed parse gives 0.0 and
        /// false.
        /// </summary>
        protected override bool ConvertNumber(string s, out object number)
        {
            string sOrig = s;
            double temp;
            bool ok;
            temp = StringUtil.GetNumber(ref sOrig, out ok);
            if (ok)
            {
                number = temp;
                return true;
            }
            else
            {
                number = 0.0;
                return false;
            }
        }

        /// <summary>
        /// Formats with "F" plus the precision; for example, precision 3 turns 1.5 into "1.500". A
        /// byte is never negative, so only a precision above 10 falls back to 2 decimals.
        /// </summary>
        protected override string ConvertString(object valor)
        {
            double d;
            if (valor is double)
                d = (double)valor;
            else
                throw new System.Exception("Invalid type");

            string p = "2";
            if (this.precisao >= 0 && this.precisao <= 10)
                p = this.precisao.ToString();
            string ret = d.ToString("F" + p);
            return ret;
        }

        /// <summary>
        /// Both the value and the stored maximum must be boxed doubles; any other type throws
        /// instead of comparing.
        /// </summary>
        protected override bool MaiorQueMaximo(object valor)
        {
            double d, m;
            if (valor is double)
                d = (double)valor;
            else
                throw new System.Exception("Invalid type");
            if (maximo is double)
                m = (double)maximo;
            else
                throw new System.Exception("Invalid type");
            return d > m;
        }

        protected override bool MenorQueMinimo(object valor)
        {
            double d, m;
            if (valor is double)
                d = (double)valor;
            else
                throw new System.Exception("Invalid type");
            if (minimo is double)
                m = (double)minimo;
            else
                throw new System.Exception("Invalid type");
            return d < m;
        }

        /// <summary>
        /// Typed property that hides the base object property; the cast relies on the base
        /// returning a boxed double.
        /// </summary>
        public new double Number
        {
            get
            {
                return (double)base.Number;
            }
            set
            {
                base.Number = value;
            }
        }
    }
}
