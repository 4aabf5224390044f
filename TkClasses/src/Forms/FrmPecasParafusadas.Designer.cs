using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmPecasParafusadas
    {
        private System.ComponentModel.IContainer components = null;
        private ListView lvPecas;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvPecas = new ListView();
            this.SuspendLayout();
            // lvPecas
            this.lvPecas.Name = "lvPecas";
            this.lvPecas.Location = new Point(10, 10);
            this.lvPecas.Size = new Size(420, 180);
            this.lvPecas.View = View.Details;
            this.lvPecas.FullRowSelect = true;
            this.lvPecas.HideSelection = false;
            this.lvPecas.Columns.Add("ID", 50);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMNome"), 90);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMBitola"), 110);
            this.lvPecas.Columns.Add(cLanguage.GetString("FrmMaterial"), 80);
            this.lvPecas.Columns.Add(cLanguage.GetString("LMMarca"), 70);
            this.lvPecas.SelectedIndexChanged += new System.EventHandler(this.lvPecas_SelectedIndexChanged);
            // FrmPecasParafusadas
            this.ClientSize = new Size(440, 200);
            this.Controls.Add(this.lvPecas);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPecasParafusadas";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("InfoBoltParts");
            this.ResumeLayout(false);
        }
    }
}
