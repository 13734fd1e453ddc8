namespace be.cyladex.prosoft.forms.gui
{
    partial class FormDuplicateGuiIcons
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.lsvImages = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colChoice = new System.Windows.Forms.ColumnHeader();
            this.lblFile = new System.Windows.Forms.Label();
            this.picFile = new System.Windows.Forms.PictureBox();
            this.lblLibrary = new System.Windows.Forms.Label();
            this.picLibrary = new System.Windows.Forms.PictureBox();
            this.grbChoice = new System.Windows.Forms.GroupBox();
            this.rdbKeepLibrary = new System.Windows.Forms.RadioButton();
            this.rdbKeepFile = new System.Windows.Forms.RadioButton();
            this.rdbKeepBoth = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbChoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLibrary)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Size = new System.Drawing.Size(560, 32);
            this.lblInfo.Name = "lblInfo";
            // 
            // lsvImages
            // 
            this.lsvImages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lsvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colChoice});
            this.lsvImages.FullRowSelect = true;
            this.lsvImages.HideSelection = false;
            this.lsvImages.Location = new System.Drawing.Point(12, 46);
            this.lsvImages.Size = new System.Drawing.Size(300, 270);
            this.lsvImages.TabIndex = 0;
            this.lsvImages.UseCompatibleStateImageBehavior = false;
            this.lsvImages.View = System.Windows.Forms.View.Details;
            this.lsvImages.Name = "lsvImages";
            this.lsvImages.SelectedIndexChanged += new System.EventHandler(this.lsvImages_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Width = 170;
            // 
            // colChoice
            // 
            this.colChoice.Width = 120;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(325, 46);
            this.lblFile.Name = "lblFile";
            // 
            // picFile
            // 
            this.picFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picFile.Location = new System.Drawing.Point(325, 64);
            this.picFile.Size = new System.Drawing.Size(120, 120);
            this.picFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picFile.TabStop = false;
            this.picFile.Name = "picFile";
            // 
            // lblLibrary
            // 
            this.lblLibrary.AutoSize = true;
            this.lblLibrary.Location = new System.Drawing.Point(455, 46);
            this.lblLibrary.Name = "lblLibrary";
            // 
            // picLibrary
            // 
            this.picLibrary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLibrary.Location = new System.Drawing.Point(455, 64);
            this.picLibrary.Size = new System.Drawing.Size(120, 120);
            this.picLibrary.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLibrary.TabStop = false;
            this.picLibrary.Name = "picLibrary";
            // 
            // grbChoice
            // 
            this.grbChoice.Controls.Add(this.rdbKeepLibrary);
            this.grbChoice.Controls.Add(this.rdbKeepFile);
            this.grbChoice.Controls.Add(this.rdbKeepBoth);
            this.grbChoice.Location = new System.Drawing.Point(325, 196);
            this.grbChoice.Size = new System.Drawing.Size(250, 100);
            this.grbChoice.TabIndex = 1;
            this.grbChoice.TabStop = false;
            this.grbChoice.Name = "grbChoice";
            // 
            // rdbKeepLibrary
            // 
            this.rdbKeepLibrary.AutoSize = true;
            this.rdbKeepLibrary.Location = new System.Drawing.Point(10, 20);
            this.rdbKeepLibrary.TabIndex = 0;
            this.rdbKeepLibrary.UseVisualStyleBackColor = true;
            this.rdbKeepLibrary.Name = "rdbKeepLibrary";
            this.rdbKeepLibrary.CheckedChanged += new System.EventHandler(this.Choice_CheckedChanged);
            // 
            // rdbKeepFile
            // 
            this.rdbKeepFile.AutoSize = true;
            this.rdbKeepFile.Location = new System.Drawing.Point(10, 45);
            this.rdbKeepFile.TabIndex = 1;
            this.rdbKeepFile.UseVisualStyleBackColor = true;
            this.rdbKeepFile.Name = "rdbKeepFile";
            this.rdbKeepFile.CheckedChanged += new System.EventHandler(this.Choice_CheckedChanged);
            // 
            // rdbKeepBoth
            // 
            this.rdbKeepBoth.AutoSize = true;
            this.rdbKeepBoth.Location = new System.Drawing.Point(10, 70);
            this.rdbKeepBoth.TabIndex = 2;
            this.rdbKeepBoth.UseVisualStyleBackColor = true;
            this.rdbKeepBoth.Name = "rdbKeepBoth";
            this.rdbKeepBoth.CheckedChanged += new System.EventHandler(this.Choice_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(419, 326);
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(500, 326);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormDuplicateGuiIcons
            // 
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lsvImages);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.picFile);
            this.Controls.Add(this.lblLibrary);
            this.Controls.Add(this.picLibrary);
            this.Controls.Add(this.grbChoice);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(587, 361);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "FormDuplicateGuiIcons";
            this.grbChoice.ResumeLayout(false);
            this.grbChoice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLibrary)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ListView lsvImages;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colChoice;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.PictureBox picFile;
        private System.Windows.Forms.Label lblLibrary;
        private System.Windows.Forms.PictureBox picLibrary;
        private System.Windows.Forms.GroupBox grbChoice;
        private System.Windows.Forms.RadioButton rdbKeepLibrary;
        private System.Windows.Forms.RadioButton rdbKeepFile;
        private System.Windows.Forms.RadioButton rdbKeepBoth;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
