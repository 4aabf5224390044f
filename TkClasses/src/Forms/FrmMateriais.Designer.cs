using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmMateriais
    {
        private System.ComponentModel.IContainer components = null;
        private ListView lvMateriais;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvMateriais = new ListView();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // lvMateriais
            this.lvMateriais.Name = "lvMateriais";
            this.lvMateriais.Location = new Point(10, 10);
            this.lvMateriais.Size = new Size(300, 180);
            this.lvMateriais.View = View.Details;
            this.lvMateriais.FullRowSelect = true;
            this.lvMateriais.HideSelection = false;
            this.lvMateriais.MultiSelect = false;
            this.lvMateriais.Columns.Add(cLanguage.GetString("FrmMaterial"), 130);
            this.lvMateriais.Columns.Add(cLanguage.GetString("Densidade"), 70, HorizontalAlignment.Right);
            this.lvMateriais.Columns.Add(cLanguage.GetString("PropTipo"), 80);
            this.lvMateriais.DoubleClick += new System.EventHandler(this.lvMateriais_DoubleClick);
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(125, 198);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.DialogResult = DialogResult.OK;
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(220, 198);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.DialogResult = DialogResult.Cancel;
            // FrmMateriais
            this.ClientSize = new Size(320, 232);
            this.Controls.Add(this.lvMateriais);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMateriais";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("FrmMaterial");
            this.ResumeLayout(false);
        }
    }
}
