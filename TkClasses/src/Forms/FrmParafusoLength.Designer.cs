using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmParafusoLength
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbGrip;
        private Label lbThread;
        private Label lbNut;
        private Label lbWasher;
        private Label lbExtra;
        private CheckBox ckArruelaAnt;
        private CheckBox ckArruelaPost;
        private CheckBox ckSegundaPorca;
        private Label lbBoltLength;
        private Label lbNumWashers;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// One row: the caption on the left, the value label on the right.
        /// </summary>
        private void Linha(string caption, Label valor, string nome, int y)
        {
            Label lb = new Label();
            lb.Location = new Point(10, y);
            lb.Size = new Size(130, 20);
            lb.Text = caption;
            valor.Name = nome;
            valor.Location = new Point(145, y);
            valor.Size = new Size(175, 20);
            this.Controls.Add(lb);
            this.Controls.Add(valor);
        }

        private void Opcao(CheckBox ck, string nome, string texto, int y)
        {
            ck.Name = nome;
            ck.Text = texto;
            ck.Location = new Point(10, y);
            ck.Size = new Size(200, 20);
            ck.Enabled = false;
            this.Controls.Add(ck);
        }

        private void InitializeComponent()
        {
            this.lbGrip = new Label();
            this.lbThread = new Label();
            this.lbNut = new Label();
            this.lbWasher = new Label();
            this.lbExtra = new Label();
            this.ckArruelaAnt = new CheckBox();
            this.ckArruelaPost = new CheckBox();
            this.ckSegundaPorca = new CheckBox();
            this.lbBoltLength = new Label();
            this.lbNumWashers = new Label();
            this.SuspendLayout();
            Linha(cLanguage.GetString("BoltGrip"), this.lbGrip, "lbGrip", 10);
            Linha(cLanguage.GetString("BoltThread"), this.lbThread, "lbThread", 32);
            Linha(cLanguage.GetString("NutAlt"), this.lbNut, "lbNut", 54);
            Linha(cLanguage.GetString("EspArruela"), this.lbWasher, "lbWasher", 76);
            Linha(cLanguage.GetString("BoltExtraLength"), this.lbExtra, "lbExtra", 98);
            Opcao(this.ckArruelaAnt, "ckArruelaAnt", cLanguage.GetString("FrmArruelaAnt"), 124);
            Opcao(this.ckArruelaPost, "ckArruelaPost", cLanguage.GetString("FrmArruelaPost"), 146);
            Opcao(this.ckSegundaPorca, "ckSegundaPorca", cLanguage.GetString("FrmSegundaPorca"), 168);
            Linha(cLanguage.GetString("BoltLength"), this.lbBoltLength, "lbBoltLength", 196);
            Linha(cLanguage.GetString("Arruela") + " (" + cLanguage.GetString("LMQuant") + ")", this.lbNumWashers, "lbNumWashers", 218);
            // FrmParafusoLength
            this.ClientSize = new Size(330, 246);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParafusoLength";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("BoltLength");
            this.ResumeLayout(false);
        }
    }
}
