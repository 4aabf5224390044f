using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmNutsWashes
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbArruela;
        private TextBox tbNomeArr;
        private ComboBox cbPerfilArr;
        private TextBoxMaterial tbMaterialArr;
        private TextBoxClasse tbClasseArr;
        private TextBox tbQuantArr;
        private GroupBox gbPorca;
        private TextBox tbNomePorca;
        private ComboBox cbPerfilPorca;
        private TextBoxMaterial tbMaterialPorca;
        private TextBoxClasse tbClassePorca;
        private TextBox tbQuantPorca;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one group: name, profile, material (with its picker button), class and count.
        /// </summary>
        private static void Grupo(GroupBox gb, string titulo, string sufixo, int y, TextBox nome, ComboBox perfil, TextBoxMaterial material, TextBoxClasse classe, TextBox quant)
        {
            gb.Text = titulo;
            gb.Location = new Point(8, y);
            gb.Size = new Size(330, 160);
            Control[] titulos = { new Label() { Text = cLanguage.GetString("LMNome") },
                                  new Label() { Text = cLanguage.GetString("LMBitola") },
                                  new ButtonMaterial() { Text = cLanguage.GetString("FrmMaterial"), TbMaterial = material },
                                  new Label() { Text = cLanguage.GetString("FrmClasse") },
                                  new Label() { Text = cLanguage.GetString("LMQuant") } };
            Control[] campos = { nome, perfil, material, classe, quant };
            string[] nomes = { "tbNome", "cbPerfil", "tbMaterial", "tbClasse", "tbQuant" };
            perfil.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < campos.Length; i++)
            {
                titulos[i].Location = new Point(10, 20 + i * 26);
                titulos[i].Size = new Size(105, 22);
                campos[i].Name = nomes[i] + sufixo;
                campos[i].Location = new Point(120, 20 + i * 26);
                campos[i].Size = new Size(200, 20);
                gb.Controls.Add(titulos[i]);
                gb.Controls.Add(campos[i]);
            }
        }

        private void InitializeComponent()
        {
            this.gbArruela = new GroupBox();
            this.tbNomeArr = new TextBox();
            this.cbPerfilArr = new ComboBox();
            this.tbMaterialArr = new TextBoxMaterial();
            this.tbClasseArr = new TextBoxClasse();
            this.tbQuantArr = new TextBox();
            this.gbPorca = new GroupBox();
            this.tbNomePorca = new TextBox();
            this.cbPerfilPorca = new ComboBox();
            this.tbMaterialPorca = new TextBoxMaterial();
            this.tbClassePorca = new TextBoxClasse();
            this.tbQuantPorca = new TextBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.gbArruela.SuspendLayout();
            this.gbPorca.SuspendLayout();
            this.SuspendLayout();
            // gbArruela: washers go first on the stack
            Grupo(this.gbArruela, cLanguage.GetString("Arruela"), "Arr", 6, this.tbNomeArr, this.cbPerfilArr, this.tbMaterialArr, this.tbClasseArr, this.tbQuantArr);
            // gbPorca
            Grupo(this.gbPorca, cLanguage.GetString("Porca"), "Porca", 172, this.tbNomePorca, this.cbPerfilPorca, this.tbMaterialPorca, this.tbClassePorca, this.tbQuantPorca);
            // btOK
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(166, 340);
            this.btOK.Size = new Size(82, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // btCancelar
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(256, 340);
            this.btCancelar.Size = new Size(82, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmNutsWashes
            this.ClientSize = new Size(346, 373);
            this.Controls.Add(this.gbArruela);
            this.Controls.Add(this.gbPorca);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNutsWashes";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Porca") + " / " + cLanguage.GetString("Arruela");
            this.gbArruela.ResumeLayout(false);
            this.gbPorca.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
