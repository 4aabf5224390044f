namespace DorviNia
{
    partial class frmRegisterSerialKey
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbSerialKey;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;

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
            label1 = new System.Windows.Forms.Label();
            tbSerialKey = new System.Windows.Forms.TextBox();
            btOK = new System.Windows.Forms.Button();
            btCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(9, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(55, 13);
            label1.TabIndex = 0;
            label1.Text = "Serial key";
            // 
            // tbSerialKey
            // 
            tbSerialKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            tbSerialKey.Location = new System.Drawing.Point(76, 12);
            tbSerialKey.MaxLength = 29;
            tbSerialKey.Name = "tbSerialKey";
            tbSerialKey.Size = new System.Drawing.Size(236, 20);
            tbSerialKey.TabIndex = 1;
            // 
            // btOK
            // 
            btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btOK.Location = new System.Drawing.Point(176, 42);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(65, 23);
            btOK.TabIndex = 2;
            btOK.Text = "OK";
            btOK.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btCancel.Location = new System.Drawing.Point(247, 42);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(65, 23);
            btCancel.TabIndex = 3;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            // 
            // frmRegisterSerialKey
            // 
            AcceptButton = btOK;
            CancelButton = btCancel;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(324, 76);
            Controls.Add(btCancel);
            Controls.Add(btOK);
            Controls.Add(tbSerialKey);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmRegisterSerialKey";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Register serial key";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
