using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmPlate
    {
        private System.ComponentModel.IContainer components = null;
        private PecaDadosBox gbDados;
        private GroupBox gbPosicao;
        private Label lbDepth;
        private ComboBoxPlateDepth cbDepth;
        private TextBoxLength tbProfundidade;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbDados = new PecaDadosBox(true);
            this.gbPosicao = new GroupBox();
            this.lbDepth = new Label();
            this.cbDepth = new ComboBoxPlateDepth();
            this.tbProfundidade = new TextBoxLength();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.gbPosicao.SuspendLayout();
            this.SuspendLayout();
            // gbDados
            this.gbDados.Location = new Point(8, 6);
            this.gbDados.Text = cLanguage.GetString("Chapa");
            // gbPosicao
            this.gbPosicao.Location = new Point(8, 240);
            this.gbPosicao.Size = new Size(330, 50);
            this.gbPosicao.Text = cLanguage.GetString("FrmPosicao");
            this.gbPosicao.Controls.Add(this.lbDepth);
            this.gbPosicao.Controls.Add(this.cbDepth);
            this.gbPosicao.Controls.Add(this.tbProfundidade);
            // lbDepth
            this.lbDepth.Location = new Point(10, 20);
            this.lbDepth.Size = new Size(105, 22);
            this.lbDepth.Text = cLanguage.GetString("FrmProfundidade");
            // cbDepth
            this.cbDepth.Name = "cbDepth";
            this.cbDepth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDepth.Location = new Point(120, 18);
            this.cbDepth.Size = new Size(110, 21);
            this.cbDepth.SetItems();
            // tbProfundidade
            this.tbProfundidade.Name = "tbProfundidade";
            this.tbProfundidade.Location = new Point(240, 18);
            this.tbProfundidade.Size = new Size(80, 20);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(166, 298);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(256, 298);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmPlate
            this.ClientSize = new Size(346, 331);
            this.Controls.Add(this.gbDados);
            this.Controls.Add(this.gbPosicao);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPlate";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Chapa");
            this.gbPosicao.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
