/*
 * Binds a WinForms ComboBox to an enum. The box lists the enum's names, or display names from the
 * caller in the same order, and each position maps back to the enum value at that index. The
 * constructor fills the box and selects the default; SetEnum and GetValue then convert between
 * values and positions.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DorviNia
{
    public class TsComboBox
    {
        private ComboBox comboBox;
        private Type enumType;
        private int DefaultIndex;
        private string[] names = null;

        /// <summary>
        /// The ref parameter only supplies the control, and the wrapper keeps its own reference to
        /// it. A type that is not an enum throws before the box is touched.
        /// </summary>
        public TsComboBox(ref ComboBox comboBox, Type enumType, object DefaultValue = null, string[] names = null)
        {
            this.comboBox = comboBox;
            this.enumType = enumType;
            this.names = names;
            if (enumType.IsEnum)
            {
                DefaultIndex = GetIndexOfValue(DefaultValue);
                AtualizaItems();
            }
            else
                throw new Exception("Invalid parameter passed to TsComboBox");
        }

        /// <summary>
        /// Matching by name works because Enum.GetNames and Enum.GetValues use the same order. Null
        /// means the first member, and a value that matches no member throws.
        /// </summary>
        private int GetIndexOfValue(object enumValue)
        {
            if (enumValue == null)
                return 0;
            Array vals = Enum.GetValues(enumType);
            for (int i = 0; i < vals.Length; i++)
            {
                object o = vals.GetValue(i);
                if (Enum.GetName(enumType, enumValue) == Enum.GetName(enumType, o))
                    return i;
            }
            throw new Exception("Invalid Default parameter in TsComboBox");
        }

        private void AtualizaItems()
        {
            string[] names;
            string[] typeNames = Enum.GetNames(enumType);
            // Display names must match the member count one for one, because GetValue maps
            // positions back to members.
            if (this.names != null)
            {
                    if (this.names.Length != typeNames.Length)
                        throw new Exception("Incorrect quantity of names in TsComboBox");
                    names = this.names;
            }
                else
                    names = typeNames;
            comboBox.Items.Clear();
            foreach (string n in names)
                comboBox.Items.Add(n);
            if (DefaultIndex > -1 && DefaultIndex < typeNames.Length)
                comboBox.SelectedIndex = DefaultIndex;
            else
                throw new Exception("Default value invalid in TsComboBox");
        }

        enum teste { a, b, c };

        public void SetEnum(object novoValor)
        {
            if (Enum.IsDefined(enumType, novoValor))
                comboBox.SelectedIndex = GetIndexOfValue(novoValor);
        }

        /// <summary>
        /// When nothing is selected, the first enum member is returned.
        /// </summary>
        public object GetValue()
        {
            int index = comboBox.SelectedIndex;
            if (index == -1)
                index = 0;
            Array values = Enum.GetValues(enumType);
            return values.GetValue(index);
        }

    }
}
