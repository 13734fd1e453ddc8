namespace be.cyladex.prosoft.forms
{
    partial class FormCalculation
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
            this.lblCount = new System.Windows.Forms.Label();
            this.nudCount = new System.Windows.Forms.NumericUpDown();
            this.flpFunctions = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbGeneral
            // 
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblCount);
            this.grbGeneral.Controls.Add(this.nudCount);
            this.grbGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbGeneral.Location = new System.Drawing.Point(0, 0);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.Size = new System.Drawing.Size(560, 80);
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
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(12, 50);
            this.lblCount.Name = "lblCount";
            this.lblCount.Text = "Number of function sets";
            // 
            // nudCount
            // 
            this.nudCount.Location = new System.Drawing.Point(150, 47);
            this.nudCount.Name = "nudCount";
            this.nudCount.Size = new System.Drawing.Size(70, 21);
            this.nudCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCount.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            // 
            // flpFunctions
            // 
            this.flpFunctions.AutoScroll = true;
            this.flpFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpFunctions.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpFunctions.Location = new System.Drawing.Point(0, 80);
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
            // FormCalculation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 520);
            this.Controls.Add(this.flpFunctions);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.grbGeneral);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FormCalculation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calculation";
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.NumericUpDown nudCount;
        private System.Windows.Forms.FlowLayoutPanel flpFunctions;
        private System.Windows.Forms.Panel pnlButtons;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
