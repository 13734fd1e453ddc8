namespace be.cyladex.nbtfile.userControls
{
    partial class DualFncSelector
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
            this.lblShort = new System.Windows.Forms.Label();
            this.fncSelShort = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.lblLong = new System.Windows.Forms.Label();
            this.fncSelLong = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.SuspendLayout();
            // 
            // lblShort
            // 
            this.lblShort.Location = new System.Drawing.Point(3, 0);
            this.lblShort.Name = "lblShort";
            this.lblShort.Size = new System.Drawing.Size(514, 16);
            this.lblShort.TabIndex = 0;
            // 
            // fncSelShort
            // 
            this.fncSelShort.Location = new System.Drawing.Point(0, 16);
            this.fncSelShort.Name = "fncSelShort";
            this.fncSelShort.Size = new System.Drawing.Size(520, 56);
            this.fncSelShort.TabIndex = 1;
            // 
            // lblLong
            // 
            this.lblLong.Location = new System.Drawing.Point(3, 72);
            this.lblLong.Name = "lblLong";
            this.lblLong.Size = new System.Drawing.Size(514, 16);
            this.lblLong.TabIndex = 2;
            // 
            // fncSelLong
            // 
            this.fncSelLong.Location = new System.Drawing.Point(0, 88);
            this.fncSelLong.Name = "fncSelLong";
            this.fncSelLong.Size = new System.Drawing.Size(520, 56);
            this.fncSelLong.TabIndex = 3;
            // 
            // DualFncSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblShort);
            this.Controls.Add(this.fncSelShort);
            this.Controls.Add(this.lblLong);
            this.Controls.Add(this.fncSelLong);
            this.Name = "DualFncSelector";
            this.Size = new System.Drawing.Size(520, 144);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblShort;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelShort;
        private System.Windows.Forms.Label lblLong;
        private be.cyladex.nbtfile.usercontrols.FncSelector fncSelLong;
    }
}
