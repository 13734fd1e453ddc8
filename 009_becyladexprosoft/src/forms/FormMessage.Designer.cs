namespace be.cyladex.prosoft.forms
{
    partial class FormMessage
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
            this.lblType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblText1 = new System.Windows.Forms.Label();
            this.txbText1 = new System.Windows.Forms.TextBox();
            this.lblText2 = new System.Windows.Forms.Label();
            this.txbText2 = new System.Windows.Forms.TextBox();
            this.lblBeeps = new System.Windows.Forms.Label();
            this.nudBeeps = new System.Windows.Forms.NumericUpDown();
            this.lblDisplays = new System.Windows.Forms.Label();
            this.clbDisplays = new System.Windows.Forms.CheckedListBox();
            this.lblEMail = new System.Windows.Forms.Label();
            this.txbEMail = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBeeps)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbGeneral
            // 
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblType);
            this.grbGeneral.Controls.Add(this.cmbType);
            this.grbGeneral.Controls.Add(this.lblText1);
            this.grbGeneral.Controls.Add(this.txbText1);
            this.grbGeneral.Controls.Add(this.lblText2);
            this.grbGeneral.Controls.Add(this.txbText2);
            this.grbGeneral.Controls.Add(this.lblBeeps);
            this.grbGeneral.Controls.Add(this.nudBeeps);
            this.grbGeneral.Controls.Add(this.lblDisplays);
            this.grbGeneral.Controls.Add(this.clbDisplays);
            this.grbGeneral.Controls.Add(this.lblEMail);
            this.grbGeneral.Controls.Add(this.txbEMail);
            this.grbGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbGeneral.Location = new System.Drawing.Point(0, 0);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.Size = new System.Drawing.Size(560, 386);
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
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 50);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Type";
            // 
            // cmbType
            // 
            this.cmbType.Location = new System.Drawing.Point(150, 47);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(250, 21);
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblText1
            // 
            this.lblText1.AutoSize = true;
            this.lblText1.Location = new System.Drawing.Point(12, 77);
            this.lblText1.Name = "lblText1";
            this.lblText1.Text = "Text";
            // 
            // txbText1
            // 
            this.txbText1.Location = new System.Drawing.Point(150, 74);
            this.txbText1.Name = "txbText1";
            this.txbText1.Size = new System.Drawing.Size(250, 21);
            // 
            // lblText2
            // 
            this.lblText2.AutoSize = true;
            this.lblText2.Location = new System.Drawing.Point(12, 104);
            this.lblText2.Name = "lblText2";
            this.lblText2.Text = "Second text";
            // 
            // txbText2
            // 
            this.txbText2.Location = new System.Drawing.Point(150, 101);
            this.txbText2.Name = "txbText2";
            this.txbText2.Multiline = true;
            this.txbText2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbText2.Size = new System.Drawing.Size(250, 44);
            // 
            // lblBeeps
            // 
            this.lblBeeps.AutoSize = true;
            this.lblBeeps.Location = new System.Drawing.Point(12, 154);
            this.lblBeeps.Name = "lblBeeps";
            this.lblBeeps.Text = "Beeps";
            // 
            // nudBeeps
            // 
            this.nudBeeps.Location = new System.Drawing.Point(150, 151);
            this.nudBeeps.Name = "nudBeeps";
            this.nudBeeps.Size = new System.Drawing.Size(70, 21);
            this.nudBeeps.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudBeeps.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // lblDisplays
            // 
            this.lblDisplays.AutoSize = true;
            this.lblDisplays.Location = new System.Drawing.Point(12, 181);
            this.lblDisplays.Name = "lblDisplays";
            this.lblDisplays.Text = "Shown on";
            // 
            // clbDisplays
            // 
            this.clbDisplays.Location = new System.Drawing.Point(150, 178);
            this.clbDisplays.Name = "clbDisplays";
            this.clbDisplays.Size = new System.Drawing.Size(250, 120);
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Location = new System.Drawing.Point(12, 307);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Text = "E-mail addresses";
            // 
            // txbEMail
            // 
            this.txbEMail.Location = new System.Drawing.Point(150, 304);
            this.txbEMail.Name = "txbEMail";
            this.txbEMail.Multiline = true;
            this.txbEMail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbEMail.Size = new System.Drawing.Size(250, 70);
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
            // FormMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 470);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.grbGeneral);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FormMessage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Message";
            ((System.ComponentModel.ISupportInitialize)(this.nudBeeps)).EndInit();
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblText1;
        private System.Windows.Forms.TextBox txbText1;
        private System.Windows.Forms.Label lblText2;
        private System.Windows.Forms.TextBox txbText2;
        private System.Windows.Forms.Label lblBeeps;
        private System.Windows.Forms.NumericUpDown nudBeeps;
        private System.Windows.Forms.Label lblDisplays;
        private System.Windows.Forms.CheckedListBox clbDisplays;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.TextBox txbEMail;
        private System.Windows.Forms.Panel pnlButtons;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
