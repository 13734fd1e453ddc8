namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    partial class ucTelnetDisplay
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
            this.pnlConnection = new System.Windows.Forms.FlowLayoutPanel();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.txbIpAddress = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblConnection = new System.Windows.Forms.Label();
            this.txbTraffic = new System.Windows.Forms.TextBox();
            this.pnlConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlConnection
            // 
            this.pnlConnection.AutoSize = true;
            this.pnlConnection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlConnection.Controls.Add(this.lblIpAddress);
            this.pnlConnection.Controls.Add(this.txbIpAddress);
            this.pnlConnection.Controls.Add(this.btnConnect);
            this.pnlConnection.Controls.Add(this.lblConnection);
            this.pnlConnection.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlConnection.Location = new System.Drawing.Point(0, 31);
            this.pnlConnection.Name = "pnlConnection";
            this.pnlConnection.Size = new System.Drawing.Size(560, 31);
            this.pnlConnection.TabIndex = 1;
            this.pnlConnection.WrapContents = false;
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Location = new System.Drawing.Point(3, 9);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(57, 13);
            this.lblIpAddress.TabIndex = 0;
            this.lblIpAddress.Text = "IP address";
            // 
            // txbIpAddress
            // 
            this.txbIpAddress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txbIpAddress.Location = new System.Drawing.Point(66, 5);
            this.txbIpAddress.Name = "txbIpAddress";
            this.txbIpAddress.Size = new System.Drawing.Size(120, 20);
            this.txbIpAddress.TabIndex = 1;
            this.txbIpAddress.TextChanged += new System.EventHandler(this.txbIpAddress_TextChanged);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(192, 3);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(90, 25);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblConnection
            // 
            this.lblConnection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblConnection.AutoSize = true;
            this.lblConnection.Location = new System.Drawing.Point(288, 9);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(0, 13);
            this.lblConnection.TabIndex = 3;
            // 
            // txbTraffic
            // 
            this.txbTraffic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbTraffic.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txbTraffic.Location = new System.Drawing.Point(0, 62);
            this.txbTraffic.Multiline = true;
            this.txbTraffic.Name = "txbTraffic";
            this.txbTraffic.ReadOnly = true;
            this.txbTraffic.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbTraffic.Size = new System.Drawing.Size(560, 58);
            this.txbTraffic.TabIndex = 2;
            // 
            // ucTelnetDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbTraffic);
            this.Controls.Add(this.pnlConnection);
            this.Name = "ucTelnetDisplay";
            this.Size = new System.Drawing.Size(560, 120);
            this.pnlConnection.ResumeLayout(false);
            this.pnlConnection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlConnection;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.TextBox txbIpAddress;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.TextBox txbTraffic;
    }
}
