namespace be.cyladex.prosoft.forms
{
    partial class FormClock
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblList = new System.Windows.Forms.Label();
            this.cmbList = new System.Windows.Forms.ComboBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.lblDate = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.grbDays = new System.Windows.Forms.GroupBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.lblFunction = new System.Windows.Forms.Label();
            this.fncSelector = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.lblRepeatCount = new System.Windows.Forms.Label();
            this.nudRepeatCount = new System.Windows.Forms.NumericUpDown();
            this.lblRepeatInterval = new System.Windows.Forms.Label();
            this.nudRepeatInterval = new System.Windows.Forms.NumericUpDown();
            this.chkAllowUserChanges = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(110, 12);
            this.txtName.MaxLength = 40;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(260, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblList
            // 
            this.lblList.AutoSize = true;
            this.lblList.Location = new System.Drawing.Point(12, 44);
            this.lblList.Name = "lblList";
            this.lblList.Size = new System.Drawing.Size(52, 13);
            this.lblList.TabIndex = 2;
            this.lblList.Text = "Clock list";
            // 
            // cmbList
            // 
            this.cmbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbList.FormattingEnabled = true;
            this.cmbList.Location = new System.Drawing.Point(110, 41);
            this.cmbList.Name = "cmbList";
            this.cmbList.Size = new System.Drawing.Size(260, 21);
            this.cmbList.TabIndex = 3;
            this.cmbList.SelectedIndexChanged += new System.EventHandler(this.cmbList_SelectedIndexChanged);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(12, 74);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(30, 13);
            this.lblTime.TabIndex = 4;
            this.lblTime.Text = "Time";
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTime.Location = new System.Drawing.Point(110, 70);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new System.Drawing.Size(80, 20);
            this.dtpTime.TabIndex = 5;
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(210, 74);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(30, 13);
            this.lblDate.TabIndex = 6;
            this.lblDate.Text = "Date";
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Location = new System.Drawing.Point(260, 70);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(110, 20);
            this.dtpDate.TabIndex = 7;
            // 
            // grbDays
            // 
            this.grbDays.Controls.Add(this.chkMonday);
            this.grbDays.Controls.Add(this.chkTuesday);
            this.grbDays.Controls.Add(this.chkWednesday);
            this.grbDays.Controls.Add(this.chkThursday);
            this.grbDays.Controls.Add(this.chkFriday);
            this.grbDays.Controls.Add(this.chkSaturday);
            this.grbDays.Controls.Add(this.chkSunday);
            this.grbDays.Location = new System.Drawing.Point(12, 100);
            this.grbDays.Name = "grbDays";
            this.grbDays.Size = new System.Drawing.Size(536, 48);
            this.grbDays.TabIndex = 8;
            this.grbDays.TabStop = false;
            this.grbDays.Text = "Days";
            // 
            // chkMonday
            // 
            this.chkMonday.Location = new System.Drawing.Point(10, 19);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(70, 20);
            this.chkMonday.TabIndex = 0;
            this.chkMonday.Text = "Mon";
            this.chkMonday.UseVisualStyleBackColor = true;
            // 
            // chkTuesday
            // 
            this.chkTuesday.Location = new System.Drawing.Point(84, 19);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(70, 20);
            this.chkTuesday.TabIndex = 1;
            this.chkTuesday.Text = "Tue";
            this.chkTuesday.UseVisualStyleBackColor = true;
            // 
            // chkWednesday
            // 
            this.chkWednesday.Location = new System.Drawing.Point(158, 19);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(70, 20);
            this.chkWednesday.TabIndex = 2;
            this.chkWednesday.Text = "Wed";
            this.chkWednesday.UseVisualStyleBackColor = true;
            // 
            // chkThursday
            // 
            this.chkThursday.Location = new System.Drawing.Point(232, 19);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(70, 20);
            this.chkThursday.TabIndex = 3;
            this.chkThursday.Text = "Thu";
            this.chkThursday.UseVisualStyleBackColor = true;
            // 
            // chkFriday
            // 
            this.chkFriday.Location = new System.Drawing.Point(306, 19);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(70, 20);
            this.chkFriday.TabIndex = 4;
            this.chkFriday.Text = "Fri";
            this.chkFriday.UseVisualStyleBackColor = true;
            // 
            // chkSaturday
            // 
            this.chkSaturday.Location = new System.Drawing.Point(380, 19);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(70, 20);
            this.chkSaturday.TabIndex = 5;
            this.chkSaturday.Text = "Sat";
            this.chkSaturday.UseVisualStyleBackColor = true;
            // 
            // chkSunday
            // 
            this.chkSunday.Location = new System.Drawing.Point(454, 19);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(70, 20);
            this.chkSunday.TabIndex = 6;
            this.chkSunday.Text = "Sun";
            this.chkSunday.UseVisualStyleBackColor = true;
            // 
            // lblFunction
            // 
            this.lblFunction.AutoSize = true;
            this.lblFunction.Location = new System.Drawing.Point(12, 158);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(48, 13);
            this.lblFunction.TabIndex = 9;
            this.lblFunction.Text = "Function";
            // 
            // fncSelector
            // 
            this.fncSelector.Location = new System.Drawing.Point(12, 176);
            this.fncSelector.Name = "fncSelector";
            this.fncSelector.Size = new System.Drawing.Size(536, 62);
            this.fncSelector.TabIndex = 10;
            // 
            // lblRepeatCount
            // 
            this.lblRepeatCount.AutoSize = true;
            this.lblRepeatCount.Location = new System.Drawing.Point(12, 252);
            this.lblRepeatCount.Name = "lblRepeatCount";
            this.lblRepeatCount.Size = new System.Drawing.Size(42, 13);
            this.lblRepeatCount.TabIndex = 11;
            this.lblRepeatCount.Text = "Repeat";
            // 
            // nudRepeatCount
            // 
            this.nudRepeatCount.Location = new System.Drawing.Point(110, 250);
            this.nudRepeatCount.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudRepeatCount.Name = "nudRepeatCount";
            this.nudRepeatCount.Size = new System.Drawing.Size(60, 20);
            this.nudRepeatCount.TabIndex = 12;
            // 
            // lblRepeatInterval
            // 
            this.lblRepeatInterval.AutoSize = true;
            this.lblRepeatInterval.Location = new System.Drawing.Point(190, 252);
            this.lblRepeatInterval.Name = "lblRepeatInterval";
            this.lblRepeatInterval.Size = new System.Drawing.Size(114, 13);
            this.lblRepeatInterval.TabIndex = 13;
            this.lblRepeatInterval.Text = "Every (minutes)";
            // 
            // nudRepeatInterval
            // 
            this.nudRepeatInterval.Location = new System.Drawing.Point(310, 250);
            this.nudRepeatInterval.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudRepeatInterval.Name = "nudRepeatInterval";
            this.nudRepeatInterval.Size = new System.Drawing.Size(60, 20);
            this.nudRepeatInterval.TabIndex = 14;
            // 
            // chkAllowUserChanges
            // 
            this.chkAllowUserChanges.AutoSize = true;
            this.chkAllowUserChanges.Location = new System.Drawing.Point(12, 282);
            this.chkAllowUserChanges.Name = "chkAllowUserChanges";
            this.chkAllowUserChanges.Size = new System.Drawing.Size(160, 17);
            this.chkAllowUserChanges.TabIndex = 15;
            this.chkAllowUserChanges.Text = "The user may change this clock";
            this.chkAllowUserChanges.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(392, 316);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(473, 316);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormClock
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 353);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblList);
            this.Controls.Add(this.cmbList);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.grbDays);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.fncSelector);
            this.Controls.Add(this.lblRepeatCount);
            this.Controls.Add(this.nudRepeatCount);
            this.Controls.Add(this.lblRepeatInterval);
            this.Controls.Add(this.nudRepeatInterval);
            this.Controls.Add(this.chkAllowUserChanges);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormClock";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TIMESOFT clock";
            this.grbDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblList;
        private System.Windows.Forms.ComboBox cmbList;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.DateTimePicker dtpTime;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.GroupBox grbDays;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.Label lblFunction;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelector;
        private System.Windows.Forms.Label lblRepeatCount;
        private System.Windows.Forms.NumericUpDown nudRepeatCount;
        private System.Windows.Forms.Label lblRepeatInterval;
        private System.Windows.Forms.NumericUpDown nudRepeatInterval;
        private System.Windows.Forms.CheckBox chkAllowUserChanges;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
