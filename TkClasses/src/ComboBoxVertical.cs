/*
 * A combo box that maps its selected index to a column vertical position. SetItems must fill the
 * items before the Vertical setter has any effect.
 */
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class ComboBoxVertical : ComboBox
    {
        /// <summary>
        /// The order must match the names in SetItems: index 0 is Middle, 1 is Down and 2 is Up.
        /// </summary>
        readonly TkPosition.eTkColunaVertical[] valores = new TkPosition.eTkColunaVertical[] { TkPosition.eTkColunaVertical.Middle,
                                                                                                TkPosition.eTkColunaVertical.Down,
                                                                                                TkPosition.eTkColunaVertical.Up};
        public ComboBoxVertical()
        {

        }

        public void SetItems()
        {
            Items.Clear();
            string[] lNomes = new string[] { "Middle", "Down", "Up" };
            foreach (string nome in lNomes) Items.Add(nome);
        }

        public TkPosition.eTkColunaVertical Vertical
        {
            get
            {
                int i = SelectedIndex;
                // With no selection (-1), or before SetItems runs, the getter falls back to index
                // 0, Middle.
                if (i < 0) i = 0;
                return valores[i];
            }

            set
            {
                // Ignored while the list is empty, so a value set before SetItems is lost.
                if (Items.Count > 0) SelectedIndex = GetIndex(value);
            }
        }

        int GetIndex(TkPosition.eTkColunaVertical posVert)
        {
            int i = 0;
            foreach (TkPosition.eTkColunaVertical v in valores)
            {
                if (posVert == v) return i;
                i++;
            }
            // A value not in valores maps to index 0.
            return 0; //middle
        }
    }
}
