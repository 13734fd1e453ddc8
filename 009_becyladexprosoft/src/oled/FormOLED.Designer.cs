namespace be.cyladex.prosoft.oled
{
    partial class FormOLED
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
            this.lblPage = new System.Windows.Forms.Label();
            this.cmbPage = new System.Windows.Forms.ComboBox();
            this.lblPageName = new System.Windows.Forms.Label();
            this.txbPageName = new System.Windows.Forms.TextBox();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.grbKey = new System.Windows.Forms.GroupBox();
            this.lblText1 = new System.Windows.Forms.Label();
            this.txbText1 = new System.Windows.Forms.TextBox();
            this.lblText2 = new System.Windows.Forms.Label();
            this.txbText2 = new System.Windows.Forms.TextBox();
            this.lblIcon = new System.Windows.Forms.Label();
            this.cmbIcon = new System.Windows.Forms.ComboBox();
            this.lblArrow = new System.Windows.Forms.Label();
            this.cmbArrow = new System.Windows.Forms.ComboBox();
            this.lblFunctionCaption = new System.Windows.Forms.Label();
            this.lblFunction = new System.Windows.Forms.Label();
            this.grbSensors = new System.Windows.Forms.GroupBox();
            this.clbSensors = new System.Windows.Forms.CheckedListBox();
            this.grbAudio = new System.Windows.Forms.GroupBox();
            this.clbAudio = new System.Windows.Forms.CheckedListBox();
            this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbKey.SuspendLayout();
            this.grbSensors.SuspendLayout();
            this.grbAudio.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(12, 12);
            this.lblPage.Name = "lblPage";
            this.lblPage.Text = "Page";
            // 
            // cmbPage
            // 
            this.cmbPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPage.FormattingEnabled = true;
            this.cmbPage.Location = new System.Drawing.Point(65, 9);
            this.cmbPage.Name = "cmbPage";
            this.cmbPage.Size = new System.Drawing.Size(200, 21);
            this.cmbPage.TabIndex = 0;
            this.cmbPage.SelectedIndexChanged += new System.EventHandler(this.cmbPage_SelectedIndexChanged);
            // 
            // lblPageName
            // 
            this.lblPageName.AutoSize = true;
            this.lblPageName.Location = new System.Drawing.Point(12, 40);
            this.lblPageName.Name = "lblPageName";
            this.lblPageName.Text = "Name";
            // 
            // txbPageName
            // 
            this.txbPageName.Location = new System.Drawing.Point(65, 37);
            this.txbPageName.Name = "txbPageName";
            this.txbPageName.Size = new System.Drawing.Size(200, 20);
            this.txbPageName.TabIndex = 1;
            this.txbPageName.TextChanged += new System.EventHandler(this.txbPageName_TextChanged);
            // 
            // pnlPage
            // 
            this.pnlPage.BackColor = System.Drawing.Color.Black;
            this.pnlPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPage.Location = new System.Drawing.Point(15, 66);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new System.Drawing.Size(250, 360);
            this.pnlPage.TabIndex = 2;
            this.pnlPage.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPage_Paint);
            this.pnlPage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlPage_MouseClick);
            this.pnlPage.Resize += new System.EventHandler(this.pnlPage_Resize);
            // 
            // grbKey
            // 
            this.grbKey.Controls.Add(this.lblText1);
            this.grbKey.Controls.Add(this.txbText1);
            this.grbKey.Controls.Add(this.lblText2);
            this.grbKey.Controls.Add(this.txbText2);
            this.grbKey.Controls.Add(this.lblIcon);
            this.grbKey.Controls.Add(this.cmbIcon);
            this.grbKey.Controls.Add(this.lblArrow);
            this.grbKey.Controls.Add(this.cmbArrow);
            this.grbKey.Controls.Add(this.lblFunctionCaption);
            this.grbKey.Controls.Add(this.lblFunction);
            this.grbKey.Location = new System.Drawing.Point(280, 9);
            this.grbKey.Name = "grbKey";
            this.grbKey.Size = new System.Drawing.Size(410, 170);
            this.grbKey.TabIndex = 3;
            this.grbKey.TabStop = false;
            this.grbKey.Text = "Key";
            // 
            // lblText1
            // 
            this.lblText1.AutoSize = true;
            this.lblText1.Location = new System.Drawing.Point(10, 24);
            this.lblText1.Name = "lblText1";
            this.lblText1.Text = "Text line 1";
            // 
            // txbText1
            // 
            this.txbText1.Location = new System.Drawing.Point(100, 21);
            this.txbText1.Name = "txbText1";
            this.txbText1.Size = new System.Drawing.Size(120, 20);
            this.txbText1.TabIndex = 0;
            this.txbText1.TextChanged += new System.EventHandler(this.txbText_TextChanged);
            // 
            // lblText2
            // 
            this.lblText2.AutoSize = true;
            this.lblText2.Location = new System.Drawing.Point(10, 50);
            this.lblText2.Name = "lblText2";
            this.lblText2.Text = "Text line 2";
            // 
            // txbText2
            // 
            this.txbText2.Location = new System.Drawing.Point(100, 47);
            this.txbText2.Name = "txbText2";
            this.txbText2.Size = new System.Drawing.Size(120, 20);
            this.txbText2.TabIndex = 1;
            this.txbText2.TextChanged += new System.EventHandler(this.txbText_TextChanged);
            // 
            // lblIcon
            // 
            this.lblIcon.AutoSize = true;
            this.lblIcon.Location = new System.Drawing.Point(10, 77);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Text = "Icon";
            // 
            // cmbIcon
            // 
            this.cmbIcon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbIcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIcon.DropDownHeight = 300;
            this.cmbIcon.FormattingEnabled = true;
            this.cmbIcon.IntegralHeight = false;
            this.cmbIcon.ItemHeight = 20;
            this.cmbIcon.Location = new System.Drawing.Point(100, 73);
            this.cmbIcon.Name = "cmbIcon";
            this.cmbIcon.Size = new System.Drawing.Size(295, 26);
            this.cmbIcon.TabIndex = 2;
            this.cmbIcon.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbIcon_DrawItem);
            this.cmbIcon.SelectedIndexChanged += new System.EventHandler(this.cmbIcon_SelectedIndexChanged);
            // 
            // lblArrow
            // 
            this.lblArrow.AutoSize = true;
            this.lblArrow.Location = new System.Drawing.Point(10, 110);
            this.lblArrow.Name = "lblArrow";
            this.lblArrow.Text = "Arrow";
            // 
            // cmbArrow
            // 
            this.cmbArrow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArrow.FormattingEnabled = true;
            this.cmbArrow.Location = new System.Drawing.Point(100, 107);
            this.cmbArrow.Name = "cmbArrow";
            this.cmbArrow.Size = new System.Drawing.Size(295, 21);
            this.cmbArrow.TabIndex = 3;
            this.cmbArrow.SelectedIndexChanged += new System.EventHandler(this.cmbArrow_SelectedIndexChanged);
            // 
            // lblFunctionCaption
            // 
            this.lblFunctionCaption.AutoSize = true;
            this.lblFunctionCaption.Location = new System.Drawing.Point(10, 140);
            this.lblFunctionCaption.Name = "lblFunctionCaption";
            this.lblFunctionCaption.Text = "Function";
            // 
            // lblFunction
            // 
            this.lblFunction.AutoEllipsis = true;
            this.lblFunction.Location = new System.Drawing.Point(100, 140);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(295, 18);
            // 
            // grbSensors
            // 
            this.grbSensors.Controls.Add(this.clbSensors);
            this.grbSensors.Location = new System.Drawing.Point(280, 185);
            this.grbSensors.Name = "grbSensors";
            this.grbSensors.Size = new System.Drawing.Size(200, 241);
            this.grbSensors.TabIndex = 4;
            this.grbSensors.TabStop = false;
            this.grbSensors.Text = "Sensor zones on the sensor page";
            // 
            // clbSensors
            // 
            this.clbSensors.CheckOnClick = true;
            this.clbSensors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbSensors.FormattingEnabled = true;
            this.clbSensors.IntegralHeight = false;
            this.clbSensors.Name = "clbSensors";
            this.clbSensors.TabIndex = 0;
            // 
            // grbAudio
            // 
            this.grbAudio.Controls.Add(this.clbAudio);
            this.grbAudio.Location = new System.Drawing.Point(490, 185);
            this.grbAudio.Name = "grbAudio";
            this.grbAudio.Size = new System.Drawing.Size(200, 241);
            this.grbAudio.TabIndex = 5;
            this.grbAudio.TabStop = false;
            this.grbAudio.Text = "Audio zones on the audio page";
            // 
            // clbAudio
            // 
            this.clbAudio.CheckOnClick = true;
            this.clbAudio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbAudio.FormattingEnabled = true;
            this.clbAudio.IntegralHeight = false;
            this.clbAudio.Name = "clbAudio";
            this.clbAudio.TabIndex = 0;
            // 
            // okCancelPanel
            // 
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Location = new System.Drawing.Point(430, 433);
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            this.okCancelPanel.Size = new System.Drawing.Size(260, 35);
            this.okCancelPanel.TabIndex = 6;
            // 
            // FormOLED
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 477);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.cmbPage);
            this.Controls.Add(this.lblPageName);
            this.Controls.Add(this.txbPageName);
            this.Controls.Add(this.pnlPage);
            this.Controls.Add(this.grbKey);
            this.Controls.Add(this.grbSensors);
            this.Controls.Add(this.grbAudio);
            this.Controls.Add(this.okCancelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOLED";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grbKey.ResumeLayout(false);
            this.grbKey.PerformLayout();
            this.grbSensors.ResumeLayout(false);
            this.grbAudio.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.ComboBox cmbPage;
        private System.Windows.Forms.Label lblPageName;
        private System.Windows.Forms.TextBox txbPageName;
        private System.Windows.Forms.Panel pnlPage;
        private System.Windows.Forms.GroupBox grbKey;
        private System.Windows.Forms.Label lblText1;
        private System.Windows.Forms.TextBox txbText1;
        private System.Windows.Forms.Label lblText2;
        private System.Windows.Forms.TextBox txbText2;
        private System.Windows.Forms.Label lblIcon;
        private System.Windows.Forms.ComboBox cmbIcon;
        private System.Windows.Forms.Label lblArrow;
        private System.Windows.Forms.ComboBox cmbArrow;
        private System.Windows.Forms.Label lblFunctionCaption;
        private System.Windows.Forms.Label lblFunction;
        private System.Windows.Forms.GroupBox grbSensors;
        private System.Windows.Forms.CheckedListBox clbSensors;
        private System.Windows.Forms.GroupBox grbAudio;
        private System.Windows.Forms.CheckedListBox clbAudio;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
    }
}
