using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmCopyMoveRotate
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbOrigem;
        private TextBoxLength tbOx;
        private TextBoxLength tbOy;
        private TextBoxLength tbOz;
        private Label lbEixo;
        private TextBoxDouble tbVx;
        private TextBoxDouble tbVy;
        private TextBoxDouble tbVz;
        private Label lbAngulo;
        private TextBoxDouble tbAngulo;
        private Label lbQuant;
        private TextBoxInt tbQuant;
        private Button btPick;
        private Button btOK;
        private Button btCancelar;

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
            this.lbOrigem = new Label();
            this.tbOx = new TextBoxLength();
            this.tbOy = new TextBoxLength();
            this.tbOz = new TextBoxLength();
            this.lbEixo = new Label();
            this.tbVx = new TextBoxDouble();
            this.tbVy = new TextBoxDouble();
            this.tbVz = new TextBoxDouble();
            this.lbAngulo = new Label();
            this.tbAngulo = new TextBoxDouble();
            this.lbQuant = new Label();
            this.tbQuant = new TextBoxInt();
            this.btPick = new Button();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // origin X, Y, Z and axis X, Y, Z in work plane coordinates; the axis starts as Z
            Place(this.lbOrigem, "lbOrigem", 10, 12, 80, cLanguage.GetString("InfoOrigem"));
            Place(this.tbOx, "tbOx", 95, 10, 70);
            Place(this.tbOy, "tbOy", 170, 10, 70);
            Place(this.tbOz, "tbOz", 245, 10, 70);
            Place(this.lbEixo, "lbEixo", 10, 40, 80, cLanguage.GetString("FrmEixoRotacao"));
            Place(this.tbVx, "tbVx", 95, 38, 70);
            Place(this.tbVy, "tbVy", 170, 38, 70);
            Place(this.tbVz, "tbVz", 245, 38, 70);
            this.tbVz.Number = 1;
            // angle in degrees and number of copies
            Place(this.lbAngulo, "lbAngulo", 10, 68, 80, cLanguage.GetString("FrmRotacao"));
            Place(this.tbAngulo, "tbAngulo", 95, 66, 70);
            Place(this.lbQuant, "lbQuant", 170, 68, 70, cLanguage.GetString("LMQuant"));
            Place(this.tbQuant, "tbQuant", 245, 66, 70);
            this.tbQuant.Minimo = 1;
            this.tbQuant.Number = 1;
            // btPick picks the origin
            Place(this.btPick, "btPick", 10, 96, 305, cLanguage.GetString("ConSelPoint"));
            this.btPick.Click += new System.EventHandler(this.btPick_Click);
            // btOK, btCancelar
            Place(this.btOK, "btOK", 130, 128, 90, cLanguage.GetString("FrmOK"));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            Place(this.btCancelar, "btCancelar", 225, 128, 90, cLanguage.GetString("FrmCancelar"));
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmCopyMoveRotate
            this.ClientSize = new Size(325, 160);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCopyMoveRotate";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
