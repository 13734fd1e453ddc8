namespace be.cyladex.prosoft.clouds
{
    partial class OfflineControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblOffline = new System.Windows.Forms.Label();
            this.lblReason = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblOffline
            // 
            this.lblOffline.AutoSize = true;
            this.lblOffline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOffline.Location = new System.Drawing.Point(4, 6);
            this.lblOffline.Name = "lblOffline";
            this.lblOffline.Size = new System.Drawing.Size(74, 13);
            this.lblOffline.TabIndex = 0;
            this.lblOffline.Text = "Cloud offline";
            // 
            // lblReason
            // 
            this.lblReason.AutoEllipsis = true;
            this.lblReason.Location = new System.Drawing.Point(4, 24);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(252, 24);
            this.lblReason.TabIndex = 1;
            // 
            // OfflineControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblReason);
            this.Controls.Add(this.lblOffline);
            this.Name = "OfflineControl";
            this.Size = new System.Drawing.Size(260, 52);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblOffline;
        private System.Windows.Forms.Label lblReason;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
