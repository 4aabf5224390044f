namespace TkWelds
{
    partial class FrmWeldTypeConfig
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWeldTypeConfig));
            this.cbWeldType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbMinAngle = new System.Windows.Forms.TextBox();
            this.tbMaxAngle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbMinSize = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbMaxSize = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbRefText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkHasPrefix = new System.Windows.Forms.CheckBox();
            this.btModify = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.tbDefaultAngle = new System.Windows.Forms.TextBox();
            this.tbDefaultSize = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbWeldType
            // 
            this.cbWeldType.FormattingEnabled = true;
            this.cbWeldType.Location = new System.Drawing.Point(117, 13);
            this.cbWeldType.Name = "cbWeldType";
            this.cbWeldType.Size = new System.Drawing.Size(303, 24);
            this.cbWeldType.TabIndex = 0;
            this.cbWeldType.SelectedIndexChanged += new System.EventHandler(this.cbWeldType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Weld type";
            // 
            // tbMinAngle
            // 
            this.tbMinAngle.Location = new System.Drawing.Point(117, 44);
            this.tbMinAngle.Name = "tbMinAngle";
            this.tbMinAngle.Size = new System.Drawing.Size(100, 22);
            this.tbMinAngle.TabIndex = 2;
            // 
            // tbMaxAngle
            // 
            this.tbMaxAngle.Location = new System.Drawing.Point(117, 73);
            this.tbMaxAngle.Name = "tbMaxAngle";
            this.tbMaxAngle.Size = new System.Drawing.Size(100, 22);
            this.tbMaxAngle.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 17);
            this.label2.TabIndex = 4;
            this.label2.Text = "Min. Angle";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 17);
            this.label3.TabIndex = 5;
            this.label3.Text = "Max Angle";
            // 
            // tbMinSize
            // 
            this.tbMinSize.Location = new System.Drawing.Point(320, 43);
            this.tbMinSize.Name = "tbMinSize";
            this.tbMinSize.Size = new System.Drawing.Size(100, 22);
            this.tbMinSize.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(226, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 17);
            this.label4.TabIndex = 7;
            this.label4.Text = "Min. Size";
            // 
            // tbMaxSize
            // 
            this.tbMaxSize.Location = new System.Drawing.Point(320, 72);
            this.tbMaxSize.Name = "tbMaxSize";
            this.tbMaxSize.Size = new System.Drawing.Size(100, 22);
            this.tbMaxSize.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(226, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 17);
            this.label5.TabIndex = 9;
            this.label5.Text = "Max Size";
            // 
            // tbRefText
            // 
            this.tbRefText.Location = new System.Drawing.Point(143, 130);
            this.tbRefText.Name = "tbRefText";
            this.tbRefText.Size = new System.Drawing.Size(277, 22);
            this.tbRefText.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 17);
            this.label6.TabIndex = 11;
            this.label6.Text = "Ref. Text Contains";
            // 
            // checkHasPrefix
            // 
            this.checkHasPrefix.AutoSize = true;
            this.checkHasPrefix.Location = new System.Drawing.Point(13, 158);
            this.checkHasPrefix.Name = "checkHasPrefix";
            this.checkHasPrefix.Size = new System.Drawing.Size(183, 21);
            this.checkHasPrefix.TabIndex = 12;
            this.checkHasPrefix.Text = "It must have a Prefix text";
            this.checkHasPrefix.UseVisualStyleBackColor = true;
            // 
            // btModify
            // 
            this.btModify.Location = new System.Drawing.Point(345, 191);
            this.btModify.Name = "btModify";
            this.btModify.Size = new System.Drawing.Size(75, 23);
            this.btModify.TabIndex = 13;
            this.btModify.Text = "Modify";
            this.btModify.UseVisualStyleBackColor = true;
            this.btModify.Click += new System.EventHandler(this.BtModify_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(264, 191);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 14;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // tbDefaultAngle
            // 
            this.tbDefaultAngle.Location = new System.Drawing.Point(117, 102);
            this.tbDefaultAngle.Name = "tbDefaultAngle";
            this.tbDefaultAngle.Size = new System.Drawing.Size(100, 22);
            this.tbDefaultAngle.TabIndex = 15;
            // 
            // tbDefaultSize
            // 
            this.tbDefaultSize.Location = new System.Drawing.Point(320, 101);
            this.tbDefaultSize.Name = "tbDefaultSize";
            this.tbDefaultSize.Size = new System.Drawing.Size(100, 22);
            this.tbDefaultSize.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 105);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(93, 17);
            this.label7.TabIndex = 17;
            this.label7.Text = "Default Angle";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(226, 104);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(84, 17);
            this.label8.TabIndex = 18;
            this.label8.Text = "Default Size";
            // 
            // FrmWeldTypeConfig
            // 
            this.AcceptButton = this.btModify;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 224);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbDefaultSize);
            this.Controls.Add(this.tbDefaultAngle);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btModify);
            this.Controls.Add(this.checkHasPrefix);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbRefText);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbMaxSize);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbMinSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbMaxAngle);
            this.Controls.Add(this.tbMinAngle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbWeldType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWeldTypeConfig";
            this.Text = "Weld Type Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbWeldType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbMinAngle;
        private System.Windows.Forms.TextBox tbMaxAngle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbMinSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbMaxSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbRefText;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkHasPrefix;
        private System.Windows.Forms.Button btModify;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.TextBox tbDefaultAngle;
        private System.Windows.Forms.TextBox tbDefaultSize;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
    }
}
