using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmCopyMoveMirror
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbInicio;
        private TextBoxLength tbX1;
        private TextBoxLength tbY1;
        private TextBoxLength tbZ1;
        private Label lbFim;
        private TextBoxLength tbX2;
        private TextBoxLength tbY2;
        private TextBoxLength tbZ2;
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
            this.lbInicio = new Label();
            this.tbX1 = new TextBoxLength();
            this.tbY1 = new TextBoxLength();
            this.tbZ1 = new TextBoxLength();
            this.lbFim = new Label();
            this.tbX2 = new TextBoxLength();
            this.tbY2 = new TextBoxLength();
            this.tbZ2 = new TextBoxLength();
            this.btPick = new Button();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // start and end of the mirror line, X, Y, Z in work plane coordinates
            Place(this.lbInicio, "lbInicio", 10, 12, 80, cLanguage.GetString("FrmInicio"));
            Place(this.tbX1, "tbX1", 95, 10, 70);
            Place(this.tbY1, "tbY1", 170, 10, 70);
            Place(this.tbZ1, "tbZ1", 245, 10, 70);
            Place(this.lbFim, "lbFim", 10, 40, 80, cLanguage.GetString("FrmFim"));
            Place(this.tbX2, "tbX2", 95, 38, 70);
            Place(this.tbY2, "tbY2", 170, 38, 70);
            Place(this.tbZ2, "tbZ2", 245, 38, 70);
            // btPick picks the two points
            Place(this.btPick, "btPick", 10, 68, 305, cLanguage.GetString("PointDefLin"));
            this.btPick.Click += new System.EventHandler(this.btPick_Click);
            // btOK, btCancelar
            Place(this.btOK, "btOK", 130, 100, 90, cLanguage.GetString("FrmOK"));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            Place(this.btCancelar, "btCancelar", 225, 100, 90, cLanguage.GetString("FrmCancelar"));
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmCopyMoveMirror
            this.ClientSize = new Size(325, 132);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCopyMoveMirror";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
