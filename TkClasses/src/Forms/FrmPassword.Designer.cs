using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmPassword
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbSenha;
        private TextBox tbSenha;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbSenha = new Label();
            this.tbSenha = new TextBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // lbSenha, tbSenha
            this.lbSenha.Name = "lbSenha";
            this.lbSenha.Location = new Point(10, 14);
            this.lbSenha.Size = new Size(80, 22);
            this.lbSenha.Text = cLanguage.GetString("FrmSenha");
            this.tbSenha.Name = "tbSenha";
            this.tbSenha.Location = new Point(95, 12);
            this.tbSenha.Size = new Size(150, 20);
            this.tbSenha.PasswordChar = '*';
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(60, 44);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.DialogResult = DialogResult.OK;
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(155, 44);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.DialogResult = DialogResult.Cancel;
            // FrmPassword
            this.ClientSize = new Size(255, 78);
            this.Controls.Add(this.lbSenha);
            this.Controls.Add(this.tbSenha);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPassword";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("FrmSenha");
            this.ResumeLayout(false);
        }
    }
}
