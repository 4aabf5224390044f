/*
 * Specialises the bounded text box for whole numbers. Values are boxed as int throughout, which is
 * the type the checks below expect. The default is assigned in the constructor so the box starts
 * out formatted.
 */
namespace DorviNia
{
    internal class TsTextBoxInt : TsTextBox
    {
        public TsTextBoxInt(ref System.Windows.Forms.TextBox textBox, int defaultValue,
                               int minimo, int maximo)
            : base(ref textBox, defaultValue, minimo, maximo)
        {
            this.Number = defaultValue;
        }

        /// <summary>
        /// Convert.ToInt32 throws on text such as "12.5", an empty string, or a number beyond the
        /// int range. Any such failure gives 0 and false.
        /// </summary>
        protected override bool ConvertNumber(string s, out object number)
        {
            try
            {
                int n = System.Convert.ToInt32(s);
                number = n;
                return true;
            }
            catch
            {
                number = 0;
                return false;
            }
        }

        /// <summary>
        /// Accepts only a boxed int; any other type throws instead of being formatted.
        /// </summary>
        protected override string ConvertString(object valor)
        {
            int i;
            if (valor is int)
                i = (int)valor;
            else
                throw new System.Exception("Invalid type");
            return i.ToString();
        }

        /// <summary>
        /// Both the value and the stored minimum must be boxed ints; any other type throws.
        /// </summary>
        protected override bool MenorQueMinimo(object valor)
        {
            int d, m;
            if (valor is int)
                d = (int)valor;
            else
                throw new System.Exception("Invalid type");
            if (minimo is int)
                m = (int)minimo;
            else
                throw new System.Exception("Invalid type");
            return d < m;
        }

        protected override bool MaiorQueMaximo(object valor)
        {
            int d, m;
            if (valor is int)
                d = (int)valor;
            else
                throw new System.Exception("Invalid type");
            if (maximo is int)
                m = (int)maximo;
            else
                throw new System.Exception("Invalid type");
            return d > m;
        }

        /// <summary>
        /// Typed property that hides the base object property; the cast relies on ConvertNumber and
        /// the setter producing an int.
        /// </summary>
        public new int Number
        {
            get
            {
                return (int)base.Number;
            }
            set
            {
                base.Number = value;
            }
        }
    }
}
