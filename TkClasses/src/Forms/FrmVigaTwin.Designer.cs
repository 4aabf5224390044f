using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmVigaTwin
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbTwin;
        private Label lbTipo;
        private ComboBox cbTipo;
        private PictureBox pbTipo;
        private Label lbDistancia;
        private TextBoxLength tbDistancia;
        private PecaDadosBox gbDados;
        private PosicaoBox gbPosicao;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbTwin = new GroupBox();
            this.lbTipo = new Label();
            this.cbTipo = new ComboBox();
            this.pbTipo = new PictureBox();
            this.lbDistancia = new Label();
            this.tbDistancia = new TextBoxLength();
            this.gbDados = new PecaDadosBox(false);
            this.gbPosicao = new PosicaoBox(false);
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.gbTwin.SuspendLayout();
            this.SuspendLayout();
            // gbTwin
            this.gbTwin.Location = new Point(8, 6);
            this.gbTwin.Size = new Size(330, 150);
            this.gbTwin.Text = "Twin";
            this.gbTwin.Controls.Add(this.lbTipo);
            this.gbTwin.Controls.Add(this.cbTipo);
            this.gbTwin.Controls.Add(this.pbTipo);
            this.gbTwin.Controls.Add(this.lbDistancia);
            this.gbTwin.Controls.Add(this.tbDistancia);
            // lbTipo, cbTipo
            this.lbTipo.Location = new Point(10, 20);
            this.lbTipo.Size = new Size(60, 22);
            this.lbTipo.Text = cLanguage.GetString("PropTipo");
            this.cbTipo.Name = "cbTipo";
            this.cbTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTipo.Location = new Point(75, 18);
            this.cbTipo.Size = new Size(245, 21);
            this.cbTipo.SelectedIndexChanged += new System.EventHandler(this.cbTipo_SelectedIndexChanged);
            // pbTipo
            this.pbTipo.Location = new Point(10, 46);
            this.pbTipo.Size = new Size(150, 96);
            this.pbTipo.SizeMode = PictureBoxSizeMode.Zoom;
            // lbDistancia, tbDistancia
            this.lbDistancia.Location = new Point(170, 50);
            this.lbDistancia.Size = new Size(150, 22);
            this.lbDistancia.Text = cLanguage.GetString("FrmDistancia");
            this.tbDistancia.Name = "tbDistancia";
            this.tbDistancia.Location = new Point(170, 74);
            this.tbDistancia.Size = new Size(80, 20);
            // gbDados
            this.gbDados.Location = new Point(8, 160);
            this.gbDados.Text = cLanguage.GetString("Viga");
            // gbPosicao
            this.gbPosicao.Location = new Point(8, 394);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(166, 512);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(256, 512);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmVigaTwin
            this.ClientSize = new Size(346, 545);
            this.Controls.Add(this.gbTwin);
            this.Controls.Add(this.gbDados);
            this.Controls.Add(this.gbPosicao);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVigaTwin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Viga") + " - Twin";
            this.gbTwin.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
