/*
 * A combo box that maps its selected index to a beam plane position. SetItems must fill the items
 * before the Plano setter has any effect.
 */
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class ComboBoxPlane : ComboBox
    {
        /// <summary>
        /// The order must match the names in SetItems. For example, selected index 2 shows "Left"
        /// and returns eTkVigaPlane.Left.
        /// </summary>
        readonly TkPosition.eTkVigaPlane[] valores = new TkPosition.eTkVigaPlane[] {   TkPosition.eTkVigaPlane.Middle,
                                                                                    TkPosition.eTkVigaPlane.Right,
                                                                                    TkPosition.eTkVigaPlane.Left};
        public ComboBoxPlane()
        {

        }

        public void SetItems()
        {
            Items.Clear();
            string[] lNomes = new string[] { "Middle", "Right", "Left" };
            foreach (string nome in lNomes) Items.Add(nome);
        }

        public TkPosition.eTkVigaPlane Plano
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

        int GetIndex(TkPosition.eTkVigaPlane posPlane)
        {
            int i = 0;
            foreach (TkPosition.eTkVigaPlane v in valores)
            {
                if (posPlane == v) return i;
                i++;
            }
            // A value not in valores maps to index 0.
            return 0; // Middle
        }
    }  
}
