namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    partial class ucTestIR
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlInterface = new System.Windows.Forms.FlowLayoutPanel();
            this.lblInterface = new System.Windows.Forms.Label();
            this.cmbInterfaces = new System.Windows.Forms.ComboBox();
            this.lblState = new System.Windows.Forms.Label();
            this.pnlInterface.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlInterface
            // 
            this.pnlInterface.AutoSize = true;
            this.pnlInterface.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlInterface.Controls.Add(this.lblInterface);
            this.pnlInterface.Controls.Add(this.cmbInterfaces);
            this.pnlInterface.Controls.Add(this.lblState);
            this.pnlInterface.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInterface.Location = new System.Drawing.Point(0, 31);
            this.pnlInterface.Name = "pnlInterface";
            this.pnlInterface.Size = new System.Drawing.Size(560, 27);
            this.pnlInterface.TabIndex = 1;
            this.pnlInterface.WrapContents = false;
            // 
            // lblInterface
            // 
            this.lblInterface.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInterface.AutoSize = true;
            this.lblInterface.Location = new System.Drawing.Point(3, 7);
            this.lblInterface.Name = "lblInterface";
            this.lblInterface.Size = new System.Drawing.Size(63, 13);
            this.lblInterface.TabIndex = 0;
            this.lblInterface.Text = "IR interface";
            // 
            // cmbInterfaces
            // 
            this.cmbInterfaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInterfaces.FormattingEnabled = true;
            this.cmbInterfaces.Location = new System.Drawing.Point(72, 3);
            this.cmbInterfaces.Name = "cmbInterfaces";
            this.cmbInterfaces.Size = new System.Drawing.Size(200, 21);
            this.cmbInterfaces.TabIndex = 1;
            this.cmbInterfaces.SelectedIndexChanged += new System.EventHandler(this.cmbInterfaces_SelectedIndexChanged);
            // 
            // lblState
            // 
            this.lblState.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(278, 7);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(0, 13);
            this.lblState.TabIndex = 2;
            // 
            // ucTestIR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlInterface);
            this.Name = "ucTestIR";
            this.Size = new System.Drawing.Size(560, 60);
            this.pnlInterface.ResumeLayout(false);
            this.pnlInterface.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlInterface;
        private System.Windows.Forms.Label lblInterface;
        private System.Windows.Forms.ComboBox cmbInterfaces;
        private System.Windows.Forms.Label lblState;
    }
}
