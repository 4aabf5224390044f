namespace DorviNia
{
    partial class frmShowServerMessage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbMessage;
        private System.Windows.Forms.CheckBox cbDoNotShowAgain;
        private System.Windows.Forms.Button btOK;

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
            tbMessage = new System.Windows.Forms.TextBox();
            cbDoNotShowAgain = new System.Windows.Forms.CheckBox();
            btOK = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // tbMessage
            // 
            tbMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tbMessage.Location = new System.Drawing.Point(12, 12);
            tbMessage.Multiline = true;
            tbMessage.Name = "tbMessage";
            tbMessage.ReadOnly = true;
            tbMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            tbMessage.Size = new System.Drawing.Size(400, 180);
            tbMessage.TabIndex = 0;
            tbMessage.TabStop = false;
            // 
            // cbDoNotShowAgain
            // 
            cbDoNotShowAgain.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbDoNotShowAgain.AutoSize = true;
            cbDoNotShowAgain.Location = new System.Drawing.Point(12, 204);
            cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            cbDoNotShowAgain.Size = new System.Drawing.Size(160, 17);
            cbDoNotShowAgain.TabIndex = 1;
            cbDoNotShowAgain.Text = "Do not show this message again";
            cbDoNotShowAgain.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btOK.Location = new System.Drawing.Point(337, 200);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(75, 23);
            btOK.TabIndex = 2;
            btOK.Text = "OK";
            btOK.UseVisualStyleBackColor = true;
            // 
            // frmShowServerMessage
            // 
            AcceptButton = btOK;
            CancelButton = btOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(424, 235);
            Controls.Add(btOK);
            Controls.Add(cbDoNotShowAgain);
            Controls.Add(tbMessage);
            MinimizeBox = false;
            Name = "frmShowServerMessage";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Message";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
