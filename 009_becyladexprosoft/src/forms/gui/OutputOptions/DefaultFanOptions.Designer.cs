namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    partial class DefaultFanOptions
    {
        /// <summary> 
        /// Vereist ontwerpvariabele.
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
            this.cmbDimmableFan = new be.cyladex.nbtbase.usercontrols.TTComboBox();
            this.txbPower = new System.Windows.Forms.TextBox();
            this.lblPower = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbDimmableFan
            // 
            this.cmbDimmableFan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDimmableFan.FormattingEnabled = true;
            this.cmbDimmableFan.Location = new System.Drawing.Point(3, 10);
            this.cmbDimmableFan.Name = "cmbDimmableFan";
            this.cmbDimmableFan.SelectedItem = null;
            this.cmbDimmableFan.SelectedKey = -1;
            this.cmbDimmableFan.Size = new System.Drawing.Size(236, 21);
            this.cmbDimmableFan.TabIndex = 16;
            this.cmbDimmableFan.SelectedIndexChanged += new System.EventHandler(this.cmbDimmableFan_SelectedIndexChanged);
            // 
            // txbPower
            // 
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 70;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            // 
            // lblPower
            // 
            this.lblPower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.TabIndex = 69;
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DefaultFanOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Controls.Add(this.cmbDimmableFan);
            this.Name = "DefaultFanOptions";
            this.Size = new System.Drawing.Size(496, 100);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private be.cyladex.nbtbase.usercontrols.TTComboBox cmbDimmableFan;
        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;
    }
}
