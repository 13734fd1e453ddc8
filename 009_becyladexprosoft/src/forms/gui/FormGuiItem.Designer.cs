namespace be.cyladex.prosoft.forms.gui
{
    partial class FormGuiItem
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFunction = new System.Windows.Forms.Label();
            this.txtFunction = new System.Windows.Forms.TextBox();
            this.lblText = new System.Windows.Forms.Label();
            this.txtText = new System.Windows.Forms.TextBox();
            this.lblTextLoc = new System.Windows.Forms.Label();
            this.cmbTextLoc = new System.Windows.Forms.ComboBox();
            this.chbShowImage = new System.Windows.Forms.CheckBox();
            this.chbScaleImage = new System.Windows.Forms.CheckBox();
            this.lblPosition = new System.Windows.Forms.Label();
            this.nudX = new System.Windows.Forms.NumericUpDown();
            this.nudY = new System.Windows.Forms.NumericUpDown();
            this.lblSize = new System.Windows.Forms.Label();
            this.nudWidth = new System.Windows.Forms.NumericUpDown();
            this.nudHeight = new System.Windows.Forms.NumericUpDown();
            this.lblAngle = new System.Windows.Forms.Label();
            this.nudAngle = new System.Windows.Forms.NumericUpDown();
            this.chbReadOnly = new System.Windows.Forms.CheckBox();
            this.chbProtected = new System.Windows.Forms.CheckBox();
            this.grbPopup = new System.Windows.Forms.GroupBox();
            this.chbDefaultOpen = new System.Windows.Forms.CheckBox();
            this.chbAllDefaultOpen = new System.Windows.Forms.CheckBox();
            this.lblPopupPosition = new System.Windows.Forms.Label();
            this.nudPopupX = new System.Windows.Forms.NumericUpDown();
            this.nudPopupY = new System.Windows.Forms.NumericUpDown();
            this.lblPopupSize = new System.Windows.Forms.Label();
            this.nudPopupWidth = new System.Windows.Forms.NumericUpDown();
            this.nudPopupHeight = new System.Windows.Forms.NumericUpDown();
            this.grbLink = new System.Windows.Forms.GroupBox();
            this.lblKind = new System.Windows.Forms.Label();
            this.cmbKind = new System.Windows.Forms.ComboBox();
            this.lblTarget = new System.Windows.Forms.Label();
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.lblPage = new System.Windows.Forms.Label();
            this.cmbPage = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbPopup.SuspendLayout();
            this.grbLink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFunction
            // 
            this.lblFunction.AutoSize = true;
            this.lblFunction.Location = new System.Drawing.Point(12, 15);
            this.lblFunction.Name = "lblFunction";
            // 
            // txtFunction
            // 
            this.txtFunction.Location = new System.Drawing.Point(130, 12);
            this.txtFunction.ReadOnly = true;
            this.txtFunction.Size = new System.Drawing.Size(300, 20);
            this.txtFunction.TabIndex = 0;
            this.txtFunction.Name = "txtFunction";
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(12, 43);
            this.lblText.Name = "lblText";
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(130, 40);
            this.txtText.Size = new System.Drawing.Size(300, 20);
            this.txtText.TabIndex = 1;
            this.txtText.Name = "txtText";
            // 
            // lblTextLoc
            // 
            this.lblTextLoc.AutoSize = true;
            this.lblTextLoc.Location = new System.Drawing.Point(12, 71);
            this.lblTextLoc.Name = "lblTextLoc";
            // 
            // cmbTextLoc
            // 
            this.cmbTextLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTextLoc.FormattingEnabled = true;
            this.cmbTextLoc.Location = new System.Drawing.Point(130, 68);
            this.cmbTextLoc.Size = new System.Drawing.Size(150, 21);
            this.cmbTextLoc.TabIndex = 2;
            this.cmbTextLoc.Name = "cmbTextLoc";
            // 
            // chbShowImage
            // 
            this.chbShowImage.AutoSize = true;
            this.chbShowImage.Location = new System.Drawing.Point(130, 96);
            this.chbShowImage.TabIndex = 3;
            this.chbShowImage.UseVisualStyleBackColor = true;
            this.chbShowImage.Name = "chbShowImage";
            // 
            // chbScaleImage
            // 
            this.chbScaleImage.AutoSize = true;
            this.chbScaleImage.Location = new System.Drawing.Point(290, 96);
            this.chbScaleImage.TabIndex = 4;
            this.chbScaleImage.UseVisualStyleBackColor = true;
            this.chbScaleImage.Name = "chbScaleImage";
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(12, 125);
            this.lblPosition.Name = "lblPosition";
            // 
            // nudX
            // 
            this.nudX.Location = new System.Drawing.Point(130, 122);
            this.nudX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudX.Size = new System.Drawing.Size(65, 20);
            this.nudX.TabIndex = 5;
            this.nudX.Name = "nudX";
            // 
            // nudY
            // 
            this.nudY.Location = new System.Drawing.Point(200, 122);
            this.nudY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudY.Size = new System.Drawing.Size(65, 20);
            this.nudY.TabIndex = 6;
            this.nudY.Name = "nudY";
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(12, 153);
            this.lblSize.Name = "lblSize";
            // 
            // nudWidth
            // 
            this.nudWidth.Location = new System.Drawing.Point(130, 150);
            this.nudWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudWidth.Size = new System.Drawing.Size(65, 20);
            this.nudWidth.TabIndex = 7;
            this.nudWidth.Name = "nudWidth";
            // 
            // nudHeight
            // 
            this.nudHeight.Location = new System.Drawing.Point(200, 150);
            this.nudHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudHeight.Size = new System.Drawing.Size(65, 20);
            this.nudHeight.TabIndex = 8;
            this.nudHeight.Name = "nudHeight";
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(12, 181);
            this.lblAngle.Name = "lblAngle";
            // 
            // nudAngle
            // 
            this.nudAngle.Location = new System.Drawing.Point(130, 178);
            this.nudAngle.Maximum = new decimal(new int[] { 359, 0, 0, 0 });
            this.nudAngle.Size = new System.Drawing.Size(65, 20);
            this.nudAngle.TabIndex = 9;
            this.nudAngle.Name = "nudAngle";
            // 
            // chbReadOnly
            // 
            this.chbReadOnly.AutoSize = true;
            this.chbReadOnly.Location = new System.Drawing.Point(130, 206);
            this.chbReadOnly.TabIndex = 10;
            this.chbReadOnly.UseVisualStyleBackColor = true;
            this.chbReadOnly.Name = "chbReadOnly";
            // 
            // chbProtected
            // 
            this.chbProtected.AutoSize = true;
            this.chbProtected.Location = new System.Drawing.Point(290, 206);
            this.chbProtected.TabIndex = 11;
            this.chbProtected.UseVisualStyleBackColor = true;
            this.chbProtected.Name = "chbProtected";
            // 
            // grbPopup
            // 
            this.grbPopup.Controls.Add(this.chbDefaultOpen);
            this.grbPopup.Controls.Add(this.chbAllDefaultOpen);
            this.grbPopup.Controls.Add(this.lblPopupPosition);
            this.grbPopup.Controls.Add(this.nudPopupX);
            this.grbPopup.Controls.Add(this.nudPopupY);
            this.grbPopup.Controls.Add(this.lblPopupSize);
            this.grbPopup.Controls.Add(this.nudPopupWidth);
            this.grbPopup.Controls.Add(this.nudPopupHeight);
            this.grbPopup.Location = new System.Drawing.Point(12, 232);
            this.grbPopup.Size = new System.Drawing.Size(418, 104);
            this.grbPopup.TabIndex = 12;
            this.grbPopup.TabStop = false;
            this.grbPopup.Name = "grbPopup";
            // 
            // chbDefaultOpen
            // 
            this.chbDefaultOpen.AutoSize = true;
            this.chbDefaultOpen.Location = new System.Drawing.Point(10, 20);
            this.chbDefaultOpen.TabIndex = 0;
            this.chbDefaultOpen.UseVisualStyleBackColor = true;
            this.chbDefaultOpen.Name = "chbDefaultOpen";
            // 
            // chbAllDefaultOpen
            // 
            this.chbAllDefaultOpen.AutoSize = true;
            this.chbAllDefaultOpen.Location = new System.Drawing.Point(200, 20);
            this.chbAllDefaultOpen.TabIndex = 1;
            this.chbAllDefaultOpen.UseVisualStyleBackColor = true;
            this.chbAllDefaultOpen.Name = "chbAllDefaultOpen";
            // 
            // lblPopupPosition
            // 
            this.lblPopupPosition.AutoSize = true;
            this.lblPopupPosition.Location = new System.Drawing.Point(10, 49);
            this.lblPopupPosition.Name = "lblPopupPosition";
            // 
            // nudPopupX
            // 
            this.nudPopupX.Location = new System.Drawing.Point(118, 46);
            this.nudPopupX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudPopupX.Size = new System.Drawing.Size(65, 20);
            this.nudPopupX.TabIndex = 2;
            this.nudPopupX.Name = "nudPopupX";
            // 
            // nudPopupY
            // 
            this.nudPopupY.Location = new System.Drawing.Point(188, 46);
            this.nudPopupY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudPopupY.Size = new System.Drawing.Size(65, 20);
            this.nudPopupY.TabIndex = 3;
            this.nudPopupY.Name = "nudPopupY";
            // 
            // lblPopupSize
            // 
            this.lblPopupSize.AutoSize = true;
            this.lblPopupSize.Location = new System.Drawing.Point(10, 77);
            this.lblPopupSize.Name = "lblPopupSize";
            // 
            // nudPopupWidth
            // 
            this.nudPopupWidth.Location = new System.Drawing.Point(118, 74);
            this.nudPopupWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudPopupWidth.Size = new System.Drawing.Size(65, 20);
            this.nudPopupWidth.TabIndex = 4;
            this.nudPopupWidth.Name = "nudPopupWidth";
            // 
            // nudPopupHeight
            // 
            this.nudPopupHeight.Location = new System.Drawing.Point(188, 74);
            this.nudPopupHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudPopupHeight.Size = new System.Drawing.Size(65, 20);
            this.nudPopupHeight.TabIndex = 5;
            this.nudPopupHeight.Name = "nudPopupHeight";
            // 
            // grbLink
            // 
            this.grbLink.Controls.Add(this.lblKind);
            this.grbLink.Controls.Add(this.cmbKind);
            this.grbLink.Controls.Add(this.lblTarget);
            this.grbLink.Controls.Add(this.txtTarget);
            this.grbLink.Controls.Add(this.lblPage);
            this.grbLink.Controls.Add(this.cmbPage);
            this.grbLink.Location = new System.Drawing.Point(12, 342);
            this.grbLink.Size = new System.Drawing.Size(418, 104);
            this.grbLink.TabIndex = 13;
            this.grbLink.TabStop = false;
            this.grbLink.Name = "grbLink";
            // 
            // lblKind
            // 
            this.lblKind.AutoSize = true;
            this.lblKind.Location = new System.Drawing.Point(10, 23);
            this.lblKind.Name = "lblKind";
            // 
            // cmbKind
            // 
            this.cmbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKind.FormattingEnabled = true;
            this.cmbKind.Location = new System.Drawing.Point(118, 20);
            this.cmbKind.Size = new System.Drawing.Size(180, 21);
            this.cmbKind.TabIndex = 0;
            this.cmbKind.Name = "cmbKind";
            this.cmbKind.SelectedIndexChanged += new System.EventHandler(this.cmbKind_SelectedIndexChanged);
            // 
            // lblTarget
            // 
            this.lblTarget.AutoSize = true;
            this.lblTarget.Location = new System.Drawing.Point(10, 51);
            this.lblTarget.Name = "lblTarget";
            // 
            // txtTarget
            // 
            this.txtTarget.Location = new System.Drawing.Point(118, 48);
            this.txtTarget.Size = new System.Drawing.Size(290, 20);
            this.txtTarget.TabIndex = 1;
            this.txtTarget.Name = "txtTarget";
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(10, 79);
            this.lblPage.Name = "lblPage";
            // 
            // cmbPage
            // 
            this.cmbPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPage.FormattingEnabled = true;
            this.cmbPage.Location = new System.Drawing.Point(118, 76);
            this.cmbPage.Size = new System.Drawing.Size(180, 21);
            this.cmbPage.TabIndex = 2;
            this.cmbPage.Name = "cmbPage";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(274, 456);
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 14;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(355, 456);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormGuiItem
            // 
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.txtFunction);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.lblTextLoc);
            this.Controls.Add(this.cmbTextLoc);
            this.Controls.Add(this.chbShowImage);
            this.Controls.Add(this.chbScaleImage);
            this.Controls.Add(this.lblPosition);
            this.Controls.Add(this.nudX);
            this.Controls.Add(this.nudY);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.nudWidth);
            this.Controls.Add(this.nudHeight);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.nudAngle);
            this.Controls.Add(this.chbReadOnly);
            this.Controls.Add(this.chbProtected);
            this.Controls.Add(this.grbPopup);
            this.Controls.Add(this.grbLink);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(442, 491);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "FormGuiItem";
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPopupX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).EndInit();
            this.grbLink.ResumeLayout(false);
            this.grbLink.PerformLayout();
            this.grbPopup.ResumeLayout(false);
            this.grbPopup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFunction;
        private System.Windows.Forms.TextBox txtFunction;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Label lblTextLoc;
        private System.Windows.Forms.ComboBox cmbTextLoc;
        private System.Windows.Forms.CheckBox chbShowImage;
        private System.Windows.Forms.CheckBox chbScaleImage;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.NumericUpDown nudX;
        private System.Windows.Forms.NumericUpDown nudY;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.NumericUpDown nudWidth;
        private System.Windows.Forms.NumericUpDown nudHeight;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.NumericUpDown nudAngle;
        private System.Windows.Forms.CheckBox chbReadOnly;
        private System.Windows.Forms.CheckBox chbProtected;
        private System.Windows.Forms.GroupBox grbPopup;
        private System.Windows.Forms.CheckBox chbDefaultOpen;
        private System.Windows.Forms.CheckBox chbAllDefaultOpen;
        private System.Windows.Forms.Label lblPopupPosition;
        private System.Windows.Forms.NumericUpDown nudPopupX;
        private System.Windows.Forms.NumericUpDown nudPopupY;
        private System.Windows.Forms.Label lblPopupSize;
        private System.Windows.Forms.NumericUpDown nudPopupWidth;
        private System.Windows.Forms.NumericUpDown nudPopupHeight;
        private System.Windows.Forms.GroupBox grbLink;
        private System.Windows.Forms.Label lblKind;
        private System.Windows.Forms.ComboBox cmbKind;
        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.TextBox txtTarget;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.ComboBox cmbPage;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
