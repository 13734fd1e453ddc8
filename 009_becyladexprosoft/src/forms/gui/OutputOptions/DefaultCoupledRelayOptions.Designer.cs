namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    partial class DefaultCoupledRelayOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.txbPower = new System.Windows.Forms.TextBox();
            this.lblPower = new System.Windows.Forms.Label();
            this.chbNormalDimmer = new System.Windows.Forms.RadioButton();
            this.chbFluorescent = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // txbPower
            // 
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 68;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            // 
            // lblPower
            // 
            this.lblPower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.TabIndex = 67;
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chbNormalDimmer
            // 
            this.chbNormalDimmer.AutoSize = true;
            this.chbNormalDimmer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbNormalDimmer.Location = new System.Drawing.Point(3, 80);
            this.chbNormalDimmer.Name = "chbNormalDimmer";
            this.chbNormalDimmer.Size = new System.Drawing.Size(176, 17);
            this.chbNormalDimmer.TabIndex = 70;
            this.chbNormalDimmer.Text = "Dimmer (0-10V) and Relay (10A)";
            this.chbNormalDimmer.UseVisualStyleBackColor = true;
            this.chbNormalDimmer.CheckedChanged += new System.EventHandler(this.chbNormalDimmer_CheckedChanged);
            // 
            // chbFluorescent
            // 
            this.chbFluorescent.AutoSize = true;
            this.chbFluorescent.Checked = true;
            this.chbFluorescent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbFluorescent.Location = new System.Drawing.Point(3, 56);
            this.chbFluorescent.Name = "chbFluorescent";
            this.chbFluorescent.Size = new System.Drawing.Size(155, 17);
            this.chbFluorescent.TabIndex = 69;
            this.chbFluorescent.TabStop = true;
            this.chbFluorescent.Text = "Fluorescent Dimmer (1-10V)";
            this.chbFluorescent.UseVisualStyleBackColor = true;
            this.chbFluorescent.CheckedChanged += new System.EventHandler(this.chbFluorescent_CheckedChanged);
            // 
            // DefaultCoupledRelayOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chbNormalDimmer);
            this.Controls.Add(this.chbFluorescent);
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Name = "DefaultCoupledRelayOptions";
            this.Size = new System.Drawing.Size(496, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;
        private System.Windows.Forms.RadioButton chbNormalDimmer;
        private System.Windows.Forms.RadioButton chbFluorescent;
    }
}
