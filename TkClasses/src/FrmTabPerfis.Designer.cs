namespace TkClasses
{
    partial class FrmTabPerfis
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTabPerfis));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbLenght6 = new System.Windows.Forms.Label();
            this.lbMed6 = new System.Windows.Forms.Label();
            this.tbMed6 = new System.Windows.Forms.TextBox();
            this.lbLenght5 = new System.Windows.Forms.Label();
            this.lbMed5 = new System.Windows.Forms.Label();
            this.tbMed5 = new System.Windows.Forms.TextBox();
            this.lbLenght4 = new System.Windows.Forms.Label();
            this.lbLenght3 = new System.Windows.Forms.Label();
            this.lbLenght2 = new System.Windows.Forms.Label();
            this.lbLenght1 = new System.Windows.Forms.Label();
            this.lbArea = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbArea = new System.Windows.Forms.TextBox();
            this.cbTipoLaminado = new System.Windows.Forms.ComboBox();
            this.btNovo = new System.Windows.Forms.Button();
            this.cbTipoBit = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btExcluir = new System.Windows.Forms.Button();
            this.btAlterar = new System.Windows.Forms.Button();
            this.lbMed4 = new System.Windows.Forms.Label();
            this.lbMed3 = new System.Windows.Forms.Label();
            this.lbMed2 = new System.Windows.Forms.Label();
            this.lbMed1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbMed4 = new System.Windows.Forms.TextBox();
            this.tbMed3 = new System.Windows.Forms.TextBox();
            this.tbMed2 = new System.Windows.Forms.TextBox();
            this.tbMed1 = new System.Windows.Forms.TextBox();
            this.tbBit = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancela = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.lbParametrico = new System.Windows.Forms.Label();
            this.lbParametrico2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbLenght6);
            this.groupBox1.Controls.Add(this.lbMed6);
            this.groupBox1.Controls.Add(this.tbMed6);
            this.groupBox1.Controls.Add(this.lbLenght5);
            this.groupBox1.Controls.Add(this.lbMed5);
            this.groupBox1.Controls.Add(this.tbMed5);
            this.groupBox1.Controls.Add(this.lbLenght4);
            this.groupBox1.Controls.Add(this.lbLenght3);
            this.groupBox1.Controls.Add(this.lbLenght2);
            this.groupBox1.Controls.Add(this.lbLenght1);
            this.groupBox1.Controls.Add(this.lbArea);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbArea);
            this.groupBox1.Controls.Add(this.cbTipoLaminado);
            this.groupBox1.Controls.Add(this.btNovo);
            this.groupBox1.Controls.Add(this.cbTipoBit);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btExcluir);
            this.groupBox1.Controls.Add(this.btAlterar);
            this.groupBox1.Controls.Add(this.lbMed4);
            this.groupBox1.Controls.Add(this.lbMed3);
            this.groupBox1.Controls.Add(this.lbMed2);
            this.groupBox1.Controls.Add(this.lbMed1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbMed4);
            this.groupBox1.Controls.Add(this.tbMed3);
            this.groupBox1.Controls.Add(this.tbMed2);
            this.groupBox1.Controls.Add(this.tbMed1);
            this.groupBox1.Controls.Add(this.tbBit);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lbLenght6
            // 
            resources.ApplyResources(this.lbLenght6, "lbLenght6");
            this.lbLenght6.Name = "lbLenght6";
            // 
            // lbMed6
            // 
            resources.ApplyResources(this.lbMed6, "lbMed6");
            this.lbMed6.Name = "lbMed6";
            // 
            // tbMed6
            // 
            resources.ApplyResources(this.tbMed6, "tbMed6");
            this.tbMed6.Name = "tbMed6";
            // 
            // lbLenght5
            // 
            resources.ApplyResources(this.lbLenght5, "lbLenght5");
            this.lbLenght5.Name = "lbLenght5";
            // 
            // lbMed5
            // 
            resources.ApplyResources(this.lbMed5, "lbMed5");
            this.lbMed5.Name = "lbMed5";
            // 
            // tbMed5
            // 
            resources.ApplyResources(this.tbMed5, "tbMed5");
            this.tbMed5.Name = "tbMed5";
            // 
            // lbLenght4
            // 
            resources.ApplyResources(this.lbLenght4, "lbLenght4");
            this.lbLenght4.Name = "lbLenght4";
            // 
            // lbLenght3
            // 
            resources.ApplyResources(this.lbLenght3, "lbLenght3");
            this.lbLenght3.Name = "lbLenght3";
            // 
            // lbLenght2
            // 
            resources.ApplyResources(this.lbLenght2, "lbLenght2");
            this.lbLenght2.Name = "lbLenght2";
            // 
            // lbLenght1
            // 
            resources.ApplyResources(this.lbLenght1, "lbLenght1");
            this.lbLenght1.Name = "lbLenght1";
            // 
            // lbArea
            // 
            resources.ApplyResources(this.lbArea, "lbArea");
            this.lbArea.Name = "lbArea";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbArea
            // 
            resources.ApplyResources(this.tbArea, "tbArea");
            this.tbArea.Name = "tbArea";
            // 
            // cbTipoLaminado
            // 
            this.cbTipoLaminado.FormattingEnabled = true;
            resources.ApplyResources(this.cbTipoLaminado, "cbTipoLaminado");
            this.cbTipoLaminado.Name = "cbTipoLaminado";
            // 
            // btNovo
            // 
            resources.ApplyResources(this.btNovo, "btNovo");
            this.btNovo.Name = "btNovo";
            this.btNovo.UseVisualStyleBackColor = true;
            this.btNovo.Click += new System.EventHandler(this.btNovo_Click);
            // 
            // cbTipoBit
            // 
            this.cbTipoBit.FormattingEnabled = true;
            resources.ApplyResources(this.cbTipoBit, "cbTipoBit");
            this.cbTipoBit.Name = "cbTipoBit";
            this.cbTipoBit.SelectedIndexChanged += new System.EventHandler(this.cbTipoBit_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btExcluir
            // 
            resources.ApplyResources(this.btExcluir, "btExcluir");
            this.btExcluir.Name = "btExcluir";
            this.btExcluir.UseVisualStyleBackColor = true;
            this.btExcluir.Click += new System.EventHandler(this.btExcluir_Click);
            // 
            // btAlterar
            // 
            resources.ApplyResources(this.btAlterar, "btAlterar");
            this.btAlterar.Name = "btAlterar";
            this.btAlterar.UseVisualStyleBackColor = true;
            this.btAlterar.Click += new System.EventHandler(this.btAlterar_Click);
            // 
            // lbMed4
            // 
            resources.ApplyResources(this.lbMed4, "lbMed4");
            this.lbMed4.Name = "lbMed4";
            // 
            // lbMed3
            // 
            resources.ApplyResources(this.lbMed3, "lbMed3");
            this.lbMed3.Name = "lbMed3";
            // 
            // lbMed2
            // 
            resources.ApplyResources(this.lbMed2, "lbMed2");
            this.lbMed2.Name = "lbMed2";
            // 
            // lbMed1
            // 
            resources.ApplyResources(this.lbMed1, "lbMed1");
            this.lbMed1.Name = "lbMed1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbMed4
            // 
            resources.ApplyResources(this.tbMed4, "tbMed4");
            this.tbMed4.Name = "tbMed4";
            // 
            // tbMed3
            // 
            resources.ApplyResources(this.tbMed3, "tbMed3");
            this.tbMed3.Name = "tbMed3";
            // 
            // tbMed2
            // 
            resources.ApplyResources(this.tbMed2, "tbMed2");
            this.tbMed2.Name = "tbMed2";
            // 
            // tbMed1
            // 
            resources.ApplyResources(this.tbMed1, "tbMed1");
            this.tbMed1.Name = "tbMed1";
            // 
            // tbBit
            // 
            resources.ApplyResources(this.tbBit, "tbBit");
            this.tbBit.Name = "tbBit";
            this.tbBit.Leave += new System.EventHandler(this.tbBit_Leave);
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
            // treeView1
            // 
            this.treeView1.HideSelection = false;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterCheck);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterSelect);
            // 
            // lbParametrico
            // 
            resources.ApplyResources(this.lbParametrico, "lbParametrico");
            this.lbParametrico.Name = "lbParametrico";
            // 
            // lbParametrico2
            // 
            resources.ApplyResources(this.lbParametrico2, "lbParametrico2");
            this.lbParametrico2.Name = "lbParametrico2";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbParametrico2);
            this.groupBox2.Controls.Add(this.lbParametrico);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // FrmTabPerfis
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancela;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btCancela);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTabPerfis";
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTabPerfis_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btExcluir;
        private System.Windows.Forms.Button btAlterar;
        private System.Windows.Forms.Label lbMed4;
        private System.Windows.Forms.Label lbMed3;
        private System.Windows.Forms.Label lbMed2;
        private System.Windows.Forms.Label lbMed1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbMed4;
        private System.Windows.Forms.TextBox tbMed3;
        private System.Windows.Forms.TextBox tbMed2;
        private System.Windows.Forms.TextBox tbMed1;
        private System.Windows.Forms.TextBox tbBit;
        private System.Windows.Forms.ComboBox cbTipoBit;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancela;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btNovo;
        private System.Windows.Forms.ComboBox cbTipoLaminado;
        private System.Windows.Forms.Label lbLenght4;
        private System.Windows.Forms.Label lbLenght3;
        private System.Windows.Forms.Label lbLenght2;
        private System.Windows.Forms.Label lbLenght1;
        private System.Windows.Forms.Label lbArea;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbArea;
        private System.Windows.Forms.Label lbLenght6;
        private System.Windows.Forms.Label lbMed6;
        private System.Windows.Forms.TextBox tbMed6;
        private System.Windows.Forms.Label lbLenght5;
        private System.Windows.Forms.Label lbMed5;
        private System.Windows.Forms.TextBox tbMed5;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Label lbParametrico;
        private System.Windows.Forms.Label lbParametrico2;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
