using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmAddBoltStandard
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox tbNome;
        private ComboBox cbPorca;
        private ComboBox cbArruela;
        private ComboBox cbCopiar;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void Linha(string caption, Control valor, string nome, int y)
        {
            Label lb = new Label();
            lb.Location = new Point(10, y + 2);
            lb.Size = new Size(90, 20);
            lb.Text = caption;
            valor.Name = nome;
            valor.Location = new Point(105, y);
            valor.Size = new Size(150, 20);
            this.Controls.Add(lb);
            this.Controls.Add(valor);
        }

        private void InitializeComponent()
        {
            this.tbNome = new TextBox();
            this.cbPorca = new ComboBox();
            this.cbArruela = new ComboBox();
            this.cbCopiar = new ComboBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            this.cbPorca.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbArruela.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCopiar.DropDownStyle = ComboBoxStyle.DropDownList;
            Linha(cLanguage.GetString("LMNome"), this.tbNome, "tbNome", 10);
            Linha(cLanguage.GetString("Porca"), this.cbPorca, "cbPorca", 36);
            Linha(cLanguage.GetString("Arruela"), this.cbArruela, "cbArruela", 62);
            Linha(cLanguage.GetString("FrmCopiar"), this.cbCopiar, "cbCopiar", 88);
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(70, 118);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(165, 118);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            // FrmAddBoltStandard
            this.ClientSize = new Size(265, 152);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAddBoltStandard";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("BoltNewStandard");
            this.ResumeLayout(false);
        }
    }
}
