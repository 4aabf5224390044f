/*
 * A button that opens the profile table dialog, preselects the profile already typed in TbProfile,
 * and writes the chosen profile back into that box. While the dialog is open it clears TopMost on
 * the parent form.
 */
using System;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class ButtonProfile : Button
    {
        public TextBox TbProfile { get; set; } = null;   // caixa de texto para receber o nome do perfil

        public ButtonProfile()
        {
            this.Click += new EventHandler(ButtonProfile_Click);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The caption is reset to "Profile" each time a child control is added.
            Text = "Profile";
        }

        void ButtonProfile_Click(object sender, EventArgs e)
        {
            // Does nothing until a target text box is assigned.
            if (TbProfile == null) return;
            Form formParent = TkControls.GetParentForm(this);
            formParent.TopMost = false;
            // SelecBitola is seeded with the current text so the dialog can start at that profile.
            FrmTabPerfis tPerfis = new FrmTabPerfis(TkModel.Current) { SelecBitola = TbProfile.Text };
            //---- abre form para o usuario escolher o perfil
            if (TsShowDialog.ShowDialog(tPerfis) == DialogResult.OK) TbProfile.Text = tPerfis.Bitola;
            // TopMost is set back to true whatever it was before, and also when the dialog is
            // cancelled.
            formParent.TopMost = true;
        }
    }
}
