namespace be.cyladex.prosoft.forms
{
    partial class FormOption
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.lblGeneral0 = new System.Windows.Forms.Label();
            this.lblNameKl = new System.Windows.Forms.Label();
            this.txtNameKl = new System.Windows.Forms.TextBox();
            this.lblAdres1Kl = new System.Windows.Forms.Label();
            this.txtAdres1Kl = new System.Windows.Forms.TextBox();
            this.txtAdres2Kl = new System.Windows.Forms.TextBox();
            this.lblGeneral1 = new System.Windows.Forms.Label();
            this.lblNameIns = new System.Windows.Forms.Label();
            this.txtNameIns = new System.Windows.Forms.TextBox();
            this.lblAdres1Ins = new System.Windows.Forms.Label();
            this.txtAdres1Ins = new System.Windows.Forms.TextBox();
            this.txtAdres2Ins = new System.Windows.Forms.TextBox();
            this.tabClimate = new System.Windows.Forms.TabPage();
            this.lblHeating = new System.Windows.Forms.Label();
            this.cmbHeating = new System.Windows.Forms.ComboBox();
            this.lblCooling = new System.Windows.Forms.Label();
            this.cmbCooling = new System.Windows.Forms.ComboBox();
            this.lblDeltaTemp = new System.Windows.Forms.Label();
            this.nudDeltaTemp = new System.Windows.Forms.NumericUpDown();
            this.lblFrostTemp = new System.Windows.Forms.Label();
            this.nudFrostTemp = new System.Windows.Forms.NumericUpDown();
            this.lblAnalogDelta = new System.Windows.Forms.Label();
            this.nudAnalogDelta = new System.Windows.Forms.NumericUpDown();
            this.lblHysHum = new System.Windows.Forms.Label();
            this.nudHysHum = new System.Windows.Forms.NumericUpDown();
            this.lblHysLux = new System.Windows.Forms.Label();
            this.nudHysLux = new System.Windows.Forms.NumericUpDown();
            this.chkAutoTempZone = new System.Windows.Forms.CheckBox();
            this.tabTimes = new System.Windows.Forms.TabPage();
            this.lblOutpWait = new System.Windows.Forms.Label();
            this.nudOutpWait = new System.Windows.Forms.NumericUpDown();
            this.lblDlaLong = new System.Windows.Forms.Label();
            this.nudDlaLong = new System.Windows.Forms.NumericUpDown();
            this.lblFadeIn = new System.Windows.Forms.Label();
            this.nudFadeIn = new System.Windows.Forms.NumericUpDown();
            this.lblFadeOut = new System.Windows.Forms.Label();
            this.nudFadeOut = new System.Windows.Forms.NumericUpDown();
            this.lblTimes0 = new System.Windows.Forms.Label();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.chkSummerTime = new System.Windows.Forms.CheckBox();
            this.chkPcTime = new System.Windows.Forms.CheckBox();
            this.lblTimeZone = new System.Windows.Forms.Label();
            this.txtTimeZone = new System.Windows.Forms.TextBox();
            this.lblCtcStart = new System.Windows.Forms.Label();
            this.dtpCtcStart = new System.Windows.Forms.DateTimePicker();
            this.lblCtcStop = new System.Windows.Forms.Label();
            this.dtpCtcStop = new System.Windows.Forms.DateTimePicker();
            this.tabFunctions = new System.Windows.Forms.TabPage();
            this.lblStart = new System.Windows.Forms.Label();
            this.fncStart = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.lblAlarm = new System.Windows.Forms.Label();
            this.fncAlarm = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.lblNoActionDelay = new System.Windows.Forms.Label();
            this.nudNoActionDelay = new System.Windows.Forms.NumericUpDown();
            this.chkBlinkOnError = new System.Windows.Forms.CheckBox();
            this.chkEnableLogging = new System.Windows.Forms.CheckBox();
            this.chkSunOverrule = new System.Windows.Forms.CheckBox();
            this.chkPwdProtect = new System.Windows.Forms.CheckBox();
            this.btnPassword = new System.Windows.Forms.Button();
            this.chkEnablePwdReset = new System.Windows.Forms.CheckBox();
            this.tabMail = new System.Windows.Forms.TabPage();
            this.lblSmtpServer = new System.Windows.Forms.Label();
            this.txtSmtpServer = new System.Windows.Forms.TextBox();
            this.lblSmtpPort = new System.Windows.Forms.Label();
            this.nudSmtpPort = new System.Windows.Forms.NumericUpDown();
            this.lblSenderAdres = new System.Windows.Forms.Label();
            this.txtSenderAdres = new System.Windows.Forms.TextBox();
            this.lblSenderName = new System.Windows.Forms.Label();
            this.txtSenderName = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabClimate.SuspendLayout();
            this.tabTimes.SuspendLayout();
            this.tabFunctions.SuspendLayout();
            this.tabMail.SuspendLayout();
            this.SuspendLayout();
            //
            // lblGeneral0
            //
            this.lblGeneral0.AutoSize = true;
            this.lblGeneral0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblGeneral0.Location = new System.Drawing.Point(12, 12);
            this.lblGeneral0.Name = "lblGeneral0";
            this.lblGeneral0.Text = "Customer";
            //
            // lblNameKl
            //
            this.lblNameKl.AutoSize = true;
            this.lblNameKl.Location = new System.Drawing.Point(12, 37);
            this.lblNameKl.Name = "lblNameKl";
            this.lblNameKl.Text = "Name";
            //
            // txtNameKl
            //
            this.txtNameKl.Location = new System.Drawing.Point(200, 34);
            this.txtNameKl.Name = "txtNameKl";
            this.txtNameKl.Size = new System.Drawing.Size(330, 20);
            //
            // lblAdres1Kl
            //
            this.lblAdres1Kl.AutoSize = true;
            this.lblAdres1Kl.Location = new System.Drawing.Point(12, 64);
            this.lblAdres1Kl.Name = "lblAdres1Kl";
            this.lblAdres1Kl.Text = "Address";
            //
            // txtAdres1Kl
            //
            this.txtAdres1Kl.Location = new System.Drawing.Point(200, 61);
            this.txtAdres1Kl.Name = "txtAdres1Kl";
            this.txtAdres1Kl.Size = new System.Drawing.Size(330, 20);
            //
            // txtAdres2Kl
            //
            this.txtAdres2Kl.Location = new System.Drawing.Point(200, 88);
            this.txtAdres2Kl.Name = "txtAdres2Kl";
            this.txtAdres2Kl.Size = new System.Drawing.Size(330, 20);
            //
            // lblGeneral1
            //
            this.lblGeneral1.AutoSize = true;
            this.lblGeneral1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblGeneral1.Location = new System.Drawing.Point(12, 115);
            this.lblGeneral1.Name = "lblGeneral1";
            this.lblGeneral1.Text = "Installer";
            //
            // lblNameIns
            //
            this.lblNameIns.AutoSize = true;
            this.lblNameIns.Location = new System.Drawing.Point(12, 140);
            this.lblNameIns.Name = "lblNameIns";
            this.lblNameIns.Text = "Name";
            //
            // txtNameIns
            //
            this.txtNameIns.Location = new System.Drawing.Point(200, 137);
            this.txtNameIns.Name = "txtNameIns";
            this.txtNameIns.Size = new System.Drawing.Size(330, 20);
            //
            // lblAdres1Ins
            //
            this.lblAdres1Ins.AutoSize = true;
            this.lblAdres1Ins.Location = new System.Drawing.Point(12, 167);
            this.lblAdres1Ins.Name = "lblAdres1Ins";
            this.lblAdres1Ins.Text = "Address";
            //
            // txtAdres1Ins
            //
            this.txtAdres1Ins.Location = new System.Drawing.Point(200, 164);
            this.txtAdres1Ins.Name = "txtAdres1Ins";
            this.txtAdres1Ins.Size = new System.Drawing.Size(330, 20);
            //
            // txtAdres2Ins
            //
            this.txtAdres2Ins.Location = new System.Drawing.Point(200, 191);
            this.txtAdres2Ins.Name = "txtAdres2Ins";
            this.txtAdres2Ins.Size = new System.Drawing.Size(330, 20);
            //
            // lblHeating
            //
            this.lblHeating.AutoSize = true;
            this.lblHeating.Location = new System.Drawing.Point(12, 15);
            this.lblHeating.Name = "lblHeating";
            this.lblHeating.Text = "Heating";
            //
            // cmbHeating
            //
            this.cmbHeating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeating.Location = new System.Drawing.Point(200, 12);
            this.cmbHeating.Name = "cmbHeating";
            this.cmbHeating.Size = new System.Drawing.Size(330, 21);
            //
            // lblCooling
            //
            this.lblCooling.AutoSize = true;
            this.lblCooling.Location = new System.Drawing.Point(12, 42);
            this.lblCooling.Name = "lblCooling";
            this.lblCooling.Text = "Cooling";
            //
            // cmbCooling
            //
            this.cmbCooling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCooling.Location = new System.Drawing.Point(200, 39);
            this.cmbCooling.Name = "cmbCooling";
            this.cmbCooling.Size = new System.Drawing.Size(330, 21);
            //
            // lblDeltaTemp
            //
            this.lblDeltaTemp.AutoSize = true;
            this.lblDeltaTemp.Location = new System.Drawing.Point(12, 69);
            this.lblDeltaTemp.Name = "lblDeltaTemp";
            this.lblDeltaTemp.Text = "Temperature difference (°)";
            //
            // nudDeltaTemp
            //
            this.nudDeltaTemp.DecimalPlaces = 1;
            this.nudDeltaTemp.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudDeltaTemp.Location = new System.Drawing.Point(200, 66);
            this.nudDeltaTemp.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudDeltaTemp.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudDeltaTemp.Name = "nudDeltaTemp";
            this.nudDeltaTemp.Size = new System.Drawing.Size(80, 20);
            this.nudDeltaTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblFrostTemp
            //
            this.lblFrostTemp.AutoSize = true;
            this.lblFrostTemp.Location = new System.Drawing.Point(12, 96);
            this.lblFrostTemp.Name = "lblFrostTemp";
            this.lblFrostTemp.Text = "Frost protection (°)";
            //
            // nudFrostTemp
            //
            this.nudFrostTemp.DecimalPlaces = 1;
            this.nudFrostTemp.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudFrostTemp.Location = new System.Drawing.Point(200, 93);
            this.nudFrostTemp.Maximum = new decimal(new int[] { 47, 0, 0, 0 });
            this.nudFrostTemp.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.nudFrostTemp.Name = "nudFrostTemp";
            this.nudFrostTemp.Size = new System.Drawing.Size(80, 20);
            this.nudFrostTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblAnalogDelta
            //
            this.lblAnalogDelta.AutoSize = true;
            this.lblAnalogDelta.Location = new System.Drawing.Point(12, 123);
            this.lblAnalogDelta.Name = "lblAnalogDelta";
            this.lblAnalogDelta.Text = "Analog sensor difference";
            //
            // nudAnalogDelta
            //
            this.nudAnalogDelta.DecimalPlaces = 1;
            this.nudAnalogDelta.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudAnalogDelta.Location = new System.Drawing.Point(200, 120);
            this.nudAnalogDelta.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudAnalogDelta.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudAnalogDelta.Name = "nudAnalogDelta";
            this.nudAnalogDelta.Size = new System.Drawing.Size(80, 20);
            this.nudAnalogDelta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblHysHum
            //
            this.lblHysHum.AutoSize = true;
            this.lblHysHum.Location = new System.Drawing.Point(12, 150);
            this.lblHysHum.Name = "lblHysHum";
            this.lblHysHum.Text = "Humidity hysteresis (%)";
            //
            // nudHysHum
            //
            this.nudHysHum.DecimalPlaces = 0;
            this.nudHysHum.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudHysHum.Location = new System.Drawing.Point(200, 147);
            this.nudHysHum.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudHysHum.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudHysHum.Name = "nudHysHum";
            this.nudHysHum.Size = new System.Drawing.Size(80, 20);
            this.nudHysHum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblHysLux
            //
            this.lblHysLux.AutoSize = true;
            this.lblHysLux.Location = new System.Drawing.Point(12, 177);
            this.lblHysLux.Name = "lblHysLux";
            this.lblHysLux.Text = "Light hysteresis (lux)";
            //
            // nudHysLux
            //
            this.nudHysLux.DecimalPlaces = 0;
            this.nudHysLux.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudHysLux.Location = new System.Drawing.Point(200, 174);
            this.nudHysLux.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudHysLux.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudHysLux.Name = "nudHysLux";
            this.nudHysLux.Size = new System.Drawing.Size(80, 20);
            this.nudHysLux.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chkAutoTempZone
            //
            this.chkAutoTempZone.AutoSize = true;
            this.chkAutoTempZone.Location = new System.Drawing.Point(200, 201);
            this.chkAutoTempZone.Name = "chkAutoTempZone";
            this.chkAutoTempZone.Text = "Automatic heating/cooling zones";
            this.chkAutoTempZone.UseVisualStyleBackColor = true;
            //
            // lblOutpWait
            //
            this.lblOutpWait.AutoSize = true;
            this.lblOutpWait.Location = new System.Drawing.Point(12, 15);
            this.lblOutpWait.Name = "lblOutpWait";
            this.lblOutpWait.Text = "Output start delay (s)";
            //
            // nudOutpWait
            //
            this.nudOutpWait.DecimalPlaces = 0;
            this.nudOutpWait.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudOutpWait.Location = new System.Drawing.Point(200, 12);
            this.nudOutpWait.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudOutpWait.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudOutpWait.Name = "nudOutpWait";
            this.nudOutpWait.Size = new System.Drawing.Size(80, 20);
            this.nudOutpWait.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblDlaLong
            //
            this.lblDlaLong.AutoSize = true;
            this.lblDlaLong.Location = new System.Drawing.Point(12, 42);
            this.lblDlaLong.Name = "lblDlaLong";
            this.lblDlaLong.Text = "Long press delay";
            //
            // nudDlaLong
            //
            this.nudDlaLong.DecimalPlaces = 0;
            this.nudDlaLong.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudDlaLong.Location = new System.Drawing.Point(200, 39);
            this.nudDlaLong.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudDlaLong.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudDlaLong.Name = "nudDlaLong";
            this.nudDlaLong.Size = new System.Drawing.Size(80, 20);
            this.nudDlaLong.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblFadeIn
            //
            this.lblFadeIn.AutoSize = true;
            this.lblFadeIn.Location = new System.Drawing.Point(12, 69);
            this.lblFadeIn.Name = "lblFadeIn";
            this.lblFadeIn.Text = "Fade in";
            //
            // nudFadeIn
            //
            this.nudFadeIn.DecimalPlaces = 0;
            this.nudFadeIn.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFadeIn.Location = new System.Drawing.Point(200, 66);
            this.nudFadeIn.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nudFadeIn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudFadeIn.Name = "nudFadeIn";
            this.nudFadeIn.Size = new System.Drawing.Size(80, 20);
            this.nudFadeIn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblFadeOut
            //
            this.lblFadeOut.AutoSize = true;
            this.lblFadeOut.Location = new System.Drawing.Point(12, 96);
            this.lblFadeOut.Name = "lblFadeOut";
            this.lblFadeOut.Text = "Fade out";
            //
            // nudFadeOut
            //
            this.nudFadeOut.DecimalPlaces = 0;
            this.nudFadeOut.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFadeOut.Location = new System.Drawing.Point(200, 93);
            this.nudFadeOut.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.nudFadeOut.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudFadeOut.Name = "nudFadeOut";
            this.nudFadeOut.Size = new System.Drawing.Size(80, 20);
            this.nudFadeOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblTimes0
            //
            this.lblTimes0.AutoSize = true;
            this.lblTimes0.Location = new System.Drawing.Point(12, 123);
            this.lblTimes0.Name = "lblTimes0";
            this.lblTimes0.Text = "Work days";
            //
            // chkMonday
            //
            this.chkMonday.AutoSize = true;
            this.chkMonday.Location = new System.Drawing.Point(200, 120);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Text = "Monday";
            this.chkMonday.UseVisualStyleBackColor = true;
            //
            // chkTuesday
            //
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Location = new System.Drawing.Point(285, 120);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Text = "Tuesday";
            this.chkTuesday.UseVisualStyleBackColor = true;
            //
            // chkWednesday
            //
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Location = new System.Drawing.Point(370, 120);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Text = "Wednesday";
            this.chkWednesday.UseVisualStyleBackColor = true;
            //
            // chkThursday
            //
            this.chkThursday.AutoSize = true;
            this.chkThursday.Location = new System.Drawing.Point(455, 120);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Text = "Thursday";
            this.chkThursday.UseVisualStyleBackColor = true;
            //
            // chkFriday
            //
            this.chkFriday.AutoSize = true;
            this.chkFriday.Location = new System.Drawing.Point(200, 142);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Text = "Friday";
            this.chkFriday.UseVisualStyleBackColor = true;
            //
            // chkSaturday
            //
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Location = new System.Drawing.Point(285, 142);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Text = "Saturday";
            this.chkSaturday.UseVisualStyleBackColor = true;
            //
            // chkSunday
            //
            this.chkSunday.AutoSize = true;
            this.chkSunday.Location = new System.Drawing.Point(370, 142);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Text = "Sunday";
            this.chkSunday.UseVisualStyleBackColor = true;
            //
            // chkSummerTime
            //
            this.chkSummerTime.AutoSize = true;
            this.chkSummerTime.Location = new System.Drawing.Point(200, 170);
            this.chkSummerTime.Name = "chkSummerTime";
            this.chkSummerTime.Text = "Automatic summer time";
            this.chkSummerTime.UseVisualStyleBackColor = true;
            //
            // chkPcTime
            //
            this.chkPcTime.AutoSize = true;
            this.chkPcTime.Location = new System.Drawing.Point(200, 195);
            this.chkPcTime.Name = "chkPcTime";
            this.chkPcTime.Text = "Set the clock of the central unit from the PC";
            this.chkPcTime.UseVisualStyleBackColor = true;
            //
            // lblTimeZone
            //
            this.lblTimeZone.AutoSize = true;
            this.lblTimeZone.Location = new System.Drawing.Point(12, 223);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Text = "Time zone";
            //
            // txtTimeZone
            //
            this.txtTimeZone.Location = new System.Drawing.Point(200, 220);
            this.txtTimeZone.Name = "txtTimeZone";
            this.txtTimeZone.Size = new System.Drawing.Size(330, 20);
            //
            // lblCtcStart
            //
            this.lblCtcStart.AutoSize = true;
            this.lblCtcStart.Location = new System.Drawing.Point(12, 250);
            this.lblCtcStart.Name = "lblCtcStart";
            this.lblCtcStart.Text = "Colour temperature curve start";
            //
            // dtpCtcStart
            //
            this.dtpCtcStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpCtcStart.Location = new System.Drawing.Point(200, 247);
            this.dtpCtcStart.Name = "dtpCtcStart";
            this.dtpCtcStart.ShowUpDown = true;
            this.dtpCtcStart.Size = new System.Drawing.Size(100, 20);
            //
            // lblCtcStop
            //
            this.lblCtcStop.AutoSize = true;
            this.lblCtcStop.Location = new System.Drawing.Point(12, 277);
            this.lblCtcStop.Name = "lblCtcStop";
            this.lblCtcStop.Text = "Colour temperature curve stop";
            //
            // dtpCtcStop
            //
            this.dtpCtcStop.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpCtcStop.Location = new System.Drawing.Point(200, 274);
            this.dtpCtcStop.Name = "dtpCtcStop";
            this.dtpCtcStop.ShowUpDown = true;
            this.dtpCtcStop.Size = new System.Drawing.Size(100, 20);
            //
            // lblStart
            //
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(12, 12);
            this.lblStart.Name = "lblStart";
            this.lblStart.Text = "Start function";
            //
            // fncStart
            //
            this.fncStart.Location = new System.Drawing.Point(12, 30);
            this.fncStart.Name = "fncStart";
            this.fncStart.Size = new System.Drawing.Size(528, 56);
            //
            // lblAlarm
            //
            this.lblAlarm.AutoSize = true;
            this.lblAlarm.Location = new System.Drawing.Point(12, 96);
            this.lblAlarm.Name = "lblAlarm";
            this.lblAlarm.Text = "Alarm function";
            //
            // fncAlarm
            //
            this.fncAlarm.Location = new System.Drawing.Point(12, 114);
            this.fncAlarm.Name = "fncAlarm";
            this.fncAlarm.Size = new System.Drawing.Size(528, 56);
            //
            // lblNoActionDelay
            //
            this.lblNoActionDelay.AutoSize = true;
            this.lblNoActionDelay.Location = new System.Drawing.Point(12, 187);
            this.lblNoActionDelay.Name = "lblNoActionDelay";
            this.lblNoActionDelay.Text = "No-action delay (min)";
            //
            // nudNoActionDelay
            //
            this.nudNoActionDelay.DecimalPlaces = 0;
            this.nudNoActionDelay.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudNoActionDelay.Location = new System.Drawing.Point(200, 184);
            this.nudNoActionDelay.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudNoActionDelay.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudNoActionDelay.Name = "nudNoActionDelay";
            this.nudNoActionDelay.Size = new System.Drawing.Size(80, 20);
            this.nudNoActionDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chkBlinkOnError
            //
            this.chkBlinkOnError.AutoSize = true;
            this.chkBlinkOnError.Location = new System.Drawing.Point(200, 214);
            this.chkBlinkOnError.Name = "chkBlinkOnError";
            this.chkBlinkOnError.Text = "Blink on error";
            this.chkBlinkOnError.UseVisualStyleBackColor = true;
            //
            // chkEnableLogging
            //
            this.chkEnableLogging.AutoSize = true;
            this.chkEnableLogging.Location = new System.Drawing.Point(200, 239);
            this.chkEnableLogging.Name = "chkEnableLogging";
            this.chkEnableLogging.Text = "Logging on the central unit";
            this.chkEnableLogging.UseVisualStyleBackColor = true;
            //
            // chkSunOverrule
            //
            this.chkSunOverrule.AutoSize = true;
            this.chkSunOverrule.Location = new System.Drawing.Point(200, 264);
            this.chkSunOverrule.Name = "chkSunOverrule";
            this.chkSunOverrule.Text = "Sun function may be overruled";
            this.chkSunOverrule.UseVisualStyleBackColor = true;
            //
            // chkPwdProtect
            //
            this.chkPwdProtect.AutoSize = true;
            this.chkPwdProtect.Location = new System.Drawing.Point(200, 289);
            this.chkPwdProtect.Name = "chkPwdProtect";
            this.chkPwdProtect.Text = "Protect the project with a password";
            this.chkPwdProtect.UseVisualStyleBackColor = true;
            //
            // btnPassword
            //
            this.btnPassword.Location = new System.Drawing.Point(430, 285);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(100, 23);
            this.btnPassword.Text = "Password...";
            this.btnPassword.UseVisualStyleBackColor = true;
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            //
            // chkEnablePwdReset
            //
            this.chkEnablePwdReset.AutoSize = true;
            this.chkEnablePwdReset.Location = new System.Drawing.Point(200, 314);
            this.chkEnablePwdReset.Name = "chkEnablePwdReset";
            this.chkEnablePwdReset.Text = "The password may be reset on the central unit";
            this.chkEnablePwdReset.UseVisualStyleBackColor = true;
            //
            // lblSmtpServer
            //
            this.lblSmtpServer.AutoSize = true;
            this.lblSmtpServer.Location = new System.Drawing.Point(12, 15);
            this.lblSmtpServer.Name = "lblSmtpServer";
            this.lblSmtpServer.Text = "SMTP server";
            //
            // txtSmtpServer
            //
            this.txtSmtpServer.Location = new System.Drawing.Point(200, 12);
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.Size = new System.Drawing.Size(330, 20);
            //
            // lblSmtpPort
            //
            this.lblSmtpPort.AutoSize = true;
            this.lblSmtpPort.Location = new System.Drawing.Point(12, 42);
            this.lblSmtpPort.Name = "lblSmtpPort";
            this.lblSmtpPort.Text = "SMTP port";
            //
            // nudSmtpPort
            //
            this.nudSmtpPort.DecimalPlaces = 0;
            this.nudSmtpPort.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSmtpPort.Location = new System.Drawing.Point(200, 39);
            this.nudSmtpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudSmtpPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSmtpPort.Name = "nudSmtpPort";
            this.nudSmtpPort.Size = new System.Drawing.Size(80, 20);
            this.nudSmtpPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // lblSenderAdres
            //
            this.lblSenderAdres.AutoSize = true;
            this.lblSenderAdres.Location = new System.Drawing.Point(12, 69);
            this.lblSenderAdres.Name = "lblSenderAdres";
            this.lblSenderAdres.Text = "Sender address";
            //
            // txtSenderAdres
            //
            this.txtSenderAdres.Location = new System.Drawing.Point(200, 66);
            this.txtSenderAdres.Name = "txtSenderAdres";
            this.txtSenderAdres.Size = new System.Drawing.Size(330, 20);
            //
            // lblSenderName
            //
            this.lblSenderName.AutoSize = true;
            this.lblSenderName.Location = new System.Drawing.Point(12, 96);
            this.lblSenderName.Name = "lblSenderName";
            this.lblSenderName.Text = "Sender name";
            //
            // txtSenderName
            //
            this.txtSenderName.Location = new System.Drawing.Point(200, 93);
            this.txtSenderName.Name = "txtSenderName";
            this.txtSenderName.Size = new System.Drawing.Size(330, 20);
            //
            // lblPhone
            //
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(12, 123);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Text = "Phone number (6 digits)";
            //
            // txtPhone
            //
            this.txtPhone.Location = new System.Drawing.Point(200, 120);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(330, 20);
            this.txtPhone.MaxLength = 6;
            this.txtPhone.Size = new System.Drawing.Size(80, 20);
            this.txtPhone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPhone_KeyPress);
            //
            // tabGeneral
            //
            this.tabGeneral.Controls.Add(this.lblGeneral0);
            this.tabGeneral.Controls.Add(this.lblNameKl);
            this.tabGeneral.Controls.Add(this.txtNameKl);
            this.tabGeneral.Controls.Add(this.lblAdres1Kl);
            this.tabGeneral.Controls.Add(this.txtAdres1Kl);
            this.tabGeneral.Controls.Add(this.txtAdres2Kl);
            this.tabGeneral.Controls.Add(this.lblGeneral1);
            this.tabGeneral.Controls.Add(this.lblNameIns);
            this.tabGeneral.Controls.Add(this.txtNameIns);
            this.tabGeneral.Controls.Add(this.lblAdres1Ins);
            this.tabGeneral.Controls.Add(this.txtAdres1Ins);
            this.tabGeneral.Controls.Add(this.txtAdres2Ins);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(552, 394);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "Customer and installer";
            this.tabGeneral.UseVisualStyleBackColor = true;
            //
            // tabClimate
            //
            this.tabClimate.Controls.Add(this.lblHeating);
            this.tabClimate.Controls.Add(this.cmbHeating);
            this.tabClimate.Controls.Add(this.lblCooling);
            this.tabClimate.Controls.Add(this.cmbCooling);
            this.tabClimate.Controls.Add(this.lblDeltaTemp);
            this.tabClimate.Controls.Add(this.nudDeltaTemp);
            this.tabClimate.Controls.Add(this.lblFrostTemp);
            this.tabClimate.Controls.Add(this.nudFrostTemp);
            this.tabClimate.Controls.Add(this.lblAnalogDelta);
            this.tabClimate.Controls.Add(this.nudAnalogDelta);
            this.tabClimate.Controls.Add(this.lblHysHum);
            this.tabClimate.Controls.Add(this.nudHysHum);
            this.tabClimate.Controls.Add(this.lblHysLux);
            this.tabClimate.Controls.Add(this.nudHysLux);
            this.tabClimate.Controls.Add(this.chkAutoTempZone);
            this.tabClimate.Location = new System.Drawing.Point(4, 22);
            this.tabClimate.Name = "tabClimate";
            this.tabClimate.Padding = new System.Windows.Forms.Padding(3);
            this.tabClimate.Size = new System.Drawing.Size(552, 394);
            this.tabClimate.TabIndex = 1;
            this.tabClimate.Text = "Climate";
            this.tabClimate.UseVisualStyleBackColor = true;
            //
            // tabTimes
            //
            this.tabTimes.Controls.Add(this.lblOutpWait);
            this.tabTimes.Controls.Add(this.nudOutpWait);
            this.tabTimes.Controls.Add(this.lblDlaLong);
            this.tabTimes.Controls.Add(this.nudDlaLong);
            this.tabTimes.Controls.Add(this.lblFadeIn);
            this.tabTimes.Controls.Add(this.nudFadeIn);
            this.tabTimes.Controls.Add(this.lblFadeOut);
            this.tabTimes.Controls.Add(this.nudFadeOut);
            this.tabTimes.Controls.Add(this.lblTimes0);
            this.tabTimes.Controls.Add(this.chkMonday);
            this.tabTimes.Controls.Add(this.chkTuesday);
            this.tabTimes.Controls.Add(this.chkWednesday);
            this.tabTimes.Controls.Add(this.chkThursday);
            this.tabTimes.Controls.Add(this.chkFriday);
            this.tabTimes.Controls.Add(this.chkSaturday);
            this.tabTimes.Controls.Add(this.chkSunday);
            this.tabTimes.Controls.Add(this.chkSummerTime);
            this.tabTimes.Controls.Add(this.chkPcTime);
            this.tabTimes.Controls.Add(this.lblTimeZone);
            this.tabTimes.Controls.Add(this.txtTimeZone);
            this.tabTimes.Controls.Add(this.lblCtcStart);
            this.tabTimes.Controls.Add(this.dtpCtcStart);
            this.tabTimes.Controls.Add(this.lblCtcStop);
            this.tabTimes.Controls.Add(this.dtpCtcStop);
            this.tabTimes.Location = new System.Drawing.Point(4, 22);
            this.tabTimes.Name = "tabTimes";
            this.tabTimes.Padding = new System.Windows.Forms.Padding(3);
            this.tabTimes.Size = new System.Drawing.Size(552, 394);
            this.tabTimes.TabIndex = 2;
            this.tabTimes.Text = "Times";
            this.tabTimes.UseVisualStyleBackColor = true;
            //
            // tabFunctions
            //
            this.tabFunctions.Controls.Add(this.lblStart);
            this.tabFunctions.Controls.Add(this.fncStart);
            this.tabFunctions.Controls.Add(this.lblAlarm);
            this.tabFunctions.Controls.Add(this.fncAlarm);
            this.tabFunctions.Controls.Add(this.lblNoActionDelay);
            this.tabFunctions.Controls.Add(this.nudNoActionDelay);
            this.tabFunctions.Controls.Add(this.chkBlinkOnError);
            this.tabFunctions.Controls.Add(this.chkEnableLogging);
            this.tabFunctions.Controls.Add(this.chkSunOverrule);
            this.tabFunctions.Controls.Add(this.chkPwdProtect);
            this.tabFunctions.Controls.Add(this.btnPassword);
            this.tabFunctions.Controls.Add(this.chkEnablePwdReset);
            this.tabFunctions.Location = new System.Drawing.Point(4, 22);
            this.tabFunctions.Name = "tabFunctions";
            this.tabFunctions.Padding = new System.Windows.Forms.Padding(3);
            this.tabFunctions.Size = new System.Drawing.Size(552, 394);
            this.tabFunctions.TabIndex = 3;
            this.tabFunctions.Text = "Functions";
            this.tabFunctions.UseVisualStyleBackColor = true;
            //
            // tabMail
            //
            this.tabMail.Controls.Add(this.lblSmtpServer);
            this.tabMail.Controls.Add(this.txtSmtpServer);
            this.tabMail.Controls.Add(this.lblSmtpPort);
            this.tabMail.Controls.Add(this.nudSmtpPort);
            this.tabMail.Controls.Add(this.lblSenderAdres);
            this.tabMail.Controls.Add(this.txtSenderAdres);
            this.tabMail.Controls.Add(this.lblSenderName);
            this.tabMail.Controls.Add(this.txtSenderName);
            this.tabMail.Controls.Add(this.lblPhone);
            this.tabMail.Controls.Add(this.txtPhone);
            this.tabMail.Location = new System.Drawing.Point(4, 22);
            this.tabMail.Name = "tabMail";
            this.tabMail.Padding = new System.Windows.Forms.Padding(3);
            this.tabMail.Size = new System.Drawing.Size(552, 394);
            this.tabMail.TabIndex = 4;
            this.tabMail.Text = "E-mail and phone";
            this.tabMail.UseVisualStyleBackColor = true;
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabClimate);
            this.tabControl1.Controls.Add(this.tabTimes);
            this.tabControl1.Controls.Add(this.tabFunctions);
            this.tabControl1.Controls.Add(this.tabMail);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(560, 420);
            this.tabControl1.TabIndex = 0;
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(416, 442);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(497, 442);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // FormOption
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 479);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOption";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tabMail.ResumeLayout(false);
            this.tabMail.PerformLayout();
            this.tabFunctions.ResumeLayout(false);
            this.tabFunctions.PerformLayout();
            this.tabTimes.ResumeLayout(false);
            this.tabTimes.PerformLayout();
            this.tabClimate.ResumeLayout(false);
            this.tabClimate.PerformLayout();
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.Label lblGeneral0;
        private System.Windows.Forms.Label lblNameKl;
        private System.Windows.Forms.TextBox txtNameKl;
        private System.Windows.Forms.Label lblAdres1Kl;
        private System.Windows.Forms.TextBox txtAdres1Kl;
        private System.Windows.Forms.TextBox txtAdres2Kl;
        private System.Windows.Forms.Label lblGeneral1;
        private System.Windows.Forms.Label lblNameIns;
        private System.Windows.Forms.TextBox txtNameIns;
        private System.Windows.Forms.Label lblAdres1Ins;
        private System.Windows.Forms.TextBox txtAdres1Ins;
        private System.Windows.Forms.TextBox txtAdres2Ins;
        private System.Windows.Forms.TabPage tabClimate;
        private System.Windows.Forms.Label lblHeating;
        private System.Windows.Forms.ComboBox cmbHeating;
        private System.Windows.Forms.Label lblCooling;
        private System.Windows.Forms.ComboBox cmbCooling;
        private System.Windows.Forms.Label lblDeltaTemp;
        private System.Windows.Forms.NumericUpDown nudDeltaTemp;
        private System.Windows.Forms.Label lblFrostTemp;
        private System.Windows.Forms.NumericUpDown nudFrostTemp;
        private System.Windows.Forms.Label lblAnalogDelta;
        private System.Windows.Forms.NumericUpDown nudAnalogDelta;
        private System.Windows.Forms.Label lblHysHum;
        private System.Windows.Forms.NumericUpDown nudHysHum;
        private System.Windows.Forms.Label lblHysLux;
        private System.Windows.Forms.NumericUpDown nudHysLux;
        private System.Windows.Forms.CheckBox chkAutoTempZone;
        private System.Windows.Forms.TabPage tabTimes;
        private System.Windows.Forms.Label lblOutpWait;
        private System.Windows.Forms.NumericUpDown nudOutpWait;
        private System.Windows.Forms.Label lblDlaLong;
        private System.Windows.Forms.NumericUpDown nudDlaLong;
        private System.Windows.Forms.Label lblFadeIn;
        private System.Windows.Forms.NumericUpDown nudFadeIn;
        private System.Windows.Forms.Label lblFadeOut;
        private System.Windows.Forms.NumericUpDown nudFadeOut;
        private System.Windows.Forms.Label lblTimes0;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkSummerTime;
        private System.Windows.Forms.CheckBox chkPcTime;
        private System.Windows.Forms.Label lblTimeZone;
        private System.Windows.Forms.TextBox txtTimeZone;
        private System.Windows.Forms.Label lblCtcStart;
        private System.Windows.Forms.DateTimePicker dtpCtcStart;
        private System.Windows.Forms.Label lblCtcStop;
        private System.Windows.Forms.DateTimePicker dtpCtcStop;
        private System.Windows.Forms.TabPage tabFunctions;
        private System.Windows.Forms.Label lblStart;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncStart;
        private System.Windows.Forms.Label lblAlarm;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncAlarm;
        private System.Windows.Forms.Label lblNoActionDelay;
        private System.Windows.Forms.NumericUpDown nudNoActionDelay;
        private System.Windows.Forms.CheckBox chkBlinkOnError;
        private System.Windows.Forms.CheckBox chkEnableLogging;
        private System.Windows.Forms.CheckBox chkSunOverrule;
        private System.Windows.Forms.CheckBox chkPwdProtect;
        private System.Windows.Forms.Button btnPassword;
        private System.Windows.Forms.CheckBox chkEnablePwdReset;
        private System.Windows.Forms.TabPage tabMail;
        private System.Windows.Forms.Label lblSmtpServer;
        private System.Windows.Forms.TextBox txtSmtpServer;
        private System.Windows.Forms.Label lblSmtpPort;
        private System.Windows.Forms.NumericUpDown nudSmtpPort;
        private System.Windows.Forms.Label lblSenderAdres;
        private System.Windows.Forms.TextBox txtSenderAdres;
        private System.Windows.Forms.Label lblSenderName;
        private System.Windows.Forms.TextBox txtSenderName;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox txtPhone;
    }
}
