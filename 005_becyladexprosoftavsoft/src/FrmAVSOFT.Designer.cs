namespace be.cyladex.prosoft.avsoft
{
    partial class FrmAVSOFT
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
            this.spcMain = new System.Windows.Forms.SplitContainer();
            this.grbInterfaces = new System.Windows.Forms.GroupBox();
            this.trvInterfaces = new System.Windows.Forms.TreeView();
            this.grbSelection = new System.Windows.Forms.GroupBox();
            this.txbProperties = new be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox();
            this.pnlActions = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAddDevice = new System.Windows.Forms.Button();
            this.btnRemoveDevice = new System.Windows.Forms.Button();
            this.btnEditCodes = new System.Windows.Forms.Button();
            this.btnAccount = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.spcMain)).BeginInit();
            this.spcMain.Panel1.SuspendLayout();
            this.spcMain.Panel2.SuspendLayout();
            this.spcMain.SuspendLayout();
            this.grbInterfaces.SuspendLayout();
            this.grbSelection.SuspendLayout();
            this.pnlActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcMain
            // 
            this.spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcMain.Location = new System.Drawing.Point(0, 0);
            this.spcMain.Name = "spcMain";
            // 
            // spcMain.Panel1
            // 
            this.spcMain.Panel1.Controls.Add(this.grbInterfaces);
            this.spcMain.Panel1.Padding = new System.Windows.Forms.Padding(6);
            // 
            // spcMain.Panel2
            // 
            this.spcMain.Panel2.Controls.Add(this.grbSelection);
            this.spcMain.Panel2.Padding = new System.Windows.Forms.Padding(6);
            this.spcMain.Size = new System.Drawing.Size(800, 500);
            this.spcMain.SplitterDistance = 340;
            this.spcMain.TabIndex = 0;
            // 
            // grbInterfaces
            // 
            this.grbInterfaces.Controls.Add(this.trvInterfaces);
            this.grbInterfaces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbInterfaces.Location = new System.Drawing.Point(6, 6);
            this.grbInterfaces.Name = "grbInterfaces";
            this.grbInterfaces.Size = new System.Drawing.Size(328, 488);
            this.grbInterfaces.TabIndex = 0;
            this.grbInterfaces.TabStop = false;
            this.grbInterfaces.Text = "AV interfaces";
            // 
            // trvInterfaces
            // 
            this.trvInterfaces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvInterfaces.HideSelection = false;
            this.trvInterfaces.LabelEdit = true;
            this.trvInterfaces.Location = new System.Drawing.Point(3, 16);
            this.trvInterfaces.Name = "trvInterfaces";
            this.trvInterfaces.Size = new System.Drawing.Size(322, 469);
            this.trvInterfaces.TabIndex = 0;
            this.trvInterfaces.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvInterfaces_BeforeLabelEdit);
            this.trvInterfaces.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvInterfaces_AfterLabelEdit);
            this.trvInterfaces.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvInterfaces_AfterSelect);
            this.trvInterfaces.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvInterfaces_KeyDown);
            // 
            // grbSelection
            // 
            this.grbSelection.Controls.Add(this.txbProperties);
            this.grbSelection.Controls.Add(this.pnlActions);
            this.grbSelection.Controls.Add(this.lblTitle);
            this.grbSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbSelection.Location = new System.Drawing.Point(6, 6);
            this.grbSelection.Name = "grbSelection";
            this.grbSelection.Size = new System.Drawing.Size(444, 488);
            this.grbSelection.TabIndex = 0;
            this.grbSelection.TabStop = false;
            this.grbSelection.Text = "Device";
            // 
            // txbProperties
            // 
            this.txbProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbProperties.Location = new System.Drawing.Point(3, 76);
            this.txbProperties.Name = "txbProperties";
            this.txbProperties.Size = new System.Drawing.Size(438, 409);
            this.txbProperties.TabIndex = 2;
            // 
            // pnlActions
            // 
            this.pnlActions.AutoSize = true;
            this.pnlActions.Controls.Add(this.btnAddDevice);
            this.pnlActions.Controls.Add(this.btnRemoveDevice);
            this.pnlActions.Controls.Add(this.btnEditCodes);
            this.pnlActions.Controls.Add(this.btnAccount);
            this.pnlActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlActions.Location = new System.Drawing.Point(3, 45);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new System.Drawing.Size(438, 31);
            this.pnlActions.TabIndex = 1;
            // 
            // btnAddDevice
            // 
            this.btnAddDevice.Location = new System.Drawing.Point(3, 3);
            this.btnAddDevice.Name = "btnAddDevice";
            this.btnAddDevice.Size = new System.Drawing.Size(100, 25);
            this.btnAddDevice.TabIndex = 0;
            this.btnAddDevice.Text = "Add device...";
            this.btnAddDevice.UseVisualStyleBackColor = true;
            this.btnAddDevice.Click += new System.EventHandler(this.btnAddDevice_Click);
            // 
            // btnRemoveDevice
            // 
            this.btnRemoveDevice.Location = new System.Drawing.Point(109, 3);
            this.btnRemoveDevice.Name = "btnRemoveDevice";
            this.btnRemoveDevice.Size = new System.Drawing.Size(100, 25);
            this.btnRemoveDevice.TabIndex = 1;
            this.btnRemoveDevice.Text = "Remove device";
            this.btnRemoveDevice.UseVisualStyleBackColor = true;
            this.btnRemoveDevice.Click += new System.EventHandler(this.btnRemoveDevice_Click);
            // 
            // btnEditCodes
            // 
            this.btnEditCodes.Location = new System.Drawing.Point(215, 3);
            this.btnEditCodes.Name = "btnEditCodes";
            this.btnEditCodes.Size = new System.Drawing.Size(100, 25);
            this.btnEditCodes.TabIndex = 2;
            this.btnEditCodes.Text = "Edit codes...";
            this.btnEditCodes.UseVisualStyleBackColor = true;
            this.btnEditCodes.Click += new System.EventHandler(this.btnEditCodes_Click);
            // 
            // btnAccount
            // 
            this.btnAccount.Location = new System.Drawing.Point(321, 3);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(100, 25);
            this.btnAccount.TabIndex = 3;
            this.btnAccount.Text = "Account...";
            this.btnAccount.UseVisualStyleBackColor = true;
            this.btnAccount.Click += new System.EventHandler(this.btnAccount_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(3, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(438, 29);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmAVSOFT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.spcMain);
            this.Name = "FrmAVSOFT";
            this.Size = new System.Drawing.Size(800, 500);
            this.spcMain.Panel1.ResumeLayout(false);
            this.spcMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcMain)).EndInit();
            this.spcMain.ResumeLayout(false);
            this.grbInterfaces.ResumeLayout(false);
            this.grbSelection.ResumeLayout(false);
            this.grbSelection.PerformLayout();
            this.pnlActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer spcMain;
        private System.Windows.Forms.GroupBox grbInterfaces;
        private System.Windows.Forms.TreeView trvInterfaces;
        private System.Windows.Forms.GroupBox grbSelection;
        private be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox txbProperties;
        private System.Windows.Forms.FlowLayoutPanel pnlActions;
        private System.Windows.Forms.Button btnAddDevice;
        private System.Windows.Forms.Button btnRemoveDevice;
        private System.Windows.Forms.Button btnEditCodes;
        private System.Windows.Forms.Button btnAccount;
        private System.Windows.Forms.Label lblTitle;
    }
}
