namespace be.cyladex.prosoft.forms
{
    partial class FormUpgrade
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
            this.lblInterface = new System.Windows.Forms.Label();
            this.lblInterfaceValue = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblVersionValue = new System.Windows.Forms.Label();
            this.lblAvailableVersion = new System.Windows.Forms.Label();
            this.lblAvailableVersionValue = new System.Windows.Forms.Label();
            this.dgvParts = new System.Windows.Forms.DataGridView();
            this.clmInclude = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmPart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmNeeded = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmProgress = new System.Windows.Forms.DataGridViewColumn(new be.cyladex.prosoft.forms.Controls.DataGridViewProgressCell());
            this.lblTotal = new System.Windows.Forms.Label();
            this.pgbTotal = new System.Windows.Forms.ProgressBar();
            this.btnUpgrade = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParts)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInterface
            // 
            this.lblInterface.AutoSize = true;
            this.lblInterface.Location = new System.Drawing.Point(12, 15);
            this.lblInterface.Name = "lblInterface";
            this.lblInterface.Size = new System.Drawing.Size(52, 13);
            this.lblInterface.TabIndex = 0;
            this.lblInterface.Text = "Interface:";
            // 
            // lblInterfaceValue
            // 
            this.lblInterfaceValue.AutoSize = true;
            this.lblInterfaceValue.Location = new System.Drawing.Point(130, 15);
            this.lblInterfaceValue.Name = "lblInterfaceValue";
            this.lblInterfaceValue.Size = new System.Drawing.Size(0, 13);
            this.lblInterfaceValue.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 38);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(45, 13);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "Version:";
            // 
            // lblVersionValue
            // 
            this.lblVersionValue.AutoSize = true;
            this.lblVersionValue.Location = new System.Drawing.Point(130, 38);
            this.lblVersionValue.Name = "lblVersionValue";
            this.lblVersionValue.Size = new System.Drawing.Size(0, 13);
            this.lblVersionValue.TabIndex = 3;
            // 
            // lblAvailableVersion
            // 
            this.lblAvailableVersion.AutoSize = true;
            this.lblAvailableVersion.Location = new System.Drawing.Point(12, 61);
            this.lblAvailableVersion.Name = "lblAvailableVersion";
            this.lblAvailableVersion.Size = new System.Drawing.Size(93, 13);
            this.lblAvailableVersion.TabIndex = 4;
            this.lblAvailableVersion.Text = "Upgrade version:";
            // 
            // lblAvailableVersionValue
            // 
            this.lblAvailableVersionValue.AutoSize = true;
            this.lblAvailableVersionValue.Location = new System.Drawing.Point(130, 61);
            this.lblAvailableVersionValue.Name = "lblAvailableVersionValue";
            this.lblAvailableVersionValue.Size = new System.Drawing.Size(0, 13);
            this.lblAvailableVersionValue.TabIndex = 5;
            // 
            // dgvParts
            // 
            this.dgvParts.AllowUserToAddRows = false;
            this.dgvParts.AllowUserToDeleteRows = false;
            this.dgvParts.AllowUserToResizeRows = false;
            this.dgvParts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvParts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmInclude,
            this.clmPart,
            this.clmNeeded,
            this.clmState,
            this.clmProgress});
            this.dgvParts.Location = new System.Drawing.Point(12, 88);
            this.dgvParts.MultiSelect = false;
            this.dgvParts.Name = "dgvParts";
            this.dgvParts.RowHeadersVisible = false;
            this.dgvParts.Size = new System.Drawing.Size(520, 200);
            this.dgvParts.TabIndex = 6;
            this.dgvParts.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvParts_CurrentCellDirtyStateChanged);
            // 
            // clmInclude
            // 
            this.clmInclude.DataPropertyName = "IncludeInUpgrade";
            this.clmInclude.FillWeight = 50F;
            this.clmInclude.HeaderText = "Upgrade";
            this.clmInclude.Name = "clmInclude";
            // 
            // clmPart
            // 
            this.clmPart.DataPropertyName = "PartNr";
            this.clmPart.FillWeight = 40F;
            this.clmPart.HeaderText = "Part";
            this.clmPart.Name = "clmPart";
            this.clmPart.ReadOnly = true;
            // 
            // clmNeeded
            // 
            this.clmNeeded.DataPropertyName = "UpgradeNeeded";
            this.clmNeeded.FillWeight = 50F;
            this.clmNeeded.HeaderText = "Changed";
            this.clmNeeded.Name = "clmNeeded";
            this.clmNeeded.ReadOnly = true;
            // 
            // clmState
            // 
            this.clmState.DataPropertyName = "Label";
            this.clmState.FillWeight = 150F;
            this.clmState.HeaderText = "State";
            this.clmState.Name = "clmState";
            this.clmState.ReadOnly = true;
            // 
            // clmProgress
            // 
            this.clmProgress.DataPropertyName = "Percentage";
            this.clmProgress.FillWeight = 100F;
            this.clmProgress.HeaderText = "Progress";
            this.clmProgress.Name = "clmProgress";
            this.clmProgress.ReadOnly = true;
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(12, 302);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(34, 13);
            this.lblTotal.TabIndex = 7;
            this.lblTotal.Text = "Total:";
            // 
            // pgbTotal
            // 
            this.pgbTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbTotal.Location = new System.Drawing.Point(130, 297);
            this.pgbTotal.Name = "pgbTotal";
            this.pgbTotal.Size = new System.Drawing.Size(402, 23);
            this.pgbTotal.TabIndex = 8;
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpgrade.Location = new System.Drawing.Point(376, 332);
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(75, 25);
            this.btnUpgrade.TabIndex = 9;
            this.btnUpgrade.Text = "Upgrade";
            this.btnUpgrade.UseVisualStyleBackColor = true;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(457, 332);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(544, 369);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpgrade);
            this.Controls.Add(this.pgbTotal);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.dgvParts);
            this.Controls.Add(this.lblAvailableVersionValue);
            this.Controls.Add(this.lblAvailableVersion);
            this.Controls.Add(this.lblVersionValue);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblInterfaceValue);
            this.Controls.Add(this.lblInterface);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "FormUpgrade";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Interface upgrade";
            ((System.ComponentModel.ISupportInitialize)(this.dgvParts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInterface;
        private System.Windows.Forms.Label lblInterfaceValue;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblVersionValue;
        private System.Windows.Forms.Label lblAvailableVersion;
        private System.Windows.Forms.Label lblAvailableVersionValue;
        private System.Windows.Forms.DataGridView dgvParts;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmInclude;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmPart;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmNeeded;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmState;
        private System.Windows.Forms.DataGridViewColumn clmProgress;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.ProgressBar pgbTotal;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.Button btnClose;
    }
}
