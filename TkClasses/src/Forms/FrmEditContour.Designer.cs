using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmEditContour
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView dgPontos;
        private DataGridViewComboBoxColumn colTipo;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgPontos = new DataGridView();
            this.colTipo = new DataGridViewComboBoxColumn();
            this.btOK = new Button();
            this.btCancelar = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgPontos)).BeginInit();
            this.SuspendLayout();
            // dgPontos: X, Y, Z, corner type, radius, dx, dy
            this.dgPontos.Name = "dgPontos";
            this.dgPontos.Location = new Point(8, 8);
            this.dgPontos.Size = new Size(560, 260);
            this.dgPontos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgPontos.AllowUserToAddRows = false;
            this.dgPontos.AllowUserToDeleteRows = false;
            this.dgPontos.RowHeadersWidth = 30;
            this.colTipo.HeaderText = cLanguage.GetString("PropTipo");
            this.colTipo.Name = "colTipo";
            this.colTipo.Width = 110;
            this.dgPontos.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colX", HeaderText = "X", Width = 70 });
            this.dgPontos.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colY", HeaderText = "Y", Width = 70 });
            this.dgPontos.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colZ", HeaderText = "Z", Width = 70 });
            this.dgPontos.Columns.Add(this.colTipo);
            this.dgPontos.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colRaio", HeaderText = cLanguage.GetString("FrmRaio"), Width = 60 });
            this.dgPontos.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colDx", HeaderText = "dx", Width = 60 });
            this.dgPontos.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colDy", HeaderText = "dy", Width = 60 });
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOK.Location = new Point(396, 276);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancelar.Location = new Point(486, 276);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmEditContour
            this.ClientSize = new Size(576, 309);
            this.Controls.Add(this.dgPontos);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "FrmEditContour";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("InfoPtoContorno");
            ((System.ComponentModel.ISupportInitialize)(this.dgPontos)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
