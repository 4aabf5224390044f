namespace TkWelds
{
    partial class FrmShowWeldsCreated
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
            this.listBoxWelds = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxWelds
            // 
            this.listBoxWelds.FormattingEnabled = true;
            this.listBoxWelds.Location = new System.Drawing.Point(10, 11);
            this.listBoxWelds.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.listBoxWelds.Name = "listBoxWelds";
            this.listBoxWelds.Size = new System.Drawing.Size(104, 186);
            this.listBoxWelds.TabIndex = 0;
            this.listBoxWelds.SelectedIndexChanged += new System.EventHandler(this.ListBoxWelds_SelectedIndexChanged);
            // 
            // FrmShowWeldsCreated
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 206);
            this.Controls.Add(this.listBoxWelds);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "FrmShowWeldsCreated";
            this.Text = "FrmShowWeldsCreated";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listBoxWelds;
    }
}
