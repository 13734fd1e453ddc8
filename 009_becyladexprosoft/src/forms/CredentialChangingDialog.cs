using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.users;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Asks for a new password twice. When both match, mHash is the new password in its stored
    /// form (UserTable.GetEncrypted) and the dialog closes with OK.
    /// </summary>
    public partial class CredentialChangingDialog : Form
    {
        public string mHash;

        public CredentialChangingDialog()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txbNewPassword.Text.Length == 0)
            {
                lblMessage.Text = "Enter the new password.";
                txbNewPassword.Focus();
                return;
            }
            if (txbNewPassword.Text != txbConfirmPassword.Text)
            {
                lblMessage.Text = "The passwords do not match.";
                txbConfirmPassword.SelectAll();
                txbConfirmPassword.Focus();
                return;
            }
            mHash = UserTable.GetEncrypted(txbNewPassword.Text);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
