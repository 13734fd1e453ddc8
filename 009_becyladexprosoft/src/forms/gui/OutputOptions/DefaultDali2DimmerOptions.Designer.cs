namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    partial class DefaultDali2DimmerOptions
    {
        /// <summary> 
        /// Vereist ontwerpvariabele.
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
            this.chkRgbSupport = new System.Windows.Forms.CheckBox();
            this.chkCtSupport = new System.Windows.Forms.CheckBox();
            this.pnlTcOptions = new System.Windows.Forms.Panel();
            this.txtMaximum = new System.Windows.Forms.TextBox();
            this.lblMaximum = new System.Windows.Forms.Label();
            this.txtMinimum = new System.Windows.Forms.TextBox();
            this.lblMinimum = new System.Windows.Forms.Label();
            this.chkCTCoption = new System.Windows.Forms.CheckBox();
            this.pnlTcOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkRgbSupport
            // 
            this.chkRgbSupport.AutoSize = true;
            this.chkRgbSupport.Location = new System.Drawing.Point(4, 4);
            this.chkRgbSupport.Name = "chkRgbSupport";
            this.chkRgbSupport.Size = new System.Drawing.Size(99, 17);
            this.chkRgbSupport.TabIndex = 0;
            this.chkRgbSupport.Text = "RGB supported";
            this.chkRgbSupport.UseVisualStyleBackColor = true;
            this.chkRgbSupport.CheckedChanged += new System.EventHandler(this.chkRgbSupport_CheckedChanged);
            // 
            // chkCtSupport
            // 
            this.chkCtSupport.AutoSize = true;
            this.chkCtSupport.Location = new System.Drawing.Point(4, 27);
            this.chkCtSupport.Name = "chkCtSupport";
            this.chkCtSupport.Size = new System.Drawing.Size(143, 17);
            this.chkCtSupport.TabIndex = 1;
            this.chkCtSupport.Text = "Tunable white supported";
            this.chkCtSupport.UseVisualStyleBackColor = true;
            this.chkCtSupport.CheckedChanged += new System.EventHandler(this.chkCtSupport_CheckedChanged);
            // 
            // pnlTcOptions
            // 
            this.pnlTcOptions.Controls.Add(this.txtMaximum);
            this.pnlTcOptions.Controls.Add(this.lblMaximum);
            this.pnlTcOptions.Controls.Add(this.txtMinimum);
            this.pnlTcOptions.Controls.Add(this.lblMinimum);
            this.pnlTcOptions.Location = new System.Drawing.Point(0, 50);
            this.pnlTcOptions.Name = "pnlTcOptions";
            this.pnlTcOptions.Size = new System.Drawing.Size(496, 50);
            this.pnlTcOptions.TabIndex = 2;
            // 
            // txtMaximum
            // 
            this.txtMaximum.Location = new System.Drawing.Point(247, 15);
            this.txtMaximum.Name = "txtMaximum";
            this.txtMaximum.Size = new System.Drawing.Size(78, 20);
            this.txtMaximum.TabIndex = 9;
            this.txtMaximum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaximum_KeyDown);
            this.txtMaximum.Leave += new System.EventHandler(this.txtMaximum_Leave);
            // 
            // lblMaximum
            // 
            this.lblMaximum.AutoSize = true;
            this.lblMaximum.Location = new System.Drawing.Point(193, 18);
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.Size = new System.Drawing.Size(51, 13);
            this.lblMaximum.TabIndex = 8;
            this.lblMaximum.Text = "Maximum";
            // 
            // txtMinimum
            // 
            this.txtMinimum.Location = new System.Drawing.Point(57, 15);
            this.txtMinimum.Name = "txtMinimum";
            this.txtMinimum.Size = new System.Drawing.Size(78, 20);
            this.txtMinimum.TabIndex = 7;
            this.txtMinimum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMinimum_KeyDown);
            this.txtMinimum.Leave += new System.EventHandler(this.txtMinimum_Leave);
            // 
            // lblMinimum
            // 
            this.lblMinimum.AutoSize = true;
            this.lblMinimum.Location = new System.Drawing.Point(3, 18);
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Size = new System.Drawing.Size(48, 13);
            this.lblMinimum.TabIndex = 6;
            this.lblMinimum.Text = "Minimum";
            // 
            // chkCTCoption
            // 
            this.chkCTCoption.AutoSize = true;
            this.chkCTCoption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkCTCoption.Location = new System.Drawing.Point(153, 27);
            this.chkCTCoption.Name = "chkCTCoption";
            this.chkCTCoption.Size = new System.Drawing.Size(195, 17);
            this.chkCTCoption.TabIndex = 3;
            this.chkCTCoption.Text = "Set default to human centric lighting";
            this.chkCTCoption.UseVisualStyleBackColor = true;
            this.chkCTCoption.CheckedChanged += new System.EventHandler(this.chkCTCoption_CheckedChanged);
            // 
            // DefaultDali2DimmerOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkCTCoption);
            this.Controls.Add(this.pnlTcOptions);
            this.Controls.Add(this.chkCtSupport);
            this.Controls.Add(this.chkRgbSupport);
            this.Name = "DefaultDali2DimmerOptions";
            this.Size = new System.Drawing.Size(496, 100);
            this.pnlTcOptions.ResumeLayout(false);
            this.pnlTcOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkRgbSupport;
        private System.Windows.Forms.CheckBox chkCtSupport;
        private System.Windows.Forms.Panel pnlTcOptions;
        private System.Windows.Forms.TextBox txtMaximum;
        private System.Windows.Forms.Label lblMaximum;
        private System.Windows.Forms.TextBox txtMinimum;
        private System.Windows.Forms.Label lblMinimum;
        private System.Windows.Forms.CheckBox chkCTCoption;
    }
}
