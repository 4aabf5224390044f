/*
 * Shows and edits the stored setting for each weld type in WeldTypeSetting.WeldTypeSettingList.
 * Picking a type in the combo copies its entry into the numeric fields, text box and check box, or
 * shows zeros and blanks when there is none. Modify copies the fields back, appending a new entry
 * only when no entry exists for that type. OK closes the form without further writes.
 */
using System;
using System.Windows.Forms;
using DorviNia;

namespace TkWelds
{
    public partial class FrmWeldTypeConfig : Form
    {
        public FrmWeldTypeConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives the selected item as a WeldTypeEnum through SelectedType.
        /// </summary>
        WeldComboBox comboTypes;
        TsTextBoxDouble minAngle;
        TsTextBoxDouble maxAngle;
        TsTextBoxDouble defAngle;
        TsTextBoxDouble minSize;
        TsTextBoxDouble maxSize;
        TsTextBoxDouble defSize;

        /// <summary>
        /// The wrappers are created here, and the selection and Modify handlers use them
        /// afterwards.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            comboTypes = new WeldComboBox(ref cbWeldType);
            minAngle = new TsTextBoxDouble(ref tbMinAngle, 2, 0.0, 0.0, 60.0);
            maxAngle = new TsTextBoxDouble(ref tbMaxAngle, 2, 0.0, 0.0, 60.0);
            defAngle = new TsTextBoxDouble(ref tbDefaultAngle, 2, 0.0, 0.0, 60.0);
            minSize = new TsTextBoxDouble(ref tbMinSize, 2, 0.0, 0.0, 50.0);
            maxSize = new TsTextBoxDouble(ref tbMaxSize, 2, 0.0, 0.0, 50.0);
            defSize = new TsTextBoxDouble(ref tbDefaultSize, 2, 0.0, 0.0, 50.0);
        }

        private void cbWeldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            WeldTypes.WeldTypeEnum weldType = comboTypes.SelectedType();
            // A null lookup result blanks all fields.
            AtualizaDados(FindSelected(weldType));
        }
        /// <summary>
        /// Returns the first entry whose WeldType matches, or null.
        /// </summary>
        private WeldTypeSetting FindSelected(WeldTypes.WeldTypeEnum weldType)
        {
            foreach (WeldTypeSetting weldSettings in WeldTypeSetting.WeldTypeSettingList)
            {
                if (weldSettings.WeldType == weldType)
                    return weldSettings;
            }
            return null;
        }
        private void AtualizaDados(WeldTypeSetting weldSetting)
        {
            // Clearing avoids showing leftover values from another type.
            if (weldSetting == null)
            {
                minAngle.Number = 0.0;
                maxAngle.Number = 0.0;
                defAngle.Number = 0.0;
                minSize.Number = 0.0;
                maxSize.Number = 0.0;
                defSize.Number = 0.0;
                tbRefText.Text = "";
                checkHasPrefix.Checked = false;
            }
            else
            {
                minAngle.Number = weldSetting.MinAngle;
                maxAngle.Number = weldSetting.MaxAngle;
                defAngle.Number = weldSetting.DefaultAngle;
                minSize.Number = weldSetting.MinSize;
                maxSize.Number = weldSetting.MaxSize;
                defSize.Number = weldSetting.DefaultSize;
                // The word array is shown as space-separated text.
                tbRefText.Text = StringFrom(weldSetting.RefTextContains);
                checkHasPrefix.Checked = weldSetting.MustHavePrefix;
            }
        }
        /// <summary>
        /// Example: {"X","Y"} becomes "X Y " and null becomes "". Splitting with RemoveEmptyEntries
        /// later discards the trailing space.
        /// </summary>
        internal static string StringFrom(string[] contains)
        {
            if (contains == null)
                return "";

            string all = "";
            foreach (string aux in contains)
                all += (aux + " ");

            return all;
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtModify_Click(object sender, EventArgs e)
        {
            WeldTypes.WeldTypeEnum weldType = comboTypes.SelectedType();
            WeldTypeSetting weldSetting = FindSelected(weldType);
            // A null result here is stored as-is when the box is empty.
            string[] contains = ContainStrings();
            if (weldSetting == null)
            {
                WeldTypeSetting weldSetNew = new WeldTypeSetting()
                {
                    WeldType = weldType,
                    MinAngle = minAngle.Number,
                    MaxAngle = maxAngle.Number,
                    DefaultAngle = defAngle.Number,
                    MinSize = minSize.Number,
                    MaxSize = maxSize.Number,
                    DefaultSize = defSize.Number,
                    RefTextContains = contains,
                    MustHavePrefix = checkHasPrefix.Checked
                };
                // Appended to the shared list, so later Modify clicks for this type update it in
                // place.
                WeldTypeSetting.WeldTypeSettingList.Add(weldSetNew);
            }
            else
            {
                // In-place update of the shared entry.
                weldSetting.MinAngle = minAngle.Number;
                weldSetting.MaxAngle = maxAngle.Number;
                weldSetting.DefaultAngle = defAngle.Number;
                weldSetting.MinSize = minSize.Number;
                weldSetting.MaxSize = maxSize.Number;
                weldSetting.DefaultSize = defSize.Number;
                weldSetting.RefTextContains = contains;
                weldSetting.MustHavePrefix = checkHasPrefix.Checked;
            }
        }
        private string[] ContainStrings()
        {
            // Empty text gives null rather than an empty array; spaces-only text still reaches
            // Split and gives an empty array.
            if (tbRefText.Text == "")
                return null;

            // Example: " X  Y" gives {"X","Y"}.
            return tbRefText.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
