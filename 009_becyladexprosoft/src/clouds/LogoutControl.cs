using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using be.cyladex.prosoft.Classes.cloud.Models;
using be.cyladex.prosoft.EventArg;

namespace be.cyladex.prosoft.clouds
{
    /// <summary>
    /// Shown in the main window's login panel while a user is signed in to the cloud: the user's
    /// name and a button that signs out. LoggedOut tells how the workspace reached its central
    /// units when the user signed out, and its installation.
    /// </summary>
    public partial class LogoutControl : UserControl
    {
        public event EventHandler<LogOutEventArg> LoggedOut;

        public LogoutControl()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            ShowUserName();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ShowUserName();
        }

        private void ShowUserName()
        {
            if (WorkspaceContext.Current == null || !Visible)
                return;
            lblUserName.Text = WorkspaceContext.Current.CredentialManager.CloudUserName;
        }

        private async void btnLogout_Click(object sender, EventArgs e)
        {
            WorkspaceContext workspace = WorkspaceContext.Current;
            ConnectionMode mode = workspace.ConnectionMode;
            InstallationInfo installation = workspace.Installation;
            btnLogout.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                await Task.Run(() => workspace.CloudService.Logout());
            }
            finally
            {
                Cursor = Cursors.Default;
                btnLogout.Enabled = true;
            }
            EventHandler<LogOutEventArg> handler = LoggedOut;
            if (handler != null)
                handler(this, new LogOutEventArg(mode, installation));
        }
    }
}
