using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmPickPartToCopyBoolean
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox lbPecas;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbPecas = new ListBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // lbPecas
            this.lbPecas.Name = "lbPecas";
            this.lbPecas.Location = new Point(10, 10);
            this.lbPecas.Size = new Size(260, 150);
            this.lbPecas.DoubleClick += new System.EventHandler(this.lbPecas_DoubleClick);
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(85, 168);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.DialogResult = DialogResult.OK;
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(180, 168);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.DialogResult = DialogResult.Cancel;
            // FrmPickPartToCopyBoolean
            this.ClientSize = new Size(280, 202);
            this.Controls.Add(this.lbPecas);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPickPartToCopyBoolean";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("ComSelMainPart");
            this.ResumeLayout(false);
        }
    }
}
