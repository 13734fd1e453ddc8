using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    partial class FormNoLicense
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblHeader = new Label();
            this.lsbProducts = new ListBox();
            this.pnlBottom = new FlowLayoutPanel();
            this.btnTransmit = new Button();
            this.btnCancel = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = DockStyle.Top;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblHeader.Location = new Point(8, 8);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new Padding(0, 0, 0, 6);
            this.lblHeader.Size = new Size(408, 28);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "No licence was found for:";
            // 
            // lsbProducts
            // 
            this.lsbProducts.Dock = DockStyle.Fill;
            this.lsbProducts.FormattingEnabled = true;
            this.lsbProducts.IntegralHeight = false;
            this.lsbProducts.Location = new Point(8, 36);
            this.lsbProducts.Name = "lsbProducts";
            this.lsbProducts.SelectionMode = SelectionMode.None;
            this.lsbProducts.Size = new Size(408, 130);
            this.lsbProducts.TabIndex = 1;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnTransmit);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.FlowDirection = FlowDirection.RightToLeft;
            this.pnlBottom.Location = new Point(8, 166);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new Padding(0, 6, 0, 0);
            this.pnlBottom.Size = new Size(408, 40);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnTransmit
            // 
            this.btnTransmit.AutoSize = true;
            this.btnTransmit.DialogResult = DialogResult.OK;
            this.btnTransmit.MinimumSize = new Size(120, 25);
            this.btnTransmit.Name = "btnTransmit";
            this.btnTransmit.TabIndex = 1;
            this.btnTransmit.Text = "Transmit without licence";
            this.btnTransmit.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.MinimumSize = new Size(120, 25);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel the transmit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormNoLicense
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 214);
            this.Controls.Add(this.lsbProducts);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNoLicense";
            this.Padding = new Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "No licence";
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblHeader;
        private ListBox lsbProducts;
        private FlowLayoutPanel pnlBottom;
        private Button btnTransmit;
        private Button btnCancel;
    }
}
