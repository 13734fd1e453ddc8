namespace be.cyladex.prosoft.aurustft
{
    partial class FormTouchScreen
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
            this.lblPages = new System.Windows.Forms.Label();
            this.lsbPages = new System.Windows.Forms.ListBox();
            this.lblScreen = new System.Windows.Forms.Label();
            this.pnlScreen = new System.Windows.Forms.Panel();
            this.lblItems = new System.Windows.Forms.Label();
            this.lsbItems = new System.Windows.Forms.ListBox();
            this.grbScreenSaver = new System.Windows.Forms.GroupBox();
            this.lblScreenSaverType = new System.Windows.Forms.Label();
            this.udScreenSaverType = new System.Windows.Forms.NumericUpDown();
            this.lblOptions = new System.Windows.Forms.Label();
            this.dtgOptions = new System.Windows.Forms.DataGridView();
            this.clmIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddOption = new System.Windows.Forms.Button();
            this.okCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.grbScreenSaver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udScreenSaverType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPages
            // 
            this.lblPages.AutoSize = true;
            this.lblPages.Location = new System.Drawing.Point(12, 9);
            this.lblPages.Name = "lblPages";
            this.lblPages.Text = "Pages";
            // 
            // lsbPages
            // 
            this.lsbPages.FormattingEnabled = true;
            this.lsbPages.IntegralHeight = false;
            this.lsbPages.Location = new System.Drawing.Point(15, 28);
            this.lsbPages.Name = "lsbPages";
            this.lsbPages.Size = new System.Drawing.Size(180, 390);
            this.lsbPages.TabIndex = 0;
            this.lsbPages.SelectedIndexChanged += new System.EventHandler(this.lsbPages_SelectedIndexChanged);
            // 
            // lblScreen
            // 
            this.lblScreen.AutoSize = true;
            this.lblScreen.Location = new System.Drawing.Point(205, 9);
            this.lblScreen.Name = "lblScreen";
            this.lblScreen.Text = "Screen";
            // 
            // pnlScreen
            // 
            this.pnlScreen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlScreen.Location = new System.Drawing.Point(208, 28);
            this.pnlScreen.Name = "pnlScreen";
            this.pnlScreen.Size = new System.Drawing.Size(360, 270);
            this.pnlScreen.TabIndex = 1;
            // 
            // lblItems
            // 
            this.lblItems.AutoSize = true;
            this.lblItems.Location = new System.Drawing.Point(205, 303);
            this.lblItems.Name = "lblItems";
            this.lblItems.Text = "Items of the page";
            // 
            // lsbItems
            // 
            this.lsbItems.FormattingEnabled = true;
            this.lsbItems.IntegralHeight = false;
            this.lsbItems.Location = new System.Drawing.Point(208, 320);
            this.lsbItems.Name = "lsbItems";
            this.lsbItems.Size = new System.Drawing.Size(360, 98);
            this.lsbItems.TabIndex = 2;
            // 
            // grbScreenSaver
            // 
            this.grbScreenSaver.Controls.Add(this.lblScreenSaverType);
            this.grbScreenSaver.Controls.Add(this.udScreenSaverType);
            this.grbScreenSaver.Controls.Add(this.lblOptions);
            this.grbScreenSaver.Controls.Add(this.dtgOptions);
            this.grbScreenSaver.Controls.Add(this.btnAddOption);
            this.grbScreenSaver.Location = new System.Drawing.Point(580, 22);
            this.grbScreenSaver.Name = "grbScreenSaver";
            this.grbScreenSaver.Size = new System.Drawing.Size(210, 396);
            this.grbScreenSaver.TabIndex = 3;
            this.grbScreenSaver.TabStop = false;
            this.grbScreenSaver.Text = "Screensaver";
            // 
            // lblScreenSaverType
            // 
            this.lblScreenSaverType.AutoSize = true;
            this.lblScreenSaverType.Location = new System.Drawing.Point(10, 25);
            this.lblScreenSaverType.Name = "lblScreenSaverType";
            this.lblScreenSaverType.Text = "Type";
            // 
            // udScreenSaverType
            // 
            this.udScreenSaverType.Location = new System.Drawing.Point(90, 22);
            this.udScreenSaverType.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.udScreenSaverType.Name = "udScreenSaverType";
            this.udScreenSaverType.Size = new System.Drawing.Size(70, 20);
            this.udScreenSaverType.TabIndex = 0;
            // 
            // lblOptions
            // 
            this.lblOptions.AutoSize = true;
            this.lblOptions.Location = new System.Drawing.Point(10, 54);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Text = "Options";
            // 
            // dtgOptions
            // 
            this.dtgOptions.AllowUserToAddRows = false;
            this.dtgOptions.AllowUserToDeleteRows = false;
            this.dtgOptions.AllowUserToResizeRows = false;
            this.dtgOptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmIndex,
            this.clmValue});
            this.dtgOptions.Location = new System.Drawing.Point(13, 72);
            this.dtgOptions.Name = "dtgOptions";
            this.dtgOptions.RowHeadersVisible = false;
            this.dtgOptions.Size = new System.Drawing.Size(184, 280);
            this.dtgOptions.TabIndex = 1;
            this.dtgOptions.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtgOptions_CellValidating);
            // 
            // clmIndex
            // 
            this.clmIndex.HeaderText = "Option";
            this.clmIndex.Name = "clmIndex";
            this.clmIndex.ReadOnly = true;
            this.clmIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmIndex.Width = 60;
            // 
            // clmValue
            // 
            this.clmValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmValue.HeaderText = "Value";
            this.clmValue.Name = "clmValue";
            this.clmValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnAddOption
            // 
            this.btnAddOption.Location = new System.Drawing.Point(13, 358);
            this.btnAddOption.Name = "btnAddOption";
            this.btnAddOption.Size = new System.Drawing.Size(100, 25);
            this.btnAddOption.TabIndex = 2;
            this.btnAddOption.Text = "Add option";
            this.btnAddOption.UseVisualStyleBackColor = true;
            this.btnAddOption.Click += new System.EventHandler(this.btnAddOption_Click);
            // 
            // okCancelPanel
            // 
            this.okCancelPanel.CancelVisible = true;
            this.okCancelPanel.Location = new System.Drawing.Point(530, 426);
            this.okCancelPanel.Name = "okCancelPanel";
            this.okCancelPanel.OKButtonText = "OK";
            this.okCancelPanel.Size = new System.Drawing.Size(260, 35);
            this.okCancelPanel.TabIndex = 4;
            // 
            // FormTouchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 470);
            this.Controls.Add(this.lblPages);
            this.Controls.Add(this.lsbPages);
            this.Controls.Add(this.lblScreen);
            this.Controls.Add(this.pnlScreen);
            this.Controls.Add(this.lblItems);
            this.Controls.Add(this.lsbItems);
            this.Controls.Add(this.grbScreenSaver);
            this.Controls.Add(this.okCancelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTouchScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grbScreenSaver.ResumeLayout(false);
            this.grbScreenSaver.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udScreenSaverType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgOptions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.ListBox lsbPages;
        private System.Windows.Forms.Label lblScreen;
        private System.Windows.Forms.Panel pnlScreen;
        private System.Windows.Forms.Label lblItems;
        private System.Windows.Forms.ListBox lsbItems;
        private System.Windows.Forms.GroupBox grbScreenSaver;
        private System.Windows.Forms.Label lblScreenSaverType;
        private System.Windows.Forms.NumericUpDown udScreenSaverType;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.DataGridView dtgOptions;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmValue;
        private System.Windows.Forms.Button btnAddOption;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel;
    }
}
