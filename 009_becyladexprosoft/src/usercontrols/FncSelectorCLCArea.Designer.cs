namespace be.cyladex.prosoft.usercontrols
{
    partial class FncSelectorCLCArea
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbLoad = new System.Windows.Forms.ComboBox();
            this.cmbFnc = new System.Windows.Forms.ComboBox();
            this.pnlCorrection = new System.Windows.Forms.FlowLayoutPanel();
            this.upLevel = new System.Windows.Forms.DomainUpDown();
            this.lblCorrection = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlCorrection.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.53968F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.46032F));
            this.tableLayoutPanel1.Controls.Add(this.cmbLoad, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbFnc, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlCorrection, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(504, 64);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cmbLoad
            // 
            this.cmbLoad.FormattingEnabled = true;
            this.cmbLoad.Location = new System.Drawing.Point(166, 3);
            this.cmbLoad.Name = "cmbLoad";
            this.cmbLoad.Size = new System.Drawing.Size(335, 21);
            this.cmbLoad.TabIndex = 3;
            this.cmbLoad.SelectedValueChanged += new System.EventHandler(this.cmbLoad_SelectedValueChanged);
            // 
            // cmbFnc
            // 
            this.cmbFnc.FormattingEnabled = true;
            this.cmbFnc.Location = new System.Drawing.Point(3, 3);
            this.cmbFnc.Name = "cmbFnc";
            this.cmbFnc.Size = new System.Drawing.Size(157, 21);
            this.cmbFnc.TabIndex = 2;
            this.cmbFnc.SelectedValueChanged += new System.EventHandler(this.cmbFnc_SelectedValueChanged);
            // 
            // pnlCorrection
            // 
            this.pnlCorrection.Controls.Add(this.upLevel);
            this.pnlCorrection.Controls.Add(this.lblCorrection);
            this.pnlCorrection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCorrection.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlCorrection.Location = new System.Drawing.Point(166, 32);
            this.pnlCorrection.Name = "pnlCorrection";
            this.pnlCorrection.Size = new System.Drawing.Size(335, 29);
            this.pnlCorrection.TabIndex = 4;
            this.pnlCorrection.Visible = false;
            // 
            // upLevel
            // 
            this.upLevel.Location = new System.Drawing.Point(232, 3);
            this.upLevel.Name = "upLevel";
            this.upLevel.Size = new System.Drawing.Size(100, 20);
            this.upLevel.TabIndex = 3;
            this.upLevel.SelectedItemChanged += new System.EventHandler(this.UpLevel_SelectedItemChanged);
            // 
            // lblCorrection
            // 
            this.lblCorrection.AutoSize = true;
            this.lblCorrection.Location = new System.Drawing.Point(168, 6);
            this.lblCorrection.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblCorrection.Name = "lblCorrection";
            this.lblCorrection.Size = new System.Drawing.Size(58, 13);
            this.lblCorrection.TabIndex = 4;
            this.lblCorrection.Text = "Correction:";
            // 
            // FncSelectorCLCArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FncSelectorCLCArea";
            this.Size = new System.Drawing.Size(504, 64);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlCorrection.ResumeLayout(false);
            this.pnlCorrection.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox cmbLoad;
        private System.Windows.Forms.ComboBox cmbFnc;
        private System.Windows.Forms.FlowLayoutPanel pnlCorrection;
        private System.Windows.Forms.DomainUpDown upLevel;
        private System.Windows.Forms.Label lblCorrection;
    }
}
