/*
 * A dialog that shows this machine's ID and a key number in read-only boxes, and takes a token
 * typed into a masked box. When shown with ShowDialog, pressing OK or Enter closes it with
 * DialogResult.OK. The caller then reads the token back through Token or TokenString, and the key
 * number through IDMaq.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace DorviNia

{
    public class frmToken : System.Windows.Forms.Form
    {

        /// <summary>
        /// Held from the constructor until OnLoad copies it into tbTokenCheck.
        /// </summary>
        string TokenCheckNumber;
        private System.Windows.Forms.TextBox tbToken;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox tbTokenCheck;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.Label label3;
        private System.ComponentModel.IContainer components = null;

        public frmToken(string TokenCheckNumber)
        {
            InitializeComponent();
            this.TokenCheckNumber = TokenCheckNumber;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both boxes are disabled after filling, so IDMaq always reads back the constructor's
            // key number.
            tbID.Text = LockFileInfo.GenerateComputerID;
            tbID.Enabled = false;
            tbTokenCheck.Text = TokenCheckNumber;
            tbTokenCheck.Enabled = false;
        }
        internal double IDMaq
        {
            get
            {
                return Convert.ToDouble(tbTokenCheck.Text);
            }
        }
        internal double Token
        {
            get
            {
                double value;
                // Any parse failure yields 0: "abc" returns 0, the same as a typed "0".
                // TokenString gives the raw text instead.
                try { value = Convert.ToDouble(tbToken.Text); }
                catch { value = 0; }
                return value;
            }
        }
        public string TokenString { get { return tbToken.Text; } }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmToken));
            tbToken = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            tbTokenCheck = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            tbID = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // tbToken
            // 
            tbToken.Location = new System.Drawing.Point(76, 59);
            tbToken.Margin = new System.Windows.Forms.Padding(2);
            tbToken.Name = "tbToken";
            tbToken.PasswordChar = '*';
            tbToken.Size = new System.Drawing.Size(236, 20);
            tbToken.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 63);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(38, 13);
            label1.TabIndex = 1;
            label1.Text = "Token";
            // 
            // button1
            // 
            button1.AllowDrop = true;
            button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            button1.Location = new System.Drawing.Point(256, 83);
            button1.Margin = new System.Windows.Forms.Padding(2);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(56, 19);
            button1.TabIndex = 2;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            // 
            // tbTokenCheck
            // 
            tbTokenCheck.Location = new System.Drawing.Point(76, 35);
            tbTokenCheck.Margin = new System.Windows.Forms.Padding(2);
            tbTokenCheck.Name = "tbTokenCheck";
            tbTokenCheck.Size = new System.Drawing.Size(236, 20);
            tbTokenCheck.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(7, 39);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(63, 13);
            label2.TabIndex = 4;
            label2.Text = "Key number";
            // 
            // tbID
            // 
            tbID.Location = new System.Drawing.Point(76, 11);
            tbID.Name = "tbID";
            tbID.Size = new System.Drawing.Size(236, 20);
            tbID.TabIndex = 5;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(7, 15);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(18, 13);
            label3.TabIndex = 6;
            label3.Text = "ID";
            // 
            // frmToken
            // 
            AcceptButton = button1;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(324, 111);
            Controls.Add(label3);
            Controls.Add(tbID);
            Controls.Add(label2);
            Controls.Add(tbTokenCheck);
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(tbToken);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmToken";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "TOKEN";
            ResumeLayout(false);
            PerformLayout();
        }
    }

}
