using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.users;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Asks for the password of a protected central unit or project. mHash is the password in
    /// its stored form (UserTable.GetEncrypted), what the central unit compares and what opens the
    /// project file.
    /// </summary>
    public partial class CredentialDialog : Form
    {
        public string mHash;

        public CredentialDialog()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mHash = UserTable.GetEncrypted(txbPassword.Text);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
