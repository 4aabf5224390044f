using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TkWelds;
using DorviNia;

namespace TkClasses
{
    /// <summary>
    /// Settings of one weld (type, size, angle and prefix of the sides above and below, and the
    /// reference text). Opened with no weld, it edits the defaults (TkSoldaDefault) that the next
    /// welds are created with. Named settings are kept and recalled through ComboWeldConfigList.
    /// </summary>
    public partial class FrmWeld : Form
    {
        readonly TkViewPortBase vp;
        readonly TkSolda solda;
        readonly WeldComboBox typeAbove;
        readonly WeldComboBox typeBelow;
        readonly TsTextBoxDouble sizeAbove;
        readonly TsTextBoxDouble sizeBelow;
        readonly TsTextBoxDouble angleAbove;
        readonly TsTextBoxDouble angleBelow;
        readonly ComboWeldConfigList configList;

        public FrmWeld(TkViewPortBase vp, TkSolda solda)
        {
            this.vp = vp;
            this.solda = solda;
            InitializeComponent();
            TsTopMostForms.RegisterForm(this);

            typeAbove = new WeldComboBox(ref cbTypeAbove);
            typeBelow = new WeldComboBox(ref cbTypeBelow);
            sizeAbove = new TsTextBoxDouble(ref tbSizeAbove, 1, 0, 0, 1000);
            sizeBelow = new TsTextBoxDouble(ref tbSizeBelow, 1, 0, 0, 1000);
            angleAbove = new TsTextBoxDouble(ref tbAngleAbove, 1, 0, 0, 360);
            angleBelow = new TsTextBoxDouble(ref tbAngleBelow, 1, 0, 0, 360);

            configList = new ComboWeldConfigList(new ComboWeldConfigList.ComboWeldControls
            {
                comboWeldsList = cbConfig,
                SizeAbove = sizeAbove,
                SizeBelow = sizeBelow,
                AngleAbove = angleAbove,
                AngleBelow = angleBelow,
                TypeAbove = typeAbove,
                TypeBelow = typeBelow,
                tbRefText = tbRefText,
                tbPrefixAbove = tbPrefixAbove,
                tbPrefixBelow = tbPrefixBelow
            });
            configList.AtualizaComboBoxItems();

            if (solda != null)
            {
                this.Text = solda.ToString();
                ShowValues(solda.Above, solda.Below, solda.ReferenceText);
            }
            else
            {
                LadoDaSolda above = new LadoDaSolda() { Type = TkSoldaDefault.TypeAbove, Size = TkSoldaDefault.SizeAbove, Angle = TkSoldaDefault.AngleAbove, PrefixLine = TkSoldaDefault.PrefixAbove };
                LadoDaSolda below = new LadoDaSolda() { Type = TkSoldaDefault.TypeBelow, Size = TkSoldaDefault.SizeBelow, Angle = TkSoldaDefault.AngleBelow, PrefixLine = TkSoldaDefault.PrefixBelow };
                ShowValues(above, below, TkSoldaDefault.ReferenceText);
            }
        }

        private void ShowValues(LadoDaSolda above, LadoDaSolda below, string refText)
        {
            typeAbove.SetType(above.Type);
            sizeAbove.Number = above.Size;
            angleAbove.Number = above.Angle;
            tbPrefixAbove.Text = above.PrefixLine;
            typeBelow.SetType(below.Type);
            sizeBelow.Number = below.Size;
            angleBelow.Number = below.Angle;
            tbPrefixBelow.Text = below.PrefixLine;
            tbRefText.Text = refText;
        }

        /// <summary>
        /// A weld gets the values and is drawn again in every viewport of its model; with no weld,
        /// the values become the defaults of the welds created next.
        /// </summary>
        private void Aplica()
        {
            LadoDaSolda above = new LadoDaSolda() { Type = typeAbove.SelectedType(), Size = sizeAbove.Number, Angle = angleAbove.Number, PrefixLine = tbPrefixAbove.Text };
            LadoDaSolda below = new LadoDaSolda() { Type = typeBelow.SelectedType(), Size = sizeBelow.Number, Angle = angleBelow.Number, PrefixLine = tbPrefixBelow.Text };

            if (solda != null)
            {
                solda.Above.CopyParametrosFrom(above);
                solda.Below.CopyParametrosFrom(below);
                solda.ReferenceText = tbRefText.Text;
                vp.Model.Welds.Redraw(new List<TkSolda>() { solda });
            }
            else
            {
                TkSoldaDefault.TypeAbove = above.Type;
                TkSoldaDefault.SizeAbove = above.Size;
                TkSoldaDefault.AngleAbove = above.Angle;
                TkSoldaDefault.PrefixAbove = above.PrefixLine;
                TkSoldaDefault.TypeBelow = below.Type;
                TkSoldaDefault.SizeBelow = below.Size;
                TkSoldaDefault.AngleBelow = below.Angle;
                TkSoldaDefault.PrefixBelow = below.PrefixLine;
                TkSoldaDefault.ReferenceText = tbRefText.Text;
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Aplica();
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Keeps the values shown under the name typed in the list, in the settings file.
        /// </summary>
        private void btSalvarConfig_Click(object sender, EventArgs e)
        {
            configList.Save();
            configList.SaveList();
        }

        private void btExcluirConfig_Click(object sender, EventArgs e)
        {
            configList.Delete();
            configList.SaveList();
        }
    }
}
