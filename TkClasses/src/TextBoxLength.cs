/*
 * A length version of TextBoxDouble. Text is shown with UserUnits.LengthString, and typed text is
 * read back through UserUnits.LengthToMillimeters into Number.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class TextBoxLength : TextBoxDouble
    {
        public TextBoxLength() { }

        protected override string ConvertString()
        {
            return UserUnits.LengthString(Number, Precision);
        }

        protected override bool ConvertNumber(out double doubleValue)
        {
            string s = this.Text;
            doubleValue = UserUnits.LengthToMillimeters(s);
            // Always reports success, so the text only turns red when the value is out of range.
            return true;
        }
    }
}
