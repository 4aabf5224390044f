using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmCopy
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbDx;
        private Label lbDy;
        private Label lbDz;
        private Label lbQuant;
        private TextBoxLength tbDx;
        private TextBoxLength tbDy;
        private TextBoxLength tbDz;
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
            this.lbDx = new Label();
            this.lbDy = new Label();
            this.lbDz = new Label();
            this.lbQuant = new Label();
            this.tbDx = new TextBoxLength();
            this.tbDy = new TextBoxLength();
            this.tbDz = new TextBoxLength();
            this.tbQuant = new TextBoxInt();
            this.btPick = new Button();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // displacement along the work plane axes, and the number of copies
            Place(this.lbDx, "lbDx", 10, 12, 70, "dX");
            Place(this.tbDx, "tbDx", 85, 10, 110);
            Place(this.lbDy, "lbDy", 10, 40, 70, "dY");
            Place(this.tbDy, "tbDy", 85, 38, 110);
            Place(this.lbDz, "lbDz", 10, 68, 70, "dZ");
            Place(this.tbDz, "tbDz", 85, 66, 110);
            Place(this.lbQuant, "lbQuant", 10, 96, 70, cLanguage.GetString("LMQuant"));
            Place(this.tbQuant, "tbQuant", 85, 94, 110);
            this.tbQuant.Minimo = 1;
            this.tbQuant.Number = 1;
            // btPick
            Place(this.btPick, "btPick", 10, 124, 185, cLanguage.GetString("CopyPickPoints"));
            this.btPick.Height = 36;
            this.btPick.Click += new System.EventHandler(this.btPick_Click);
            // btOK, btCancelar
            Place(this.btOK, "btOK", 10, 168, 90, cLanguage.GetString("FrmOK"));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            Place(this.btCancelar, "btCancelar", 105, 168, 90, cLanguage.GetString("FrmCancelar"));
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmCopy
            this.ClientSize = new Size(205, 200);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCopy";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("FrmCopiar");
            this.ResumeLayout(false);
        }
    }
}
