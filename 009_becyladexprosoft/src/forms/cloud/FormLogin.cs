using System;
using System.Windows.Forms;
using be.cyladex.prosoft.Classes.cloud;

namespace be.cyladex.prosoft.forms.cloud
{
    /// <summary>
    /// Signs a user in to the cloud with a name (e-mail address) and password. On success the
    /// cloud service stores the device credentials and the dialog closes with OK; a refusal is
    /// shown in the dialog, which stays open for another try.
    /// </summary>
    public partial class FormLogin : Form
    {
        private readonly CloudService mCloudService;

        public FormLogin(CloudService cloudService, CredentialManager credentialManager)
        {
            InitializeComponent();
            mCloudService = cloudService;
            txbUserName.Text = credentialManager.CloudUserName;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (txbUserName.Text.Length > 0)
                txbPassword.Focus();
        }

        private async void btnOK_Click(object sender, EventArgs e)
        {
            if (txbUserName.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter your user name.";
                txbUserName.Focus();
                return;
            }
            lblMessage.Text = "";
            SetBusy(true);
            try
            {
                await mCloudService.LoginAsync(txbUserName.Text.Trim(), txbPassword.Text);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
                txbPassword.SelectAll();
                txbPassword.Focus();
            }
            finally
            {
                if (!IsDisposed)
                    SetBusy(false);
            }
        }

        private void SetBusy(bool busy)
        {
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            btnOK.Enabled = !busy;
            txbUserName.Enabled = !busy;
            txbPassword.Enabled = !busy;
        }
    }
}
