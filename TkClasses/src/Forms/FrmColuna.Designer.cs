using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmColuna
    {
        private System.ComponentModel.IContainer components = null;
        private PecaDadosBox gbDados;
        private PosicaoBox gbPosicao;
        private GroupBox gbAltura;
        private Label lbBottom;
        private Label lbTop;
        private TextBoxLength tbBottom;
        private TextBoxLength tbTop;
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
            this.gbPosicao = new PosicaoBox(true);
            this.gbAltura = new GroupBox();
            this.lbBottom = new Label();
            this.lbTop = new Label();
            this.tbBottom = new TextBoxLength();
            this.tbTop = new TextBoxLength();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.gbAltura.SuspendLayout();
            this.SuspendLayout();
            // gbDados
            this.gbDados.Location = new Point(8, 6);
            this.gbDados.Text = cLanguage.GetString("Coluna");
            // gbPosicao
            this.gbPosicao.Location = new Point(8, 240);
            // gbAltura
            this.gbAltura.Location = new Point(8, 354);
            this.gbAltura.Size = new Size(330, 50);
            this.gbAltura.Controls.Add(this.lbBottom);
            this.gbAltura.Controls.Add(this.tbBottom);
            this.gbAltura.Controls.Add(this.lbTop);
            this.gbAltura.Controls.Add(this.tbTop);
            // lbBottom, tbBottom
            this.lbBottom.Location = new Point(10, 20);
            this.lbBottom.Size = new Size(60, 22);
            this.lbBottom.Text = cLanguage.GetString("FrmBase");
            this.tbBottom.Name = "tbBottom";
            this.tbBottom.Location = new Point(75, 18);
            this.tbBottom.Size = new Size(80, 20);
            // lbTop, tbTop
            this.lbTop.Location = new Point(170, 20);
            this.lbTop.Size = new Size(60, 22);
            this.lbTop.Text = cLanguage.GetString("FrmTopo");
            this.tbTop.Name = "tbTop";
            this.tbTop.Location = new Point(235, 18);
            this.tbTop.Size = new Size(80, 20);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(166, 414);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(256, 414);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmColuna
            this.ClientSize = new Size(346, 447);
            this.Controls.Add(this.gbDados);
            this.Controls.Add(this.gbPosicao);
            this.Controls.Add(this.gbAltura);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmColuna";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Coluna");
            this.gbAltura.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
