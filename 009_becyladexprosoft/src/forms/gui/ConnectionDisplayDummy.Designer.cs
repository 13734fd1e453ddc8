using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.gui
{
    partial class ConnectionDisplayDummy
    {
        private IContainer components = null;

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
            this.lblName = new Label();
            this.lblAddress = new Label();
            this.lblStatus = new Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblName.Location = new Point(6, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(400, 18);
            this.lblName.TabIndex = 0;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoEllipsis = true;
            this.lblAddress.Location = new Point(6, 28);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new Size(400, 18);
            this.lblAddress.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Location = new Point(6, 50);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(400, 32);
            this.lblStatus.TabIndex = 2;
            // 
            // ConnectionDisplayDummy
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.lblStatus);
            this.Name = "ConnectionDisplayDummy";
            this.Size = new Size(412, 88);
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblName;
        private Label lblAddress;
        private Label lblStatus;
    }
}
