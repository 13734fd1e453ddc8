using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    partial class FormComError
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
            this.lsvResults = new ListView();
            this.colCentral = new ColumnHeader();
            this.colResult = new ColumnHeader();
            this.colDetails = new ColumnHeader();
            this.pnlBottom = new Panel();
            this.btnOK = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lsvResults
            // 
            this.lsvResults.Columns.AddRange(new ColumnHeader[] {
            this.colCentral,
            this.colResult,
            this.colDetails});
            this.lsvResults.Dock = DockStyle.Fill;
            this.lsvResults.FullRowSelect = true;
            this.lsvResults.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lsvResults.Location = new Point(0, 0);
            this.lsvResults.MultiSelect = false;
            this.lsvResults.Name = "lsvResults";
            this.lsvResults.Size = new Size(584, 222);
            this.lsvResults.TabIndex = 0;
            this.lsvResults.UseCompatibleStateImageBehavior = false;
            this.lsvResults.View = View.Details;
            // 
            // colCentral
            // 
            this.colCentral.Text = "Central unit";
            this.colCentral.Width = 140;
            // 
            // colResult
            // 
            this.colResult.Text = "Result";
            this.colResult.Width = 90;
            // 
            // colDetails
            // 
            this.colDetails.Text = "Details";
            this.colDetails.Width = 340;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new Point(0, 222);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(584, 40);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(497, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // FormComError
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(584, 262);
            this.Controls.Add(this.lsvResults);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 200);
            this.Name = "FormComError";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Transmit results";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ListView lsvResults;
        private ColumnHeader colCentral;
        private ColumnHeader colResult;
        private ColumnHeader colDetails;
        private Panel pnlBottom;
        private Button btnOK;
    }
}
