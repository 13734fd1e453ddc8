namespace be.cyladex.prosoft.usercontrols
{
    partial class InputDescription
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
            this.lblDescription = new System.Windows.Forms.Label();
            this.txbDescription = new System.Windows.Forms.TextBox();
            this.lblEngravingTop = new System.Windows.Forms.Label();
            this.txbEngraveTop = new System.Windows.Forms.TextBox();
            this.lblEngravingBottom = new System.Windows.Forms.Label();
            this.txbEngraveBottom = new System.Windows.Forms.TextBox();
            this.flpOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.chbButtonEnable = new System.Windows.Forms.CheckBox();
            this.chbRemoteControl = new System.Windows.Forms.CheckBox();
            this.chbEdgeTriggered = new System.Windows.Forms.CheckBox();
            this.chbInvertInput = new System.Windows.Forms.CheckBox();
            this.chbPulse = new System.Windows.Forms.CheckBox();
            this.chbCoupleHorizontal = new System.Windows.Forms.CheckBox();
            this.chbCoupleVertical = new System.Windows.Forms.CheckBox();
            this.flpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(3, 6);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            // 
            // txbDescription
            // 
            this.txbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbDescription.Location = new System.Drawing.Point(110, 3);
            this.txbDescription.Name = "txbDescription";
            this.txbDescription.Size = new System.Drawing.Size(217, 20);
            this.txbDescription.TabIndex = 0;
            // 
            // lblEngravingTop
            // 
            this.lblEngravingTop.AutoSize = true;
            this.lblEngravingTop.Location = new System.Drawing.Point(3, 32);
            this.lblEngravingTop.Name = "lblEngravingTop";
            this.lblEngravingTop.Text = "Engraving top";
            // 
            // txbEngraveTop
            // 
            this.txbEngraveTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbEngraveTop.Location = new System.Drawing.Point(110, 29);
            this.txbEngraveTop.Name = "txbEngraveTop";
            this.txbEngraveTop.Size = new System.Drawing.Size(217, 20);
            this.txbEngraveTop.TabIndex = 1;
            // 
            // lblEngravingBottom
            // 
            this.lblEngravingBottom.AutoSize = true;
            this.lblEngravingBottom.Location = new System.Drawing.Point(3, 58);
            this.lblEngravingBottom.Name = "lblEngravingBottom";
            this.lblEngravingBottom.Text = "Engraving bottom";
            // 
            // txbEngraveBottom
            // 
            this.txbEngraveBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbEngraveBottom.Location = new System.Drawing.Point(110, 55);
            this.txbEngraveBottom.Name = "txbEngraveBottom";
            this.txbEngraveBottom.Size = new System.Drawing.Size(217, 20);
            this.txbEngraveBottom.TabIndex = 2;
            // 
            // flpOptions
            // 
            this.flpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.flpOptions.Controls.Add(this.chbButtonEnable);
            this.flpOptions.Controls.Add(this.chbRemoteControl);
            this.flpOptions.Controls.Add(this.chbEdgeTriggered);
            this.flpOptions.Controls.Add(this.chbInvertInput);
            this.flpOptions.Controls.Add(this.chbPulse);
            this.flpOptions.Controls.Add(this.chbCoupleHorizontal);
            this.flpOptions.Controls.Add(this.chbCoupleVertical);
            this.flpOptions.Location = new System.Drawing.Point(0, 80);
            this.flpOptions.Name = "flpOptions";
            this.flpOptions.Size = new System.Drawing.Size(330, 70);
            this.flpOptions.TabIndex = 3;
            // 
            // chbButtonEnable
            // 
            this.chbButtonEnable.AutoSize = true;
            this.chbButtonEnable.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbButtonEnable.Name = "chbButtonEnable";
            this.chbButtonEnable.TabIndex = 0;
            this.chbButtonEnable.Text = "Button enabled";
            this.chbButtonEnable.UseVisualStyleBackColor = true;
            // 
            // chbRemoteControl
            // 
            this.chbRemoteControl.AutoSize = true;
            this.chbRemoteControl.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbRemoteControl.Name = "chbRemoteControl";
            this.chbRemoteControl.TabIndex = 1;
            this.chbRemoteControl.Text = "Remote control";
            this.chbRemoteControl.UseVisualStyleBackColor = true;
            // 
            // chbEdgeTriggered
            // 
            this.chbEdgeTriggered.AutoSize = true;
            this.chbEdgeTriggered.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbEdgeTriggered.Name = "chbEdgeTriggered";
            this.chbEdgeTriggered.TabIndex = 2;
            this.chbEdgeTriggered.Text = "Edge triggered";
            this.chbEdgeTriggered.UseVisualStyleBackColor = true;
            // 
            // chbInvertInput
            // 
            this.chbInvertInput.AutoSize = true;
            this.chbInvertInput.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbInvertInput.Name = "chbInvertInput";
            this.chbInvertInput.TabIndex = 3;
            this.chbInvertInput.Text = "Invert input";
            this.chbInvertInput.UseVisualStyleBackColor = true;
            // 
            // chbPulse
            // 
            this.chbPulse.AutoSize = true;
            this.chbPulse.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbPulse.Name = "chbPulse";
            this.chbPulse.TabIndex = 4;
            this.chbPulse.Text = "Pulse counter";
            this.chbPulse.UseVisualStyleBackColor = true;
            // 
            // chbCoupleHorizontal
            // 
            this.chbCoupleHorizontal.AutoSize = true;
            this.chbCoupleHorizontal.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbCoupleHorizontal.Name = "chbCoupleHorizontal";
            this.chbCoupleHorizontal.TabIndex = 5;
            this.chbCoupleHorizontal.Text = "Couple with the key to the right";
            this.chbCoupleHorizontal.UseVisualStyleBackColor = true;
            // 
            // chbCoupleVertical
            // 
            this.chbCoupleVertical.AutoSize = true;
            this.chbCoupleVertical.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.chbCoupleVertical.Name = "chbCoupleVertical";
            this.chbCoupleVertical.TabIndex = 6;
            this.chbCoupleVertical.Text = "Couple with the key below";
            this.chbCoupleVertical.UseVisualStyleBackColor = true;
            // 
            // InputDescription
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txbDescription);
            this.Controls.Add(this.lblEngravingTop);
            this.Controls.Add(this.txbEngraveTop);
            this.Controls.Add(this.lblEngravingBottom);
            this.Controls.Add(this.txbEngraveBottom);
            this.Controls.Add(this.flpOptions);
            this.Name = "InputDescription";
            this.Size = new System.Drawing.Size(330, 150);
            this.flpOptions.ResumeLayout(false);
            this.flpOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDescription;
        public System.Windows.Forms.TextBox txbDescription;
        public System.Windows.Forms.Label lblEngravingTop;
        public System.Windows.Forms.TextBox txbEngraveTop;
        public System.Windows.Forms.Label lblEngravingBottom;
        public System.Windows.Forms.TextBox txbEngraveBottom;
        private System.Windows.Forms.FlowLayoutPanel flpOptions;
        public System.Windows.Forms.CheckBox chbButtonEnable;
        public System.Windows.Forms.CheckBox chbRemoteControl;
        public System.Windows.Forms.CheckBox chbEdgeTriggered;
        public System.Windows.Forms.CheckBox chbInvertInput;
        public System.Windows.Forms.CheckBox chbPulse;
        public System.Windows.Forms.CheckBox chbCoupleHorizontal;
        public System.Windows.Forms.CheckBox chbCoupleVertical;
    }
}
