/*
 * Maps each of the six weld type codes to a display name. WeldTypeSetting bundles one type's
 * limits, defaults, reference words and prefix flag, for the settings form to read and update.
 */
using System;
using DorviNia;

namespace TkWelds
{
    class WeldTypes
    {
        public enum WeldTypeEnum
        {
            Type_SmallFillet = 0,
            Type_LargeFillet = 1,
            Type_Double = 2,
            Type_Double45 = 3,
            Type_PlugSlot = 4,
            Type_SpotWeld = 5
        }
        internal static string WeldTypeToString(WeldTypeEnum weldType)
        {
            switch (weldType)
            {
                case WeldTypeEnum.Type_SmallFillet:
                    return "Small fillet";

                case WeldTypeEnum.Type_LargeFillet:
                    return "Large fillet";

                case WeldTypeEnum.Type_Double:
                    return "Double \"V\"";

                case WeldTypeEnum.Type_Double45:
                    return "Double \"V\" 45°";

                case WeldTypeEnum.Type_PlugSlot:
                    return "Plug/Slot";

                case WeldTypeEnum.Type_SpotWeld:
                    return "Spot weld";

                // Unlisted casts, for example (WeldTypeEnum)7, fall through to an empty string.
                default:
                    return "";
            }
        }
    }
    class WeldTypeSetting
    {
        public WeldTypes.WeldTypeEnum WeldType;
        public double MinAngle;
        public double MaxAngle;
        public double DefaultAngle;
        public double MinSize;
        public double MaxSize;
        public double DefaultSize;
        /// <summary>
        /// Null means the form's reference text box was empty; otherwise it holds words without
        /// spaces.
        /// </summary>
        public string[] RefTextContains;
        public bool MustHavePrefix;
    }
}
