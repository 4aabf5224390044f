using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmPecasAssembly
    {
        private System.ComponentModel.IContainer components = null;
        private ListView lvPecas;
        private Label lbPeso;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvPecas = new ListView();
            this.lbPeso = new Label();
            this.SuspendLayout();
            // lvPecas
            this.lvPecas.Name = "lvPecas";
            this.lvPecas.Location = new Point(10, 10);
            this.lvPecas.Size = new Size(420, 200);
            this.lvPecas.View = View.Details;
            this.lvPecas.FullRowSelect = true;
            this.lvPecas.HideSelection = false;
            this.lvPecas.Columns.Add(cLanguage.GetString("LMMarca"), 70);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMNome"), 90);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMQuant"), 50, HorizontalAlignment.Right);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMBitola"), 120);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMPeso"), 70, HorizontalAlignment.Right);
            this.lvPecas.SelectedIndexChanged += new System.EventHandler(this.lvPecas_SelectedIndexChanged);
            // lbPeso
            this.lbPeso.Name = "lbPeso";
            this.lbPeso.Location = new Point(10, 216);
            this.lbPeso.Size = new Size(420, 20);
            this.lbPeso.TextAlign = ContentAlignment.MiddleRight;
            // FrmPecasAssembly
            this.ClientSize = new Size(440, 244);
            this.Controls.Add(this.lvPecas);
            this.Controls.Add(this.lbPeso);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPecasAssembly";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("ShowAssembly");
            this.ResumeLayout(false);
        }
    }
}
