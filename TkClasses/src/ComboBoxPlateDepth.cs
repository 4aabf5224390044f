/*
 * A combo box for choosing a contour plate's depth position. SetItems fills three labels in the
 * same order as the valores array, and Depth maps between the selected index and the enum value
 * through that shared order.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TkClasses
{

    [ToolboxItem(true)]
    public class ComboBoxPlateDepth : ComboBox
    {

        private readonly TkContourPlate.eTkPlatePos[] valores = new TkContourPlate.eTkPlatePos[]{
                TkContourPlate.eTkPlatePos.Middle,
                TkContourPlate.eTkPlatePos.Front,
                TkContourPlate.eTkPlatePos.Behind};
        

        public ComboBoxPlateDepth()
        {
        }

        /// <summary>
        /// Must run before Depth is assigned, because the setter does nothing while the list is
        /// empty.
        /// </summary>
        public void SetItems()
        {
            Items.Clear();

            string[] strVals = new string[]{
                "Middle",
                "Front",
                "Behind"
                };

            foreach (string s in strVals)
                Items.Add(s);

        }


        /// <summary>
        /// With nothing selected, the getter returns Middle. The setter selects index 0 for any
        /// value not in valores.
        /// </summary>
        public TkContourPlate.eTkPlatePos Depth
        {
            get
            {
                int i = this.SelectedIndex;
                if (i < 0)
                    i = 0;
                return valores[i];
            }
            set
            {
                if (Items.Count > 0)
                    this.SelectedIndex = GetIndex(value);
            }
        }

        private int GetIndex(TkContourPlate.eTkPlatePos posDepth)
        {
            int i = 0;
            foreach (TkContourPlate.eTkPlatePos temp in valores)
            {
                if (posDepth == temp)
                    return i;
                i++;
            }

            return 0;
        }

    }
}
