namespace be.cyladex.prosoft.forms
{
    partial class FormCLC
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grbDisplayHeader = new System.Windows.Forms.GroupBox();
            this.displayHeader = new be.cyladex.prosoft.forms.gui.InterfaceFunctionDisplayHeader();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tbPageBasic = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tblHeader = new System.Windows.Forms.TableLayoutPanel();
            this.cmbApplication = new System.Windows.Forms.ComboBox();
            this.lblApplication = new System.Windows.Forms.Label();
            this.lblDefaultTarget = new System.Windows.Forms.Label();
            this.upDefaultTarget = new System.Windows.Forms.DomainUpDown();
            this.lblLightSensor = new System.Windows.Forms.Label();
            this.lblSensorLocation = new System.Windows.Forms.Label();
            this.cmbLightSensor = new System.Windows.Forms.ComboBox();
            this.cmbSensorLocation = new System.Windows.Forms.ComboBox();
            this.grbArea1 = new System.Windows.Forms.GroupBox();
            this.fncArea1 = new be.cyladex.prosoft.usercontrols.FncSelectorCLCArea();
            this.grbArea2 = new System.Windows.Forms.GroupBox();
            this.fncArea2 = new be.cyladex.prosoft.usercontrols.FncSelectorCLCArea();
            this.grbArea3 = new System.Windows.Forms.GroupBox();
            this.fncArea3 = new be.cyladex.prosoft.usercontrols.FncSelectorCLCArea();
            this.tbPageOptions = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.grbSafetyMode = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSafetyStandbyDelayTime = new System.Windows.Forms.Label();
            this.lblSafetyStandyTarget = new System.Windows.Forms.Label();
            this.chkActiveSafetyMode = new System.Windows.Forms.CheckBox();
            this.chkSwitchSafetyOff = new System.Windows.Forms.CheckBox();
            this.dtSafetyStandbyDelayTime = new System.Windows.Forms.DateTimePicker();
            this.upSafetyStandbyTarget = new System.Windows.Forms.DomainUpDown();
            this.grbWalkTrough = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDetectionTime = new System.Windows.Forms.Label();
            this.dtWalkthroughDetectionTime = new System.Windows.Forms.DateTimePicker();
            this.chkActivateWalkTrough = new System.Windows.Forms.CheckBox();
            this.dtWalkthroughDelayTime = new System.Windows.Forms.DateTimePicker();
            this.lblWalkthroughDelayTime = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.chkCLCAlwaysOn = new System.Windows.Forms.CheckBox();
            this.chkCLCOff = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPIDControl = new System.Windows.Forms.Label();
            this.cmbPidControl = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.dtGeneralDelayTime = new System.Windows.Forms.DateTimePicker();
            this.lblGeneralDelayTime = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.grbDisplayHeader.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tbPageBasic.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tblHeader.SuspendLayout();
            this.grbArea1.SuspendLayout();
            this.grbArea2.SuspendLayout();
            this.grbArea3.SuspendLayout();
            this.tbPageOptions.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.grbSafetyMode.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.grbWalkTrough.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.grbDisplayHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(527, 599);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // grbDisplayHeader
            // 
            this.grbDisplayHeader.Controls.Add(this.displayHeader);
            this.grbDisplayHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbDisplayHeader.Location = new System.Drawing.Point(15, 3);
            this.grbDisplayHeader.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.grbDisplayHeader.Name = "grbDisplayHeader";
            this.grbDisplayHeader.Size = new System.Drawing.Size(509, 78);
            this.grbDisplayHeader.TabIndex = 5;
            this.grbDisplayHeader.TabStop = false;
            this.grbDisplayHeader.Text = "Name Constant light control";
            // 
            // displayHeader
            // 
            this.displayHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayHeader.Location = new System.Drawing.Point(3, 16);
            this.displayHeader.Name = "displayHeader";
            this.displayHeader.ScreenDevice = null;
            this.displayHeader.Size = new System.Drawing.Size(503, 59);
            this.displayHeader.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tabMain, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 87);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(521, 509);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tbPageBasic);
            this.tabMain.Controls.Add(this.tbPageOptions);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(15, 3);
            this.tabMain.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(503, 443);
            this.tabMain.TabIndex = 5;
            // 
            // tbPageBasic
            // 
            this.tbPageBasic.Controls.Add(this.tableLayoutPanel3);
            this.tbPageBasic.Location = new System.Drawing.Point(4, 22);
            this.tbPageBasic.Name = "tbPageBasic";
            this.tbPageBasic.Padding = new System.Windows.Forms.Padding(3);
            this.tbPageBasic.Size = new System.Drawing.Size(495, 417);
            this.tbPageBasic.TabIndex = 0;
            this.tbPageBasic.Text = "Basic";
            this.tbPageBasic.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tblHeader, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.grbArea1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.grbArea2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.grbArea3, 0, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(489, 411);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // tblHeader
            // 
            this.tblHeader.ColumnCount = 4;
            this.tblHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.56436F));
            this.tblHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.35815F));
            this.tblHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.73913F));
            this.tblHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.64182F));
            this.tblHeader.Controls.Add(this.cmbApplication, 1, 1);
            this.tblHeader.Controls.Add(this.lblApplication, 0, 1);
            this.tblHeader.Controls.Add(this.lblDefaultTarget, 0, 0);
            this.tblHeader.Controls.Add(this.upDefaultTarget, 1, 0);
            this.tblHeader.Controls.Add(this.lblLightSensor, 2, 0);
            this.tblHeader.Controls.Add(this.lblSensorLocation, 2, 1);
            this.tblHeader.Controls.Add(this.cmbLightSensor, 3, 0);
            this.tblHeader.Controls.Add(this.cmbSensorLocation, 3, 1);
            this.tblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblHeader.Location = new System.Drawing.Point(3, 3);
            this.tblHeader.Name = "tblHeader";
            this.tblHeader.RowCount = 3;
            this.tblHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tblHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tblHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblHeader.Size = new System.Drawing.Size(483, 84);
            this.tblHeader.TabIndex = 13;
            // 
            // cmbApplication
            // 
            this.cmbApplication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbApplication.FormattingEnabled = true;
            this.cmbApplication.Location = new System.Drawing.Point(87, 32);
            this.cmbApplication.Name = "cmbApplication";
            this.cmbApplication.Size = new System.Drawing.Size(140, 21);
            this.cmbApplication.TabIndex = 11;
            this.cmbApplication.SelectedValueChanged += new System.EventHandler(this.cmbApplication_SelectedValueChanged);
            // 
            // lblApplication
            // 
            this.lblApplication.AutoSize = true;
            this.lblApplication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblApplication.Location = new System.Drawing.Point(3, 35);
            this.lblApplication.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(78, 25);
            this.lblApplication.TabIndex = 8;
            this.lblApplication.Text = "Application:";
            // 
            // lblDefaultTarget
            // 
            this.lblDefaultTarget.AutoSize = true;
            this.lblDefaultTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDefaultTarget.Location = new System.Drawing.Point(3, 6);
            this.lblDefaultTarget.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblDefaultTarget.Name = "lblDefaultTarget";
            this.lblDefaultTarget.Size = new System.Drawing.Size(78, 23);
            this.lblDefaultTarget.TabIndex = 6;
            this.lblDefaultTarget.Text = "Default target:";
            // 
            // upDefaultTarget
            // 
            this.upDefaultTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upDefaultTarget.Location = new System.Drawing.Point(126, 3);
            this.upDefaultTarget.Name = "upDefaultTarget";
            this.upDefaultTarget.Size = new System.Drawing.Size(101, 20);
            this.upDefaultTarget.TabIndex = 10;
            this.upDefaultTarget.SelectedItemChanged += new System.EventHandler(this.upDefaultTarget_SelectedItemChanged);
            // 
            // lblLightSensor
            // 
            this.lblLightSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLightSensor.AutoSize = true;
            this.lblLightSensor.Location = new System.Drawing.Point(264, 6);
            this.lblLightSensor.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblLightSensor.Name = "lblLightSensor";
            this.lblLightSensor.Size = new System.Drawing.Size(67, 13);
            this.lblLightSensor.TabIndex = 12;
            this.lblLightSensor.Text = "Light sensor:";
            // 
            // lblSensorLocation
            // 
            this.lblSensorLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSensorLocation.AutoSize = true;
            this.lblSensorLocation.Location = new System.Drawing.Point(248, 35);
            this.lblSensorLocation.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblSensorLocation.Name = "lblSensorLocation";
            this.lblSensorLocation.Size = new System.Drawing.Size(83, 13);
            this.lblSensorLocation.TabIndex = 13;
            this.lblSensorLocation.Text = "Sensor location:";
            // 
            // cmbLightSensor
            // 
            this.cmbLightSensor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbLightSensor.FormattingEnabled = true;
            this.cmbLightSensor.Location = new System.Drawing.Point(337, 3);
            this.cmbLightSensor.Name = "cmbLightSensor";
            this.cmbLightSensor.Size = new System.Drawing.Size(143, 21);
            this.cmbLightSensor.TabIndex = 14;
            this.cmbLightSensor.SelectedValueChanged += new System.EventHandler(this.cmbLightSensor_SelectedValueChanged);
            // 
            // cmbSensorLocation
            // 
            this.cmbSensorLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbSensorLocation.FormattingEnabled = true;
            this.cmbSensorLocation.Location = new System.Drawing.Point(337, 32);
            this.cmbSensorLocation.Name = "cmbSensorLocation";
            this.cmbSensorLocation.Size = new System.Drawing.Size(143, 21);
            this.cmbSensorLocation.TabIndex = 15;
            this.cmbSensorLocation.SelectedValueChanged += new System.EventHandler(this.cmbSensorLocation_SelectedValueChanged);
            // 
            // grbArea1
            // 
            this.grbArea1.Controls.Add(this.fncArea1);
            this.grbArea1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbArea1.Location = new System.Drawing.Point(3, 93);
            this.grbArea1.Name = "grbArea1";
            this.grbArea1.Size = new System.Drawing.Size(483, 101);
            this.grbArea1.TabIndex = 9;
            this.grbArea1.TabStop = false;
            this.grbArea1.Text = "Select lights brightest area";
            // 
            // fncArea1
            // 
            this.fncArea1.ClcCorrectionMode = be.cyladex.nbtfile.doip.CLCCorrectionMode.Off;
            this.fncArea1.CorrectionLevel = 0;
            this.fncArea1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fncArea1.Location = new System.Drawing.Point(3, 16);
            this.fncArea1.Name = "fncArea1";
            this.fncArea1.Size = new System.Drawing.Size(477, 82);
            this.fncArea1.TabIndex = 1;
            // 
            // grbArea2
            // 
            this.grbArea2.Controls.Add(this.fncArea2);
            this.grbArea2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbArea2.Location = new System.Drawing.Point(3, 200);
            this.grbArea2.Name = "grbArea2";
            this.grbArea2.Size = new System.Drawing.Size(483, 101);
            this.grbArea2.TabIndex = 11;
            this.grbArea2.TabStop = false;
            this.grbArea2.Text = "Select lights central area";
            // 
            // fncArea2
            // 
            this.fncArea2.ClcCorrectionMode = be.cyladex.nbtfile.doip.CLCCorrectionMode.Off;
            this.fncArea2.CorrectionLevel = 0;
            this.fncArea2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fncArea2.Location = new System.Drawing.Point(3, 16);
            this.fncArea2.Name = "fncArea2";
            this.fncArea2.Size = new System.Drawing.Size(477, 82);
            this.fncArea2.TabIndex = 1;
            // 
            // grbArea3
            // 
            this.grbArea3.Controls.Add(this.fncArea3);
            this.grbArea3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbArea3.Location = new System.Drawing.Point(3, 307);
            this.grbArea3.Name = "grbArea3";
            this.grbArea3.Size = new System.Drawing.Size(483, 101);
            this.grbArea3.TabIndex = 12;
            this.grbArea3.TabStop = false;
            this.grbArea3.Text = "Select lights darkest Area";
            // 
            // fncArea3
            // 
            this.fncArea3.ClcCorrectionMode = be.cyladex.nbtfile.doip.CLCCorrectionMode.Off;
            this.fncArea3.CorrectionLevel = 0;
            this.fncArea3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fncArea3.Location = new System.Drawing.Point(3, 16);
            this.fncArea3.Name = "fncArea3";
            this.fncArea3.Size = new System.Drawing.Size(477, 82);
            this.fncArea3.TabIndex = 1;
            // 
            // tbPageOptions
            // 
            this.tbPageOptions.Controls.Add(this.tableLayoutPanel4);
            this.tbPageOptions.Location = new System.Drawing.Point(4, 22);
            this.tbPageOptions.Name = "tbPageOptions";
            this.tbPageOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tbPageOptions.Size = new System.Drawing.Size(495, 417);
            this.tbPageOptions.TabIndex = 1;
            this.tbPageOptions.Text = "Options";
            this.tbPageOptions.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.grbSafetyMode, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.grbWalkTrough, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel6, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel7, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel9, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 5;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(489, 411);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // grbSafetyMode
            // 
            this.grbSafetyMode.Controls.Add(this.tableLayoutPanel5);
            this.grbSafetyMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbSafetyMode.Location = new System.Drawing.Point(3, 135);
            this.grbSafetyMode.Name = "grbSafetyMode";
            this.grbSafetyMode.Size = new System.Drawing.Size(483, 86);
            this.grbSafetyMode.TabIndex = 0;
            this.grbSafetyMode.TabStop = false;
            this.grbSafetyMode.Text = "Safety mode";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.17792F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.82209F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 162F));
            this.tableLayoutPanel5.Controls.Add(this.lblSafetyStandbyDelayTime, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.lblSafetyStandyTarget, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.chkActiveSafetyMode, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.chkSwitchSafetyOff, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.dtSafetyStandbyDelayTime, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.upSafetyStandbyTarget, 2, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(477, 67);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // lblSafetyStandbyDelayTime
            // 
            this.lblSafetyStandbyDelayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSafetyStandbyDelayTime.AutoSize = true;
            this.lblSafetyStandbyDelayTime.Location = new System.Drawing.Point(234, 39);
            this.lblSafetyStandbyDelayTime.Margin = new System.Windows.Forms.Padding(3, 6, 3, 4);
            this.lblSafetyStandbyDelayTime.Name = "lblSafetyStandbyDelayTime";
            this.lblSafetyStandbyDelayTime.Size = new System.Drawing.Size(77, 24);
            this.lblSafetyStandbyDelayTime.TabIndex = 16;
            this.lblSafetyStandbyDelayTime.Text = "Standby delay time:";
            // 
            // lblSafetyStandyTarget
            // 
            this.lblSafetyStandyTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSafetyStandyTarget.AutoSize = true;
            this.lblSafetyStandyTarget.Location = new System.Drawing.Point(232, 16);
            this.lblSafetyStandyTarget.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.lblSafetyStandyTarget.Name = "lblSafetyStandyTarget";
            this.lblSafetyStandyTarget.Size = new System.Drawing.Size(79, 13);
            this.lblSafetyStandyTarget.TabIndex = 15;
            this.lblSafetyStandyTarget.Text = "Standby target:";
            // 
            // chkActiveSafetyMode
            // 
            this.chkActiveSafetyMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkActiveSafetyMode.AutoSize = true;
            this.chkActiveSafetyMode.Location = new System.Drawing.Point(3, 13);
            this.chkActiveSafetyMode.Name = "chkActiveSafetyMode";
            this.chkActiveSafetyMode.Size = new System.Drawing.Size(56, 17);
            this.chkActiveSafetyMode.TabIndex = 0;
            this.chkActiveSafetyMode.Text = "Active";
            this.chkActiveSafetyMode.UseVisualStyleBackColor = true;
            this.chkActiveSafetyMode.CheckedChanged += new System.EventHandler(this.chkActiveSafetyMode_CheckedChanged);
            // 
            // chkSwitchSafetyOff
            // 
            this.chkSwitchSafetyOff.AutoSize = true;
            this.chkSwitchSafetyOff.Location = new System.Drawing.Point(3, 39);
            this.chkSwitchSafetyOff.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.chkSwitchSafetyOff.Name = "chkSwitchSafetyOff";
            this.chkSwitchSafetyOff.Size = new System.Drawing.Size(194, 17);
            this.chkSwitchSafetyOff.TabIndex = 1;
            this.chkSwitchSafetyOff.Text = "Switch lights to OFF after delay time";
            this.chkSwitchSafetyOff.UseVisualStyleBackColor = true;
            this.chkSwitchSafetyOff.CheckedChanged += new System.EventHandler(this.chkSwitchSafetyOff_CheckedChanged);
            // 
            // dtSafetyStandbyDelayTime
            // 
            this.dtSafetyStandbyDelayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtSafetyStandbyDelayTime.CustomFormat = "H\'h \'mm\'m \'ss\'s \'";
            this.dtSafetyStandbyDelayTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSafetyStandbyDelayTime.Location = new System.Drawing.Point(354, 36);
            this.dtSafetyStandbyDelayTime.MaxDate = new System.DateTime(2000, 1, 3, 0, 0, 0, 0);
            this.dtSafetyStandbyDelayTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtSafetyStandbyDelayTime.Name = "dtSafetyStandbyDelayTime";
            this.dtSafetyStandbyDelayTime.ShowUpDown = true;
            this.dtSafetyStandbyDelayTime.Size = new System.Drawing.Size(120, 20);
            this.dtSafetyStandbyDelayTime.TabIndex = 11;
            this.dtSafetyStandbyDelayTime.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtSafetyStandbyDelayTime.ValueChanged += new System.EventHandler(this.dtSafetyStandbyDelayTime_ValueChanged);
            // 
            // upSafetyStandbyTarget
            // 
            this.upSafetyStandbyTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.upSafetyStandbyTarget.Location = new System.Drawing.Point(354, 10);
            this.upSafetyStandbyTarget.Name = "upSafetyStandbyTarget";
            this.upSafetyStandbyTarget.Size = new System.Drawing.Size(120, 20);
            this.upSafetyStandbyTarget.TabIndex = 12;
            this.upSafetyStandbyTarget.SelectedItemChanged += new System.EventHandler(this.upSafetyStandbyTarget_SelectedItemChanged);
            // 
            // grbWalkTrough
            // 
            this.grbWalkTrough.Controls.Add(this.tableLayoutPanel8);
            this.grbWalkTrough.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbWalkTrough.Location = new System.Drawing.Point(3, 43);
            this.grbWalkTrough.Name = "grbWalkTrough";
            this.grbWalkTrough.Size = new System.Drawing.Size(483, 86);
            this.grbWalkTrough.TabIndex = 1;
            this.grbWalkTrough.TabStop = false;
            this.grbWalkTrough.Text = "Walk through";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 3;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel8.Controls.Add(this.lblDetectionTime, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.dtWalkthroughDetectionTime, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.chkActivateWalkTrough, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.dtWalkthroughDelayTime, 2, 1);
            this.tableLayoutPanel8.Controls.Add(this.lblWalkthroughDelayTime, 1, 1);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(477, 67);
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // lblDetectionTime
            // 
            this.lblDetectionTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDetectionTime.AutoSize = true;
            this.lblDetectionTime.Location = new System.Drawing.Point(246, 16);
            this.lblDetectionTime.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.lblDetectionTime.Name = "lblDetectionTime";
            this.lblDetectionTime.Size = new System.Drawing.Size(78, 13);
            this.lblDetectionTime.TabIndex = 14;
            this.lblDetectionTime.Text = "Detection time:";
            // 
            // dtWalkthroughDetectionTime
            // 
            this.dtWalkthroughDetectionTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.dtWalkthroughDetectionTime.CustomFormat = "H\'h \'mm\'m \'ss\'s \'";
            this.dtWalkthroughDetectionTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtWalkthroughDetectionTime.Location = new System.Drawing.Point(354, 10);
            this.dtWalkthroughDetectionTime.MaxDate = new System.DateTime(2000, 1, 3, 0, 0, 0, 0);
            this.dtWalkthroughDetectionTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtWalkthroughDetectionTime.Name = "dtWalkthroughDetectionTime";
            this.dtWalkthroughDetectionTime.ShowUpDown = true;
            this.dtWalkthroughDetectionTime.Size = new System.Drawing.Size(120, 20);
            this.dtWalkthroughDetectionTime.TabIndex = 12;
            this.dtWalkthroughDetectionTime.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtWalkthroughDetectionTime.ValueChanged += new System.EventHandler(this.dtWalkthroughDetectionTime_ValueChanged);
            // 
            // chkActivateWalkTrough
            // 
            this.chkActivateWalkTrough.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkActivateWalkTrough.AutoSize = true;
            this.chkActivateWalkTrough.Location = new System.Drawing.Point(3, 13);
            this.chkActivateWalkTrough.Name = "chkActivateWalkTrough";
            this.chkActivateWalkTrough.Size = new System.Drawing.Size(56, 17);
            this.chkActivateWalkTrough.TabIndex = 0;
            this.chkActivateWalkTrough.Text = "Active";
            this.chkActivateWalkTrough.UseVisualStyleBackColor = true;
            this.chkActivateWalkTrough.CheckedChanged += new System.EventHandler(this.chkActivateWalkTrough_CheckedChanged);
            // 
            // dtWalkthroughDelayTime
            // 
            this.dtWalkthroughDelayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtWalkthroughDelayTime.CustomFormat = "H\'h \'mm\'m \'ss\'s \'";
            this.dtWalkthroughDelayTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtWalkthroughDelayTime.Location = new System.Drawing.Point(354, 36);
            this.dtWalkthroughDelayTime.MaxDate = new System.DateTime(2000, 1, 3, 0, 0, 0, 0);
            this.dtWalkthroughDelayTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtWalkthroughDelayTime.Name = "dtWalkthroughDelayTime";
            this.dtWalkthroughDelayTime.ShowUpDown = true;
            this.dtWalkthroughDelayTime.Size = new System.Drawing.Size(120, 20);
            this.dtWalkthroughDelayTime.TabIndex = 13;
            this.dtWalkthroughDelayTime.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtWalkthroughDelayTime.ValueChanged += new System.EventHandler(this.dtWalkthroughDelayTime_ValueChanged);
            // 
            // lblWalkthroughDelayTime
            // 
            this.lblWalkthroughDelayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWalkthroughDelayTime.AutoSize = true;
            this.lblWalkthroughDelayTime.Location = new System.Drawing.Point(265, 39);
            this.lblWalkthroughDelayTime.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblWalkthroughDelayTime.Name = "lblWalkthroughDelayTime";
            this.lblWalkthroughDelayTime.Size = new System.Drawing.Size(59, 13);
            this.lblWalkthroughDelayTime.TabIndex = 15;
            this.lblWalkthroughDelayTime.Text = "Delay time:";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.chkCLCAlwaysOn, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.chkCLCOff, 0, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 227);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(483, 86);
            this.tableLayoutPanel6.TabIndex = 2;
            // 
            // chkCLCAlwaysOn
            // 
            this.chkCLCAlwaysOn.AutoSize = true;
            this.chkCLCAlwaysOn.Location = new System.Drawing.Point(3, 8);
            this.chkCLCAlwaysOn.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.chkCLCAlwaysOn.Name = "chkCLCAlwaysOn";
            this.chkCLCAlwaysOn.Size = new System.Drawing.Size(141, 17);
            this.chkCLCAlwaysOn.TabIndex = 0;
            this.chkCLCAlwaysOn.Text = "CLC function always ON";
            this.chkCLCAlwaysOn.UseVisualStyleBackColor = true;
            this.chkCLCAlwaysOn.CheckedChanged += new System.EventHandler(this.chkCLCAlwaysOn_CheckedChanged);
            // 
            // chkCLCOff
            // 
            this.chkCLCOff.AutoSize = true;
            this.chkCLCOff.Location = new System.Drawing.Point(3, 46);
            this.chkCLCOff.Name = "chkCLCOff";
            this.chkCLCOff.Size = new System.Drawing.Size(289, 17);
            this.chkCLCOff.TabIndex = 1;
            this.chkCLCOff.Text = "CLC function to OFF after general (+ standby) delay time";
            this.chkCLCOff.UseVisualStyleBackColor = true;
            this.chkCLCOff.CheckedChanged += new System.EventHandler(this.chkCLCOff_CheckedChanged);
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.16977F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.83023F));
            this.tableLayoutPanel7.Controls.Add(this.lblPIDControl, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.cmbPidControl, 1, 0);
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 319);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(483, 89);
            this.tableLayoutPanel7.TabIndex = 3;
            // 
            // lblPIDControl
            // 
            this.lblPIDControl.AutoSize = true;
            this.lblPIDControl.Location = new System.Drawing.Point(3, 10);
            this.lblPIDControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblPIDControl.Name = "lblPIDControl";
            this.lblPIDControl.Size = new System.Drawing.Size(63, 13);
            this.lblPIDControl.TabIndex = 4;
            this.lblPIDControl.Text = "PID control:";
            // 
            // cmbPidControl
            // 
            this.cmbPidControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPidControl.FormattingEnabled = true;
            this.cmbPidControl.Location = new System.Drawing.Point(359, 10);
            this.cmbPidControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.cmbPidControl.Name = "cmbPidControl";
            this.cmbPidControl.Size = new System.Drawing.Size(121, 21);
            this.cmbPidControl.TabIndex = 5;
            this.cmbPidControl.SelectedValueChanged += new System.EventHandler(this.cmbPidControl_SelectedValueChanged);
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.96273F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.03727F));
            this.tableLayoutPanel9.Controls.Add(this.dtGeneralDelayTime, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.lblGeneralDelayTime, 0, 0);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(483, 34);
            this.tableLayoutPanel9.TabIndex = 4;
            // 
            // dtGeneralDelayTime
            // 
            this.dtGeneralDelayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtGeneralDelayTime.CustomFormat = "H\'h \'mm\'m \'ss\'s \'";
            this.dtGeneralDelayTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtGeneralDelayTime.Location = new System.Drawing.Point(360, 7);
            this.dtGeneralDelayTime.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.dtGeneralDelayTime.MaxDate = new System.DateTime(2000, 1, 3, 0, 0, 0, 0);
            this.dtGeneralDelayTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtGeneralDelayTime.Name = "dtGeneralDelayTime";
            this.dtGeneralDelayTime.ShowUpDown = true;
            this.dtGeneralDelayTime.Size = new System.Drawing.Size(120, 20);
            this.dtGeneralDelayTime.TabIndex = 13;
            this.dtGeneralDelayTime.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtGeneralDelayTime.ValueChanged += new System.EventHandler(this.dtGeneralDelayTime_ValueChanged);
            // 
            // lblGeneralDelayTime
            // 
            this.lblGeneralDelayTime.AutoSize = true;
            this.lblGeneralDelayTime.Location = new System.Drawing.Point(3, 10);
            this.lblGeneralDelayTime.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblGeneralDelayTime.Name = "lblGeneralDelayTime";
            this.lblGeneralDelayTime.Size = new System.Drawing.Size(97, 13);
            this.lblGeneralDelayTime.TabIndex = 1;
            this.lblGeneralDelayTime.Text = "General delay time:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.Controls.Add(this.btnOk);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 452);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(515, 54);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(416, 15);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(311, 15);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(99, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FormCLC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(527, 599);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCLC";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Define CLC";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grbDisplayHeader.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tbPageBasic.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tblHeader.ResumeLayout(false);
            this.tblHeader.PerformLayout();
            this.grbArea1.ResumeLayout(false);
            this.grbArea2.ResumeLayout(false);
            this.grbArea3.ResumeLayout(false);
            this.tbPageOptions.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.grbSafetyMode.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.grbWalkTrough.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox grbDisplayHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tbPageBasic;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox grbArea1;
        private System.Windows.Forms.TabPage tbPageOptions;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grbArea2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.GroupBox grbSafetyMode;
        private System.Windows.Forms.GroupBox grbWalkTrough;
        private be.cyladex.prosoft.usercontrols.FncSelectorCLCArea fncArea1;
        private be.cyladex.prosoft.usercontrols.FncSelectorCLCArea fncArea2;
        private System.Windows.Forms.GroupBox grbArea3;
        private be.cyladex.prosoft.usercontrols.FncSelectorCLCArea fncArea3;
        private System.Windows.Forms.TableLayoutPanel tblHeader;
        private System.Windows.Forms.ComboBox cmbApplication;
        private System.Windows.Forms.Label lblApplication;
        private System.Windows.Forms.Label lblDefaultTarget;
        private System.Windows.Forms.DomainUpDown upDefaultTarget;
        private System.Windows.Forms.Label lblLightSensor;
        private System.Windows.Forms.Label lblSensorLocation;
        private System.Windows.Forms.ComboBox cmbLightSensor;
        private System.Windows.Forms.ComboBox cmbSensorLocation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.CheckBox chkActiveSafetyMode;
        private System.Windows.Forms.CheckBox chkSwitchSafetyOff;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.CheckBox chkActivateWalkTrough;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.CheckBox chkCLCAlwaysOn;
        private System.Windows.Forms.CheckBox chkCLCOff;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label lblPIDControl;
        private System.Windows.Forms.ComboBox cmbPidControl;
        private System.Windows.Forms.Label lblSafetyStandbyDelayTime;
        private System.Windows.Forms.Label lblSafetyStandyTarget;
        private System.Windows.Forms.DateTimePicker dtSafetyStandbyDelayTime;
        private System.Windows.Forms.DomainUpDown upSafetyStandbyTarget;
        private System.Windows.Forms.Label lblDetectionTime;
        private System.Windows.Forms.DateTimePicker dtWalkthroughDetectionTime;
        private System.Windows.Forms.DateTimePicker dtWalkthroughDelayTime;
        private System.Windows.Forms.Label lblWalkthroughDelayTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.DateTimePicker dtGeneralDelayTime;
        private System.Windows.Forms.Label lblGeneralDelayTime;
        private be.cyladex.prosoft.forms.gui.InterfaceFunctionDisplayHeader displayHeader;
    }
}
