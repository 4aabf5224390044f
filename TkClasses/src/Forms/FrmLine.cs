using System;
using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    /// <summary>
    /// Colour and extension of the next construction lines, kept in TkLine.default_cor and
    /// TkLine.default_Extension.
    /// </summary>
    public partial class FrmLine : Form
    {
        /// <summary>
        /// Same order as the colour names of the "LinesColors" text.
        /// </summary>
        readonly Color[] cores = { Color.White, Color.Red, Color.Blue, Color.Gray, Color.Green };

        public FrmLine()
        {
            InitializeComponent();
            DorviNia.TsTopMostForms.RegisterForm(this);
            cbCor.Items.AddRange(cLanguage.GetString("LinesColors").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            // A colour that is not in the list leaves nothing selected, and OK then keeps it.
            cbCor.SelectedIndex = Array.FindIndex(cores, c => c.ToArgb() == TkLine.default_cor.ToArgb());
            tbExtensao.Number = TkLine.default_Extension;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            if (cbCor.SelectedIndex >= 0) TkLine.default_cor = cores[cbCor.SelectedIndex];
            TkLine.default_Extension = tbExtensao.Number;
            Close();
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
