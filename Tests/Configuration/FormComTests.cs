using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.forms.gui;
using NBTTABLE;
using Tests.Communication;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The transmit dialog against the stand-in central unit: connect, transmit, receive, a
    /// central unit that cannot be reached, the licence check before a transmit and the SD card check.
    /// </summary>
    public class FormComTests
    {
        [Fact]
        public void ConnectReachesTheCentralUnitAndDisconnectLetsItGo()
        {
            // The using block disposes the unit after the run, so no test sees another test's
            // files.
            using (var unit = new CentraleStandIn())
            {
                string file = CentraleProject.Save(unit, unit.SshPort);
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "Transmit"), run => run.Answer(text => DialogResult.No).On<FormCom>(com =>
                {
                    // Connect returns the status text, and the status must name the unit's SSH
                    // port.
                    Assert.Equal("Connected to 127.0.0.1:" + unit.SshPort, CentraleProject.Connect(com));
                    Assert.True(ProgramRun.Find<Button>(com, "btnDisconnect").Enabled);
                    // A read-only box and a disabled box both count as locked while connected.
                    Assert.True(ProgramRun.Find<TextBox>(com, "txtIp").ReadOnly || !ProgramRun.Find<TextBox>(com, "txtIp").Enabled);

                    ProgramRun.Find<Button>(com, "btnDisconnect").PerformClick();
                    // The disconnect finishes later, so the button checks wait for the status
                    // label first.
                    CentraleProject.WaitFor(() => ProgramRun.Find<Label>(com, "lblStatus").Text == "Not connected", "the disconnect");
                    Assert.False(ProgramRun.Find<Button>(com, "btnTransmit").Enabled);
                    Assert.True(ProgramRun.Find<Button>(com, "btnConnect").Enabled);
                    com.Close();
                }));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ACentralUnitThatDoesNotAnswerShowsWhy(bool wrongPort)
        {
            using (var unit = new CentraleStandIn())
            {
                // The wrong port lies 10 above the unit's port. With an SshPort of 2222, the
                // project names 2232 and the expected message below names 2233 (port + 1).
                int port = wrongPort ? unit.SshPort + 10 : unit.SshPort;
                // The right port with serial number 111 on centrale key 1 is meant to give the
                // refused-password message instead.
                string file = CentraleProject.Save(unit, port, table => { if (!wrongPort) table.Centrales[1].SerialNumber = "111"; });
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "Transmit"), run => run.Answer(text => DialogResult.No).On<FormCom>(com =>
                {
                    string status = CentraleProject.Connect(com);
                    if (wrongPort)
                        Assert.Equal("Could not connect to 127.0.0.1:" + (port + 1) + ". " + new SocketException((int)SocketError.ConnectionRefused).Message, status);
                    else
                        Assert.Equal("The central unit at 127.0.0.1:" + port + " refused the password of serial number 111.", status);
                    // After either failure, Transmit stays off and the port stays editable.
                    Assert.False(ProgramRun.Find<Button>(com, "btnTransmit").Enabled);
                    Assert.True(ProgramRun.Find<TextBox>(com, "txtPort").Enabled);
                    com.Close();
                }));
            }
        }

        [Fact]
        public void TransmitSendsTheProjectAndClosesTheDialog()
        {
            using (var unit = new CentraleStandIn())
            {
                // The room Attic gives text to look for on the unit. The GUI Hall of product 15101
                // brings up the licence dialogs that the handlers below answer.
                string file = CentraleProject.Save(unit, unit.SshPort, table => { table.rooms.Add(1, new Room("Attic", 0, new int[5])); table.AddGUI(new DoipGuiTable("Hall", 15101)); });
                string[] results = null;
                bool closed = false;
                // The no-licence dialog is answered with Transmit and the test licence is
                // accepted, so the transmit goes ahead.
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "Transmit"), run => run.Answer(text => DialogResult.No)
                    .On<FormNoLicense>(question => ProgramRun.Find<Button>(question, "btnTransmit").PerformClick())
                    .On<FormTestLic>(test =>
                    {
                        ProgramRun.Find<CheckBox>(test, "chkAccept").Checked = true;
                        ProgramRun.Find<Button>(test, "btnOK").PerformClick();
                    })
                    .On<FormComError>(report =>
                    {
                        // Each report row becomes its second and third columns joined by a space.
                        // A "Transmitted" row with an empty third column gives "Transmitted ".
                        results = ProgramRun.Find<ListView>(report, "lsvResults").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text).ToArray();
                        ProgramRun.Find<Button>(report, "btnOK").PerformClick();
                    })
                    .On<FormCom>(com =>
                    {
                        CentraleProject.Connect(com);
                        ProgramRun.Find<Button>(com, "btnTransmit").PerformClick();
                        // The report handler fills results, so the dialog handler waits for it
                        // before asserting.
                        CentraleProject.WaitFor(() => results != null, "the results of the transmit");
                        Assert.Equal(new[] { "Transmitted " }, results);
                        // The dialog hides or disposes itself after the transmit, without the test
                        // closing it.
                        CentraleProject.WaitFor(() => com.IsDisposed || !com.Visible, "the end of the transmit");
                        closed = true;
                    }));
                // closed is set only after the handler's last step, so this shows that the handler
                // ran to its end.
                Assert.True(closed);
                Assert.Equal(new[] { "Transmitted " }, results);
                string jprosoft = Path.Combine(unit.RootDir, "cyladex", "jprosoft");
                // The room name can land in either ini file or in the backup, so all three are
                // searched together.
                Assert.Contains("Attic", File.ReadAllText(Path.Combine(jprosoft, "local.ini")) + File.ReadAllText(Path.Combine(jprosoft, "description.ini")) + ReadBackup(jprosoft));
                Assert.True(File.Exists(Path.Combine(jprosoft, "config.ini")));
                Assert.True(File.Exists(Path.Combine(unit.RootDir, "cyladex", "httpdir", "gui_files", "relais.gui")));
                Assert.True(File.Exists(Path.Combine(unit.RootDir, "cyladex", "httpdir", "gui_files", "iSGUI", "Hall.gui")));
            }
        }

        private static string ReadBackup(string folder)
        {
            // Each member of backup.nbt is decoded both as UTF-16 and as UTF-8, so a name stored
            // in either encoding is found.
            return string.Join(" ", Tests.ProjectFiles.ProjectFile.Members(Path.Combine(folder, "backup.nbt")).Values.Select(b => System.Text.Encoding.Unicode.GetString(b) + System.Text.Encoding.UTF8.GetString(b)));
        }

        [Fact]
        public void ReceiveOpensTheProjectOfTheCentralUnit()
        {
            using (var unit = new CentraleStandIn())
            {
                // The central unit holds what a transmit of a project with the room Attic left.
                string sent = CentraleProject.Save(unit, unit.SshPort, table => table.rooms.Add(1, new Room("Attic", 0, new int[5])));
                // The unit's contents are made by writing a transmit set outside the program from
                // the Attic project.
                DoipTableManager manager = new DoipTableManager { DoipTable = Tests.ProjectFiles.ProjectFile.Open(sent, Path.Combine(unit.WorkDir, "open")) };
                string transmitSet = Path.Combine(unit.WorkDir, "set");
                Directory.CreateDirectory(transmitSet);
                Assert.True(new IniWriter(transmitSet).WriteToMicros(manager, sent, true));
                string jprosoft = Path.Combine(unit.RootDir, "cyladex", "jprosoft");
                Directory.CreateDirectory(jprosoft);
                // Only these seven files are copied into jprosoft, the folder a receive reads.
                foreach (string name in new[] { "description.ini", "local.ini", "clocks.ini", "sensors.ini", "lics.ini", "users.ini", "backup.nbt" })
                    File.Copy(Path.Combine(transmitSet, name), Path.Combine(jprosoft, name));

                // The project the program opens has no Attic, so the room can only come from the
                // receive.
                string file = CentraleProject.Save(unit, unit.SshPort);
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    Assert.DoesNotContain("Attic", WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Values.Select(r => r.Name));
                    CentraleProject.Click(main, "receiveToolStripMenuItem");
                    // After the receive, the workspace table must be the one received from the
                    // unit.
                    Assert.Contains("Attic", WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Values.Select(r => r.Name));
                }, run => run.Answer(text => DialogResult.No).On<FormCom>(com =>
                {
                    CentraleProject.Connect(com);
                    // In receive mode the same btnTransmit button is labelled Receive.
                    Button receive = ProgramRun.Find<Button>(com, "btnTransmit");
                    Assert.Equal("Receive", receive.Text);
                    receive.PerformClick();
                    CentraleProject.WaitFor(() => com.IsDisposed || !com.Visible, "the received project");
                }));
            }
        }

        [Fact]
        public void AReceiveThatFailsCanBeTriedAgain()
        {
            using (var unit = new CentraleStandIn())
            {
                // The central unit holds no configuration.
                string file = CentraleProject.Save(unit, unit.SshPort);
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "receiveToolStripMenuItem"), run => run.Answer(text => DialogResult.No).On<FormCom>(com =>
                {
                    CentraleProject.Connect(com);
                    // The unit holds no configuration, so every attempt fails. The message count
                    // must equal the attempt number, so each failure shows exactly one new message
                    // and the button still works the second time.
                    for (int attempt = 1; attempt <= 2; attempt++)
                    {
                        ProgramRun.Find<Button>(com, "btnTransmit").PerformClick();
                        CentraleProject.WaitFor(() => run.Messages.Count(m => m == "The configuration could not be received from the central unit.") == attempt, "the failed receive");
                    }
                    com.Close();
                }));
            }
        }

        [Theory]
        [InlineData(true, "The SD card of the central unit is OK.")]
        [InlineData(false, "No SD card was found in the central unit.")]
        public void TheSdCardCheckShowsTheAnswerOfTheCentralUnit(bool card, string answer)
        {
            using (var unit = new CentraleStandIn())
            {
                // A card counts as present when the sdcard folder exists under RootDir.
                if (card)
                    Directory.CreateDirectory(Path.Combine(unit.RootDir, "sdcard"));
                string file = CentraleProject.Save(unit, unit.SshPort);
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "Transmit"), run => run.Answer(text => DialogResult.No).On<FormCom>(com =>
                {
                    CentraleProject.Connect(com);
                    ConnectionDisplay row = CentraleProject.Descendants(com).OfType<ConnectionDisplay>().Single();
                    ((ToolStripItem)typeof(ConnectionDisplay).GetField("tsmCheckSD", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(row)).PerformClick();
                    CentraleProject.WaitFor(() => run.Messages.Contains(answer), "the answer of the central unit");
                    com.Close();
                }));
            }
        }

        [Fact]
        public void AConfigurationOfAnOlderVersionOnTheUnitIsUpgradedOnlyWhenTheUserAgrees()
        {
            using (var unit = new CentraleStandIn())
            {
                // The backup on the unit was sent by an older main version of the program.
                string jprosoft = Path.Combine(unit.RootDir, "cyladex", "jprosoft");
                Directory.CreateDirectory(jprosoft);
                int major = int.Parse(Application.ProductVersion.Split('.')[0]);
                // The fourth byte is set one below the program's major version. A ProductVersion
                // of "5.2.0" writes 4.
                File.WriteAllBytes(Path.Combine(jprosoft, "backup.nbt"), new byte[] { 75, 38, 78, (byte)(major - 1), 0, 0, 0, 3, 75, 38, 78 });
                string file = CentraleProject.Save(unit, unit.SshPort);
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "Transmit"), run => run.Answer(text => DialogResult.No).On<FormCom>(com =>
                {
                    CentraleProject.Connect(com);
                    ProgramRun.Find<Button>(com, "btnTransmit").PerformClick();
                    // The dialog is enabled again once the upgrade question has been answered No.
                    CentraleProject.WaitFor(() => com.Enabled, "the upgrade question");
                    Assert.Contains(run.Messages, m => m.StartsWith("The central unit was configured by another version of this program and will be upgraded."));
                    com.Close();
                }));
                // Refusing the upgrade means no configuration was written to the unit.
                Assert.False(File.Exists(Path.Combine(jprosoft, "local.ini")));
            }
        }

        [Fact]
        public void AGuiWithoutLicenceIsNotSentWhenTheUserCancels()
        {
            using (var unit = new CentraleStandIn())
            {
                string file = CentraleProject.Save(unit, unit.SshPort, table => table.AddGUI(new DoipGuiTable("Hall", 15101)));
                string[] products = null;
                ProgramRun.Run(new[] { file }, (main, run) => CentraleProject.Click(main, "Transmit"), run => run.Answer(text => DialogResult.No)
                    .On<FormNoLicense>(refusal =>
                    {
                        products = ProgramRun.Find<ListBox>(refusal, "lsbProducts").Items.Cast<string>().ToArray();
                        ProgramRun.Find<Button>(refusal, "btnCancel").PerformClick();
                    })
                    .On<FormCom>(com =>
                    {
                        CentraleProject.Connect(com);
                        ProgramRun.Find<Button>(com, "btnTransmit").PerformClick();
                        // This waits both for the refusal handler and for the dialog to be usable
                        // again.
                        CentraleProject.WaitFor(() => products != null && com.Enabled, "the licence question");
                        com.Close();
                    }));
                // The refusal lists the GUI's product as the one without a licence.
                Assert.Equal(new[] { "- TDS15101 iSGUI" }, products);
                // Cancel in the refusal leaves the unit without a configuration.
                Assert.False(File.Exists(Path.Combine(unit.RootDir, "cyladex", "jprosoft", "local.ini")));
            }
        }
    }
}
