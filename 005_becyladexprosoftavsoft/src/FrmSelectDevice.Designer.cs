namespace be.cyladex.prosoft.avsoft
{
    partial class FrmSelectDevice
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
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.grbBrands = new System.Windows.Forms.GroupBox();
            this.lsbBrands = new System.Windows.Forms.ListBox();
            this.grbTypes = new System.Windows.Forms.GroupBox();
            this.lsbTypes = new System.Windows.Forms.ListBox();
            this.pnlTypeButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnEditCodes = new System.Windows.Forms.Button();
            this.btnDeleteType = new System.Windows.Forms.Button();
            this.grbProperties = new System.Windows.Forms.GroupBox();
            this.txbProperties = new be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox();
            this.grbNew = new System.Windows.Forms.GroupBox();
            this.pnlNew = new System.Windows.Forms.FlowLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.btnNewBrand = new System.Windows.Forms.Button();
            this.lblKind = new System.Windows.Forms.Label();
            this.cmbKind = new System.Windows.Forms.ComboBox();
            this.lblCount = new System.Windows.Forms.Label();
            this.nudCount = new System.Windows.Forms.NumericUpDown();
            this.lblCarrier = new System.Windows.Forms.Label();
            this.cmbCarrier = new System.Windows.Forms.ComboBox();
            this.btnNewType = new System.Windows.Forms.Button();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.tlpMain.SuspendLayout();
            this.grbBrands.SuspendLayout();
            this.grbTypes.SuspendLayout();
            this.pnlTypeButtons.SuspendLayout();
            this.grbProperties.SuspendLayout();
            this.grbNew.SuspendLayout();
            this.pnlNew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tlpMain.Controls.Add(this.grbBrands, 0, 0);
            this.tlpMain.Controls.Add(this.grbTypes, 1, 0);
            this.tlpMain.Controls.Add(this.grbProperties, 2, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(8, 8);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(668, 300);
            this.tlpMain.TabIndex = 0;
            // 
            // grbBrands
            // 
            this.grbBrands.Controls.Add(this.lsbBrands);
            this.grbBrands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbBrands.Location = new System.Drawing.Point(3, 3);
            this.grbBrands.Name = "grbBrands";
            this.grbBrands.Size = new System.Drawing.Size(194, 294);
            this.grbBrands.TabIndex = 0;
            this.grbBrands.TabStop = false;
            this.grbBrands.Text = "Brand";
            // 
            // lsbBrands
            // 
            this.lsbBrands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbBrands.FormattingEnabled = true;
            this.lsbBrands.IntegralHeight = false;
            this.lsbBrands.Location = new System.Drawing.Point(3, 16);
            this.lsbBrands.Name = "lsbBrands";
            this.lsbBrands.Size = new System.Drawing.Size(188, 275);
            this.lsbBrands.TabIndex = 0;
            this.lsbBrands.SelectedIndexChanged += new System.EventHandler(this.lsbBrands_SelectedIndexChanged);
            // 
            // grbTypes
            // 
            this.grbTypes.Controls.Add(this.lsbTypes);
            this.grbTypes.Controls.Add(this.pnlTypeButtons);
            this.grbTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbTypes.Location = new System.Drawing.Point(203, 3);
            this.grbTypes.Name = "grbTypes";
            this.grbTypes.Size = new System.Drawing.Size(227, 294);
            this.grbTypes.TabIndex = 1;
            this.grbTypes.TabStop = false;
            this.grbTypes.Text = "Type";
            // 
            // lsbTypes
            // 
            this.lsbTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbTypes.FormattingEnabled = true;
            this.lsbTypes.IntegralHeight = false;
            this.lsbTypes.Location = new System.Drawing.Point(3, 16);
            this.lsbTypes.Name = "lsbTypes";
            this.lsbTypes.Size = new System.Drawing.Size(221, 244);
            this.lsbTypes.TabIndex = 0;
            this.lsbTypes.SelectedIndexChanged += new System.EventHandler(this.lsbTypes_SelectedIndexChanged);
            this.lsbTypes.DoubleClick += new System.EventHandler(this.lsbTypes_DoubleClick);
            // 
            // pnlTypeButtons
            // 
            this.pnlTypeButtons.AutoSize = true;
            this.pnlTypeButtons.Controls.Add(this.btnEditCodes);
            this.pnlTypeButtons.Controls.Add(this.btnDeleteType);
            this.pnlTypeButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTypeButtons.Location = new System.Drawing.Point(3, 260);
            this.pnlTypeButtons.Name = "pnlTypeButtons";
            this.pnlTypeButtons.Size = new System.Drawing.Size(221, 31);
            this.pnlTypeButtons.TabIndex = 1;
            // 
            // btnEditCodes
            // 
            this.btnEditCodes.Location = new System.Drawing.Point(3, 3);
            this.btnEditCodes.Name = "btnEditCodes";
            this.btnEditCodes.Size = new System.Drawing.Size(100, 25);
            this.btnEditCodes.TabIndex = 0;
            this.btnEditCodes.Text = "Edit codes...";
            this.btnEditCodes.UseVisualStyleBackColor = true;
            this.btnEditCodes.Click += new System.EventHandler(this.btnEditCodes_Click);
            // 
            // btnDeleteType
            // 
            this.btnDeleteType.Location = new System.Drawing.Point(109, 3);
            this.btnDeleteType.Name = "btnDeleteType";
            this.btnDeleteType.Size = new System.Drawing.Size(100, 25);
            this.btnDeleteType.TabIndex = 1;
            this.btnDeleteType.Text = "Delete type";
            this.btnDeleteType.UseVisualStyleBackColor = true;
            this.btnDeleteType.Click += new System.EventHandler(this.btnDeleteType_Click);
            // 
            // grbProperties
            // 
            this.grbProperties.Controls.Add(this.txbProperties);
            this.grbProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbProperties.Location = new System.Drawing.Point(436, 3);
            this.grbProperties.Name = "grbProperties";
            this.grbProperties.Size = new System.Drawing.Size(229, 294);
            this.grbProperties.TabIndex = 2;
            this.grbProperties.TabStop = false;
            this.grbProperties.Text = "Properties";
            // 
            // txbProperties
            // 
            this.txbProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbProperties.Location = new System.Drawing.Point(3, 16);
            this.txbProperties.Name = "txbProperties";
            this.txbProperties.Size = new System.Drawing.Size(223, 275);
            this.txbProperties.TabIndex = 0;
            // 
            // grbNew
            // 
            this.grbNew.AutoSize = true;
            this.grbNew.Controls.Add(this.pnlNew);
            this.grbNew.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grbNew.Location = new System.Drawing.Point(8, 308);
            this.grbNew.Name = "grbNew";
            this.grbNew.Size = new System.Drawing.Size(668, 77);
            this.grbNew.TabIndex = 1;
            this.grbNew.TabStop = false;
            this.grbNew.Text = "New";
            // 
            // pnlNew
            // 
            this.pnlNew.AutoSize = true;
            this.pnlNew.Controls.Add(this.lblName);
            this.pnlNew.Controls.Add(this.txbName);
            this.pnlNew.Controls.Add(this.btnNewBrand);
            this.pnlNew.Controls.Add(this.lblKind);
            this.pnlNew.Controls.Add(this.cmbKind);
            this.pnlNew.Controls.Add(this.lblCount);
            this.pnlNew.Controls.Add(this.nudCount);
            this.pnlNew.Controls.Add(this.lblCarrier);
            this.pnlNew.Controls.Add(this.cmbCarrier);
            this.pnlNew.Controls.Add(this.btnNewType);
            this.pnlNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNew.Location = new System.Drawing.Point(3, 16);
            this.pnlNew.Name = "pnlNew";
            this.pnlNew.Size = new System.Drawing.Size(662, 58);
            this.pnlNew.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(3, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txbName
            // 
            this.txbName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txbName.Location = new System.Drawing.Point(44, 5);
            this.txbName.MaxLength = 40;
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(150, 20);
            this.txbName.TabIndex = 1;
            // 
            // btnNewBrand
            // 
            this.btnNewBrand.Location = new System.Drawing.Point(200, 3);
            this.btnNewBrand.Name = "btnNewBrand";
            this.btnNewBrand.Size = new System.Drawing.Size(90, 25);
            this.btnNewBrand.TabIndex = 2;
            this.btnNewBrand.Text = "Add brand";
            this.btnNewBrand.UseVisualStyleBackColor = true;
            this.btnNewBrand.Click += new System.EventHandler(this.btnNewBrand_Click);
            // 
            // lblKind
            // 
            this.lblKind.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblKind.AutoSize = true;
            this.lblKind.Location = new System.Drawing.Point(296, 8);
            this.lblKind.Name = "lblKind";
            this.lblKind.Size = new System.Drawing.Size(28, 13);
            this.lblKind.TabIndex = 3;
            this.lblKind.Text = "Kind";
            // 
            // cmbKind
            // 
            this.cmbKind.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKind.FormattingEnabled = true;
            this.cmbKind.Location = new System.Drawing.Point(330, 4);
            this.cmbKind.Name = "cmbKind";
            this.cmbKind.Size = new System.Drawing.Size(110, 21);
            this.cmbKind.TabIndex = 4;
            // 
            // lblCount
            // 
            this.lblCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(446, 8);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(136, 13);
            this.lblCount.TabIndex = 5;
            this.lblCount.Text = "Zones / sources / devices";
            // 
            // nudCount
            // 
            this.nudCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nudCount.Location = new System.Drawing.Point(588, 5);
            this.nudCount.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCount.Name = "nudCount";
            this.nudCount.Size = new System.Drawing.Size(50, 20);
            this.nudCount.TabIndex = 6;
            this.nudCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblCarrier
            // 
            this.lblCarrier.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCarrier.AutoSize = true;
            this.lblCarrier.Location = new System.Drawing.Point(3, 38);
            this.lblCarrier.Name = "lblCarrier";
            this.lblCarrier.Size = new System.Drawing.Size(58, 13);
            this.lblCarrier.TabIndex = 7;
            this.lblCarrier.Text = "Connection";
            // 
            // cmbCarrier
            // 
            this.cmbCarrier.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbCarrier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCarrier.FormattingEnabled = true;
            this.cmbCarrier.Location = new System.Drawing.Point(67, 34);
            this.cmbCarrier.Name = "cmbCarrier";
            this.cmbCarrier.Size = new System.Drawing.Size(180, 21);
            this.cmbCarrier.TabIndex = 8;
            // 
            // btnNewType
            // 
            this.btnNewType.Location = new System.Drawing.Point(253, 32);
            this.btnNewType.Name = "btnNewType";
            this.btnNewType.Size = new System.Drawing.Size(90, 25);
            this.btnNewType.TabIndex = 9;
            this.btnNewType.Text = "Add type...";
            this.btnNewType.UseVisualStyleBackColor = true;
            this.btnNewType.Click += new System.EventHandler(this.btnNewType_Click);
            // 
            // okCancelPanel1
            // 
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelPanel1.Location = new System.Drawing.Point(8, 385);
            ((System.Windows.Forms.Control)this.okCancelPanel1).Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            this.okCancelPanel1.Size = new System.Drawing.Size(668, 35);
            this.okCancelPanel1.TabIndex = 2;
            // 
            // FrmSelectDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 428);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.grbNew);
            this.Controls.Add(this.okCancelPanel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "FrmSelectDevice";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select a device";
            this.tlpMain.ResumeLayout(false);
            this.grbBrands.ResumeLayout(false);
            this.grbTypes.ResumeLayout(false);
            this.grbTypes.PerformLayout();
            this.pnlTypeButtons.ResumeLayout(false);
            this.grbProperties.ResumeLayout(false);
            this.grbProperties.PerformLayout();
            this.grbNew.ResumeLayout(false);
            this.grbNew.PerformLayout();
            this.pnlNew.ResumeLayout(false);
            this.pnlNew.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.GroupBox grbBrands;
        private System.Windows.Forms.ListBox lsbBrands;
        private System.Windows.Forms.GroupBox grbTypes;
        private System.Windows.Forms.ListBox lsbTypes;
        private System.Windows.Forms.FlowLayoutPanel pnlTypeButtons;
        private System.Windows.Forms.Button btnEditCodes;
        private System.Windows.Forms.Button btnDeleteType;
        private System.Windows.Forms.GroupBox grbProperties;
        private be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox txbProperties;
        private System.Windows.Forms.GroupBox grbNew;
        private System.Windows.Forms.FlowLayoutPanel pnlNew;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Button btnNewBrand;
        private System.Windows.Forms.Label lblKind;
        private System.Windows.Forms.ComboBox cmbKind;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.NumericUpDown nudCount;
        private System.Windows.Forms.Label lblCarrier;
        private System.Windows.Forms.ComboBox cmbCarrier;
        private System.Windows.Forms.Button btnNewType;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
