using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmViga
    {
        private System.ComponentModel.IContainer components = null;
        private PecaDadosBox gbDados;
        private PosicaoBox gbPosicao;
        private OffsetsBox gbOffsets;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbDados = new PecaDadosBox(false);
            this.gbPosicao = new PosicaoBox(false);
            this.gbOffsets = new OffsetsBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // gbDados
            this.gbDados.Location = new Point(8, 6);
            this.gbDados.Text = cLanguage.GetString("Viga");
            // gbPosicao
            this.gbPosicao.Location = new Point(8, 240);
            // gbOffsets
            this.gbOffsets.Location = new Point(8, 354);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(166, 452);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(256, 452);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmViga
            this.ClientSize = new Size(346, 485);
            this.Controls.Add(this.gbDados);
            this.Controls.Add(this.gbPosicao);
            this.Controls.Add(this.gbOffsets);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmViga";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Viga");
            this.ResumeLayout(false);
        }
    }
}
