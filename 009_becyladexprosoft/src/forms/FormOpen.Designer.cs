namespace be.cyladex.prosoft.forms
{
    partial class FormOpen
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.grbNew = new System.Windows.Forms.GroupBox();
            this.btnNewPicos = new System.Windows.Forms.Button();
            this.btnNewNanos = new System.Windows.Forms.Button();
            this.btnNewMicros = new System.Windows.Forms.Button();
            this.grbOpen = new System.Windows.Forms.GroupBox();
            this.btnCloud = new System.Windows.Forms.Button();
            this.btnReceive = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grbNew.SuspendLayout();
            this.grbOpen.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(456, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "PROSOFT SUITE";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 39);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(456, 18);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.Text = "Version";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grbNew
            // 
            this.grbNew.Controls.Add(this.btnNewPicos);
            this.grbNew.Controls.Add(this.btnNewNanos);
            this.grbNew.Controls.Add(this.btnNewMicros);
            this.grbNew.Location = new System.Drawing.Point(12, 68);
            this.grbNew.Name = "grbNew";
            this.grbNew.Size = new System.Drawing.Size(220, 150);
            this.grbNew.TabIndex = 2;
            this.grbNew.TabStop = false;
            this.grbNew.Text = "New project";
            // 
            // btnNewMicros
            // 
            this.btnNewMicros.Location = new System.Drawing.Point(15, 25);
            this.btnNewMicros.Name = "btnNewMicros";
            this.btnNewMicros.Size = new System.Drawing.Size(190, 32);
            this.btnNewMicros.TabIndex = 0;
            this.btnNewMicros.Text = "MICROS";
            this.btnNewMicros.UseVisualStyleBackColor = true;
            this.btnNewMicros.Click += new System.EventHandler(this.btnNewMicros_Click);
            // 
            // btnNewNanos
            // 
            this.btnNewNanos.Location = new System.Drawing.Point(15, 63);
            this.btnNewNanos.Name = "btnNewNanos";
            this.btnNewNanos.Size = new System.Drawing.Size(190, 32);
            this.btnNewNanos.TabIndex = 1;
            this.btnNewNanos.Text = "NANOS";
            this.btnNewNanos.UseVisualStyleBackColor = true;
            this.btnNewNanos.Click += new System.EventHandler(this.btnNewNanos_Click);
            // 
            // btnNewPicos
            // 
            this.btnNewPicos.Location = new System.Drawing.Point(15, 101);
            this.btnNewPicos.Name = "btnNewPicos";
            this.btnNewPicos.Size = new System.Drawing.Size(190, 32);
            this.btnNewPicos.TabIndex = 2;
            this.btnNewPicos.Text = "PICOS";
            this.btnNewPicos.UseVisualStyleBackColor = true;
            this.btnNewPicos.Click += new System.EventHandler(this.btnNewPicos_Click);
            // 
            // grbOpen
            // 
            this.grbOpen.Controls.Add(this.btnCloud);
            this.grbOpen.Controls.Add(this.btnReceive);
            this.grbOpen.Controls.Add(this.btnOpen);
            this.grbOpen.Location = new System.Drawing.Point(248, 68);
            this.grbOpen.Name = "grbOpen";
            this.grbOpen.Size = new System.Drawing.Size(220, 150);
            this.grbOpen.TabIndex = 3;
            this.grbOpen.TabStop = false;
            this.grbOpen.Text = "Existing project";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(15, 25);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(190, 32);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open a file...";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnReceive
            // 
            this.btnReceive.Location = new System.Drawing.Point(15, 63);
            this.btnReceive.Name = "btnReceive";
            this.btnReceive.Size = new System.Drawing.Size(190, 32);
            this.btnReceive.TabIndex = 1;
            this.btnReceive.Text = "Receive from a central unit...";
            this.btnReceive.UseVisualStyleBackColor = true;
            this.btnReceive.Click += new System.EventHandler(this.btnReceive_Click);
            // 
            // btnCloud
            // 
            this.btnCloud.Location = new System.Drawing.Point(15, 101);
            this.btnCloud.Name = "btnCloud";
            this.btnCloud.Size = new System.Drawing.Size(190, 32);
            this.btnCloud.TabIndex = 2;
            this.btnCloud.Text = "Open from the cloud...";
            this.btnCloud.UseVisualStyleBackColor = true;
            this.btnCloud.Click += new System.EventHandler(this.btnCloud_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(393, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormOpen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(480, 267);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grbOpen);
            this.Controls.Add(this.grbNew);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOpen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PROSOFT SUITE";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOpen_FormClosed);
            this.grbNew.ResumeLayout(false);
            this.grbOpen.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.GroupBox grbNew;
        private System.Windows.Forms.Button btnNewMicros;
        private System.Windows.Forms.Button btnNewNanos;
        private System.Windows.Forms.Button btnNewPicos;
        private System.Windows.Forms.GroupBox grbOpen;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnReceive;
        private System.Windows.Forms.Button btnCloud;
        private System.Windows.Forms.Button btnClose;
    }
}
