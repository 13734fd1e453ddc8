/*
 * Dialog that edits a bus address's UUID as one string, "room:user:password", where the password
 * is Base64 over UTF-8. The constructor splits the current value into the three text boxes. OK
 * rebuilds the string and writes it back to the BusAdres, and Cancel closes without changing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.avsoft.avsoft.forms
{
    public class FrmDenonConfig : Form, interfaces.IConfigurationComponent
    {
        public string SelectedConfigString { get; private set; }
        public string UserName { get; private set; }
        public string EncodedPass { get; private set; }
        /// <summary>
        /// This is the caller's own object; OK changes its UUID in place.
        /// </summary>
        private BusAdres BusAdres { get; set; }

        private GroupBox grbAccount;
        private TextBox txbPassword;
        private Label lblPassword;
        private TextBox txbUsername;
        private Label lblUsername;
        private GroupBox grbZone;
        private TextBox txbRoomname;
        private Label lblRoomname;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel okCancelPanel1;
        private TableLayoutPanel tableLayoutPanel1;

        public FrmDenonConfig(BusAdres busAdres)
        {
            InitializeComponent();

            BusAdres = busAdres;

            // A null UUID is treated as empty, so only the room box is filled, with an empty
            // string. Missing later fields leave their boxes blank.
            var parts = (busAdres.UUID??"").Split(':');

            txbRoomname.Text = parts[0];
                
            if (parts.Length > 1)
                txbUsername.Text = parts[1];

            if (parts.Length > 2)
            {
                // A third field that is not valid Base64 makes the constructor throw a
                // FormatException.
                var encodedPass = Convert.FromBase64String(parts[2]);
                    
                    txbPassword.Text = Encoding.UTF8.GetString(encodedPass);   
                
            }

            
            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += btnOK_Click;
            okCancelPanel1.CancelButton.Click += btnCancel_Click;
        }

        private void UpdateConfigString()
        {
            var passBytes = Encoding.UTF8.GetBytes(txbPassword.Text);

            UserName = txbUsername.Text;
            EncodedPass = Convert.ToBase64String(passBytes);

            // Base64 never contains ':', so the password may hold colons; for example, "ab" is
            // stored as "YWI=". A colon in the room or user name would shift the fields when the
            // string is split again.
            SelectedConfigString = $"{txbRoomname.Text}:{UserName}:{EncodedPass}";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UpdateConfigString();

            // The UUID is updated only on OK, and the public properties stay null until then.
            BusAdres.UUID = SelectedConfigString;

            DialogResult = DialogResult.OK;
            Close();
        }
       

       

        private void btnCancel_Click(object sender, EventArgs e)
        {
            okCancelPanel1.CancelButton.Focus();
            DialogResult = DialogResult.Cancel;
            Close();
        }
        
        #region FormDesign
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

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
        void InitializeComponent()
        {
            grbAccount = new GroupBox();
            txbPassword = new TextBox();
            lblPassword = new Label();
            txbUsername = new TextBox();
            lblUsername = new Label();
            grbZone = new GroupBox();
            txbRoomname = new TextBox();
            lblRoomname = new Label();
            okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            grbAccount.SuspendLayout();
            grbZone.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // grbAccount
            // 
            grbAccount.Controls.Add(txbPassword);
            grbAccount.Controls.Add(lblPassword);
            grbAccount.Controls.Add(txbUsername);
            grbAccount.Controls.Add(lblUsername);
            grbAccount.Location = new Point(3, 3);
            grbAccount.Name = "grbAccount";
            grbAccount.Size = new Size(350, 77);
            grbAccount.TabIndex = 2;
            grbAccount.TabStop = false;
            grbAccount.Text = "HEOS-account";
            // 
            // txbPassword
            // 
            txbPassword.Location = new Point(134, 45);
            txbPassword.MaxLength = 50;
            txbPassword.Name = "txbPassword";
            txbPassword.PasswordChar = '*';
            txbPassword.Size = new Size(210, 20);
            txbPassword.TabIndex = 3;
            txbPassword.Tag = "2";
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.ImeMode = ImeMode.NoControl;
            lblPassword.Location = new Point(6, 48);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(56, 13);
            lblPassword.TabIndex = 2;
            lblPassword.Text = "Password:";
            // 
            // txbUsername
            // 
            txbUsername.Location = new Point(134, 19);
            txbUsername.MaxLength = 100;
            txbUsername.Name = "txbUsername";
            txbUsername.Size = new Size(210, 20);
            txbUsername.TabIndex = 1;
            txbUsername.Tag = "1";
            // 
            // lblUsername
            // 
            lblUsername.AutoSize = true;
            lblUsername.ImeMode = ImeMode.NoControl;
            lblUsername.Location = new Point(6, 22);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(61, 13);
            lblUsername.TabIndex = 0;
            lblUsername.Text = "User name:";
            // 
            // grbZone
            // 
            grbZone.Controls.Add(txbRoomname);
            grbZone.Controls.Add(lblRoomname);
            grbZone.Location = new Point(3, 86);
            grbZone.Name = "grbZone";
            grbZone.Size = new Size(350, 49);
            grbZone.TabIndex = 6;
            grbZone.TabStop = false;
            grbZone.Text = "Zone parameters";
            // 
            // txbRoomname
            // 
            txbRoomname.Location = new Point(134, 19);
            txbRoomname.MaxLength = 100;
            txbRoomname.Name = "txbRoomname";
            txbRoomname.Size = new Size(210, 20);
            txbRoomname.TabIndex = 1;
            txbRoomname.Tag = "1";
            // 
            // lblRoomname
            // 
            lblRoomname.AutoSize = true;
            lblRoomname.ImeMode = ImeMode.NoControl;
            lblRoomname.Location = new Point(6, 22);
            lblRoomname.Name = "lblRoomname";
            lblRoomname.Size = new Size(84, 13);
            lblRoomname.TabIndex = 0;
            lblRoomname.Text = "App room name:";
            // 
            // okCancelPanel1
            // 
            okCancelPanel1.AutoSize = true;
            okCancelPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            okCancelPanel1.CancelVisible = true;
            okCancelPanel1.Dock = DockStyle.Right;
            okCancelPanel1.Location = new Point(161, 141);
            okCancelPanel1.Name = "okCancelPanel1";
            okCancelPanel1.OKButtonText = "OK";
            okCancelPanel1.Size = new Size(209, 31);
            okCancelPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(grbAccount, 0, 0);
            tableLayoutPanel1.Controls.Add(grbZone, 0, 1);
            tableLayoutPanel1.Controls.Add(okCancelPanel1, 0, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(373, 175);
            tableLayoutPanel1.TabIndex = 8;
            // 
            // FrmDenonConfig
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(373, 175);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmDenonConfig";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Denon HEOS parameters";
            grbAccount.ResumeLayout(false);
            grbAccount.PerformLayout();
            grbZone.ResumeLayout(false);
            grbZone.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
        #endregion FormDesign
    }
}
