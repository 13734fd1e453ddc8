namespace be.cyladex.prosoft.forms
{
    partial class FormReplaceOLEDIcons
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
            this.lblQuestion = new System.Windows.Forms.Label();
            this.dgvIcons = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileOn = new System.Windows.Forms.DataGridViewImageColumn();
            this.colFileOff = new System.Windows.Forms.DataGridViewImageColumn();
            this.colLibraryOn = new System.Windows.Forms.DataGridViewImageColumn();
            this.colLibraryOff = new System.Windows.Forms.DataGridViewImageColumn();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnKeepBoth = new System.Windows.Forms.Button();
            this.btnKeepFile = new System.Windows.Forms.Button();
            this.btnKeepLibrary = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIcons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblQuestion.Location = new System.Drawing.Point(8, 8);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(568, 36);
            this.lblQuestion.TabIndex = 0;
            this.lblQuestion.Text = "The file holds icons for the OLED panels that differ from the icons of the same name on this PC. Which icons do you want to keep?";
            // 
            // dgvIcons
            // 
            this.dgvIcons.AllowUserToAddRows = false;
            this.dgvIcons.AllowUserToDeleteRows = false;
            this.dgvIcons.AllowUserToResizeRows = false;
            this.dgvIcons.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvIcons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIcons.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colFileOn,
            this.colFileOff,
            this.colLibraryOn,
            this.colLibraryOff});
            this.dgvIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvIcons.Location = new System.Drawing.Point(8, 44);
            this.dgvIcons.Name = "dgvIcons";
            this.dgvIcons.ReadOnly = true;
            this.dgvIcons.RowHeadersVisible = false;
            this.dgvIcons.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvIcons.Size = new System.Drawing.Size(568, 263);
            this.dgvIcons.TabIndex = 1;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "Icon";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colFileOn
            // 
            this.colFileOn.HeaderText = "File: on";
            this.colFileOn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colFileOn.Name = "colFileOn";
            this.colFileOn.ReadOnly = true;
            this.colFileOn.Width = 90;
            // 
            // colFileOff
            // 
            this.colFileOff.HeaderText = "File: off";
            this.colFileOff.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colFileOff.Name = "colFileOff";
            this.colFileOff.ReadOnly = true;
            this.colFileOff.Width = 90;
            // 
            // colLibraryOn
            // 
            this.colLibraryOn.HeaderText = "This PC: on";
            this.colLibraryOn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colLibraryOn.Name = "colLibraryOn";
            this.colLibraryOn.ReadOnly = true;
            this.colLibraryOn.Width = 90;
            // 
            // colLibraryOff
            // 
            this.colLibraryOff.HeaderText = "This PC: off";
            this.colLibraryOff.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colLibraryOff.Name = "colLibraryOff";
            this.colLibraryOff.ReadOnly = true;
            this.colLibraryOff.Width = 90;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnKeepBoth);
            this.pnlButtons.Controls.Add(this.btnKeepFile);
            this.pnlButtons.Controls.Add(this.btnKeepLibrary);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Location = new System.Drawing.Point(8, 307);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(568, 31);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnKeepBoth
            // 
            this.btnKeepBoth.Location = new System.Drawing.Point(425, 3);
            this.btnKeepBoth.Name = "btnKeepBoth";
            this.btnKeepBoth.Size = new System.Drawing.Size(140, 25);
            this.btnKeepBoth.TabIndex = 2;
            this.btnKeepBoth.Text = "Keep both";
            this.btnKeepBoth.UseVisualStyleBackColor = true;
            this.btnKeepBoth.Click += new System.EventHandler(this.btnKeepBoth_Click);
            // 
            // btnKeepFile
            // 
            this.btnKeepFile.Location = new System.Drawing.Point(279, 3);
            this.btnKeepFile.Name = "btnKeepFile";
            this.btnKeepFile.Size = new System.Drawing.Size(140, 25);
            this.btnKeepFile.TabIndex = 1;
            this.btnKeepFile.Text = "Use the icons of the file";
            this.btnKeepFile.UseVisualStyleBackColor = true;
            this.btnKeepFile.Click += new System.EventHandler(this.btnKeepFile_Click);
            // 
            // btnKeepLibrary
            // 
            this.btnKeepLibrary.Location = new System.Drawing.Point(133, 3);
            this.btnKeepLibrary.Name = "btnKeepLibrary";
            this.btnKeepLibrary.Size = new System.Drawing.Size(140, 25);
            this.btnKeepLibrary.TabIndex = 0;
            this.btnKeepLibrary.Text = "Keep the icons of this PC";
            this.btnKeepLibrary.UseVisualStyleBackColor = true;
            this.btnKeepLibrary.Click += new System.EventHandler(this.btnKeepLibrary_Click);
            // 
            // FormReplaceOLEDIcons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 346);
            this.Controls.Add(this.dgvIcons);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblQuestion);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 260);
            this.Name = "FormReplaceOLEDIcons";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OLED icons in the file";
            ((System.ComponentModel.ISupportInitialize)(this.dgvIcons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.DataGridView dgvIcons;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewImageColumn colFileOn;
        private System.Windows.Forms.DataGridViewImageColumn colFileOff;
        private System.Windows.Forms.DataGridViewImageColumn colLibraryOn;
        private System.Windows.Forms.DataGridViewImageColumn colLibraryOff;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnKeepBoth;
        private System.Windows.Forms.Button btnKeepFile;
        private System.Windows.Forms.Button btnKeepLibrary;
    }
}
