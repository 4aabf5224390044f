using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses.Forms
{
    partial class FrmWeldJustCreated
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox lbSoldas;
        private Button btOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbSoldas = new ListBox();
            this.btOK = new Button();
            this.SuspendLayout();
            // lbSoldas
            this.lbSoldas.Name = "lbSoldas";
            this.lbSoldas.Location = new Point(10, 10);
            this.lbSoldas.Size = new Size(220, 160);
            this.lbSoldas.SelectedIndexChanged += new System.EventHandler(this.lbSoldas_SelectedIndexChanged);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(140, 178);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.DialogResult = DialogResult.OK;
            // FrmWeldJustCreated
            this.ClientSize = new Size(240, 212);
            this.Controls.Add(this.lbSoldas);
            this.Controls.Add(this.btOK);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btOK;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWeldJustCreated";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("SoldasCriadas");
            this.ResumeLayout(false);
        }
    }
}
