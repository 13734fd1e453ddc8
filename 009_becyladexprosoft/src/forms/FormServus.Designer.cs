namespace be.cyladex.prosoft.forms
{
    partial class FormServus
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
            this.lblRooms = new System.Windows.Forms.Label();
            this.clbRooms = new System.Windows.Forms.CheckedListBox();
            this.btnRoomUp = new System.Windows.Forms.Button();
            this.btnRoomDown = new System.Windows.Forms.Button();
            this.lblItems = new System.Windows.Forms.Label();
            this.clbItems = new System.Windows.Forms.CheckedListBox();
            this.btnItemUp = new System.Windows.Forms.Button();
            this.btnItemDown = new System.Windows.Forms.Button();
            this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.SuspendLayout();
            // 
            // lblRooms
            // 
            this.lblRooms.AutoSize = true;
            this.lblRooms.Location = new System.Drawing.Point(12, 9);
            this.lblRooms.Name = "lblRooms";
            this.lblRooms.Text = "Rooms shown on the panel";
            // 
            // clbRooms
            // 
            this.clbRooms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.clbRooms.FormattingEnabled = true;
            this.clbRooms.IntegralHeight = false;
            this.clbRooms.Location = new System.Drawing.Point(15, 28);
            this.clbRooms.Name = "clbRooms";
            this.clbRooms.Size = new System.Drawing.Size(220, 330);
            this.clbRooms.TabIndex = 0;
            this.clbRooms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbRooms_ItemCheck);
            this.clbRooms.SelectedIndexChanged += new System.EventHandler(this.clbRooms_SelectedIndexChanged);
            // 
            // btnRoomUp
            // 
            this.btnRoomUp.Location = new System.Drawing.Point(241, 28);
            this.btnRoomUp.Name = "btnRoomUp";
            this.btnRoomUp.Size = new System.Drawing.Size(60, 25);
            this.btnRoomUp.TabIndex = 1;
            this.btnRoomUp.Text = "Up";
            this.btnRoomUp.UseVisualStyleBackColor = true;
            this.btnRoomUp.Click += new System.EventHandler(this.btnRoomUp_Click);
            // 
            // btnRoomDown
            // 
            this.btnRoomDown.Location = new System.Drawing.Point(241, 59);
            this.btnRoomDown.Name = "btnRoomDown";
            this.btnRoomDown.Size = new System.Drawing.Size(60, 25);
            this.btnRoomDown.TabIndex = 2;
            this.btnRoomDown.Text = "Down";
            this.btnRoomDown.UseVisualStyleBackColor = true;
            this.btnRoomDown.Click += new System.EventHandler(this.btnRoomDown_Click);
            // 
            // lblItems
            // 
            this.lblItems.AutoSize = true;
            this.lblItems.Location = new System.Drawing.Point(318, 9);
            this.lblItems.Name = "lblItems";
            this.lblItems.Text = "Shown in the selected room";
            // 
            // clbItems
            // 
            this.clbItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.clbItems.FormattingEnabled = true;
            this.clbItems.IntegralHeight = false;
            this.clbItems.Location = new System.Drawing.Point(321, 28);
            this.clbItems.Name = "clbItems";
            this.clbItems.Size = new System.Drawing.Size(300, 330);
            this.clbItems.TabIndex = 3;
            this.clbItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbItems_ItemCheck);
            this.clbItems.SelectedIndexChanged += new System.EventHandler(this.clbItems_SelectedIndexChanged);
            // 
            // btnItemUp
            // 
            this.btnItemUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnItemUp.Location = new System.Drawing.Point(627, 28);
            this.btnItemUp.Name = "btnItemUp";
            this.btnItemUp.Size = new System.Drawing.Size(60, 25);
            this.btnItemUp.TabIndex = 4;
            this.btnItemUp.Text = "Up";
            this.btnItemUp.UseVisualStyleBackColor = true;
            this.btnItemUp.Click += new System.EventHandler(this.btnItemUp_Click);
            // 
            // btnItemDown
            // 
            this.btnItemDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnItemDown.Location = new System.Drawing.Point(627, 59);
            this.btnItemDown.Name = "btnItemDown";
            this.btnItemDown.Size = new System.Drawing.Size(60, 25);
            this.btnItemDown.TabIndex = 5;
            this.btnItemDown.Text = "Down";
            this.btnItemDown.UseVisualStyleBackColor = true;
            this.btnItemDown.Click += new System.EventHandler(this.btnItemDown_Click);
            // 
            // okCancelPanel
            // 
            this.okCancelPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Location = new System.Drawing.Point(427, 366);
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            this.okCancelPanel.Size = new System.Drawing.Size(260, 35);
            this.okCancelPanel.TabIndex = 6;
            // 
            // FormServus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(699, 410);
            this.Controls.Add(this.lblRooms);
            this.Controls.Add(this.clbRooms);
            this.Controls.Add(this.btnRoomUp);
            this.Controls.Add(this.btnRoomDown);
            this.Controls.Add(this.lblItems);
            this.Controls.Add(this.clbItems);
            this.Controls.Add(this.btnItemUp);
            this.Controls.Add(this.btnItemDown);
            this.Controls.Add(this.okCancelPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Name = "FormServus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormServus_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblRooms;
        private System.Windows.Forms.CheckedListBox clbRooms;
        private System.Windows.Forms.Button btnRoomUp;
        private System.Windows.Forms.Button btnRoomDown;
        private System.Windows.Forms.Label lblItems;
        private System.Windows.Forms.CheckedListBox clbItems;
        private System.Windows.Forms.Button btnItemUp;
        private System.Windows.Forms.Button btnItemDown;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
    }
}
