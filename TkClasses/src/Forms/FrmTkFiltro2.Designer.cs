using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmTkFiltro2
    {
        private const int NumLinhas = 8;
        private System.ComponentModel.IContainer components = null;
        private CheckBox[] ckLinha;
        private ComboBox[] cbVar;
        private ComboBox[] cbCrit;
        private TextBox[] tbDados;
        private ComboBox cbNome;
        private Button btSalvar;
        private Button btCarregar;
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
            this.ckLinha = new CheckBox[NumLinhas];
            this.cbVar = new ComboBox[NumLinhas];
            this.cbCrit = new ComboBox[NumLinhas];
            this.tbDados = new TextBox[NumLinhas];
            this.cbNome = new ComboBox();
            this.btSalvar = new Button();
            this.btCarregar = new Button();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // one row per filter item: on/off, property, criterion, data
            for (int i = 0; i < NumLinhas; i++)
            {
                int y = 10 + 28 * i;
                this.ckLinha[i] = new CheckBox();
                this.cbVar[i] = new ComboBox();
                this.cbCrit[i] = new ComboBox();
                this.tbDados[i] = new TextBox();
                Place(this.ckLinha[i], "ckLinha" + i, 10, y, 20);
                Place(this.cbVar[i], "cbVar" + i, 35, y, 120);
                this.cbVar[i].DropDownStyle = ComboBoxStyle.DropDownList;
                Place(this.cbCrit[i], "cbCrit" + i, 160, y, 130);
                this.cbCrit[i].DropDownStyle = ComboBoxStyle.DropDownList;
                Place(this.tbDados[i], "tbDados" + i, 295, y, 170);
            }
            // saved filters by name
            int yb = 14 + 28 * NumLinhas;
            Place(this.cbNome, "cbNome", 10, yb, 185);
            Place(this.btSalvar, "btSalvar", 200, yb, 85, cLanguage.GetString("FrmSalvar"));
            this.btSalvar.Click += new System.EventHandler(this.btSalvar_Click);
            Place(this.btCarregar, "btCarregar", 290, yb, 85, cLanguage.GetString("FrmCarregar"));
            this.btCarregar.Click += new System.EventHandler(this.btCarregar_Click);
            // btOK, btCancelar
            Place(this.btOK, "btOK", 280, yb + 36, 90, cLanguage.GetString("FrmOK"));
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            Place(this.btCancelar, "btCancelar", 375, yb + 36, 90, cLanguage.GetString("FrmCancelar"));
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmTkFiltro2
            this.ClientSize = new Size(475, yb + 70);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTkFiltro2";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("LMFiltro");
            this.ResumeLayout(false);
        }
    }
}
