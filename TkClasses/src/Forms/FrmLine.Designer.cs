using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmLine
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbCor;
        private ComboBox cbCor;
        private Label lbExtensao;
        private TextBoxLength tbExtensao;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbCor = new Label();
            this.cbCor = new ComboBox();
            this.lbExtensao = new Label();
            this.tbExtensao = new TextBoxLength();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // lbCor, cbCor
            this.lbCor.Location = new Point(10, 14);
            this.lbCor.Size = new Size(90, 22);
            this.lbCor.Text = cLanguage.GetString("FrmCor");
            this.cbCor.Name = "cbCor";
            this.cbCor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCor.Location = new Point(105, 12);
            this.cbCor.Size = new Size(110, 21);
            // lbExtensao, tbExtensao
            this.lbExtensao.Location = new Point(10, 42);
            this.lbExtensao.Size = new Size(90, 22);
            this.lbExtensao.Text = cLanguage.GetString("FrmExtensao");
            this.tbExtensao.Name = "tbExtensao";
            this.tbExtensao.Location = new Point(105, 40);
            this.tbExtensao.Size = new Size(110, 20);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(45, 74);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(133, 74);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmLine
            this.ClientSize = new Size(225, 107);
            this.Controls.Add(this.lbCor);
            this.Controls.Add(this.cbCor);
            this.Controls.Add(this.lbExtensao);
            this.Controls.Add(this.tbExtensao);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLine";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("InfoLinha");
            this.ResumeLayout(false);
        }
    }
}
