using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    partial class FormQuestion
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
            this.flpQuestions = new FlowLayoutPanel();
            this.lblContinue = new Label();
            this.pnlBottom = new FlowLayoutPanel();
            this.btnNo = new Button();
            this.btnYes = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpQuestions
            // 
            this.flpQuestions.AutoScroll = true;
            this.flpQuestions.Dock = DockStyle.Fill;
            this.flpQuestions.FlowDirection = FlowDirection.TopDown;
            this.flpQuestions.Location = new Point(8, 8);
            this.flpQuestions.Name = "flpQuestions";
            this.flpQuestions.Size = new Size(398, 104);
            this.flpQuestions.TabIndex = 0;
            this.flpQuestions.WrapContents = false;
            // 
            // lblContinue
            // 
            this.lblContinue.Dock = DockStyle.Bottom;
            this.lblContinue.Location = new Point(8, 112);
            this.lblContinue.Name = "lblContinue";
            this.lblContinue.Size = new Size(398, 22);
            this.lblContinue.TabIndex = 1;
            this.lblContinue.Text = "Do you want to continue the transmit?";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnNo);
            this.pnlBottom.Controls.Add(this.btnYes);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.FlowDirection = FlowDirection.RightToLeft;
            this.pnlBottom.Location = new Point(8, 134);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(398, 32);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(75, 23);
            this.btnNo.TabIndex = 1;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.TabIndex = 0;
            this.btnYes.Text = "Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // FormQuestion
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(414, 174);
            this.Controls.Add(this.flpQuestions);
            this.Controls.Add(this.lblContinue);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormQuestion";
            this.Padding = new Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Transmit";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private FlowLayoutPanel flpQuestions;
        private Label lblContinue;
        private FlowLayoutPanel pnlBottom;
        private Button btnNo;
        private Button btnYes;
    }
}
