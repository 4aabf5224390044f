using System;
using System.Collections.Generic;

namespace TkWelds
{
    /// <summary>
    /// Weld type and their default angle and default size.
    /// </summary>
    public class WeldTypeSetting
    {
        /// <summary>
        /// Weld Type
        /// </summary>
        public WeldTypes.WeldTypeEnum WeldType { get; set; } = WeldTypes.WeldTypeEnum.WELD_TYPE_FILLET;
        /// <summary>
        /// Angle of preparation minimal value
        /// </summary>
        public double MinAngle { get; set; } = 0;
        /// <summary>
        /// Angle of preparation maximum value
        /// </summary>
        public double MaxAngle { get; set; } = 60;
        /// <summary>
        /// Angle of preparation default value
        /// </summary>
        public double DefaultAngle { get; set; } = 0;
        /// <summary>
        /// Left leg length (size) minimal value
        /// </summary>
        public double MinSize { get; set; } = 3;
        /// <summary>
        /// Left leg length (size) maximum value
        /// </summary>
        public double MaxSize { get; set; } = 25;
        /// <summary>
        /// Left leg length (size) default value 
        /// </summary>
        public double DefaultSize { get; set; } = 6;
        /// <summary>
        /// If is not null (and not count.zero), apply welding for REFGEO that has ATTR - text führung contains one of the strings or not if negative. (see helper function GeneralWelds.IsWeldingApplicableOnRefGeo)
        /// </summary>
        public string[] RefTextContains { get; set; } = null;
        /// <summary>
        /// Reference gemoetry (plate) should have prefix (first 2 letters in ATTR (text führung).
        /// </summary>
        public bool MustHavePrefix { get; set; } = false;

        /// <summary>
        /// List of partial or full penetration - to be used for welding.
        /// </summary>
        public static string[] PartialAndFullPenetText { get; private set; } = new string[] { "PP", "PT" };

        /// <summary>
        /// List of default values for various types of welding.
        /// </summary>
        public static readonly List<WeldTypeSetting> WeldTypeSettingList = new List<WeldTypeSetting>()
        {
            // no welding
            new WeldTypeSetting()
            {
                 // The NONE entry has every range and default at zero, so a size or angle clamped
                 // to its limits always ends up zero. Unlike the other entries it sets no
                 // RefTextContains and MustHavePrefix stays false, so it applies to any plate. It
                 // takes its values from this list, not from the property initialisers, which
                 // would give a fillet range of 0 to 60 degrees and 3 to 25 size. Entries for the
                 // single V, single bevel and partial penetration bevel types share the same
                 // PartialAndFullPenetText array instance, so replacing that array through its
                 // private setter affects all three only if done before this list is built.
                 // Fillet, square groove and square groove plus fillet entries keep their angle
                 // range at zero, so their DefaultAngle of 0 is also their only allowed angle.
                 // Each default lies inside its own minimum and maximum, for example 45 within 30
                 // to 60 and 9 within 3 to 50; keep that true when editing an entry.
                 WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_NONE,
                 MinAngle = 0,
                 MaxAngle = 0, 
                 DefaultAngle = 0,
                 MinSize= 0,
                 MaxSize = 0, 
                 DefaultSize = 0
            },
            // regular fillet
            new WeldTypeSetting()
            {
                WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_FILLET,
                MinAngle = 0,
                MaxAngle = 0,
                DefaultAngle = 0,
                MinSize= 3,
                MaxSize = 50,
                DefaultSize = 5,
            },
            // Single “V” weld with 60° groove, fully or partially penetrated.
            new WeldTypeSetting()
            {
                WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT,
                MinAngle = 30,
                MaxAngle = 60,
                DefaultAngle = 60 ,
                MinSize= 3,
                MaxSize = 50,
                DefaultSize = 9,
                RefTextContains = PartialAndFullPenetText,
            },
            // Single bevel weld with 45° groove, fully or partially penetrated.
            new WeldTypeSetting()
            {
                WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
                MinAngle = 30,
                MaxAngle = 60,
                DefaultAngle = 45 ,
                MinSize= 3,
                MaxSize = 50,
                DefaultSize = 9,
                RefTextContains = PartialAndFullPenetText,
            },
            // Square groove butt weld, fully or partially penetrated.
            new WeldTypeSetting()
            {
                WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT,
                MinAngle = 0,
                MaxAngle = 0,
                DefaultAngle = 0,
                MinSize= 3,
                MaxSize = 12,
                DefaultSize = 4,
            },
            // Partial penetration weld with single bevel weld and superimposed double fillet weld.
            new WeldTypeSetting()
            {
                WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET,
                MinAngle = 30,
                MaxAngle = 60,
                DefaultAngle = 45 ,
                MinSize= 3,
                MaxSize = 50,
                DefaultSize = 9,
                RefTextContains = PartialAndFullPenetText,
                MustHavePrefix = true,

            },
            // Partial Penetration with square groove plus Fillet Welds
            new WeldTypeSetting()
            {
                WeldType = WeldTypes.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET,
                MinAngle = 0,
                MaxAngle = 0,
                DefaultAngle = 0,
                MinSize= 3,
                MaxSize = 12,
                DefaultSize = 5,
                MustHavePrefix = true,
            },
        };
    }
}
