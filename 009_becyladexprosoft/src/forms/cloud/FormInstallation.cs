/*
 * Links the open file to a cloud installation through a dialog that switches among three panels: a
 * waiting panel while the cloud is queried, a connected panel showing the linked installation, and
 * a not-connected panel for naming and creating one. The constructor that takes the main form
 * shows the waiting panel and defers the check to the Shown event, which either looks up the
 * installation whose identifier is stored in the file's metadata or goes straight to the
 * not-connected panel. Cloud calls run asynchronously and their results are handled on the UI
 * thread. Creating an installation, adding missing central units and deleting an installation each
 * end by offering to transmit the file to the central unit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes.cloud.Models;
using be.cyladex.prosoft.Classes.Extensions;

namespace be.cyladex.prosoft.forms.cloud
{
    /// <summary>
    /// Hosts a ui for create an installation on the cloud
    /// </summary>
    public partial class FormInstallation : Form
    {
        /// <summary>
        /// Set only by the internal constructor and used for SetSaved and
        /// AutoTransmitFileToCentralUnit, so the parameterless constructor leaves it null.
        /// </summary>
        private FormMain mFormMain;
        private InstallationInfo _currentInstallation;

        /// <summary>
        /// Holds the installation fetched from the cloud; DeleteFromCloud needs it set, which
        /// happens only after a successful lookup, before the connected panel with the delete
        /// button can be shown.
        /// </summary>
        private InstallationInfo CurrentInstallation
        {
            get { return _currentInstallation; }
            set
            {
                // Assigning the value already held does nothing, so the button caption is
                // rewritten only on a real change to a non-null installation.
                if (_currentInstallation == value) return;
                _currentInstallation = value;
                if (_currentInstallation != null)
                    btnAddToCloud.Text = "Delete installation from cloud";
            }
        }

        public FormInstallation()
        {
            InitializeComponent();
            // Escape presses the OK button, whose caption the panel methods switch between
            // "Cancel" and "Close".
            CancelButton = okCancelPanel1.OKButton;
        }

        internal FormInstallation(FormMain formMain) : this()
        {
            this.mFormMain = formMain;
            // The waiting panel is shown before the form appears, and the cloud check is started
            // from Shown so it runs only once the form is displayed.
            ShowWaitingUI();
            txbUserNameNotConnected.Text = WorkspaceContext.Current.CredentialManager.CloudUserName;
            this.Shown += FormInstallation_Shown;
        }


        /// <summary>
        /// Each of the three panel methods re-posts itself with BeginInvoke when called off the UI
        /// thread, then shows exactly one panel and sets the caption and cursor to match.
        /// </summary>
        private void ShowWaitingUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowWaitingUI()));
                return;
            }

            okCancelPanel1.OKButtonText = "Cancel";
            pnlVerifyCloud.Visible = true;
            pnlConnected.Visible = false;
            pnlNotConnected.Visible = false;
            Cursor = Cursors.WaitCursor;
        }

        private void ShowConnectedUI(string installationName)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowConnectedUI(installationName)));
                return;
            }
            okCancelPanel1.OKButtonText = "Close";
            txbUserNameConnected.Text = WorkspaceContext.Current.CredentialManager.CloudUserName;
            txbInstallationNameConnected.Text = installationName;

            pnlVerifyCloud.Visible = false;
            pnlConnected.Visible = true;
            pnlNotConnected.Visible = false;
            Cursor = Cursors.Default;
        }

        private void ShowNotConnectedUI()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ShowNotConnectedUI));
                return;
            }
            txbUserNameNotConnected.Text = WorkspaceContext.Current.CredentialManager.CloudUserName;
            okCancelPanel1.OKButtonText = "Cancel";
            pnlVerifyCloud.Visible = false;
            pnlConnected.Visible = false;
            pnlNotConnected.Visible = true;
            Cursor = Cursors.Default;
        }


        private void FormInstallation_Shown(object sender, EventArgs e)
        {
            // An identifier of 0 is treated as no linked installation; the same value is written
            // back at 364 when the lookup fails.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.NbtMetaData.CloudIdentifier != 0)
                VerifyInstallation();
            else
                ShowNotConnectedUI();
        }

        private void VerifyInstallation()
        {
            // The scheduler is captured here, on the UI thread, so the continuation may touch
            // controls and call Close.
            WorkspaceContext.Current.CloudService.GetInstallationAsync(WorkspaceContext.Current.DoipTableManager.DoipTable.NbtMetaData.CloudIdentifier)
                .ContinueWith(x =>
                {
                    if (x.Exception != null)
                    {
                        // Flatten merges nested aggregate exceptions, and only the message text of
                        // the first inner exception decides which branch runs.
                        var e = x.Exception.Flatten().InnerException.Message;
                        if (e.Contains("Bad credentials"))
                        {
                            // The stored credentials are dropped before the dialog closes, because
                            // the failure is attributed to them.
                            WorkspaceContext.Current.CredentialManager.ForceRemoveCredentials();
                            TTMessageBox.Show("Prosoft encountered a problem with the credentials please retry.", MessageBoxButtons.OK);
                            Close();
                        }
                        else
                        { 
                            // Any other failure unlinks the file by zeroing the identifier and
                            // lets the user create a new installation.
                            WorkspaceContext.Current.DoipTableManager.DoipTable.NbtMetaData.CloudIdentifier = 0;
                            ShowNotConnectedUI();
                        }
                    }
                    else
                    {
                        CurrentInstallation = x.Result;
                        if (VerifyInstallation(CurrentInstallation))
                        {
                            // Only the counts are compared, so equal counts with different units
                            // still lead to the connected panel.
                            if (CurrentInstallation.CentralUnits.Count != WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count)
                            {
                                var result =
                                    TTMessageBox.Show(
                                        "The central units in the nbt file do not match the central units in the cloud. Do you want to add unkown central units",
                                        MessageBoxButtons.OKCancel);
                                if (result == DialogResult.Cancel)
                                    Close();
                                else
                                {
                                    // Units whose serial is not above zero are skipped. For
                                    // example, with file serials 10, 20 and 0 and a cloud unit
                                    // with serial 10, only serial 20 is added.
                                    var unkownCentralUnits = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values.ToArray()
                                        .Where(y => y.GetSerialNumberAsInt()>0)
                                        .Where(y => CurrentInstallation.CentralUnits.Any(z => z.SerialNumber == y.GetSerialNumberAsInt()) == false);
                                    Cursor = Cursors.WaitCursor;
                                    // Each add runs synchronously on the UI thread, so the wait
                                    // cursor covers the whole loop.
                                    foreach (var centralUnit in unkownCentralUnits)
                                    {
                                        try
                                        {
                                            WorkspaceContext.Current.CloudService.AddCentralUnit(CurrentInstallation, centralUnit.ToCentralUnitInfo());
                                        }
                                        catch (Exception ex)
                                        {
                                            TTMessageBox.Show(ex.Message);
                                            Close();
                                        }
                                    }
                                    Cursor = Cursors.Default;
                                    HandleChangeInInstallation();
                                    // After units are added, the dialog closes instead of showing
                                    // the connected panel.
                                    Close();
                                }
                            }
                            else
                                ShowConnectedUI(CurrentInstallation.Name);
                        }
                    }
                }
                , TaskScheduler.FromCurrentSynchronizationContext()
                );
        }

        /// <summary>
        /// Returns false at the first cloud unit found in the file with a different serial. An
        /// installation with no central units passes.
        /// </summary>
        private bool VerifyInstallation(InstallationInfo installation)
        {
            foreach (var centralUnitInfo in installation.CentralUnits)
            {
                // Each cloud central unit is looked up in the file by its IdInProsoft (one the file
                // no longer holds is left to the count check), and the serial numbers are compared
                // as text, so a cloud serial of 42 matches only a file serial stored as "42".
                CentralUnit centralUnit;
                if (WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.TryGetValue(centralUnitInfo.IdInProsoft, out centralUnit) && centralUnit.SerialNumber != centralUnitInfo.SerialNumber.ToString())
                    return false;
            }
            return true;
        }

        private void btnLoginAs_Click(object sender, EventArgs e)
        {
            LoginAsDifferentUser();
            // Refreshes the not-connected panel so it shows whichever cloud user name is current
            // after the login dialog.
            ShowNotConnectedUI();
        }

        private void LoginAsDifferentUser()
        {
            {
                FormLogin formLogin = new FormLogin(WorkspaceContext.Current.CloudService, WorkspaceContext.Current.CredentialManager);
                formLogin.ShowDialog();
            }
        }

        private async void btnAddToCloud_Click(object sender, EventArgs e)
        {
            // The name is validated before the empty check, and an empty name returns silently
            // without a message.
            if (!FileNameVerifier.VerifyFileName(txbInstallationNameNotConnected.Text))
            {
                TTMessageBox.Show("The given name contains invalid characters, please change the name");
                return;
            }
            if (txbInstallationNameNotConnected.Text.Equals("")) return;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Awaited on the UI thread, so the following calls to mFormMain and the message
                // boxes run there too.
                InstallationInfo installation = await WorkspaceContext.Current.DoipTableManager.AddInstallationToDoipAsync(txbInstallationNameNotConnected.Text, WorkspaceContext.Current.CloudService);
                mFormMain.SetSaved(false);
                HandleChangeInInstallation();
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Bad credentials") || ex.Message.Contains("No device with that authentication"))
                    TTMessageBox.Show("Prosoft encountered a problem with the credentials please retry.", MessageBoxButtons.OK);
                else
                    TTMessageBox.Show("Failed to add the installation to the cloud. Please log in again and retry\n");
            }
            // The dialog closes after both success and failure, but not after the early returns
            // above.
            Close();
        }

        private void DeleteFromCloud()
        {
            Cursor = Cursors.WaitCursor;
            // The continuation is scheduled on the UI thread because it updates controls and may
            // close the form.
            WorkspaceContext.Current.DoipTableManager.RemoveDoipTableFromInstallationAsync(CurrentInstallation, WorkspaceContext.Current.CloudService)
                .ContinueWith(ContinueDeleteInstallation, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ContinueDeleteInstallation(Task result)
        {
            // The cursor is reset first so that every branch below leaves the default cursor.
            Cursor = Cursors.Default;
            if (result.Exception != null)
            {
                var e = result.Exception.Flatten().InnerException.Message;
                if (e.Contains("Bad credentials") || e.Contains("No device with that authentication"))
                {
                   TTMessageBox.Show("Prosoft encountered a problem with the credentials please retry.", MessageBoxButtons.OK);
                    Close();
                }
                else
                {
                    TTMessageBox.Show("Failed to remove the installation from the cloud. Please log in again and retry\n");
                    Close();
                }
            }
            else
            {
                // A successful removal changes the file, so it is marked unsaved and the user is
                // offered a transmit; the dialog stays open and offers to create an installation.
                mFormMain.SetSaved(false);
                HandleChangeInInstallation();
                // Restores the create caption, which the CurrentInstallation setter had replaced
                // when the installation was loaded.
                btnAddToCloud.Text = "Create";
                ShowNotConnectedUI();
            }
        }

        private void HandleChangeInInstallation()
        {
            // The transmit runs only on OK; Cancel leaves the file changed but not transmitted.
            var result = TTMessageBox.Show("Prosoft will automatically transmit the current file to the central unit to complete the process. Do you want to do this now?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                mFormMain.AutoTransmitFileToCentralUnit();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteFromCloud();
        }
    }
}
