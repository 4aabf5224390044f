/*
 * A combo box that maps its selected index to one of four rotation values. SetItems must fill the
 * items before the Rotation setter has any effect.
 */
using System.Windows.Forms;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class ComboBoxRotation : ComboBox
    {
        /// <summary>
        /// The order must match the names in SetItems: Top, Front, Back, Below at indexes 0 to 3.
        /// </summary>
        readonly TkPosition.eTkRotation[] valores = new TkPosition.eTkRotation[] { TkPosition.eTkRotation.Top,
                                                                                    TkPosition.eTkRotation.Front,
                                                                                    TkPosition.eTkRotation.Back, TkPosition.eTkRotation.Below};
        public ComboBoxRotation()
        {

        }

        public void SetItems()
        {
            Items.Clear();
            string[] lNomes = new string[] { "Top", "Front", "Back", "Below" };
            foreach (string nome in lNomes) Items.Add(nome);
        }

        public TkPosition.eTkRotation Rotation
        {
            get
            {
                int i = SelectedIndex;
                // With no selection (-1), or before SetItems runs, the getter falls back to index
                // 0, Top.
                if (i < 0) i = 0;
                return valores[i];
            }

            set
            {
                // Ignored while the list is empty, so a value set before SetItems is lost.
                if (Items.Count > 0) SelectedIndex = GetIndex(value);
            }
        }

        int GetIndex(TkPosition.eTkRotation posRot)
        {
            int i = 0;
            foreach (TkPosition.eTkRotation v in valores)
            {
                if (posRot == v) return i;
                i++;
            }
            // A value not in valores maps to index 0.
            return 0; //top
        }

    }
}
