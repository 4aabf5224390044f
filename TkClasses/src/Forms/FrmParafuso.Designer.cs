using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmParafuso
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbParafuso;
        private PictureBox pbParaf;
        private Label lbDiam;
        private TextBoxLength tbDiam;
        private ButtonMaterial btQualidade;
        private TextBoxMaterial tbQualidade;
        private Label lbTolerancia;
        private TextBoxLength tbTolerancia;
        private Label lbCoordX;
        private TextBox tbCoordX;
        private Label lbCoordY;
        private TextBox tbCoordY;
        private CheckBox ckSoFuro;
        private CheckBox ckArruelaAnt;
        private CheckBox ckArruelaPost;
        private CheckBox ckSegundaPorca;
        private GroupBox gbPosicao;
        private Label lbRotacao;
        private ComboBoxRotation cbRotacao;
        private TextBoxDouble tbAngRotacao;
        private Label lbDeslocPlano;
        private TextBoxLength tbDeslocPlano;
        private Label lbDeslocDepth;
        private TextBoxLength tbDeslocDepth;
        private OffsetsBox gbOffsets;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private static void Place(Control c, string name, int x, int y, int w, string text = null)
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, 22);
            if (text != null) c.Text = text;
        }

        private void InitializeComponent()
        {
            this.gbParafuso = new GroupBox();
            this.pbParaf = new PictureBox();
            this.lbDiam = new Label();
            this.tbDiam = new TextBoxLength();
            this.btQualidade = new ButtonMaterial();
            this.tbQualidade = new TextBoxMaterial();
            this.lbTolerancia = new Label();
            this.tbTolerancia = new TextBoxLength();
            this.lbCoordX = new Label();
            this.tbCoordX = new TextBox();
            this.lbCoordY = new Label();
            this.tbCoordY = new TextBox();
            this.ckSoFuro = new CheckBox();
            this.ckArruelaAnt = new CheckBox();
            this.ckArruelaPost = new CheckBox();
            this.ckSegundaPorca = new CheckBox();
            this.gbPosicao = new GroupBox();
            this.lbRotacao = new Label();
            this.cbRotacao = new ComboBoxRotation();
            this.tbAngRotacao = new TextBoxDouble();
            this.lbDeslocPlano = new Label();
            this.tbDeslocPlano = new TextBoxLength();
            this.lbDeslocDepth = new Label();
            this.tbDeslocDepth = new TextBoxLength();
            this.gbOffsets = new OffsetsBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.gbParafuso.SuspendLayout();
            this.gbPosicao.SuspendLayout();
            this.SuspendLayout();
            // gbParafuso
            this.gbParafuso.Location = new Point(8, 6);
            this.gbParafuso.Size = new Size(330, 210);
            this.gbParafuso.Text = cLanguage.GetString("Parafuso");
            this.gbParafuso.Controls.AddRange(new Control[] { this.pbParaf, this.lbDiam, this.tbDiam, this.btQualidade, this.tbQualidade,
                this.lbTolerancia, this.tbTolerancia, this.lbCoordX, this.tbCoordX, this.lbCoordY, this.tbCoordY,
                this.ckSoFuro, this.ckArruelaAnt, this.ckArruelaPost, this.ckSegundaPorca });
            this.pbParaf.Location = new Point(10, 20);
            this.pbParaf.Size = new Size(120, 120);
            this.pbParaf.SizeMode = PictureBoxSizeMode.Zoom;
            Place(this.lbDiam, "lbDiam", 140, 20, 85, cLanguage.GetString("InfoDiam"));
            Place(this.tbDiam, "tbDiam", 230, 18, 90);
            Place(this.btQualidade, "btQualidade", 140, 46, 85, cLanguage.GetString("FrmQualidade"));
            this.btQualidade.TbMaterial = this.tbQualidade;
            Place(this.tbQualidade, "tbQualidade", 230, 46, 90);
            Place(this.lbTolerancia, "lbTolerancia", 140, 74, 85, cLanguage.GetString("InfoTol"));
            Place(this.tbTolerancia, "tbTolerancia", 230, 72, 90);
            Place(this.lbCoordX, "lbCoordX", 140, 100, 85, cLanguage.GetString("EixoX"));
            Place(this.tbCoordX, "tbCoordX", 230, 98, 90);
            Place(this.lbCoordY, "lbCoordY", 140, 126, 85, cLanguage.GetString("EixoY"));
            Place(this.tbCoordY, "tbCoordY", 230, 124, 90);
            Place(this.ckSoFuro, "ckSoFuro", 10, 156, 150, cLanguage.GetString("FrmSoFuro"));
            Place(this.ckSegundaPorca, "ckSegundaPorca", 170, 156, 150, cLanguage.GetString("FrmSegundaPorca"));
            Place(this.ckArruelaAnt, "ckArruelaAnt", 10, 182, 150, cLanguage.GetString("FrmArruelaAnt"));
            Place(this.ckArruelaPost, "ckArruelaPost", 170, 182, 150, cLanguage.GetString("FrmArruelaPost"));
            // gbPosicao
            this.gbPosicao.Location = new Point(8, 222);
            this.gbPosicao.Size = new Size(330, 104);
            this.gbPosicao.Text = cLanguage.GetString("FrmPosicao");
            this.gbPosicao.Controls.AddRange(new Control[] { this.lbRotacao, this.cbRotacao, this.tbAngRotacao,
                this.lbDeslocPlano, this.tbDeslocPlano, this.lbDeslocDepth, this.tbDeslocDepth });
            Place(this.lbRotacao, "lbRotacao", 10, 20, 105, cLanguage.GetString("FrmRotacao"));
            Place(this.cbRotacao, "cbRotacao", 120, 18, 110);
            this.cbRotacao.DropDownStyle = ComboBoxStyle.DropDownList;
            Place(this.tbAngRotacao, "tbAngRotacao", 240, 18, 80);
            Place(this.lbDeslocPlano, "lbDeslocPlano", 10, 46, 105, cLanguage.GetString("Plano"));
            Place(this.tbDeslocPlano, "tbDeslocPlano", 240, 44, 80);
            Place(this.lbDeslocDepth, "lbDeslocDepth", 10, 72, 105, cLanguage.GetString("FrmProfundidade"));
            Place(this.tbDeslocDepth, "tbDeslocDepth", 240, 70, 80);
            // gbOffsets
            this.gbOffsets.Location = new Point(8, 330);
            // btOK
            Place(this.btOK, "btOK", 166, 428, 82, cLanguage.GetString("FrmOK"));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            Place(this.btCancelar, "btCancelar", 256, 428, 82, cLanguage.GetString("FrmCancelar"));
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmParafuso
            this.ClientSize = new Size(346, 460);
            this.Controls.Add(this.gbParafuso);
            this.Controls.Add(this.gbPosicao);
            this.Controls.Add(this.gbOffsets);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParafuso";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Parafuso");
            this.gbParafuso.ResumeLayout(false);
            this.gbPosicao.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
