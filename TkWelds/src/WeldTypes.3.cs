/*
 * Supplies the weld-type enum and the icon list that WeldComboBox shows. GetWeldImageList builds a
 * new ImageList on each call, loading embedded resource images in the same order as
 * WeldComboBox.types, so image index and type index match.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TkWelds
{
    public static class WeldTypes
    {
        public static ImageList GetWeldImageList()
        {
            ImageList iconList = new ImageList();
            // Every image is scaled to 32 by 16 pixels, which WeldComboBox also uses as the offset
            // for its text.
            iconList.ImageSize = new Size(32, 16);

            // 27 entries in the order of WeldComboBox.types; the last five types, FOLD to SLOT,
            // reuse the same Em_branco image as the first entry, WELD_TYPE_NONE.
            Image[] imgs = {
                TkWelds.Properties.Resources.Em_branco,
                TkWelds.Properties.Resources._10_Fillet_Weld,
                TkWelds.Properties.Resources._3_Single_V,
                TkWelds.Properties.Resources._4_Single_Bevel,
                TkWelds.Properties.Resources._2_Square_Weld,
                TkWelds.Properties.Resources._18_Partial_Penetration_with_Fillet,
                TkWelds.Properties.Resources._19_Square_with_fillet,
                TkWelds.Properties.Resources._5_Single_V_with_Root_Face,
                TkWelds.Properties.Resources._6_Single_Bevel_with_Root_Face,
                TkWelds.Properties.Resources._7_U_Groove_weld,
                TkWelds.Properties.Resources._8_J_Groove_Weld,
                TkWelds.Properties.Resources._16_Flare_V_Groove,
                TkWelds.Properties.Resources._15_Flare_Bevel_groove,
                TkWelds.Properties.Resources._1_Edge_Flange_Weld,
                TkWelds.Properties.Resources._17_Corner_Flange_Weld,
                TkWelds.Properties.Resources._11_Plug_Weld,
                TkWelds.Properties.Resources._9_Bevel_Backing_Weld,
                TkWelds.Properties.Resources._20_Melt_Through_Weld,
                TkWelds.Properties.Resources._21_Steep_flanked_single_v_weld,
                TkWelds.Properties.Resources._22_Steep_Flanked_single_bevel_weld,
                TkWelds.Properties.Resources._23_Edge_Weld,
                TkWelds.Properties.Resources._24_Surfacing_Weld,
                TkWelds.Properties.Resources.Em_branco,
                TkWelds.Properties.Resources.Em_branco,
                TkWelds.Properties.Resources.Em_branco,
                TkWelds.Properties.Resources.Em_branco,
                TkWelds.Properties.Resources.Em_branco
            };

            foreach (Image img in imgs)
                iconList.Images.Add(img);

            return iconList;
        }

        /// <summary>
        /// The numeric values are not the combo box positions, so code that stores or compares
        /// types should use the enum, not an item index.
        /// </summary>
        public enum WeldTypeEnum
        {
            WELD_TYPE_NONE = 0,
            WELD_TYPE_EDGE_FLANGE = 1,
            WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT = 2,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT = 3,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT = 4,
            WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE = 5,
            WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE = 6,
            WELD_TYPE_U_GROOVE_SINGLE_U_BUTT = 7,
            WELD_TYPE_J_GROOVE_J_BUTT = 8,
            WELD_TYPE_BEVEL_BACKING = 9,
            WELD_TYPE_FILLET = 10,
            WELD_TYPE_PLUG = 11,
            WELD_TYPE_SPOT = 12,
            WELD_TYPE_SEAM = 13,
            WELD_TYPE_SLOT = 14,
            WELD_TYPE_FLARE_BEVEL_GROOVE = 15,
            WELD_TYPE_FLARE_V_GROOVE = 16,
            WELD_TYPE_CORNER_FLANGE = 17,
            WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET = 18,
            WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET = 19,
            WELD_TYPE_MELT_THROUGH = 20,
            STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT = 21,
            STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT = 22,
            WELD_TYPE_EDGE = 23,
            WELD_TYPE_ISO_SURFACING = 24,
            WELD_TYPE_FOLD = 25,
            WELD_TYPE_INCLINED = 26,
            /// <summary>
            /// These two names are aliases sharing the values 0 and 10, so Nenhuma equals
            /// WELD_TYPE_NONE and Fillet equals WELD_TYPE_FILLET in any comparison.
            /// </summary>
            Nenhuma = WELD_TYPE_NONE,
            Fillet = WELD_TYPE_FILLET
        }
    }
}
