namespace be.cyladex.prosoft.forms
{
    partial class FormRoom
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grbGeneral = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblAudioZone = new System.Windows.Forms.Label();
            this.cmbAudioZone = new System.Windows.Forms.ComboBox();
            this.lblSensorZone1 = new System.Windows.Forms.Label();
            this.cmbSensorZone1 = new System.Windows.Forms.ComboBox();
            this.lblSensorZone2 = new System.Windows.Forms.Label();
            this.cmbSensorZone2 = new System.Windows.Forms.ComboBox();
            this.lblSensorZone3 = new System.Windows.Forms.Label();
            this.cmbSensorZone3 = new System.Windows.Forms.ComboBox();
            this.lblSensorZone4 = new System.Windows.Forms.Label();
            this.cmbSensorZone4 = new System.Windows.Forms.ComboBox();
            this.lblSensorZone5 = new System.Windows.Forms.Label();
            this.cmbSensorZone5 = new System.Windows.Forms.ComboBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbGeneral.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbGeneral
            // 
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblAudioZone);
            this.grbGeneral.Controls.Add(this.cmbAudioZone);
            this.grbGeneral.Controls.Add(this.lblSensorZone1);
            this.grbGeneral.Controls.Add(this.cmbSensorZone1);
            this.grbGeneral.Controls.Add(this.lblSensorZone2);
            this.grbGeneral.Controls.Add(this.cmbSensorZone2);
            this.grbGeneral.Controls.Add(this.lblSensorZone3);
            this.grbGeneral.Controls.Add(this.cmbSensorZone3);
            this.grbGeneral.Controls.Add(this.lblSensorZone4);
            this.grbGeneral.Controls.Add(this.cmbSensorZone4);
            this.grbGeneral.Controls.Add(this.lblSensorZone5);
            this.grbGeneral.Controls.Add(this.cmbSensorZone5);
            this.grbGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbGeneral.Location = new System.Drawing.Point(0, 0);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.Size = new System.Drawing.Size(560, 215);
            this.grbGeneral.TabStop = false;
            this.grbGeneral.Text = "Room";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 23);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name";
            // 
            // txbName
            // 
            this.txbName.Location = new System.Drawing.Point(150, 20);
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(250, 21);
            // 
            // lblAudioZone
            // 
            this.lblAudioZone.AutoSize = true;
            this.lblAudioZone.Location = new System.Drawing.Point(12, 50);
            this.lblAudioZone.Name = "lblAudioZone";
            this.lblAudioZone.Text = "Audio zone";
            // 
            // cmbAudioZone
            // 
            this.cmbAudioZone.Location = new System.Drawing.Point(150, 47);
            this.cmbAudioZone.Name = "cmbAudioZone";
            this.cmbAudioZone.Size = new System.Drawing.Size(250, 21);
            this.cmbAudioZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblSensorZone1
            // 
            this.lblSensorZone1.AutoSize = true;
            this.lblSensorZone1.Location = new System.Drawing.Point(12, 77);
            this.lblSensorZone1.Name = "lblSensorZone1";
            this.lblSensorZone1.Text = "Sensor zone 1";
            // 
            // cmbSensorZone1
            // 
            this.cmbSensorZone1.Location = new System.Drawing.Point(150, 74);
            this.cmbSensorZone1.Name = "cmbSensorZone1";
            this.cmbSensorZone1.Size = new System.Drawing.Size(250, 21);
            this.cmbSensorZone1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblSensorZone2
            // 
            this.lblSensorZone2.AutoSize = true;
            this.lblSensorZone2.Location = new System.Drawing.Point(12, 104);
            this.lblSensorZone2.Name = "lblSensorZone2";
            this.lblSensorZone2.Text = "Sensor zone 2";
            // 
            // cmbSensorZone2
            // 
            this.cmbSensorZone2.Location = new System.Drawing.Point(150, 101);
            this.cmbSensorZone2.Name = "cmbSensorZone2";
            this.cmbSensorZone2.Size = new System.Drawing.Size(250, 21);
            this.cmbSensorZone2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblSensorZone3
            // 
            this.lblSensorZone3.AutoSize = true;
            this.lblSensorZone3.Location = new System.Drawing.Point(12, 131);
            this.lblSensorZone3.Name = "lblSensorZone3";
            this.lblSensorZone3.Text = "Sensor zone 3";
            // 
            // cmbSensorZone3
            // 
            this.cmbSensorZone3.Location = new System.Drawing.Point(150, 128);
            this.cmbSensorZone3.Name = "cmbSensorZone3";
            this.cmbSensorZone3.Size = new System.Drawing.Size(250, 21);
            this.cmbSensorZone3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblSensorZone4
            // 
            this.lblSensorZone4.AutoSize = true;
            this.lblSensorZone4.Location = new System.Drawing.Point(12, 158);
            this.lblSensorZone4.Name = "lblSensorZone4";
            this.lblSensorZone4.Text = "Sensor zone 4";
            // 
            // cmbSensorZone4
            // 
            this.cmbSensorZone4.Location = new System.Drawing.Point(150, 155);
            this.cmbSensorZone4.Name = "cmbSensorZone4";
            this.cmbSensorZone4.Size = new System.Drawing.Size(250, 21);
            this.cmbSensorZone4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblSensorZone5
            // 
            this.lblSensorZone5.AutoSize = true;
            this.lblSensorZone5.Location = new System.Drawing.Point(12, 185);
            this.lblSensorZone5.Name = "lblSensorZone5";
            this.lblSensorZone5.Text = "Sensor zone 5";
            // 
            // cmbSensorZone5
            // 
            this.cmbSensorZone5.Location = new System.Drawing.Point(150, 182);
            this.cmbSensorZone5.Name = "cmbSensorZone5";
            this.cmbSensorZone5.Size = new System.Drawing.Size(250, 21);
            this.cmbSensorZone5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.okCancelPanel1);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(560, 40);
            // 
            // okCancelPanel1
            // 
            this.okCancelPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okCancelPanel1.Location = new System.Drawing.Point(339, 4);
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.Size = new System.Drawing.Size(209, 31);
            // 
            // FormRoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 300);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.grbGeneral);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FormRoom";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Room";
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblAudioZone;
        private System.Windows.Forms.ComboBox cmbAudioZone;
        private System.Windows.Forms.Label lblSensorZone1;
        private System.Windows.Forms.ComboBox cmbSensorZone1;
        private System.Windows.Forms.Label lblSensorZone2;
        private System.Windows.Forms.ComboBox cmbSensorZone2;
        private System.Windows.Forms.Label lblSensorZone3;
        private System.Windows.Forms.ComboBox cmbSensorZone3;
        private System.Windows.Forms.Label lblSensorZone4;
        private System.Windows.Forms.ComboBox cmbSensorZone4;
        private System.Windows.Forms.Label lblSensorZone5;
        private System.Windows.Forms.ComboBox cmbSensorZone5;
        private System.Windows.Forms.Panel pnlButtons;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
