namespace be.cyladex.prosoft.forms
{
    partial class FormSelectInterfaceItem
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
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lsbTypes = new System.Windows.Forms.ListBox();
            this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(12, 9);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(330, 20);
            // 
            // lblHeader
            // 
            this.lblHeader.Location = new System.Drawing.Point(12, 29);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(330, 18);
            // 
            // lsbTypes
            // 
            this.lsbTypes.FormattingEnabled = true;
            this.lsbTypes.Location = new System.Drawing.Point(15, 50);
            this.lsbTypes.Name = "lsbTypes";
            this.lsbTypes.Size = new System.Drawing.Size(327, 186);
            this.lsbTypes.TabIndex = 0;
            this.lsbTypes.SelectedIndexChanged += new System.EventHandler(this.lsbTypes_SelectedIndexChanged);
            this.lsbTypes.DoubleClick += new System.EventHandler(this.lsbTypes_DoubleClick);
            // 
            // okCancelPanel
            // 
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Location = new System.Drawing.Point(82, 243);
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            this.okCancelPanel.Size = new System.Drawing.Size(260, 35);
            this.okCancelPanel.TabIndex = 1;
            // 
            // FormSelectInterfaceItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 287);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lsbTypes);
            this.Controls.Add(this.okCancelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectInterfaceItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.ListBox lsbTypes;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
    }
}
