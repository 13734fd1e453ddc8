namespace be.cyladex.prosoft.avsoft.avsoft.forms
{
    partial class FrmReceiveCodes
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
            this.dgvCodes = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlFrame = new System.Windows.Forms.FlowLayoutPanel();
            this.lblStartByte = new System.Windows.Forms.Label();
            this.txbStartByte = new System.Windows.Forms.TextBox();
            this.lblStopByte = new System.Windows.Forms.Label();
            this.txbStopByte = new System.Windows.Forms.TextBox();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCodes)).BeginInit();
            this.pnlFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvCodes
            // 
            this.dgvCodes.AllowUserToResizeRows = false;
            this.dgvCodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colCode});
            this.dgvCodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCodes.Location = new System.Drawing.Point(8, 37);
            this.dgvCodes.Name = "dgvCodes";
            this.dgvCodes.Size = new System.Drawing.Size(468, 281);
            this.dgvCodes.TabIndex = 1;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.MaxInputLength = 40;
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 140;
            // 
            // colCode
            // 
            this.colCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCode.HeaderText = "Message";
            this.colCode.MaxInputLength = 600;
            this.colCode.Name = "colCode";
            this.colCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pnlFrame
            // 
            this.pnlFrame.AutoSize = true;
            this.pnlFrame.Controls.Add(this.lblStartByte);
            this.pnlFrame.Controls.Add(this.txbStartByte);
            this.pnlFrame.Controls.Add(this.lblStopByte);
            this.pnlFrame.Controls.Add(this.txbStopByte);
            this.pnlFrame.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFrame.Location = new System.Drawing.Point(8, 8);
            this.pnlFrame.Name = "pnlFrame";
            this.pnlFrame.Size = new System.Drawing.Size(468, 29);
            this.pnlFrame.TabIndex = 0;
            this.pnlFrame.WrapContents = false;
            // 
            // lblStartByte
            // 
            this.lblStartByte.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStartByte.AutoSize = true;
            this.lblStartByte.Location = new System.Drawing.Point(3, 8);
            this.lblStartByte.Name = "lblStartByte";
            this.lblStartByte.Size = new System.Drawing.Size(80, 13);
            this.lblStartByte.TabIndex = 0;
            this.lblStartByte.Text = "Start byte (hex)";
            // 
            // txbStartByte
            // 
            this.txbStartByte.Location = new System.Drawing.Point(89, 4);
            this.txbStartByte.MaxLength = 2;
            this.txbStartByte.Name = "txbStartByte";
            this.txbStartByte.Size = new System.Drawing.Size(36, 20);
            this.txbStartByte.TabIndex = 1;
            // 
            // lblStopByte
            // 
            this.lblStopByte.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStopByte.AutoSize = true;
            this.lblStopByte.Location = new System.Drawing.Point(131, 8);
            this.lblStopByte.Name = "lblStopByte";
            this.lblStopByte.Size = new System.Drawing.Size(80, 13);
            this.lblStopByte.TabIndex = 2;
            this.lblStopByte.Text = "Stop byte (hex)";
            // 
            // txbStopByte
            // 
            this.txbStopByte.Location = new System.Drawing.Point(217, 4);
            this.txbStopByte.MaxLength = 2;
            this.txbStopByte.Name = "txbStopByte";
            this.txbStopByte.Size = new System.Drawing.Size(36, 20);
            this.txbStopByte.TabIndex = 3;
            // 
            // okCancelPanel1
            // 
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelPanel1.Location = new System.Drawing.Point(8, 318);
            ((System.Windows.Forms.Control)this.okCancelPanel1).Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            this.okCancelPanel1.Size = new System.Drawing.Size(468, 35);
            this.okCancelPanel1.TabIndex = 2;
            // 
            // FrmReceiveCodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.dgvCodes);
            this.Controls.Add(this.okCancelPanel1);
            this.Controls.Add(this.pnlFrame);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 240);
            this.Name = "FrmReceiveCodes";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Feedback codes";
            ((System.ComponentModel.ISupportInitialize)(this.dgvCodes)).EndInit();
            this.pnlFrame.ResumeLayout(false);
            this.pnlFrame.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvCodes;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCode;
        private System.Windows.Forms.FlowLayoutPanel pnlFrame;
        private System.Windows.Forms.Label lblStartByte;
        private System.Windows.Forms.TextBox txbStartByte;
        private System.Windows.Forms.Label lblStopByte;
        private System.Windows.Forms.TextBox txbStopByte;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
    }
}
