using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmTkPonto
    {
        private System.ComponentModel.IContainer components = null;
        private Button btCoord;
        private TextBoxLength tbX;
        private TextBoxLength tbY;
        private TextBoxLength tbZ;
        private Button btDivisao;
        private TextBoxInt tbDivisoes;
        private Button btExtensao;
        private TextBoxLength tbExtensao;
        private Button btParalelo;
        private TextBoxLength tbParalelo;
        private Button btIntersecao;
        private Button btProjetado;
        private Button btContorno;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void Place(Control c, string name, int x, int y, int w, string text = null)
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, 23);
            if (text != null) c.Text = text;
            this.Controls.Add(c);
        }

        private void InitializeComponent()
        {
            this.btCoord = new Button();
            this.tbX = new TextBoxLength();
            this.tbY = new TextBoxLength();
            this.tbZ = new TextBoxLength();
            this.btDivisao = new Button();
            this.tbDivisoes = new TextBoxInt();
            this.btExtensao = new Button();
            this.tbExtensao = new TextBoxLength();
            this.btParalelo = new Button();
            this.tbParalelo = new TextBoxLength();
            this.btIntersecao = new Button();
            this.btProjetado = new Button();
            this.btContorno = new Button();
            this.SuspendLayout();
            // coordinates X, Y, Z
            Place(this.btCoord, "btCoord", 8, 8, 110, cLanguage.GetString("FrmCoordenadas"));
            Place(this.tbX, "tbX", 124, 9, 60);
            Place(this.tbY, "tbY", 190, 9, 60);
            Place(this.tbZ, "tbZ", 256, 9, 60);
            this.btCoord.Click += new System.EventHandler(this.btCoord_Click);
            // divisions
            Place(this.btDivisao, "btDivisao", 8, 38, 110, cLanguage.GetString("FrmDivisao"));
            Place(this.tbDivisoes, "tbDivisoes", 124, 39, 60);
            this.btDivisao.Click += new System.EventHandler(this.btDivisao_Click);
            // extension
            Place(this.btExtensao, "btExtensao", 8, 68, 110, cLanguage.GetString("FrmExtensao"));
            Place(this.tbExtensao, "tbExtensao", 124, 69, 60);
            this.btExtensao.Click += new System.EventHandler(this.btExtensao_Click);
            // parallel
            Place(this.btParalelo, "btParalelo", 8, 98, 110, cLanguage.GetString("FrmParalelo"));
            Place(this.tbParalelo, "tbParalelo", 124, 99, 60);
            this.btParalelo.Click += new System.EventHandler(this.btParalelo_Click);
            // commands with no value
            Place(this.btIntersecao, "btIntersecao", 8, 128, 110, cLanguage.GetString("FrmIntersecao"));
            this.btIntersecao.Click += new System.EventHandler(this.btIntersecao_Click);
            Place(this.btProjetado, "btProjetado", 124, 128, 92, cLanguage.GetString("FrmProjetado"));
            this.btProjetado.Click += new System.EventHandler(this.btProjetado_Click);
            Place(this.btContorno, "btContorno", 222, 128, 94, cLanguage.GetString("InfoPtoContorno"));
            this.btContorno.Click += new System.EventHandler(this.btContorno_Click);
            // FrmTkPonto
            this.ClientSize = new Size(324, 160);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTkPonto";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Ponto");
            this.ResumeLayout(false);
        }
    }
}
