namespace be.cyladex.prosoft.avsoft
{
    partial class FormDuplicateSerialType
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
            this.tlpTypes = new System.Windows.Forms.TableLayoutPanel();
            this.grbFile = new System.Windows.Forms.GroupBox();
            this.txbFileType = new be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox();
            this.grbLibrary = new System.Windows.Forms.GroupBox();
            this.txbLibraryType = new be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox();
            this.pnlChoice = new System.Windows.Forms.FlowLayoutPanel();
            this.rdbKeepLibrary = new System.Windows.Forms.RadioButton();
            this.rdbKeepFile = new System.Windows.Forms.RadioButton();
            this.rdbKeepBoth = new System.Windows.Forms.RadioButton();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.tlpTypes.SuspendLayout();
            this.grbFile.SuspendLayout();
            this.grbLibrary.SuspendLayout();
            this.pnlChoice.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblQuestion.Location = new System.Drawing.Point(8, 8);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(528, 44);
            this.lblQuestion.TabIndex = 0;
            // 
            // tlpTypes
            // 
            this.tlpTypes.ColumnCount = 2;
            this.tlpTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpTypes.Controls.Add(this.grbFile, 0, 0);
            this.tlpTypes.Controls.Add(this.grbLibrary, 1, 0);
            this.tlpTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTypes.Location = new System.Drawing.Point(8, 52);
            this.tlpTypes.Name = "tlpTypes";
            this.tlpTypes.RowCount = 1;
            this.tlpTypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTypes.Size = new System.Drawing.Size(528, 198);
            this.tlpTypes.TabIndex = 1;
            // 
            // grbFile
            // 
            this.grbFile.Controls.Add(this.txbFileType);
            this.grbFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbFile.Location = new System.Drawing.Point(3, 3);
            this.grbFile.Name = "grbFile";
            this.grbFile.Size = new System.Drawing.Size(258, 192);
            this.grbFile.TabIndex = 0;
            this.grbFile.TabStop = false;
            this.grbFile.Text = "In the file";
            // 
            // txbFileType
            // 
            this.txbFileType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbFileType.Location = new System.Drawing.Point(3, 16);
            this.txbFileType.Name = "txbFileType";
            this.txbFileType.Size = new System.Drawing.Size(252, 173);
            this.txbFileType.TabIndex = 0;
            // 
            // grbLibrary
            // 
            this.grbLibrary.Controls.Add(this.txbLibraryType);
            this.grbLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbLibrary.Location = new System.Drawing.Point(267, 3);
            this.grbLibrary.Name = "grbLibrary";
            this.grbLibrary.Size = new System.Drawing.Size(258, 192);
            this.grbLibrary.TabIndex = 1;
            this.grbLibrary.TabStop = false;
            this.grbLibrary.Text = "On this PC";
            // 
            // txbLibraryType
            // 
            this.txbLibraryType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbLibraryType.Location = new System.Drawing.Point(3, 16);
            this.txbLibraryType.Name = "txbLibraryType";
            this.txbLibraryType.Size = new System.Drawing.Size(252, 173);
            this.txbLibraryType.TabIndex = 0;
            // 
            // pnlChoice
            // 
            this.pnlChoice.AutoSize = true;
            this.pnlChoice.Controls.Add(this.rdbKeepLibrary);
            this.pnlChoice.Controls.Add(this.rdbKeepFile);
            this.pnlChoice.Controls.Add(this.rdbKeepBoth);
            this.pnlChoice.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlChoice.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlChoice.Location = new System.Drawing.Point(8, 250);
            this.pnlChoice.Name = "pnlChoice";
            this.pnlChoice.Size = new System.Drawing.Size(528, 69);
            this.pnlChoice.TabIndex = 2;
            // 
            // rdbKeepLibrary
            // 
            this.rdbKeepLibrary.AutoSize = true;
            this.rdbKeepLibrary.Location = new System.Drawing.Point(3, 3);
            this.rdbKeepLibrary.Name = "rdbKeepLibrary";
            this.rdbKeepLibrary.Size = new System.Drawing.Size(200, 17);
            this.rdbKeepLibrary.TabIndex = 0;
            this.rdbKeepLibrary.Text = "Keep the version on this PC";
            this.rdbKeepLibrary.UseVisualStyleBackColor = true;
            // 
            // rdbKeepFile
            // 
            this.rdbKeepFile.AutoSize = true;
            this.rdbKeepFile.Location = new System.Drawing.Point(3, 26);
            this.rdbKeepFile.Name = "rdbKeepFile";
            this.rdbKeepFile.Size = new System.Drawing.Size(200, 17);
            this.rdbKeepFile.TabIndex = 1;
            this.rdbKeepFile.Text = "Use the version of the file";
            this.rdbKeepFile.UseVisualStyleBackColor = true;
            // 
            // rdbKeepBoth
            // 
            this.rdbKeepBoth.AutoSize = true;
            this.rdbKeepBoth.Location = new System.Drawing.Point(3, 49);
            this.rdbKeepBoth.Name = "rdbKeepBoth";
            this.rdbKeepBoth.Size = new System.Drawing.Size(200, 17);
            this.rdbKeepBoth.TabIndex = 2;
            this.rdbKeepBoth.Text = "Keep both versions";
            this.rdbKeepBoth.UseVisualStyleBackColor = true;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Location = new System.Drawing.Point(8, 319);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(528, 31);
            this.pnlButtons.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(450, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormDuplicateSerialType
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 358);
            this.Controls.Add(this.tlpTypes);
            this.Controls.Add(this.pnlChoice);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblQuestion);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 320);
            this.Name = "FormDuplicateSerialType";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IR device type in the file";
            this.tlpTypes.ResumeLayout(false);
            this.grbFile.ResumeLayout(false);
            this.grbFile.PerformLayout();
            this.grbLibrary.ResumeLayout(false);
            this.grbLibrary.PerformLayout();
            this.pnlChoice.ResumeLayout(false);
            this.pnlChoice.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblQuestion;
        private System.Windows.Forms.TableLayoutPanel tlpTypes;
        private System.Windows.Forms.GroupBox grbFile;
        private be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox txbFileType;
        private System.Windows.Forms.GroupBox grbLibrary;
        private be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox txbLibraryType;
        private System.Windows.Forms.FlowLayoutPanel pnlChoice;
        private System.Windows.Forms.RadioButton rdbKeepLibrary;
        private System.Windows.Forms.RadioButton rdbKeepFile;
        private System.Windows.Forms.RadioButton rdbKeepBoth;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnOK;
    }
}
