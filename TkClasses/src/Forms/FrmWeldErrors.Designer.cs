using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmWeldErrors
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox lbSoldas;
        private ListBox lbErros;
        private Button btEditar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbSoldas = new ListBox();
            this.lbErros = new ListBox();
            this.btEditar = new Button();
            this.SuspendLayout();
            // lbSoldas
            this.lbSoldas.Name = "lbSoldas";
            this.lbSoldas.Location = new Point(10, 10);
            this.lbSoldas.Size = new Size(160, 180);
            this.lbSoldas.SelectedIndexChanged += new System.EventHandler(this.lbSoldas_SelectedIndexChanged);
            this.lbSoldas.DoubleClick += new System.EventHandler(this.btEditar_Click);
            // lbErros
            this.lbErros.Name = "lbErros";
            this.lbErros.Location = new Point(176, 10);
            this.lbErros.Size = new Size(300, 180);
            // btEditar
            this.btEditar.Name = "btEditar";
            this.btEditar.Location = new Point(10, 198);
            this.btEditar.Size = new Size(90, 25);
            this.btEditar.Text = cLanguage.GetString("Editar");
            this.btEditar.Click += new System.EventHandler(this.btEditar_Click);
            // FrmWeldErrors
            this.ClientSize = new Size(486, 232);
            this.Controls.Add(this.lbSoldas);
            this.Controls.Add(this.lbErros);
            this.Controls.Add(this.btEditar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWeldErrors";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("SoldaErros");
            this.ResumeLayout(false);
        }
    }
}
