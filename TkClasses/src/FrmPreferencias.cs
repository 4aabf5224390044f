/*
 * Shows and edits application preferences: the auto-save interval and file count, the number of
 * faces used for round sections, the user units for length, area, weight and density, and the
 * environment. OnLoad copies the current values from the model and static settings into the
 * controls, and only BtOK_Click writes them back. The cancel button has no handler, so closing
 * with it changes nothing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WeldeTia;
using TkLanguages;


namespace TkClasses
{
    public class FrmPreferencias : System.Windows.Forms.Form
    {
        #region variaveis

        /// <summary>
        /// Model whose AutoSave settings are shown and changed.
        /// </summary>
        private TkModel model;
        private GroupBox groupBox1;
        private TextBox tbAutoSaveQuantArqs;
        private Label label2;
        private TextBox tbAutoSaveMinutos;
        private Label label1;
        private Button btOK;
        private Button btCancela;
        private TextBox tbFacesSecaoCirc;
        private Label label3;
        private ComboBox cbLengthUnits;
        private Label label4;
        private ComboBox cbAreaUnits;
        private Label label5;
        private ComboBox cbDensityUnits;
        private Label label6;
        private ComboBox cbWeightUnits;
        private Label label7;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Label label8;
        private ComboBox cbEnvironment;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        public FrmPreferencias(TkModel model)
        {
            this.model = model;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(TkLanguages.cLanguage.Cultura);
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);            
            DorviNia.TsDlg.SetTextBox(ref tbAutoSaveMinutos, this.model.AutoSave.TempoMin);
            DorviNia.TsDlg.SetTextBox(ref tbAutoSaveQuantArqs, this.model.AutoSave.NumArquivos);
            DorviNia.TsDlg.SetTextBox(ref tbFacesSecaoCirc, TkBitola.NumFacesSecaoRedonda);
           
            // Each unit list is shown at the position given by the current enum value and read
            // back by casting SelectedIndex, so the order of each name array must match its enum's
            // order.
            string[] lengthNames = new string[] { "mm", "cm", "m", "inch (dec)", "feet (dec)", "feet-inch" };
            string[] areaNames = new string[] { "mm2", "cm2", "m2", "inch2", "ft2" };
            string[] weightNames = new string[] { "kg", "t", "lb", "kip" };
            string[] densityNames = new string[] { "kg/m3", "lb/ft3" };

            string[] envNames = new string[] { "Brazil", "USA" };
            // Any environment with a name other than "USA" is shown as index 0.
            int env = 0;
            if (Environment.CurrentEnvironment.Name == "USA")
                env = 1;

            DorviNia.TsDlg.SetCombo(ref cbLengthUnits, lengthNames, (int)DorviNia.UserUnits.LengthUnit);
            DorviNia.TsDlg.SetCombo(ref cbAreaUnits, areaNames, (int)DorviNia.UserUnits.AreaUnit);
            DorviNia.TsDlg.SetCombo(ref cbWeightUnits, weightNames, (int)DorviNia.UserUnits.WeightUnit);
            DorviNia.TsDlg.SetCombo(ref cbDensityUnits, densityNames, (int)DorviNia.UserUnits.DensityUnit);

            DorviNia.TsDlg.SetCombo(ref cbEnvironment, envNames, env);
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            model.AutoSave.TempoMin = DorviNia.TsDlg.GetTextBox(tbAutoSaveMinutos, model.AutoSave.TempoMin);

            // The file count must lie in 1 to 10; outside that range, 5 is stored and a message is
            // shown. For example 12 stores 5, while 10 is kept.
            int quantArqs = DorviNia.TsDlg.GetTextBox(tbAutoSaveQuantArqs, 5);
            if (quantArqs < 1 || quantArqs > 10)
            {
                model.AutoSave.NumArquivos = 5;
                DorviNia.TsShowDialog.Message(cLanguage.GetString("NumMaxAutom"), null);
            }
            else
                model.AutoSave.NumArquivos = quantArqs;

            DorviNia.UserUnits.LengthUnit = (DorviNia.UserUnits.LenghtUnitsEnum)cbLengthUnits.SelectedIndex;
            DorviNia.UserUnits.AreaUnit = (DorviNia.UserUnits.AreaUnitsEnum)cbAreaUnits.SelectedIndex;
            DorviNia.UserUnits.WeightUnit = (DorviNia.UserUnits.WeightUnitsEnum)cbWeightUnits.SelectedIndex;
            DorviNia.UserUnits.DensityUnit = (DorviNia.UserUnits.DensityUnitsEnum)cbDensityUnits.SelectedIndex;

            // The face count is clamped to 6 to 24 without a message: 4 becomes 6 and 30 becomes
            // 24.
            int numFacesCirc = DorviNia.TsDlg.GetTextBox(tbFacesSecaoCirc, TkBitola.NumFacesSecaoRedonda);
            
            if (numFacesCirc < 6)
                numFacesCirc = 6;
            else if (numFacesCirc > 24)
                numFacesCirc = 24;

            TkBitola.NumFacesSecaoRedonda = numFacesCirc;

            // Index 0 installs a new Brazil environment as the default and any other index a new
            // USA one, matching the order of envNames.
            if (cbEnvironment.SelectedIndex == 0)
                Environment.SetDefault(Environment.CreateBrasilEnvironment());
            else
                Environment.SetDefault(Environment.CreateUSAEnvironment());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPreferencias));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbAutoSaveQuantArqs = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAutoSaveMinutos = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancela = new System.Windows.Forms.Button();
            this.tbFacesSecaoCirc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbLengthUnits = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbAreaUnits = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbDensityUnits = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbWeightUnits = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbEnvironment = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbAutoSaveQuantArqs);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbAutoSaveMinutos);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbAutoSaveQuantArqs
            // 
            resources.ApplyResources(this.tbAutoSaveQuantArqs, "tbAutoSaveQuantArqs");
            this.tbAutoSaveQuantArqs.Name = "tbAutoSaveQuantArqs";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbAutoSaveMinutos
            // 
            resources.ApplyResources(this.tbAutoSaveMinutos, "tbAutoSaveMinutos");
            this.tbAutoSaveMinutos.Name = "tbAutoSaveMinutos";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // btCancela
            // 
            this.btCancela.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btCancela, "btCancela");
            this.btCancela.Name = "btCancela";
            this.btCancela.UseVisualStyleBackColor = true;
            // 
            // tbFacesSecaoCirc
            // 
            resources.ApplyResources(this.tbFacesSecaoCirc, "tbFacesSecaoCirc");
            this.tbFacesSecaoCirc.Name = "tbFacesSecaoCirc";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbLengthUnits
            // 
            this.cbLengthUnits.FormattingEnabled = true;
            resources.ApplyResources(this.cbLengthUnits, "cbLengthUnits");
            this.cbLengthUnits.Name = "cbLengthUnits";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbAreaUnits
            // 
            this.cbAreaUnits.FormattingEnabled = true;
            resources.ApplyResources(this.cbAreaUnits, "cbAreaUnits");
            this.cbAreaUnits.Name = "cbAreaUnits";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cbDensityUnits
            // 
            this.cbDensityUnits.FormattingEnabled = true;
            resources.ApplyResources(this.cbDensityUnits, "cbDensityUnits");
            this.cbDensityUnits.Name = "cbDensityUnits";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbWeightUnits
            // 
            this.cbWeightUnits.FormattingEnabled = true;
            resources.ApplyResources(this.cbWeightUnits, "cbWeightUnits");
            this.cbWeightUnits.Name = "cbWeightUnits";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbDensityUnits);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.cbLengthUnits);
            this.groupBox2.Controls.Add(this.cbWeightUnits);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cbAreaUnits);
            this.groupBox2.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbFacesSecaoCirc);
            this.groupBox3.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.cbEnvironment);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // cbEnvironment
            // 
            this.cbEnvironment.FormattingEnabled = true;
            resources.ApplyResources(this.cbEnvironment, "cbEnvironment");
            this.cbEnvironment.Name = "cbEnvironment";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // FrmPreferencias
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btCancela);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPreferencias";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
