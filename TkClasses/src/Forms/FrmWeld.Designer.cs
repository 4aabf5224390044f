using System.Drawing;
using System.Windows.Forms;
using TkLanguages;

namespace TkClasses
{
    partial class FrmWeld
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox cbConfig;
        private Button btSalvarConfig;
        private Button btExcluirConfig;
        private GroupBox gbAbove;
        private GroupBox gbBelow;
        private ComboBox cbTypeAbove;
        private ComboBox cbTypeBelow;
        private TextBox tbSizeAbove;
        private TextBox tbSizeBelow;
        private TextBox tbAngleAbove;
        private TextBox tbAngleBelow;
        private TextBox tbPrefixAbove;
        private TextBox tbPrefixBelow;
        private Label lbRefText;
        private TextBox tbRefText;
        private Button btOK;
        private Button btCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four rows of one side: type, size, angle and prefix.
        /// </summary>
        private void Lado(GroupBox gb, string nome, string texto, ComboBox cbType, TextBox tbSize, TextBox tbAngle, TextBox tbPrefix, int y)
        {
            gb.Name = "gb" + nome;
            gb.Text = texto;
            gb.Location = new Point(10, y);
            gb.Size = new Size(300, 128);
            string[] labels = { cLanguage.GetString("PropTipo"), cLanguage.GetString("SoldaTamanho"), cLanguage.GetString("SoldaAngulo"), cLanguage.GetString("FrmPrefixo") };
            Control[] boxes = { cbType, tbSize, tbAngle, tbPrefix };
            string[] names = { "cbType", "tbSize", "tbAngle", "tbPrefix" };
            for (int i = 0; i < 4; i++)
            {
                Label lb = new Label();
                lb.Location = new Point(8, 20 + i * 26);
                lb.Size = new Size(80, 22);
                lb.Text = labels[i];
                boxes[i].Name = names[i] + nome;
                boxes[i].Location = new Point(92, 18 + i * 26);
                boxes[i].Size = new Size(i == 0 ? 200 : 90, 20);
                gb.Controls.Add(lb);
                gb.Controls.Add(boxes[i]);
            }
        }

        private void InitializeComponent()
        {
            this.cbConfig = new ComboBox();
            this.btSalvarConfig = new Button();
            this.btExcluirConfig = new Button();
            this.gbAbove = new GroupBox();
            this.gbBelow = new GroupBox();
            this.cbTypeAbove = new ComboBox();
            this.cbTypeBelow = new ComboBox();
            this.tbSizeAbove = new TextBox();
            this.tbSizeBelow = new TextBox();
            this.tbAngleAbove = new TextBox();
            this.tbAngleBelow = new TextBox();
            this.tbPrefixAbove = new TextBox();
            this.tbPrefixBelow = new TextBox();
            this.lbRefText = new Label();
            this.tbRefText = new TextBox();
            this.btOK = new Button();
            this.btCancelar = new Button();
            this.SuspendLayout();
            // cbConfig, btSalvarConfig, btExcluirConfig
            this.cbConfig.Name = "cbConfig";
            this.cbConfig.Location = new Point(10, 10);
            this.cbConfig.Size = new Size(140, 21);
            this.btSalvarConfig.Name = "btSalvarConfig";
            this.btSalvarConfig.Location = new Point(155, 9);
            this.btSalvarConfig.Size = new Size(75, 23);
            this.btSalvarConfig.Text = cLanguage.GetString("FrmSalvar");
            this.btSalvarConfig.Click += new System.EventHandler(this.btSalvarConfig_Click);
            this.btExcluirConfig.Name = "btExcluirConfig";
            this.btExcluirConfig.Location = new Point(235, 9);
            this.btExcluirConfig.Size = new Size(75, 23);
            this.btExcluirConfig.Text = cLanguage.GetString("Excluir");
            this.btExcluirConfig.Click += new System.EventHandler(this.btExcluirConfig_Click);
            // gbAbove, gbBelow
            Lado(this.gbAbove, "Above", cLanguage.GetString("FrmTopo"), this.cbTypeAbove, this.tbSizeAbove, this.tbAngleAbove, this.tbPrefixAbove, 40);
            Lado(this.gbBelow, "Below", cLanguage.GetString("FrmBase"), this.cbTypeBelow, this.tbSizeBelow, this.tbAngleBelow, this.tbPrefixBelow, 174);
            // lbRefText, tbRefText
            this.lbRefText.Name = "lbRefText";
            this.lbRefText.Location = new Point(10, 312);
            this.lbRefText.Size = new Size(100, 22);
            this.lbRefText.Text = cLanguage.GetString("SoldaRefText");
            this.tbRefText.Name = "tbRefText";
            this.tbRefText.Location = new Point(112, 310);
            this.tbRefText.Size = new Size(198, 20);
            // btOK, btCancelar
            this.btOK.Name = "btOK";
            this.btOK.Location = new Point(125, 342);
            this.btOK.Size = new Size(90, 25);
            this.btOK.Text = cLanguage.GetString("FrmOK");
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Location = new Point(220, 342);
            this.btCancelar.Size = new Size(90, 25);
            this.btCancelar.Text = cLanguage.GetString("FrmCancelar");
            this.btCancelar.Click += new System.EventHandler(this.btCancelar_Click);
            // FrmWeld
            this.ClientSize = new Size(320, 376);
            this.Controls.Add(this.cbConfig);
            this.Controls.Add(this.btSalvarConfig);
            this.Controls.Add(this.btExcluirConfig);
            this.Controls.Add(this.gbAbove);
            this.Controls.Add(this.gbBelow);
            this.Controls.Add(this.lbRefText);
            this.Controls.Add(this.tbRefText);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancelar);
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancelar;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWeld";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = cLanguage.GetString("Solda");
            this.ResumeLayout(false);
        }
    }
}
