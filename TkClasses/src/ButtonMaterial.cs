/*
 * A button that opens the material picker and writes the chosen material name into the linked
 * TbMaterial box. While the dialog is open it clears TopMost on the parent form so the dialog can
 * show above it.
 */
using System;
using System.Windows.Forms;
using DorviNia;

namespace TkClasses
{
    [System.ComponentModel.ToolboxItem(true)]
    public class ButtonMaterial : Button
    {
        public TextBox TbMaterial { get; set; } = null;  // caixa de texto para receber o nome do material

        public ButtonMaterial()
        {
            this.Click += new EventHandler(ButtonMaterial_Click);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The caption is reset to "Material" each time a child control is added.
            Text = "Material";
        }

        void ButtonMaterial_Click(object sender, EventArgs e)
        {
            // Does nothing until a target text box is assigned.
            if (TbMaterial == null) return;
            Form formParent = TkControls.GetParentForm(this);
            formParent.TopMost = false;
            FrmMateriais tMateriais = new FrmMateriais(TkModel.Current);
            //---- abre form para o usuario escolher o material
            if (TsShowDialog.ShowDialog(tMateriais) == DialogResult.OK) TbMaterial.Text = tMateriais.Material;
            // TopMost is set to true whatever its value was before the click, and the same happens
            // when the dialog is cancelled.
            formParent.TopMost = true;
        }
    }
}
