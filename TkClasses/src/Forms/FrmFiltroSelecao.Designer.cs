using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmFiltroSelecao
    {
        private System.ComponentModel.IContainer components = null;
        private CheckBox cbTodos;
        private CheckedListBox clbTipos;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbTodos = new CheckBox();
            this.clbTipos = new CheckedListBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // cbTodos
            this.cbTodos.Name = "cbTodos";
            this.cbTodos.Location = new Point(10, 10);
            this.cbTodos.Size = new Size(220, 22);
            this.cbTodos.Text = cLanguage.GetString("FiltroSelTodos");
            this.cbTodos.CheckedChanged += new System.EventHandler(this.cbTodos_CheckedChanged);
            // clbTipos
            this.clbTipos.Name = "clbTipos";
            this.clbTipos.Location = new Point(10, 36);
            this.clbTipos.Size = new Size(220, 190);
            this.clbTipos.CheckOnClick = true;
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(45, 234);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.DialogResult = DialogResult.OK;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(140, 234);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.DialogResult = DialogResult.Cancel;
            // FrmFiltroSelecao
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.cbTodos);
            this.Controls.Add(this.clbTipos);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFiltroSelecao";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("LMFiltro");
            this.ResumeLayout(false);
        }
    }
}
