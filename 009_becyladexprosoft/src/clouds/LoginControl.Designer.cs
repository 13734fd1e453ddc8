namespace be.cyladex.prosoft.clouds
{
    partial class LoginControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblNotSignedIn = new System.Windows.Forms.Label();
            this.btnLogin = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblNotSignedIn
            // 
            this.lblNotSignedIn.AutoEllipsis = true;
            this.lblNotSignedIn.Location = new System.Drawing.Point(4, 4);
            this.lblNotSignedIn.Name = "lblNotSignedIn";
            this.lblNotSignedIn.Size = new System.Drawing.Size(252, 18);
            this.lblNotSignedIn.TabIndex = 0;
            this.lblNotSignedIn.Text = "Not signed in to the cloud";
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(4, 24);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(90, 24);
            this.btnLogin.TabIndex = 1;
            this.btnLogin.Text = "Sign in...";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // LoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblNotSignedIn);
            this.Name = "LoginControl";
            this.Size = new System.Drawing.Size(260, 52);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblNotSignedIn;
        private System.Windows.Forms.Button btnLogin;
    }
}
