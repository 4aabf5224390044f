using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmItemBoltCatalog
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbDiam;
        private ComboBox cbDiam;
        private Label lbAltura;
        private TextBox tbAltura;
        private Label lbDiamExterno;
        private TextBox tbDiamExterno;
        private Label lbThread;
        private TextBox tbThread;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void Linha(Label lb, string nomeLabel, Control valor, string nome, int y)
        {
            lb.Name = nomeLabel;
            lb.Location = new Point(10, y + 2);
            lb.Size = new Size(110, 20);
            valor.Name = nome;
            valor.Location = new Point(125, y);
            valor.Size = new Size(110, 20);
            this.Controls.Add(lb);
            this.Controls.Add(valor);
        }

        private void InitializeComponent()
        {
            this.lbDiam = new Label();
            this.cbDiam = new ComboBox();
            this.lbAltura = new Label();
            this.tbAltura = new TextBox();
            this.lbDiamExterno = new Label();
            this.tbDiamExterno = new TextBox();
            this.lbThread = new Label();
            this.tbThread = new TextBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            this.cbDiam.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lbDiam.Text = cLanguage.GetString("InfoDiam");
            this.lbDiamExterno.Text = cLanguage.GetString("DiamExterno");
            this.lbThread.Text = cLanguage.GetString("BoltThread");
            Linha(this.lbDiam, "lbDiam", this.cbDiam, "cbDiam", 10);
            Linha(this.lbAltura, "lbAltura", this.tbAltura, "tbAltura", 36);
            Linha(this.lbDiamExterno, "lbDiamExterno", this.tbDiamExterno, "tbDiamExterno", 62);
            Linha(this.lbThread, "lbThread", this.tbThread, "tbThread", 88);
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(50, 118);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.DialogResult = DialogResult.OK;
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(145, 118);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            // FrmItemBoltCatalog
            this.ClientSize = new Size(245, 152);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmItemBoltCatalog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
