/*
 * A marquee progress window with a caller-given title and an optional Cancel button. Cancel never
 * closes the window; it only sets the static TkProgressBar.AskForCancel flag. Every close request
 * is refused, so the window has to be hidden or disposed from code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace DorviNia
{
    public class frmTkProgress : Form
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btCancel;
        private System.ComponentModel.IContainer components = null;

        public frmTkProgress(string titulo, bool canCancel)
        {
            InitializeComponent();
            Text = titulo;
            // Without the button, the window offers no user action at all.
            if (!canCancel) btCancel.Hide();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Marquee style needs no value updates; the speed is milliseconds between animation
            // steps.
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.MarqueeAnimationSpeed = 30;
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // This blocks the title-bar close and Close() calls alike.
            e.Cancel = true;
            base.OnClosing(e);
        }

        private void BtCancel_Click(object sender, EventArgs e)
        {
            TkProgressBar.AskForCancel = true;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTkProgress));
            progressBar1 = new System.Windows.Forms.ProgressBar();
            btCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // progressBar1
            // 
            progressBar1.Location = new System.Drawing.Point(13, 13);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(328, 23);
            progressBar1.TabIndex = 0;
            // 
            // btCancel
            // 
            btCancel.Location = new System.Drawing.Point(265, 43);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(75, 23);
            btCancel.TabIndex = 1;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            btCancel.Click += new System.EventHandler(BtCancel_Click);
            // 
            // frmTkProgress
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(353, 75);
            Controls.Add(btCancel);
            Controls.Add(progressBar1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTkProgress";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "frmProgress";
            ResumeLayout(false);
        }
    }

}
