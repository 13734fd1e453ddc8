using System;
using System.Windows.Forms;
using be.cyladex.prosoft.forms.cloud;

namespace be.cyladex.prosoft.clouds
{
    /// <summary>
    /// Shown in the main window's login panel while nobody is signed in to the cloud and the
    /// cloud can be reached: its button opens the sign-in dialog. A successful sign-in changes
    /// CloudService.HasValidCloudCredentials, on which the main window shows the logout control.
    /// </summary>
    public partial class LoginControl : UserControl
    {
        public LoginControl()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            using (FormLogin formLogin = new FormLogin(WorkspaceContext.Current.CloudService, WorkspaceContext.Current.CredentialManager))
            {
                formLogin.ShowDialog(FindForm());
            }
        }
    }
}
