namespace TsDraft
{
    partial class frmOsnap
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOsnap));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkPerp = new System.Windows.Forms.CheckBox();
            this.checkSpecial = new System.Windows.Forms.CheckBox();
            this.checkNear = new System.Windows.Forms.CheckBox();
            this.checkInt = new System.Windows.Forms.CheckBox();
            this.checkQuad = new System.Windows.Forms.CheckBox();
            this.checkCenter = new System.Windows.Forms.CheckBox();
            this.checkMid = new System.Windows.Forms.CheckBox();
            this.checkEnd = new System.Windows.Forms.CheckBox();
            this.checkPoint = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancela = new System.Windows.Forms.Button();
            this.btTodos = new System.Windows.Forms.Button();
            this.btNenhum = new System.Windows.Forms.Button();
            this.checkFreePoints = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkPerp);
            this.groupBox1.Controls.Add(this.checkSpecial);
            this.groupBox1.Controls.Add(this.checkNear);
            this.groupBox1.Controls.Add(this.checkInt);
            this.groupBox1.Controls.Add(this.checkQuad);
            this.groupBox1.Controls.Add(this.checkCenter);
            this.groupBox1.Controls.Add(this.checkMid);
            this.groupBox1.Controls.Add(this.checkEnd);
            this.groupBox1.Controls.Add(this.checkPoint);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(158, 283);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Osnap Points";
            // 
            // checkPerp
            // 
            this.checkPerp.AutoSize = true;
            this.checkPerp.Location = new System.Drawing.Point(7, 246);
            this.checkPerp.Name = "checkPerp";
            this.checkPerp.Size = new System.Drawing.Size(119, 21);
            this.checkPerp.TabIndex = 8;
            this.checkPerp.Text = "Perpend point";
            this.checkPerp.UseVisualStyleBackColor = true;
            // 
            // checkSpecial
            // 
            this.checkSpecial.AutoSize = true;
            this.checkSpecial.Location = new System.Drawing.Point(7, 218);
            this.checkSpecial.Name = "checkSpecial";
            this.checkSpecial.Size = new System.Drawing.Size(111, 21);
            this.checkSpecial.TabIndex = 7;
            this.checkSpecial.Text = "Special point";
            this.checkSpecial.UseVisualStyleBackColor = true;
            // 
            // checkNear
            // 
            this.checkNear.AutoSize = true;
            this.checkNear.Location = new System.Drawing.Point(7, 190);
            this.checkNear.Name = "checkNear";
            this.checkNear.Size = new System.Drawing.Size(96, 21);
            this.checkNear.TabIndex = 6;
            this.checkNear.Text = "Near point";
            this.checkNear.UseVisualStyleBackColor = true;
            // 
            // checkInt
            // 
            this.checkInt.AutoSize = true;
            this.checkInt.Location = new System.Drawing.Point(7, 162);
            this.checkInt.Name = "checkInt";
            this.checkInt.Size = new System.Drawing.Size(115, 21);
            this.checkInt.TabIndex = 5;
            this.checkInt.Text = "Intersec point";
            this.checkInt.UseVisualStyleBackColor = true;
            // 
            // checkQuad
            // 
            this.checkQuad.AutoSize = true;
            this.checkQuad.Location = new System.Drawing.Point(7, 134);
            this.checkQuad.Name = "checkQuad";
            this.checkQuad.Size = new System.Drawing.Size(100, 21);
            this.checkQuad.TabIndex = 4;
            this.checkQuad.Text = "Quad point";
            this.checkQuad.UseVisualStyleBackColor = true;
            // 
            // checkCenter
            // 
            this.checkCenter.AutoSize = true;
            this.checkCenter.Location = new System.Drawing.Point(7, 106);
            this.checkCenter.Name = "checkCenter";
            this.checkCenter.Size = new System.Drawing.Size(107, 21);
            this.checkCenter.TabIndex = 3;
            this.checkCenter.Text = "Center point";
            this.checkCenter.UseVisualStyleBackColor = true;
            // 
            // checkMid
            // 
            this.checkMid.AutoSize = true;
            this.checkMid.Location = new System.Drawing.Point(7, 78);
            this.checkMid.Name = "checkMid";
            this.checkMid.Size = new System.Drawing.Size(87, 21);
            this.checkMid.TabIndex = 2;
            this.checkMid.Text = "Mid point";
            this.checkMid.UseVisualStyleBackColor = true;
            // 
            // checkEnd
            // 
            this.checkEnd.AutoSize = true;
            this.checkEnd.Location = new System.Drawing.Point(7, 50);
            this.checkEnd.Name = "checkEnd";
            this.checkEnd.Size = new System.Drawing.Size(90, 21);
            this.checkEnd.TabIndex = 1;
            this.checkEnd.Text = "End point";
            this.checkEnd.UseVisualStyleBackColor = true;
            // 
            // checkPoint
            // 
            this.checkPoint.AutoSize = true;
            this.checkPoint.Location = new System.Drawing.Point(7, 22);
            this.checkPoint.Name = "checkPoint";
            this.checkPoint.Size = new System.Drawing.Size(62, 21);
            this.checkPoint.TabIndex = 0;
            this.checkPoint.Text = "Point";
            this.checkPoint.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(96, 364);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // btCancela
            // 
            this.btCancela.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancela.Location = new System.Drawing.Point(15, 364);
            this.btCancela.Name = "btCancela";
            this.btCancela.Size = new System.Drawing.Size(75, 23);
            this.btCancela.TabIndex = 2;
            this.btCancela.Text = "Cancela";
            this.btCancela.UseVisualStyleBackColor = true;
            // 
            // btTodos
            // 
            this.btTodos.Location = new System.Drawing.Point(96, 335);
            this.btTodos.Name = "btTodos";
            this.btTodos.Size = new System.Drawing.Size(75, 23);
            this.btTodos.TabIndex = 3;
            this.btTodos.Text = "Todos";
            this.btTodos.UseVisualStyleBackColor = true;
            this.btTodos.Click += new System.EventHandler(this.btTodos_Click);
            // 
            // btNenhum
            // 
            this.btNenhum.Location = new System.Drawing.Point(15, 335);
            this.btNenhum.Name = "btNenhum";
            this.btNenhum.Size = new System.Drawing.Size(75, 23);
            this.btNenhum.TabIndex = 4;
            this.btNenhum.Text = "Nenhum";
            this.btNenhum.UseVisualStyleBackColor = true;
            this.btNenhum.Click += new System.EventHandler(this.btNenhum_Click);
            // 
            // checkFreePoints
            // 
            this.checkFreePoints.AutoSize = true;
            this.checkFreePoints.Location = new System.Drawing.Point(20, 303);
            this.checkFreePoints.Name = "checkFreePoints";
            this.checkFreePoints.Size = new System.Drawing.Size(153, 21);
            this.checkFreePoints.TabIndex = 5;
            this.checkFreePoints.Text = "Aceita pontos livres";
            this.checkFreePoints.UseVisualStyleBackColor = true;
            // 
            // frmOsnap
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(186, 398);
            this.Controls.Add(this.checkFreePoints);
            this.Controls.Add(this.btNenhum);
            this.Controls.Add(this.btTodos);
            this.Controls.Add(this.btCancela);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOsnap";
            this.Text = "osnap Points";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkPerp;
        private System.Windows.Forms.CheckBox checkSpecial;
        private System.Windows.Forms.CheckBox checkNear;
        private System.Windows.Forms.CheckBox checkInt;
        private System.Windows.Forms.CheckBox checkQuad;
        private System.Windows.Forms.CheckBox checkCenter;
        private System.Windows.Forms.CheckBox checkMid;
        private System.Windows.Forms.CheckBox checkEnd;
        private System.Windows.Forms.CheckBox checkPoint;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancela;
        private System.Windows.Forms.Button btTodos;
        private System.Windows.Forms.Button btNenhum;
        private System.Windows.Forms.CheckBox checkFreePoints;
    }
}
