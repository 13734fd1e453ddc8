using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    partial class FormTestLic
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
            this.lblText = new Label();
            this.chkAccept = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Location = new Point(12, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(400, 72);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "The products without licence are sent with a test licence. The central unit runs them for test purposes only; "
                + "a licence for each of them is needed to use them in the installation.";
            // 
            // chkAccept
            // 
            this.chkAccept.Location = new Point(12, 88);
            this.chkAccept.Name = "chkAccept";
            this.chkAccept.Size = new Size(400, 36);
            this.chkAccept.TabIndex = 1;
            this.chkAccept.Text = "I understand that the products without licence are for testing only.";
            this.chkAccept.UseVisualStyleBackColor = true;
            this.chkAccept.CheckedChanged += new System.EventHandler(this.chkAccept_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new Point(256, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(337, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormTestLic
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 167);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.chkAccept);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTestLic";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Test licence";
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblText;
        private CheckBox chkAccept;
        private Button btnOK;
        private Button btnCancel;
    }
}
