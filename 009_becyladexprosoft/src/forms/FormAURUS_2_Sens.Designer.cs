namespace be.cyladex.prosoft.forms
{
    partial class FormAURUS_2_Sens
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
            this.lblQuestion = new System.Windows.Forms.Label();
            this.rdbOwn = new System.Windows.Forms.RadioButton();
            this.rdbOther = new System.Windows.Forms.RadioButton();
            this.lsbSensors = new System.Windows.Forms.ListBox();
            this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Location = new System.Drawing.Point(12, 9);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(330, 32);
            this.lblQuestion.Text = "Which light sensor does this function use?";
            // 
            // rdbOwn
            // 
            this.rdbOwn.AutoSize = true;
            this.rdbOwn.Location = new System.Drawing.Point(15, 46);
            this.rdbOwn.Name = "rdbOwn";
            this.rdbOwn.TabIndex = 0;
            this.rdbOwn.TabStop = true;
            this.rdbOwn.Text = "The light sensor of this panel";
            this.rdbOwn.UseVisualStyleBackColor = true;
            this.rdbOwn.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdbOther
            // 
            this.rdbOther.AutoSize = true;
            this.rdbOther.Location = new System.Drawing.Point(15, 70);
            this.rdbOther.Name = "rdbOther";
            this.rdbOther.TabIndex = 1;
            this.rdbOther.Text = "The light sensor:";
            this.rdbOther.UseVisualStyleBackColor = true;
            this.rdbOther.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // lsbSensors
            // 
            this.lsbSensors.FormattingEnabled = true;
            this.lsbSensors.Location = new System.Drawing.Point(33, 94);
            this.lsbSensors.Name = "lsbSensors";
            this.lsbSensors.Size = new System.Drawing.Size(309, 134);
            this.lsbSensors.TabIndex = 2;
            this.lsbSensors.SelectedIndexChanged += new System.EventHandler(this.lsbSensors_SelectedIndexChanged);
            // 
            // okCancelPanel
            // 
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Location = new System.Drawing.Point(82, 238);
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            this.okCancelPanel.Size = new System.Drawing.Size(260, 35);
            this.okCancelPanel.TabIndex = 3;
            // 
            // FormAURUS_2_Sens
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 282);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.rdbOwn);
            this.Controls.Add(this.rdbOther);
            this.Controls.Add(this.lsbSensors);
            this.Controls.Add(this.okCancelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAURUS_2_Sens";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Light sensor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.RadioButton rdbOwn;
        private System.Windows.Forms.RadioButton rdbOther;
        private System.Windows.Forms.ListBox lsbSensors;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
    }
}
