/*
 * A combo box, internal to the assembly because it has no access modifier, that maps its selected
 * index to a column horizontal position. SetItems must fill the items before the Horizontal setter
 * has any effect.
 */
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    class ComboBoxHorizontal : ComboBox
    {
        public ComboBoxHorizontal()
        {
        }

        /// <summary>
        /// The order must match the names in SetItems: index 0 is Middle, 1 is Left and 2 is Right.
        /// </summary>
        readonly TkPosition.eTkColunaHorizontal[] valores = new TkPosition.eTkColunaHorizontal[] { TkPosition.eTkColunaHorizontal.Middle,
                                                                                                    TkPosition.eTkColunaHorizontal.Left,
                                                                                                    TkPosition.eTkColunaHorizontal.Right};
        public void SetItems()
        {
            Items.Clear();
            string[] lNomes = new string[] {"Middle", "Left", "Right" };
            foreach (string nome in lNomes) Items.Add(nome);
        }

        public TkPosition.eTkColunaHorizontal Horizontal
        {
            get
            {
                int i = SelectedIndex;
                // With no selection (-1) the getter falls back to index 0, Middle.
                if (i < 0) i = 0;
                return valores[i];
            }

            set
            {
                // Ignored while the list is empty, so a value set before SetItems is lost.
                if (Items.Count > 0) SelectedIndex = GetIndex(value);
            }
        }

        int GetIndex(TkPosition.eTkColunaHorizontal posHor)
        {
            int i = 0;
            foreach (TkPosition.eTkColunaHorizontal v in valores)
            {
                if (posHor == v) return i;
                i++;
            }
            // A value not in valores maps to index 0.
            return 0; //middle
        }
    }
}
