/*
 * Holds the seven numeric inputs of one weld side (size, angle, length, pitch, root face,
 * effective throat, root opening). Each double property reads and writes the Number of its
 * matching TsTextBoxDouble, so a box must be assigned before its property is used.
 */
using TsDraft;
using DorviNia;

namespace TkClasses
{
    // Class used to handle the text boxes of one weld side in the new weld view
    internal class WeldSideTextBoxes
    {
        internal double Size
        {
            get => tSize.Number;
            set => tSize.Number = value;
        }

        internal double Angle
        {
            get => tAngle.Number;
            set => tAngle.Number = value;
        }

        internal double Length
        {
            get => tLength.Number;
            set => tLength.Number = value;
        }

        internal double Pitch
        {
            get => tPitch.Number;
            set => tPitch.Number = value;
        }

        internal double RootFace
        {
            get => tRootFace.Number;
            set => tRootFace.Number = value;
        }

        internal double EffectiveThroat
        {
            get => tEffectiveThroat.Number;
            set => tEffectiveThroat.Number = value;
        }

        internal double RootOpening
        {
            get => tRootOpening.Number;
            set => tRootOpening.Number = value;
        }

        /// <summary>
        /// Assigning a new box changes which control the matching double property reads and writes;
        /// the number held by the previous box is not copied over.
        /// </summary>
        public TsTextBoxDouble tSize { get; set; }
        public TsTextBoxDouble tAngle { get; set; }
        public TsTextBoxDouble tLength { get; set; }
        public TsTextBoxDouble tPitch { get; set; }
        public TsTextBoxDouble tRootFace { get; set; }
        public TsTextBoxDouble tEffectiveThroat { get; set; }
        public TsTextBoxDouble tRootOpening { get; set; }
    }
}
