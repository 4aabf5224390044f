using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmCompareBaseline
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbTitNovas;
        private Label lbTitRemovidas;
        private Label lbTitAlteradas;
        private ListBox lbNovas;
        private ListBox lbRemovidas;
        private ListBox lbAlteradas;
        private Button btOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void Place(Control c, string name, int x, int y, int w, int h, string text = null)
        {
            c.Name = name;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            if (text != null) c.Text = text;
            this.Controls.Add(c);
        }

        private void InitializeComponent()
        {
            this.lbTitNovas = new Label();
            this.lbTitRemovidas = new Label();
            this.lbTitAlteradas = new Label();
            this.lbNovas = new ListBox();
            this.lbRemovidas = new ListBox();
            this.lbAlteradas = new ListBox();
            this.btOK = new Button();
            this.SuspendLayout();
            // added, removed and changed ids, side by side
            Place(this.lbTitNovas, "lbTitNovas", 10, 8, 150, 30, cLanguage.GetString("BaselineNovas"));
            Place(this.lbNovas, "lbNovas", 10, 40, 150, 200);
            Place(this.lbTitRemovidas, "lbTitRemovidas", 170, 8, 150, 30, cLanguage.GetString("BaselineRemovidas"));
            Place(this.lbRemovidas, "lbRemovidas", 170, 40, 150, 200);
            Place(this.lbTitAlteradas, "lbTitAlteradas", 330, 8, 150, 30, cLanguage.GetString("BaselineAlteradas"));
            Place(this.lbAlteradas, "lbAlteradas", 330, 40, 150, 200);
            this.lbNovas.SelectionMode = SelectionMode.MultiExtended;
            this.lbAlteradas.SelectionMode = SelectionMode.MultiExtended;
            this.lbNovas.SelectedIndexChanged += new System.EventHandler(this.lista_SelectedIndexChanged);
            this.lbAlteradas.SelectedIndexChanged += new System.EventHandler(this.lista_SelectedIndexChanged);
            // btOK
            Place(this.btOK, "btOK", 390, 248, 90, 25, cLanguage.GetString("FrmOK"));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // FrmCompareBaseline
            this.ClientSize = new Size(490, 282);
            this.AcceptButton = this.btOK;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCompareBaseline";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("BaselineTitulo");
            this.ResumeLayout(false);
        }
    }
}
