/*
 * Drives the running program through ProgramRun: each test passes a script that works the main
 * form and a setup that registers handlers for the dialogs the script opens. Once the run returns,
 * it checks the IR database in SerialLibrary.mSerialBrands, the project table and the saved user
 * database file. Every test puts its types under the per-instance brand mBrand through
 * AddToDatabase, and Dispose removes that brand and saves the library again. Helpers find controls
 * by name or type in the control tree and type into grid cells as a user does. WaitFor polls while
 * pumping messages so that replies from the unit, the socket or the device can arrive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.prosoft;
using be.cyladex.prosoft.avsoft;
using be.cyladex.prosoft.avsoft.avsoft.forms;
using be.cyladex.prosoft.avsoft.avsoft.userControls;
using be.cyladex.prosoft.forms;
using Tests.Communication;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The AV module (AVSOFT) as a user works it: its tree of the project's AV interfaces, the IR
    /// database (FrmSelectDevice), the code editor FrmRecord with its testers (IR through the
    /// stand-in central unit, RS232 on a socat pty pair) and the Denon HEOS account. Each test
    /// makes its own brand in the IR database and takes it out again.
    /// </summary>
    public class AvsoftTests : IDisposable
    {
        /// <summary>
        /// A random eight-hex-digit suffix gives each test instance a brand of its own, so types
        /// made by different tests do not meet under one brand in the shared static library.
        /// </summary>
        private readonly string mBrand = "Test " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            // The library is saved again only when the brand was really present, so a test that
            // never added a type does not write the database.
            if (SerialLibrary.mSerialBrands.Remove(mBrand))
                new SerialLibrary().SaveIRDB("", false);
        }

        [Fact]
        public void AFlasherGetsADeviceTypeMadeInTheDatabaseWithTheSourcesItGivesTheProjectUntilItIsRemoved()
        {
            // Assigned inside the script and kept outside it, so the checks after Run can still
            // read the interface once the program has closed.
            AVSoftInterface av = null;
            int sources = 0;
            Run((main, run) =>
            {
                av = AddInterface(Interfaces.Interface15260);
                // The project's audio source count before the device is added; the new type brings
                // two sources, so the count must rise by 2 and drop back after removal.
                sources = Table.Audsources.Count;
                FrmAVSOFT module = OpenModule(main);
                TreeView tree = ProgramRun.Find<TreeView>(module, "trvInterfaces");
                Assert.StartsWith(av.Name + " (", tree.Nodes[0].Text);
                // This interface kind shows its serial port first, then four flasher outputs, so
                // index 1 is Flasher 1.
                Assert.Equal(new[] { "Serial port", "Flasher 1", "Flasher 2", "Flasher 3", "Flasher 4" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Selecting Flasher 1 puts the new device on output 1, which is why mOutputs[1] is
                // checked below.
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                // Marking the project saved first lets the next assertion show that adding a
                // device marks it changed.
                main.SetSaved(true);
                // Opens FrmSelectDevice and then FrmRecord; their handlers below create the type
                // and change its carrier before control comes back here.
                ProgramRun.Find<Button>(module, "btnAddDevice").PerformClick();
                Assert.False(main.Saved);
                // After the add, the selection sits on the new device node under Flasher 1, and
                // that node holds one child per source.
                Assert.Equal("Flasher 1", tree.SelectedNode.Parent.Text);
                TTSerialDevice added = av.mIRtable.mOutputs[1].mDevices.Single();
                Assert.Equal(mBrand + " SRC-36", added.mBrand + " " + added.mType);
                Assert.Equal(sources + 2, Table.Audsources.Count);
                Assert.Equal(2, added.mSources.Count);
                Assert.Equal(2, tree.SelectedNode.Nodes.Count);
                // The confirmation starting with "Remove " gets Yes from the Answer handler, so
                // the device and its two sources are gone once the run ends.
                ProgramRun.Find<Button>(module, "btnRemoveDevice").PerformClick();
            }, run => run.Answer(text => text.StartsWith("Remove ") ? DialogResult.Yes : DialogResult.OK).On<FrmSelectDevice>(select =>
            {
                // Kind 1 is a source (see NewType) with a count of 2, which is why FrmRecord then
                // shows the two tabs Source 1 and Source 2.
                NewType(select, 1, "IR 36 kHz (flasher)", 2, "SRC-36");
                Assert.Equal("SRC-36", ((ListBox)ProgramRun.Find<ListBox>(select, "lsbTypes")).SelectedItem.ToString());
                Ok(select);
            }).On<FrmRecord>(record =>
            {
                Assert.Equal(new[] { "Source 1", "Source 2" }, Tabs(record));
                Assert.True(ProgramRun.Find<Control>(record, "ucTestTDS14042").Visible);
                // Choosing Rdb455 changes the carrier stored with the type, which shows up after
                // the run as IR_455_TDS14042.
                ProgramRun.Find<RadioButton>(record, "Rdb455").Checked = true;
                Ok(record);
            }));
            // Checked after the program has closed: the device is gone, the source count is
            // restored, the carrier change is kept and the type is written to the user database as
            // a SETUP line.
            Assert.Empty(av.mIRtable.mOutputs[1].mDevices);
            Assert.Equal(sources, Table.Audsources.Count);
            Assert.Equal(CarrierType.IR_455_TDS14042, Type("SRC-36").CarrierType);
            Assert.Contains("SETUP;" + mBrand + ";SRC-36;", File.ReadAllText(UserDatabase));
        }

        /// <summary>
        /// SYSTEM ON is a chain of a code and a wait: one code is recorded into it, then a batch
        /// from SYSTEM OFF on fills the rows after it and leaves the wait alone.
        /// </summary>
        [Fact]
        public void IrCodesAreRecordedAndTestedThroughTheIrInterfaceOfTheCentralUnit()
        {
            // An IR amplifier whose SYSTEM ON is a two-part chain: part 1 is a send code that
            // starts empty and gets recorded, and part 2 is a wait with fixed bytes that recording
            // must not touch.
            SerialTypeAmplifier amplifier = new SerialTypeAmplifier("AMP-IR", CarrierType.IR);
            amplifier.SetCounts(1, 0, 0);
            SerialCode chain = amplifier.AddSerialCode("SYSTEM ON", "AMP", "1");
            chain.AddSerialCodePart(amplifier.SerialOutputType, "SND", 1, null, true);
            chain.AddSerialCodePart(amplifier.SerialOutputType, "WAIT", 2, new byte[] { 0xB4, 0x04 }, true);
            AddToDatabase(amplifier);
            // The program connects over IP to this local unit through its SshPort; the using block
            // keeps it alive for the whole run and disposes it afterwards.
            using (var centrale = new CentraleStandIn("1 105 14065 3"))
            {
                Run((main, run) =>
                {
                    // Centrales[1] is pointed at the local unit's address, port and serial number
                    // before the connector switches to IP, so the connection attempt goes to it.
                    CentralUnit unit = Table.Centrales[1];
                    unit.IpAdres = "127.0.0.1";
                    unit.PortNr = centrale.SshPort;
                    unit.SerialNumber = centrale.SerialNumber;
                    main.mConnector.SwitchToLocal(ConnectionType.IP);
                    // Polls until every connection is up; on timeout the message lists the status
                    // text of each connection.
                    WaitFor(() => main.mConnector.AllConnected(), () => "the central unit connects: " + string.Join(", ", main.mConnector.GetConnections().Select(c => c.getStatusText())));
                    OpenModule(main);
                    EditDatabase(main);
                }, run => run.On<FrmSelectDevice>(select =>
                {
                    Select(select, "AMP-IR");
                    ProgramRun.Find<Button>(select, "btnEditCodes").PerformClick();
                    Ok(select);
                }).On<FormBatchRecord>(batch =>
                {
                    ProgramRun.Find<Button>(batch, "btnStart").PerformClick();
                    // The dialog titled Record code needs only Start. The batch dialog waits for
                    // two recorded rows, then is stopped and confirmed.
                    if (batch.Text == "Record code")
                        return;
                    ListView codes = ProgramRun.Find<ListView>(batch, "lsvCodes");
                    // Row 1 of the batch list turning to Recorded means two codes have arrived;
                    // the final assertions show they fill SYSTEM OFF and SELECT SRC1.
                    WaitFor(() => codes.Items[1].SubItems[1].Text.StartsWith("Recorded"), "two codes are recorded");
                    ProgramRun.Find<Button>(batch, "btnStop").PerformClick();
                    ProgramRun.Find<Button>(batch, "btnOK").PerformClick();
                }).On<FrmRecord>(record =>
                {
                    ComboBox interfaces = ProgramRun.Find<ComboBox>(record, "cmbInterfaces");
                    WaitFor(() => interfaces.Items.Count > 0, "the IR interface is found");
                    // The IR interface of the connected unit is listed under this name and is used
                    // for recording and testing.
                    Assert.Equal("TDS14065 A 1.105", interfaces.Items[0].ToString());
                    DataGridView grid = Grid(record, 0);
                    // Column 2 holds the code and row 0 is the send part of SYSTEM ON, so this is
                    // the cell that gets recorded.
                    grid.CurrentCell = grid[2, 0];
                    Tester(record, "btnRecord").PerformClick();
                    // After recording, the cell shows a duration ending in mS, while the clipboard
                    // copy of the cell carries the raw TT_IRCODE text.
                    Assert.EndsWith("mS", grid[2, 0].Value.ToString());
                    Assert.StartsWith("TT_IRCODE:38;90;45;6;", grid.GetClipboardContent().GetText());
                    // Test is enabled only once the current row holds a code, and the result label
                    // turns OK when the interface answers.
                    Button test = Tester(record, "btnTest");
                    Assert.True(test.Enabled);
                    test.PerformClick();
                    Label result = Tester<Label>(record, "lblResult");
                    WaitFor(() => result.Text == "OK", "the interface answers the test");
                    // Row 2 comes after the chain's wait row, so the batch starts at SYSTEM OFF
                    // and leaves the wait alone.
                    grid.CurrentCell = grid[2, 2];
                    Tester(record, "btnBatchRecord").PerformClick();
                    Ok(record);
                }));
            }
            // After the run, the recorded send part is 68 bytes starting with 38, as in the
            // clipboard text; the wait keeps its original bytes; SYSTEM OFF and SELECT SRC1 got
            // batch codes of the same length.
            SerialCode on = Type("AMP-IR").GetSerialCode("SYSTEM ON", 1, false);
            Assert.Equal(68, on.GetBytesForSerialCodePart(1).Length);
            Assert.Equal(38, on.GetBytesForSerialCodePart(1)[0]);
            Assert.Equal(new byte[] { 0xB4, 0x04 }, on.GetBytesForSerialCodePart(2));
            Assert.Equal(68, Type("AMP-IR").GetSerialCode("SYSTEM OFF", 1, false).GetBytesForSerialCodePart(1).Length);
            Assert.Equal(68, Type("AMP-IR").GetSerialCode("SELECT SRC1", 1, false).GetBytesForSerialCodePart(1).Length);
        }

        /// <summary>
        /// Sending on the serial port is left out: Mono's SerialPort refuses a pseudo terminal
        /// (socat's pty pair), so the test cannot stand in for the device here.
        /// </summary>
        [Fact]
        public void AnRs232CodeTypedInTheGridCanBeTestedAndIsSavedWithCrLfAndItsFeedback()
        {
            // The ProgramRun is captured in the setup so the feedback handler can read the
            // messages shown so far.
            ProgramRun run = null;
            Run((main, r) =>
            {
                OpenModule(main);
                EditDatabase(main);
            }, r => (run = r).On<FrmSelectDevice>(select =>
            {
                NewType(select, 0, "RS232", 1, "AMP-232");
                Ok(select);
            }).On<FrmRecord>(record =>
            {
                DataGridView grid = Grid(record, 0);
                // For an RS232 type the code column is headed ASCII, and typed text is taken as
                // the code.
                Assert.Equal("ASCII", grid.Columns[2].HeaderText);
                Type(grid, 0, "PWON");
                // Test stays disabled on row 1, which has no code, and becomes enabled on row 0,
                // which now holds PWON.
                grid.CurrentCell = grid[2, 1];
                Assert.False(Tester(record, "btnTest").Enabled);
                grid.CurrentCell = grid[2, 0];
                Assert.True(Tester(record, "btnTest").Enabled);
                ProgramRun.Find<CheckBox>(record, "chbFeedback").Checked = true;
                // Opens FrmReceiveCodes, handled below; the feedback codes entered there are saved
                // with the type.
                ProgramRun.Find<Button>(record, "btnReceiveCodes").PerformClick();
                Ok(record);
            }).On<FrmReceiveCodes>(feedback =>
            {
                DataGridView codes = ProgramRun.Find<DataGridView>(feedback, "dgvCodes");
                // PWR\q is refused: OK shows a message starting with "Every feedback code needs"
                // and keeps the dialog open. PWR\x01\r is then accepted and stored as P, W, R,
                // byte 1 and CR.
                codes.Rows.Add("POWER", "PWR\\q");
                Ok(feedback);
                Assert.Contains(run.Messages, m => m.StartsWith("Every feedback code needs"));
                Assert.True(feedback.Visible);
                codes.Rows[0].Cells[1].Value = "PWR\\x01\\r";
                Ok(feedback);
            }));
            SerialType saved = Type("AMP-232");
            // The typed PWON is saved with CR LF appended, while the feedback code keeps exactly
            // the escapes given and gets no extra line end.
            Assert.Equal("PWON\r\n", Encoding.ASCII.GetString(saved.GetSerialCode("SYSTEM ON", 1, false).GetBytesForSerialCodePart(1)));
            Assert.Equal("PWR\x01\r", Encoding.ASCII.GetString(saved.mRcvCodes.Single().GetBytesForSerialCodePart(1)));
            string database = File.ReadAllText(UserDatabase);
            // The database lines give the byte count, then each byte in decimal: 6 bytes, 80 87 79
            // 78 13 10, for PWON plus CR LF, and 5 bytes, 80 87 82 1 13, for the feedback.
            Assert.Contains(";SYSTEM ON;;SND;1;1;;;;;;;6;80;87;79;78;13;10", database);
            Assert.Contains(";POWER;;RCV;1;;;;;;;;5;80;87;82;1;13", database);
        }

        [Fact]
        public void CancellingChangedCodesAndAnsweringNoPutsTheTypeBackAsItWas()
        {
            // A type with no codes yet; FrmRecord edits this same instance while the form is open.
            SerialTypeAmplifier before = new SerialTypeAmplifier("AMP-BACK", CarrierType.RS232);
            before.SetCounts(1, 0, 0);
            AddToDatabase(before);
            Run((main, run) =>
            {
                OpenModule(main);
                EditDatabase(main);
            }, run => run.Answer(text => text.Contains("keep the changes") ? DialogResult.No : DialogResult.OK).On<FrmSelectDevice>(select =>
            {
                Select(select, "AMP-BACK");
                ProgramRun.Find<Button>(select, "btnEditCodes").PerformClick();
                Ok(select);
            }).On<FrmRecord>(record =>
            {
                Type(Grid(record, 0), 0, "PWOFF");
                // The edit already shows in the original object before cancelling, so the checks
                // after the run prove the type was replaced and not merely left alone.
                Assert.Equal("PWOFF", Encoding.ASCII.GetString(before.GetSerialCode("SYSTEM ON", 1, false).GetBytesForSerialCodePart(1)));
                // Cancel asks whether to keep the changes, and the Answer handler replies No.
                Find<OKCancelPanel>(record).CancelButton.PerformClick();
            }));
            SerialType after = Type("AMP-BACK");
            // After No, a different instance is registered under the name, and its SYSTEM ON has
            // no code, as before the edit.
            Assert.NotSame(before, after);
            Assert.Null(after.GetSerialCode("SYSTEM ON", 1, false));
        }

        [Fact]
        public void TheCodesOfAnIpDeviceAreTestedOverTelnetFromTheModule()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint and
            // given to the type as its port.
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            int port = ((IPEndPoint)device.LocalEndpoint).Port;
            // The device reads exactly six bytes, PWON plus CR LF, answers ON with CR, and holds
            // the connection two seconds so the module can read the reply before the socket
            // closes.
            Task<string> received = Task.Run(() =>
            {
                using (TcpClient client = device.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[6];
                    int read = 0;
                    // Read may return fewer bytes than asked for, so the loop keeps reading until
                    // the buffer is full.
                    while (read < buffer.Length)
                        read += stream.Read(buffer, read, buffer.Length - read);
                    stream.Write(Encoding.ASCII.GetBytes("ON\r"), 0, 3);
                    Thread.Sleep(2000);
                    return Encoding.ASCII.GetString(buffer);
                }
            });
            AddToDatabase(SerialTypeAV.CreateSerialTypeAV("AMP-IP", "IPASCII", "AMP", port.ToString(), 0, 0, 1, 0, 0, 0, 0, false, new byte[] { 0 }, new byte[] { 0 }));
            try
            {
                Run((main, run) =>
                {
                    AddInterface(Interfaces.Ip_Interface);
                    FrmAVSOFT module = OpenModule(main);
                    TreeView tree = ProgramRun.Find<TreeView>(module, "trvInterfaces");
                    // Nodes[0].Nodes[0] is the IP interface's first output; the added device
                    // becomes its first child, which is then selected for Edit codes.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    ProgramRun.Find<Button>(module, "btnAddDevice").PerformClick();
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                    ProgramRun.Find<Button>(module, "btnEditCodes").PerformClick();
                }, run => run.On<FrmSelectDevice>(select =>
                {
                    Select(select, "AMP-IP");
                    Ok(select);
                }).On<FrmRecord>(record =>
                {
                    // The port comes from the type; the address is typed here so the telnet test
                    // reaches the local listener.
                    Assert.Equal(port.ToString(), ProgramRun.Find<TextBox>(record, "txbPortNr").Text);
                    ProgramRun.Find<TextBox>(record, "txbIpAddress").Text = "127.0.0.1";
                    DataGridView grid = Grid(record, 0);
                    Type(grid, 0, "PWON");
                    // Leaving row 0 and coming back repeats the RS232 test's steps, where Test is
                    // enabled only on a row holding a code.
                    grid.CurrentCell = grid[2, 1];
                    grid.CurrentCell = grid[2, 0];
                    Tester(record, "btnTest").PerformClick();
                    TextBox traffic = ProgramRun.Find<TextBox>(record, "txbTraffic");
                    // The traffic box marks sent lines with > and received lines with <; the wait
                    // ends when the device's reply appears.
                    WaitFor(() => traffic.Text.Contains("< ON"), () => "the device answers: " + traffic.Text);
                    Assert.Contains("> PWON", traffic.Text);
                    Ok(record);
                }));
                // The device task must finish within five seconds and must have received PWON with
                // CR LF, the same line end the RS232 type saves.
                Assert.True(received.Wait(5000));
                Assert.Equal("PWON\r\n", received.Result);
            }
            finally
            {
                // Stopping the listener in finally frees the port even when the run or an
                // assertion fails.
                device.Stop();
            }
        }

        [Fact]
        public void AnImportedDatabaseAddsItsNewTypesAndKeepsBothVersionsOfAChangedOne()
        {
            string file = Path.Combine(Path.GetTempPath(), "avsoft-" + Guid.NewGuid().ToString("N") + ".irdb");
            // The file is written with this AMP-DUP at baud value 5 and a new AMP-NEW. The brand
            // is then dropped from memory and an AMP-DUP with value 4 is added, so the import
            // meets one changed type and one new type.
            SerialTypeAmplifier changed = Amplifier("AMP-DUP", 5);
            AddToDatabase(changed);
            AddToDatabase(Amplifier("AMP-NEW", 4));
            var devices = new SortedList<string, List<string>> { { mBrand, new List<string> { "AMP-DUP", "AMP-NEW" } } };
            new SerialLibrary().SaveIRDB(file, false, devices, false);
            SerialLibrary.mSerialBrands.Remove(mBrand);
            SerialTypeAmplifier library = Amplifier("AMP-DUP", 4);
            AddToDatabase(library);
            try
            {
                Run((main, run) => OpenModule(main).importIrdbToolStripMenuItem_Click(),
                    run => run.On<FormDuplicateSerialType>(question =>
                    {
                        // The question names the clashing type and brand, and keeping both is the
                        // preselected answer.
                        Assert.Contains("\"AMP-DUP\" of brand \"" + mBrand + "\"", ProgramRun.Find<Label>(question, "lblQuestion").Text);
                        Assert.True(ProgramRun.Find<RadioButton>(question, "rdbKeepBoth").Checked);
                        ProgramRun.Find<Button>(question, "btnOK").PerformClick();
                    }).On<Form>(dialog =>
                    {
                        // The open-file dialog is handled as a plain Form: its editable combo box
                        // takes the path and the Open button confirms it.
                        All<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        All<Button>(dialog).First(b => b.Text == "Open").PerformClick();
                    }));
            }
            finally
            {
                File.Delete(file);
            }
            // Keeping both leaves the library instance under its own name and adds the file's
            // version with "User Version" appended; the new type is simply added, and the renamed
            // copy is written to the user database.
            Assert.Same(library, Type("AMP-DUP"));
            Assert.Equal(5, Type("AMP-DUP User Version").mBaudRate);
            Assert.Equal(4, Type("AMP-NEW").mBaudRate);
            Assert.Contains("SETUP;" + mBrand + ";AMP-DUP User Version;", File.ReadAllText(UserDatabase));
        }

        /// <summary>
        /// Builds an RS232 amplifier with counts 1, 0, 0 and the given mBaudRate, the only field
        /// the import test uses to tell two versions of a type apart.
        /// </summary>
        private static SerialTypeAmplifier Amplifier(string name, byte baudRate)
        {
            SerialTypeAmplifier type = new SerialTypeAmplifier(name, CarrierType.RS232);
            type.SetCounts(1, 0, 0);
            type.mBaudRate = baudRate;
            return type;
        }

        [Fact]
        public void TheDenonHeosAccountOfAnIpInterfaceIsKeptInItsAddress()
        {
            // An IPASCII type with a dedicated driver value; on its device node the module's
            // account button is expected to be enabled.
            AddToDatabase(SerialTypeAV.CreateSerialTypeAV("HEOS", "IPASCII", "AMP", "1255", (byte)DedicatedDriver.DENON_HEOS, 0, 1, 0, 0, 0, 0, false, new byte[] { 0 }, new byte[] { 0 }));
            AVSoftInterface av = null;
            Run((main, run) =>
            {
                av = AddInterface(Interfaces.Ip_Interface);
                FrmAVSOFT module = OpenModule(main);
                TreeView tree = ProgramRun.Find<TreeView>(module, "trvInterfaces");
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                ProgramRun.Find<Button>(module, "btnAddDevice").PerformClick();
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                Button account = ProgramRun.Find<Button>(module, "btnAccount");
                Assert.True(account.Enabled);
                account.PerformClick();
            }, run => run.On<FrmSelectDevice>(select =>
            {
                Select(select, "HEOS");
                Ok(select);
            }).On<FrmDenonConfig>(config =>
            {
                // Room, user name and password typed here end up in the interface address's UUID
                // as room:user:Base64 of the UTF-8 password, as the final assertion rebuilds it.
                ProgramRun.Find<TextBox>(config, "txbRoomname").Text = "Kitchen";
                ProgramRun.Find<TextBox>(config, "txbUsername").Text = "anna";
                ProgramRun.Find<TextBox>(config, "txbPassword").Text = "s3cret";
                Find<OKCancelPanel>(config).OKButton.PerformClick();
            }));
            Assert.Equal("Kitchen:anna:" + Convert.ToBase64String(Encoding.UTF8.GetBytes("s3cret")), av.Address.UUID);
        }

        #region helpers

        /// <summary>
        /// The user IR database under the common application data folder; tests read it to see what
        /// was saved.
        /// </summary>
        private static string UserDatabase
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYLADEX", "PROSOFT", "custom.irdb"); }
        }

        private static DoipTable Table
        {
            // The project table of the current workspace, read both inside scripts and after a run
            // has ended.
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        /// <summary>A new MICROS project, then the script.</summary>
        private static void Run(Action<FormMain, ProgramRun> script, Action<ProgramRun> setup)
        {
            // The FormOpen handler is registered before the test's own setup runs, so New MICROS
            // is pressed whenever the program starts.
            ProgramRun.Run(new string[0], script, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                setup(run);
            });
        }

        private void AddToDatabase(SerialType type)
        {
            // The brand is created only on first use, so Dispose's Remove shows whether a test
            // added anything.
            if (!SerialLibrary.mSerialBrands.ContainsKey(mBrand))
                SerialLibrary.mSerialBrands.Add(mBrand, new SerialBrand(mBrand));
            SerialLibrary.mSerialBrands[mBrand].mTypes.Add(type.mName, type);
        }

        private SerialType Type(string name)
        {
            // Looks the type up again each time, which matters after edits that replace the
            // instance (see the cancel and import tests).
            return SerialLibrary.mSerialBrands[mBrand].mTypes[name];
        }

        /// <summary>An AV interface of the kind in the project, as the inputs list adds one.</summary>
        private static AVSoftInterface AddInterface(Interfaces kind)
        {
            // Creates the interface for Centrales[1] and keys it by the hash of its address in
            // InputInterfaces, from where the module's tree lists it.
            InputInterface created = Table.CreateInterface((int)kind, Table.Centrales[1]);
            Table.InputInterfaces.Add(created.Address.GetHashCode(), created);
            return (AVSoftInterface)created;
        }

        private static FrmAVSOFT OpenModule(FormMain main)
        {
            // The AVsoft mode button shows the module, which is a panel of the main form and not a
            // separate window.
            ProgramRun.Find<ToolStrip>(main, "tstMode").Items["tsbAVsoft"].PerformClick();
            FrmAVSOFT module = ProgramRun.Find<FrmAVSOFT>(main, "pnlAVsoft");
            Assert.True(module.Visible);
            return module;
        }

        /// <summary>Edit ▸ IR database.</summary>
        private static void EditDatabase(FormMain main)
        {
            ToolStripMenuItem edit = (ToolStripMenuItem)main.MainMenuStrip.Items["editToolStripMenuItem"];
            edit.DropDownItems["tsmEditIrdb"].PerformClick();
        }

        /// <summary>A new brand, then a new type of the kind (0 amplifier, 1 source, 2 other).</summary>
        private void NewType(FrmSelectDevice select, int kind, string carrier, int count, string name)
        {
            // The same name box is used twice: first for the brand name with New brand, then for
            // the type name with New type.
            TextBox txbName = ProgramRun.Find<TextBox>(select, "txbName");
            txbName.Text = mBrand;
            ProgramRun.Find<Button>(select, "btnNewBrand").PerformClick();
            txbName.Text = name;
            ProgramRun.Find<ComboBox>(select, "cmbKind").SelectedIndex = kind;
            ComboBox carriers = ProgramRun.Find<ComboBox>(select, "cmbCarrier");
            // The carrier is matched by its display text; First throws if no item has that text.
            carriers.SelectedItem = carriers.Items.Cast<object>().First(c => c.ToString() == carrier);
            ProgramRun.Find<NumericUpDown>(select, "nudCount").Value = count;
            ProgramRun.Find<Button>(select, "btnNewType").PerformClick();
        }

        private void Select(FrmSelectDevice select, string type)
        {
            ListBox brands = ProgramRun.Find<ListBox>(select, "lsbBrands");
            brands.SelectedItem = brands.Items.Cast<object>().First(b => b.ToString() == mBrand);
            ListBox types = ProgramRun.Find<ListBox>(select, "lsbTypes");
            types.SelectedItem = types.Items.Cast<object>().First(t => t.ToString() == type);
        }

        private static void Ok(Form form)
        {
            Find<OKCancelPanel>(form).OKButton.PerformClick();
        }

        private static string[] Tabs(FrmRecord record)
        {
            return ProgramRun.Find<TabControl>(record, "tbcCodes").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
        }

        private static DataGridView Grid(FrmRecord record, int tab)
        {
            return (DataGridView)ProgramRun.Find<TabControl>(record, "tbcCodes").TabPages[tab].Controls[0];
        }

        /// <summary>Types text into the code cell of a row, as a user does.</summary>
        private static void Type(DataGridView grid, int row, string text)
        {
            // BeginEdit(true) selects the cell's text so setting EditingControl.Text replaces it,
            // and EndEdit commits the value.
            grid.CurrentCell = grid[2, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>A control of the visible tester of FrmRecord.</summary>
        private static T Tester<T>(FrmRecord record, string name) where T : Control
        {
            // FrmRecord holds several ucTest testers; only the visible ones are searched,
            // recursively by control name, and the first match of type T is taken.
            return All<ucTest>(record).Where(t => t.Visible).SelectMany(t => t.Controls.Find(name, true)).OfType<T>().First();
        }

        private static Button Tester(FrmRecord record, string name)
        {
            return Tester<Button>(record, name);
        }

        private static T Find<T>(Control owner) where T : Control
        {
            return All<T>(owner).First();
        }

        private static IEnumerable<T> All<T>(Control owner) where T : Control
        {
            // Depth first, each control before its children; the results are produced lazily, so
            // Find stops at the first match.
            foreach (Control control in owner.Controls)
            {
                if (control is T)
                    yield return (T)control;
                foreach (T inner in All<T>(control))
                    yield return inner;
            }
        }

        /// <summary>Waits (keeping the window alive) until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition, string what, bool pump = true)
        {
            WaitFor(condition, () => what, pump);
        }

        private static void WaitFor(Func<bool> condition, Func<string> what, bool pump = true)
        {
            // Polls every 50 ms for up to 60 seconds, letting the forms handle pending messages
            // between checks; what() is called only on timeout, so its text shows the state at the
            // moment of failure.
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(60))
                    throw new TimeoutException("waited in vain until " + what());
                if (pump)
                    Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        #endregion
    }
}
