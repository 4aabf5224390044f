/*
 * A combo box that maps its selected index to a beam depth position. SetItems must fill the items
 * before the Depth setter has any effect.
 */
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class ComboBoxDepth : ComboBox
    {
        /// <summary>
        /// The order must match the names in SetItems: index 0 is Middle, 1 is Front and 2 is
        /// Behind.
        /// </summary>
        readonly TkPosition.eTkVigaDepth[] valores = new TkPosition.eTkVigaDepth[] { TkPosition.eTkVigaDepth.Middle,
                                                                                    TkPosition.eTkVigaDepth.Front,
                                                                                    TkPosition.eTkVigaDepth.Behind};
        public ComboBoxDepth()
        {

        }

        public void SetItems()
        {
            Items.Clear();
            string[] lNomes = new string[] { "Middle", "Front", "Behind" };
            foreach (string nome in lNomes) Items.Add(nome);
        }

        public TkPosition.eTkVigaDepth Depth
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

        int GetIndex(TkPosition.eTkVigaDepth posDepth)
        {
            int i = 0;
            foreach (TkPosition.eTkVigaDepth v in valores)
            {
                if (posDepth == v) return i;
                i++;
            }
            // A value not in valores maps to index 0.
            return 0; //middle
        }

    }
}
