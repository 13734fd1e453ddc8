namespace be.cyladex.prosoft.forms
{
    partial class FormOutputDef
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
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblAddressValue = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.nudCount = new System.Windows.Forms.NumericUpDown();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlOutputs = new System.Windows.Forms.Panel();
            this.outputLoadList1 = new be.cyladex.prosoft.forms.gui.OutputLoadList();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlOutputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbGeneral
            // 
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblAddress);
            this.grbGeneral.Controls.Add(this.lblAddressValue);
            this.grbGeneral.Controls.Add(this.lblCount);
            this.grbGeneral.Controls.Add(this.nudCount);
            this.grbGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbGeneral.Location = new System.Drawing.Point(0, 0);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.Size = new System.Drawing.Size(760, 107);
            this.grbGeneral.TabStop = false;
            this.grbGeneral.Text = "Interface";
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
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(12, 50);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Text = "Address";
            // 
            // lblAddressValue
            // 
            this.lblAddressValue.Location = new System.Drawing.Point(150, 50);
            this.lblAddressValue.Name = "lblAddressValue";
            this.lblAddressValue.Size = new System.Drawing.Size(300, 21);
            this.lblAddressValue.Text = "";
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(12, 77);
            this.lblCount.Name = "lblCount";
            this.lblCount.Text = "Number of outputs";
            // 
            // nudCount
            // 
            this.nudCount.Location = new System.Drawing.Point(150, 74);
            this.nudCount.Name = "nudCount";
            this.nudCount.Size = new System.Drawing.Size(70, 21);
            this.nudCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudCount.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            // 
            // pnlOutputs
            // 
            this.pnlOutputs.AutoScroll = true;
            this.pnlOutputs.Controls.Add(this.outputLoadList1);
            this.pnlOutputs.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlOutputs.Name = "pnlOutputs";
            this.pnlOutputs.Size = new System.Drawing.Size(490, 440);
            // 
            // outputLoadList1
            // 
            this.outputLoadList1.Location = new System.Drawing.Point(6, 6);
            this.outputLoadList1.Name = "outputLoadList1";
            this.outputLoadList1.Size = new System.Drawing.Size(478, 420);
            // 
            // pnlOptions
            // 
            this.pnlOptions.AutoScroll = true;
            this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Padding = new System.Windows.Forms.Padding(6);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.okCancelPanel1);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(760, 40);
            // 
            // okCancelPanel1
            // 
            this.okCancelPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okCancelPanel1.Location = new System.Drawing.Point(539, 4);
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.Size = new System.Drawing.Size(209, 31);
            // 
            // FormOutputDef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 700);
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.pnlOutputs);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.grbGeneral);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FormOutputDef";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Output interface";
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlOutputs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblAddressValue;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.NumericUpDown nudCount;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlOutputs;
        private be.cyladex.prosoft.forms.gui.OutputLoadList outputLoadList1;
        private System.Windows.Forms.Panel pnlOptions;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
