/*
 * Drives the whole program through ProgramRun against a CloudStandIn, and in one test also a
 * CentraleStandIn, to check the login panel, signing in and out, and creating, checking and
 * deleting a project's link to a cloud installation through FormInstallation. Each test keeps its
 * CloudStandIn alive for the whole run in a using block. ProgramRun.Run takes the command-line
 * arguments, a body that works FormMain once it is up, and a setup that registers handlers for the
 * dialogs the program opens and answers for its message boxes. SignInBeforeTheStart stores
 * credentials before Run so the program starts signed in. Controls are found by their designer
 * names, so renaming one breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using be.cyladex.prosoft.Classes.cloud;
using be.cyladex.prosoft.Classes.cloud.Models;
using be.cyladex.prosoft.Classes.Extensions;
using be.cyladex.prosoft.clouds;
using be.cyladex.prosoft.Extensions;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.forms.cloud;
using Tests.Communication;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The cloud side of the program against the stand-in cloud: the login panel, signing in and
    /// out, linking the project to a cloud installation (FormInstallation) and receiving a project
    /// from a cloud installation through its relay.
    /// </summary>
    public class CloudTests
    {
        /// <summary>
        /// The FormLogin handler fails the test if a sign-in dialog ever opens; FormOpen is
        /// answered with btnNewMicros so the main window comes up with a new project before the
        /// body's asserts run.
        /// </summary>
        [Fact]
        public void WithoutACloudTheLoginPanelShowsWhyAndNothingAsksForTheCloud()
        {
            // With running false the cloud does not answer, and the body expects the program to
            // report this as CloudAvailabilityReasons.Unreachable in the OfflineControl and to
            // disable both cloud menu items.
            using (new CloudStandIn(running: false))
            {
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    OfflineControl offline = Assert.IsType<OfflineControl>(LoginPanel(main));
                    Assert.Equal(CloudAvailabilityReasons.Unreachable.GetResourceString(), ProgramRun.Find<Label>(offline, "lblReason").Text);
                    Assert.False(MenuItem(main, "openLocationToolstrip").Enabled);
                    Assert.False(MenuItem(main, "cloudToolStripMenuItem").Enabled);
                }, run => run.On<FormLogin>(login => Assert.True(false, "a sign-in was asked for"))
                    .On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick()));
            }
        }

        /// <summary>
        /// The FormLogin handler runs at the start, before the body: a wrong password must leave
        /// the dialog open with a message, then the right one closes it. The body then expects the
        /// LogoutControl naming the user, signs out, and checks that the stored device credentials
        /// are gone and the cloud menu is disabled again.
        /// </summary>
        [Fact]
        public void TheStartAsksForASignInWhichRefusesAWrongPasswordAndASignOutForgetsIt()
        {
            using (new CloudStandIn())
            {
                // Written by the FormLogin handler and only read in the body, which runs after the
                // dialog has closed.
                string refusal = null;
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    Assert.Equal("Bad credentials", refusal);
                    LogoutControl logout = Assert.IsType<LogoutControl>(LoginPanel(main));
                    Assert.Equal(CloudStandIn.User, ProgramRun.Find<Label>(logout, "lblUserName").Text);
                    Assert.True(MenuItem(main, "cloudToolStripMenuItem").Enabled);

                    ProgramRun.Find<Button>(logout, "btnLogout").PerformClick();
                    // The swap from LogoutControl to LoginControl is not immediate, so the test
                    // keeps the message loop running until it happens instead of checking at once.
                    WaitFor(() => LoginPanel(main) is LoginControl);
                    Assert.False(WorkspaceContext.Current.CredentialStore.HasDeviceCredentialsStored());
                    Assert.False(MenuItem(main, "cloudToolStripMenuItem").Enabled);
                    Assert.True(MenuItem(main, "openLocationToolstrip").Enabled);
                }, run => run.On<FormLogin>(login =>
                {
                    refusal = SignIn(login, CloudStandIn.User, "wrong");
                    SignIn(login, CloudStandIn.User, CloudStandIn.Password);
                }).On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick()));
            }
        }

        /// <summary>
        /// Signs in as User before the start, then links the project to a new installation while
        /// switching to OtherUser through btnLoginAs. The installation must be created under
        /// OtherUser with unit 4711, become the workspace's current installation, and the offered
        /// transmit must reach the unit.
        /// </summary>
        [Fact]
        public void FormInstallationChecksTheNameAndCreatesTheInstallationOfTheUserItSignsIn()
        {
            using (new CloudStandIn())
            using (var unit = new CentraleStandIn("4711", new string[0]))
            {
                SignInBeforeTheStart();
                bool transmitOffered = false;
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
                    // Central unit 1 is pointed at the CentraleStandIn (serial 4711, loopback
                    // address, its SSH port) so the transmit offered after linking can reach it.
                    table.Centrales[1].SerialNumber = "4711";
                    table.Centrales[1].IpAdres = "127.0.0.1";
                    table.Centrales[1].PortNr = unit.SshPort;
                    MenuItem(main, "cloudToolStripMenuItem").PerformClick();

                    // The first name, Summer/house, must be refused with an invalid characters
                    // message; only the second click with Summer house creates the installation.
                    Assert.Contains(run.Messages, m => m.Contains("invalid characters"));
                    Assert.True(transmitOffered);
                    Assert.NotEqual(0, table.NbtMetaData.CloudIdentifier);
                    Assert.Equal(CloudStandIn.OtherUser, WorkspaceContext.Current.CredentialManager.CloudUserName);
                    InstallationInfo created = WorkspaceContext.Current.CloudService.GetInstallationAsync(table.NbtMetaData.CloudIdentifier).Result;
                    Assert.Equal("Summer house", created.Name);
                    Assert.Equal(4711, created.CentralUnits.Single().SerialNumber);
                    Assert.Equal(created.Id, WorkspaceContext.Current.Installation.Id);
                    // config.ini on the unit shows the transmit was carried out, which happens
                    // only because the Answer handler returns OK for the transmit question.
                    Assert.True(File.Exists(Path.Combine(unit.RootDir, "cyladex", "jprosoft", "config.ini")));
                }, run => run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick())
                    .On<FormComError>(report => ProgramRun.Find<Button>(report, "btnOK").PerformClick())
                    .On<FormLogin>(login => SignIn(login, CloudStandIn.OtherUser, CloudStandIn.OtherPassword))
                    .On<FormInstallation>(form =>
                    {
                        // pnlNotConnected becoming visible means the project has no link yet;
                        // waiting for it keeps the clicks from landing before the form has settled
                        // which panel it shows.
                        WaitFor(() => ProgramRun.Find<Panel>(form, "pnlNotConnected").Visible);
                        // btnLoginAs opens FormLogin, answered by the OtherUser handler, after
                        // which the form's user name box must show OtherUser.
                        ProgramRun.Find<Button>(form, "btnLoginAs").PerformClick();
                        Assert.Equal(CloudStandIn.OtherUser, ProgramRun.Find<TextBox>(form, "txbUserNameNotConnected").Text);
                        ProgramRun.Find<TextBox>(form, "txbInstallationNameNotConnected").Text = "Summer/house";
                        ProgramRun.Find<Button>(form, "btnAddToCloud").PerformClick();
                        ProgramRun.Find<TextBox>(form, "txbInstallationNameNotConnected").Text = "Summer house";
                        ProgramRun.Find<Button>(form, "btnAddToCloud").PerformClick();
                    })
                    .Answer(text =>
                    {
                        // Every message box text passes through here: one mentioning transmit is
                        // recorded and answered OK, a restart question gets No, and anything else
                        // OK.
                        transmitOffered |= text.Contains("transmit");
                        return text.Contains("restart") ? DialogResult.No : DialogResult.OK;
                    }));
            }
        }

        /// <summary>
        /// FormInstallation is opened twice. The first time the project's unit 4711 is missing from
        /// the installation, so the mismatch message is answered OK and the unit is added. The
        /// second time the link is shown and deleted, which must reset CloudIdentifier to 0 and
        /// leave no installation in the cloud.
        /// </summary>
        [Fact]
        public void FormInstallationAddsTheMissingCentralUnitsThenShowsTheLinkAndDeletesIt()
        {
            using (new CloudStandIn())
            {
                SignInBeforeTheStart();
                // Created with no central units, so the project's unit 4711 is missing from it
                // when FormInstallation checks the link.
                InstallationInfo installation = WorkspaceContext.Current.CloudService.CreateInstallationAsync("Home", new CentralUnitInfo[0]).Result;
                int opened = 0;
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
                    table.Centrales[1].SerialNumber = "4711";
                    table.NbtMetaData.CloudIdentifier = installation.Id;
                    MenuItem(main, "cloudToolStripMenuItem").PerformClick();
                    Assert.Contains(run.Messages, m => m.Contains("do not match"));
                    Assert.Equal(4711, WorkspaceContext.Current.CloudService.GetInstallationAsync(installation.Id).Result.CentralUnits.Single().SerialNumber);

                    MenuItem(main, "cloudToolStripMenuItem").PerformClick();
                    Assert.Equal(2, opened);
                    Assert.Equal(0, table.NbtMetaData.CloudIdentifier);
                    Assert.Empty(WorkspaceContext.Current.CloudService.GetInstallationsAsync().Result);
                }, run => run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick())
                    .On<FormInstallation>(form =>
                    {
                        // On the first opening the handler does nothing, letting the form close on
                        // its own after adding the unit; only the second opening is driven.
                        if (++opened == 1)
                            return;
                        WaitFor(() => ProgramRun.Find<Panel>(form, "pnlConnected").Visible);
                        Assert.Equal("Home", ProgramRun.Find<TextBox>(form, "txbInstallationNameConnected").Text);
                        ProgramRun.Find<Button>(form, "btnDelete").PerformClick();
                        WaitFor(() => ProgramRun.Find<Panel>(form, "pnlNotConnected").Visible);
                        // After the delete the same button reads Create again, which shows the
                        // form now treats the project as unlinked.
                        Assert.Equal("Create", ProgramRun.Find<Button>(form, "btnAddToCloud").Text);
                        ProgramRun.Find<OKCancelPanel>(form, "okCancelPanel1").OKButton.PerformClick();
                    })
                    .Answer(text => text.Contains("transmit") ? DialogResult.Cancel : DialogResult.OK));
            }
        }

        /// <summary>
        /// The installation is created with units 1 and 2, then unit 2 is removed from the project
        /// before FormInstallation opens, so the cloud holds a unit the project no longer has;
        /// every message box is answered Cancel.
        /// </summary>
        [Fact]
        public void FormInstallationTellsOfACentralUnitRemovedFromTheProject()
        {
            using (new CloudStandIn())
            {
                SignInBeforeTheStart();
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
                    table.Centrales[1].SerialNumber = "4711";
                    table.Centrales.Add(2, new CentralUnit(2, DoipTable.TYPE_MICROS, "Annex") { SerialNumber = "4712" });
                    // Each project unit is turned into a CentralUnitInfo with ToCentralUnitInfo,
                    // so the installation starts out matching the project exactly.
                    table.NbtMetaData.CloudIdentifier = WorkspaceContext.Current.CloudService.CreateInstallationAsync("Home", table.Centrales.Values.Select(c => c.ToCentralUnitInfo())).Result.Id;
                    table.Centrales.Remove(2);
                    MenuItem(main, "cloudToolStripMenuItem").PerformClick();
                    Assert.Contains(run.Messages, m => m.Contains("do not match"));
                }, run => run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick())
                    .Answer(text => DialogResult.Cancel));
            }
        }

        /// <summary>
        /// Stored credentials with a wrong device secret must be refused when the cloud menu is
        /// used: the user is told, the stored credentials are removed and the login panel returns,
        /// but the project's CloudIdentifier is left as it was.
        /// </summary>
        [Fact]
        public void RefusedCredentialsInFormInstallationAreForgottenAndTheLinkIsKept()
        {
            using (new CloudStandIn())
            {
                SignInBeforeTheStart();
                InstallationInfo installation = WorkspaceContext.Current.CloudService.CreateInstallationAsync("Home", new CentralUnitInfo[0]).Result;
                // The credentials LoginAsync stored are read back, given a wrong secret and saved
                // again before Run, so the program starts with credentials the cloud will refuse.
                DeviceCredentials credentials = WorkspaceContext.Current.CredentialManager.GetDeviceCredentials();
                credentials.DeviceSecret = "not the secret";
                WorkspaceContext.Current.CredentialStore.Save(credentials);
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
                    table.NbtMetaData.CloudIdentifier = installation.Id;
                    MenuItem(main, "cloudToolStripMenuItem").PerformClick();
                    Assert.Contains(run.Messages, m => m.Contains("problem with the credentials"));
                    Assert.Equal(installation.Id, table.NbtMetaData.CloudIdentifier);
                    Assert.False(WorkspaceContext.Current.CredentialStore.HasDeviceCredentialsStored());
                    WaitFor(() => LoginPanel(main) is LoginControl);
                }, run => run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick()));
            }
        }

        /// <summary>The control the main window shows in its login panel.</summary>
        private static Control LoginPanel(FormMain main)
        {
            // Single throws unless the panel holds exactly one control, so a swap that left two
            // controls in the panel fails the test as well.
            return ProgramRun.Find<Panel>(main, "pnlLogin").Controls.Cast<Control>().Single();
        }

        private static ToolStripMenuItem MenuItem(FormMain main, string name)
        {
            // Only the items inside the top menus' drop-downs are searched; Single throws when the
            // name is missing or appears twice.
            return ProgramRun.Find<MenuStrip>(main, "menuStrip1").Items.OfType<ToolStripMenuItem>()
                .SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>()).Single(item => item.Name == name);
        }

        /// <summary>Signs in on the sign-in dialog; the dialog's message afterwards (empty when it closed).</summary>
        private static string SignIn(FormLogin login, string user, string password)
        {
            ProgramRun.Find<TextBox>(login, "txbUserName").Text = user;
            ProgramRun.Find<TextBox>(login, "txbPassword").Text = password;
            Label message = ProgramRun.Find<Label>(login, "lblMessage");
            ProgramRun.Find<Button>(login, "btnOK").PerformClick();
            // Either case ends the wait: text in lblMessage for a refusal, DialogResult OK when
            // the sign-in succeeded and the dialog closes.
            WaitFor(() => message.Text.Length > 0 || login.DialogResult == DialogResult.OK);
            return message.Text;
        }

        private static void SignInBeforeTheStart()
        {
            // Wait blocks until the login has finished; this runs before ProgramRun.Run so the
            // program starts with credentials already stored.
            WorkspaceContext.Current.CloudService.LoginAsync(CloudStandIn.User, CloudStandIn.Password).Wait();
        }

        /// <summary>Lets the program work (its messages, its answers from the cloud) until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition)
        {
            // Thirty seconds from now; a condition still false then ends the test with a
            // TimeoutException instead of hanging it.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("the program did not get there");
                // DoEvents lets the form handle queued messages and the results of asynchronous
                // calls; the 20 ms sleep keeps the loop from spinning the processor.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
