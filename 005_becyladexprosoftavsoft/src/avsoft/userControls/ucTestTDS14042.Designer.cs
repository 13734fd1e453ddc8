namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    partial class ucTestTDS14042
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFlasher = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFlasher
            // 
            this.lblFlasher.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFlasher.Location = new System.Drawing.Point(0, 31);
            this.lblFlasher.Name = "lblFlasher";
            this.lblFlasher.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblFlasher.Size = new System.Drawing.Size(560, 20);
            this.lblFlasher.TabIndex = 1;
            this.lblFlasher.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTestTDS14042
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblFlasher);
            this.Name = "ucTestTDS14042";
            this.Size = new System.Drawing.Size(560, 52);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblFlasher;
    }
}
