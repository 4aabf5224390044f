/*
 * Turns a WinForms ComboBox into an owner-drawn, non-editable weld-type picker that shows an icon
 * and a label for each type. Three parallel 27-entry tables are used: the types array here, the
 * Descr labels here and the images from WeldTypes.GetWeldImageList, and the combo box item index
 * picks the same position in all three. SelectedType and SetType convert between that index and a
 * WeldTypeEnum value, and the DrawItem handler paints each item from the image list and Descr.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TkWelds
{
    public class WeldComboBox
    {
        
        #region "  ---|>  Constants and Variables     "
        
        private ComboBox comboBox;
        private ImageList imageList;
        
        /// <summary>
        /// Is false only while SetType changes the selection, so handlers in derived classes can
        /// tell a change made in code from one made by the user.
        /// </summary>
        protected bool WeldTypeChangedByClick = true;
        
        /// <summary>
        /// Position matters, not enum value: index 1 is FILLET, whose value is 10. This order must
        /// match Descr and the image list.
        /// </summary>
        public static WeldTypes.WeldTypeEnum[] types { get; private set; } = {
            WeldTypes.WeldTypeEnum.WELD_TYPE_NONE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_FILLET,
            WeldTypes.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET,
            WeldTypes.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET,
            WeldTypes.WeldTypeEnum.WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_U_GROOVE_SINGLE_U_BUTT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_J_GROOVE_J_BUTT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_FLARE_V_GROOVE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_FLARE_BEVEL_GROOVE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_EDGE_FLANGE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_CORNER_FLANGE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_PLUG,
            WeldTypes.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING,
            WeldTypes.WeldTypeEnum.WELD_TYPE_MELT_THROUGH,
            WeldTypes.WeldTypeEnum.STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT,
            WeldTypes.WeldTypeEnum.STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_EDGE,
            WeldTypes.WeldTypeEnum.WELD_TYPE_ISO_SURFACING,
            WeldTypes.WeldTypeEnum.WELD_TYPE_FOLD,
            WeldTypes.WeldTypeEnum.WELD_TYPE_INCLINED,
            WeldTypes.WeldTypeEnum.WELD_TYPE_SPOT,
            WeldTypes.WeldTypeEnum.WELD_TYPE_SEAM,
            WeldTypes.WeldTypeEnum.WELD_TYPE_SLOT
        };
        
        #endregion
        
        #region "  ---|>  Durante execução            "
        /// <summary>
        /// The numbered labels carry the enum value of the type at the same index, for example
        /// "Weld 16" sits at index 11 beside FLARE_V_GROOVE = 16.
        /// </summary>
        private string[] Descr = {
            "None",
            "Fillet",
            "Single V",
            "Single Bevel",
            "Square",
            "Bevel + Fillet",
            "Square + Fillet",
            "Single V with broad root",
            "Bevel with borad root",
            "U Groove",
            "J Groove",
            "Weld 16",
            "Weld 15",
            "Weld 01",
            "Weld 17",
            "Weld 11",
            "Weld 09",
            "Weld 20",
            "Weld 21",
            "Weld 22",
            "Weld 23",
            "Weld 24",
            "Weld 25",
            "Weld 26",
            "Weld 12",
            "Weld 13",
            "Weld 14"
        };

        #endregion

        public WeldComboBox(ref ComboBox comboBox)
        {
            this.comboBox = comboBox;
            imageList = WeldTypes.GetWeldImageList();

            // The handler is attached and DrawMode set to OwnerDrawFixed, without which DrawItem
            // is not raised; items are added afterwards as one label per type.
            comboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            foreach (string s in Descr)
                comboBox.Items.Add(s);
        }

        public WeldTypes.WeldTypeEnum SelectedType()
        {
            int x = comboBox.SelectedIndex;

            // With no selection the index is -1 and WELD_TYPE_NONE is returned.
            if (x > -1)
                return types[x];
            else
                return WeldTypes.WeldTypeEnum.WELD_TYPE_NONE;         
        }

        public void SetType(WeldTypes.WeldTypeEnum weldType)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] == weldType)
                {
                    // Setting SelectedIndex raises the selection events at once, so the flag is
                    // cleared before the change and restored right after.
                    WeldTypeChangedByClick = false;
                    comboBox.SelectedIndex = i;
                    WeldTypeChangedByClick = true;
                    return;
                }
            }
            // A type not found in the table falls back to index 0, which is WELD_TYPE_NONE.
            comboBox.SelectedIndex = 0;
        }

        

        private void ComboBox_DrawItem(object sender, DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();

            Size size = imageList.ImageSize;
            Rectangle rect = ea.Bounds;

            try
            {
                

                if (ea.Index != -1)
                {
                    // The icon is drawn at the item's left edge and the label is shifted right by
                    // the icon width, 32 pixels from the image list size.
                    imageList.Draw(ea.Graphics, rect.Left, rect.Top, ea.Index);
                    ea.Graphics.DrawString(Descr[ea.Index], ea.Font, new SolidBrush(ea.ForeColor), rect.Left + size.Width, rect.Top);
                }
                else
                {
                    ea.Graphics.DrawString("", ea.Font, new SolidBrush(ea.ForeColor), rect.Left, rect.Top);
                }
            }
            catch
            {
                // Any exception while drawing leaves the item with its background and focus
                // rectangle only, with no icon or text.
                if (ea.Index != -1)
                {
                    ea.Graphics.DrawString("", ea.Font, new SolidBrush(ea.ForeColor), rect.Left, rect.Top);
                }
                else
                {
                    ea.Graphics.DrawString("", ea.Font, new SolidBrush(ea.ForeColor), rect.Left, rect.Top);
                }

                return;
            }
        }
    }
}
