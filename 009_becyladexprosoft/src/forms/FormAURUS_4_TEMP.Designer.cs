namespace be.cyladex.prosoft.forms
{
    partial class FormAURUS_4_TEMP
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
            this.rdbInternal = new System.Windows.Forms.RadioButton();
            this.rdbNone = new System.Windows.Forms.RadioButton();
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
            this.lblQuestion.Text = "Which temperature does the display of this panel show?";
            // 
            // rdbInternal
            // 
            this.rdbInternal.AutoSize = true;
            this.rdbInternal.Location = new System.Drawing.Point(15, 46);
            this.rdbInternal.Name = "rdbInternal";
            this.rdbInternal.TabIndex = 0;
            this.rdbInternal.TabStop = true;
            this.rdbInternal.Text = "The internal sensor of the panel";
            this.rdbInternal.UseVisualStyleBackColor = true;
            this.rdbInternal.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdbNone
            // 
            this.rdbNone.AutoSize = true;
            this.rdbNone.Location = new System.Drawing.Point(15, 70);
            this.rdbNone.Name = "rdbNone";
            this.rdbNone.TabIndex = 1;
            this.rdbNone.Text = "No temperature";
            this.rdbNone.UseVisualStyleBackColor = true;
            this.rdbNone.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // rdbOther
            // 
            this.rdbOther.AutoSize = true;
            this.rdbOther.Location = new System.Drawing.Point(15, 94);
            this.rdbOther.Name = "rdbOther";
            this.rdbOther.TabIndex = 2;
            this.rdbOther.Text = "The temperature sensor:";
            this.rdbOther.UseVisualStyleBackColor = true;
            this.rdbOther.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // lsbSensors
            // 
            this.lsbSensors.FormattingEnabled = true;
            this.lsbSensors.Location = new System.Drawing.Point(33, 118);
            this.lsbSensors.Name = "lsbSensors";
            this.lsbSensors.Size = new System.Drawing.Size(309, 121);
            this.lsbSensors.TabIndex = 3;
            this.lsbSensors.SelectedIndexChanged += new System.EventHandler(this.lsbSensors_SelectedIndexChanged);
            // 
            // okCancelPanel
            // 
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Location = new System.Drawing.Point(82, 248);
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            this.okCancelPanel.Size = new System.Drawing.Size(260, 35);
            this.okCancelPanel.TabIndex = 4;
            // 
            // FormAURUS_4_TEMP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 292);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.rdbInternal);
            this.Controls.Add(this.rdbNone);
            this.Controls.Add(this.rdbOther);
            this.Controls.Add(this.lsbSensors);
            this.Controls.Add(this.okCancelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAURUS_4_TEMP";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Display sensor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.RadioButton rdbInternal;
        private System.Windows.Forms.RadioButton rdbNone;
        private System.Windows.Forms.RadioButton rdbOther;
        private System.Windows.Forms.ListBox lsbSensors;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
    }
}
