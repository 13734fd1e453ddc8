namespace be.cyladex.prosoft.forms
{
    partial class FormCondition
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
            this.grbGeneral = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblLogic1 = new System.Windows.Forms.Label();
            this.nudLogic1 = new System.Windows.Forms.NumericUpDown();
            this.lblLogic2 = new System.Windows.Forms.Label();
            this.nudLogic2 = new System.Windows.Forms.NumericUpDown();
            this.lblLogic3 = new System.Windows.Forms.Label();
            this.nudLogic3 = new System.Windows.Forms.NumericUpDown();
            this.lblLogic4 = new System.Windows.Forms.Label();
            this.nudLogic4 = new System.Windows.Forms.NumericUpDown();
            this.lblLogic5 = new System.Windows.Forms.Label();
            this.nudLogic5 = new System.Windows.Forms.NumericUpDown();
            this.flpFunctions = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic5)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbGeneral
            // 
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblLogic1);
            this.grbGeneral.Controls.Add(this.nudLogic1);
            this.grbGeneral.Controls.Add(this.lblLogic2);
            this.grbGeneral.Controls.Add(this.nudLogic2);
            this.grbGeneral.Controls.Add(this.lblLogic3);
            this.grbGeneral.Controls.Add(this.nudLogic3);
            this.grbGeneral.Controls.Add(this.lblLogic4);
            this.grbGeneral.Controls.Add(this.nudLogic4);
            this.grbGeneral.Controls.Add(this.lblLogic5);
            this.grbGeneral.Controls.Add(this.nudLogic5);
            this.grbGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbGeneral.Location = new System.Drawing.Point(0, 0);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.Size = new System.Drawing.Size(560, 188);
            this.grbGeneral.TabStop = false;
            this.grbGeneral.Text = "General";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 23);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name";
            // 
            // txbName
            // 
            this.txbName.Location = new System.Drawing.Point(150, 20);
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(250, 21);
            // 
            // lblLogic1
            // 
            this.lblLogic1.AutoSize = true;
            this.lblLogic1.Location = new System.Drawing.Point(12, 50);
            this.lblLogic1.Name = "lblLogic1";
            this.lblLogic1.Text = "Logic of function 1";
            // 
            // nudLogic1
            // 
            this.nudLogic1.Location = new System.Drawing.Point(150, 47);
            this.nudLogic1.Name = "nudLogic1";
            this.nudLogic1.Size = new System.Drawing.Size(70, 21);
            this.nudLogic1.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudLogic1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // lblLogic2
            // 
            this.lblLogic2.AutoSize = true;
            this.lblLogic2.Location = new System.Drawing.Point(12, 77);
            this.lblLogic2.Name = "lblLogic2";
            this.lblLogic2.Text = "Logic of function 2";
            // 
            // nudLogic2
            // 
            this.nudLogic2.Location = new System.Drawing.Point(150, 74);
            this.nudLogic2.Name = "nudLogic2";
            this.nudLogic2.Size = new System.Drawing.Size(70, 21);
            this.nudLogic2.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudLogic2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // lblLogic3
            // 
            this.lblLogic3.AutoSize = true;
            this.lblLogic3.Location = new System.Drawing.Point(12, 104);
            this.lblLogic3.Name = "lblLogic3";
            this.lblLogic3.Text = "Logic of function 3";
            // 
            // nudLogic3
            // 
            this.nudLogic3.Location = new System.Drawing.Point(150, 101);
            this.nudLogic3.Name = "nudLogic3";
            this.nudLogic3.Size = new System.Drawing.Size(70, 21);
            this.nudLogic3.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudLogic3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // lblLogic4
            // 
            this.lblLogic4.AutoSize = true;
            this.lblLogic4.Location = new System.Drawing.Point(12, 131);
            this.lblLogic4.Name = "lblLogic4";
            this.lblLogic4.Text = "Logic of function 4";
            // 
            // nudLogic4
            // 
            this.nudLogic4.Location = new System.Drawing.Point(150, 128);
            this.nudLogic4.Name = "nudLogic4";
            this.nudLogic4.Size = new System.Drawing.Size(70, 21);
            this.nudLogic4.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudLogic4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // lblLogic5
            // 
            this.lblLogic5.AutoSize = true;
            this.lblLogic5.Location = new System.Drawing.Point(12, 158);
            this.lblLogic5.Name = "lblLogic5";
            this.lblLogic5.Text = "Logic of function 5";
            // 
            // nudLogic5
            // 
            this.nudLogic5.Location = new System.Drawing.Point(150, 155);
            this.nudLogic5.Name = "nudLogic5";
            this.nudLogic5.Size = new System.Drawing.Size(70, 21);
            this.nudLogic5.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudLogic5.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // flpFunctions
            // 
            this.flpFunctions.AutoScroll = true;
            this.flpFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpFunctions.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpFunctions.Location = new System.Drawing.Point(0, 188);
            this.flpFunctions.Name = "flpFunctions";
            this.flpFunctions.Padding = new System.Windows.Forms.Padding(6);
            this.flpFunctions.WrapContents = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.okCancelPanel1);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(560, 40);
            // 
            // okCancelPanel1
            // 
            this.okCancelPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okCancelPanel1.Location = new System.Drawing.Point(339, 4);
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.Size = new System.Drawing.Size(209, 31);
            // 
            // FormCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 560);
            this.Controls.Add(this.flpFunctions);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.grbGeneral);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FormCondition";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Condition";
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLogic5)).EndInit();
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblLogic1;
        private System.Windows.Forms.NumericUpDown nudLogic1;
        private System.Windows.Forms.Label lblLogic2;
        private System.Windows.Forms.NumericUpDown nudLogic2;
        private System.Windows.Forms.Label lblLogic3;
        private System.Windows.Forms.NumericUpDown nudLogic3;
        private System.Windows.Forms.Label lblLogic4;
        private System.Windows.Forms.NumericUpDown nudLogic4;
        private System.Windows.Forms.Label lblLogic5;
        private System.Windows.Forms.NumericUpDown nudLogic5;
        private System.Windows.Forms.FlowLayoutPanel flpFunctions;
        private System.Windows.Forms.Panel pnlButtons;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
