using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes.cloud.Models;
using be.cyladex.prosoft.forms.cloud;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// FormMain's cloud side: signing in, the login panel following the sign-in state, linking
    /// the project to a cloud installation and opening an installation from the cloud.
    /// </summary>
    public partial class FormMain
    {
        /// <summary>
        /// Opens the cloud sign-in. At the start of the program (atStartup) it waits until the main
        /// window is shown; cancelling it leaves the program signed out.
        /// </summary>
        private void ShowLoginForm(bool atStartup)
        {
            if (atStartup && !Visible)
            {
                EventHandler showOnce = null;
                showOnce = (sender, e) =>
                {
                    Shown -= showOnce;
                    ShowLoginForm(false);
                };
                Shown += showOnce;
                return;
            }
            using (FormLogin formLogin = new FormLogin(WorkspaceContext.Current.CloudService, WorkspaceContext.Current.CredentialManager))
            {
                formLogin.ShowDialog(this);
            }
        }

        /// <summary>
        /// The sign-in state changed: the login panel shows the matching control and linking the
        /// project to the cloud is offered only to a signed-in user. May come from any thread.
        /// </summary>
        private void CloudService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "HasValidCloudCredentials")
                return;
            SyncLoginControls();
            bool signedIn = WorkspaceContext.Current.CloudService.HasValidCloudCredentials;
            if (InvokeRequired)
                BeginInvoke(new Action(() => cloudToolStripMenuItem.Enabled = signedIn));
            else
                cloudToolStripMenuItem.Enabled = signedIn;
        }

        /// <summary>
        /// A closed main window no longer follows the workspace's cloud state (nor the workspaces
        /// set after it).
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            DoipEventBroadCast.PreviewPropertyChanged -= DoipEventBroadCast_PreviewPropertyChanged;
            if (WorkspaceContext.Current != null)
            {
                WorkspaceContext.Current.CloudService.PropertyChanged -= CloudService_PropertyChanged;
                WorkspaceContext.Current.CloudAvailabilityService.PropertyChanged -= CloudAvailabilityService_PropertyChanged;
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Extra > Cloud: link the open project to a cloud installation (or see and undo the link),
        /// after a sign-in when nobody is signed in.
        /// </summary>
        private void cloudToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (WorkspaceContext.Current.DoipTableManager.DoipTable == null)
                return;
            if (!WorkspaceContext.Current.CloudService.HasValidCloudCredentials)
                ShowLoginForm(false);
            if (!WorkspaceContext.Current.CloudService.HasValidCloudCredentials)
                return;
            using (FormInstallation formInstallation = new FormInstallation(this))
            {
                formInstallation.ShowDialog(this);
            }
        }

        /// <summary>
        /// File > Open from the cloud: the user picks one of the installations of the signed-in
        /// user, the open project is saved if wanted, and the project is received from the
        /// installation's central units through the cloud (FormCom); the workspace then reaches
        /// them through the relay (ConnectionMode.Remote). When nothing was received, the start
        /// screen comes back.
        /// </summary>
        private async void openLocationToolstrip_Click(object sender, EventArgs e)
        {
            if (!WorkspaceContext.Current.CloudService.HasValidCloudCredentials)
                ShowLoginForm(false);
            if (!WorkspaceContext.Current.CloudService.HasValidCloudCredentials)
                return;

            List<InstallationInfo> installations;
            Cursor = Cursors.WaitCursor;
            try
            {
                installations = await WorkspaceContext.Current.CloudService.GetInstallationsAsync();
            }
            catch (Exception ex)
            {
                TTMessageBox.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            InstallationInfo installation;
            using (FormSelectInstallation formSelect = new FormSelectInstallation(installations))
            {
                if (formSelect.ShowDialog(this) != DialogResult.OK)
                    return;
                installation = formSelect.SelectedInstallation;
            }
            if (!ReadyToOpen())
                return;

            mConnector.StopAndClear(true);
            WorkspaceContext.Current.CleanWorkspace();
            WorkspaceContext.Current.ConnectionMode = ConnectionMode.Remote;
            WorkspaceContext.Current.Installation = installation;
            using (FormCom formCom = new FormCom(WorkspaceContext.Current.DoipTableManager, this, false, installation))
            {
                formCom.ShowDialog(this);
            }
            if (WorkspaceContext.Current.DoipTableManager.DoipTable == null)
            {
                WorkspaceContext.Current.ConnectionMode = ConnectionMode.Offline;
                WorkspaceContext.Current.Installation = null;
                ShowStartScreen();
            }
        }
    }
}
