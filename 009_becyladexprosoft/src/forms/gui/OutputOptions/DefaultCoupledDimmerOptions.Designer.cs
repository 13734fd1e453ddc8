namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    partial class DefaultCoupledDimmerOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.nudMinDimLevel = new be.cyladex.nbtbase.usercontrols.TTNumericUpDown();
            this.lblMinDimLevel = new System.Windows.Forms.Label();
            this.chbNormalDimmer = new System.Windows.Forms.RadioButton();
            this.chbFluorescent = new System.Windows.Forms.RadioButton();
            this.txbPower = new System.Windows.Forms.TextBox();
            this.lblPower = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // nudMinDimLevel
            // 
            this.nudMinDimLevel.DecimalPlaces = 1;
            this.nudMinDimLevel.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMinDimLevel.Location = new System.Drawing.Point(406, 10);
            this.nudMinDimLevel.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nudMinDimLevel.Name = "nudMinDimLevel";
            this.nudMinDimLevel.Size = new System.Drawing.Size(83, 20);
            this.nudMinDimLevel.TabIndex = 62;
            this.nudMinDimLevel.Unit = "V";
            this.nudMinDimLevel.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudMinDimLevel.ValueChanged += new System.EventHandler(this.nudMinDimLevel_ValueChanged);
            this.nudMinDimLevel.VisibleChanged += new System.EventHandler(this.nudMinDimLevel_VisibleChanged);
            // 
            // lblMinDimLevel
            // 
            this.lblMinDimLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMinDimLevel.Location = new System.Drawing.Point(110, 14);
            this.lblMinDimLevel.Name = "lblMinDimLevel";
            this.lblMinDimLevel.Size = new System.Drawing.Size(265, 13);
            this.lblMinDimLevel.TabIndex = 61;
            this.lblMinDimLevel.Text = "Minimum DIM level:";
            this.lblMinDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chbNormalDimmer
            // 
            this.chbNormalDimmer.AutoSize = true;
            this.chbNormalDimmer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbNormalDimmer.Location = new System.Drawing.Point(3, 80);
            this.chbNormalDimmer.Name = "chbNormalDimmer";
            this.chbNormalDimmer.Size = new System.Drawing.Size(176, 17);
            this.chbNormalDimmer.TabIndex = 64;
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
            this.chbFluorescent.TabIndex = 63;
            this.chbFluorescent.TabStop = true;
            this.chbFluorescent.Text = "Fluorescent Dimmer (1-10V)";
            this.chbFluorescent.UseVisualStyleBackColor = true;
            this.chbFluorescent.CheckedChanged += new System.EventHandler(this.chbFluorescent_CheckedChanged);
            // 
            // txbPower
            // 
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 66;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            // 
            // lblPower
            // 
            this.lblPower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.TabIndex = 65;
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DefaultCoupledDimmerOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Controls.Add(this.chbNormalDimmer);
            this.Controls.Add(this.chbFluorescent);
            this.Controls.Add(this.nudMinDimLevel);
            this.Controls.Add(this.lblMinDimLevel);
            this.Name = "DefaultCoupledDimmerOptions";
            this.Size = new System.Drawing.Size(496, 100);
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private be.cyladex.nbtbase.usercontrols.TTNumericUpDown nudMinDimLevel;
        private System.Windows.Forms.Label lblMinDimLevel;
        private System.Windows.Forms.RadioButton chbNormalDimmer;
        private System.Windows.Forms.RadioButton chbFluorescent;
        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;
    }
}
