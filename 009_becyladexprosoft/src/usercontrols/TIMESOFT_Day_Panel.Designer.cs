namespace be.cyladex.prosoft.usercontrols
{
    partial class TIMESOFT_Day_Panel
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
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // TIMESOFT_Day_Panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.MinimumSize = new System.Drawing.Size(40, 120);
            this.Name = "TIMESOFT_Day_Panel";
            this.Size = new System.Drawing.Size(120, 480);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip toolTip;
    }
}
