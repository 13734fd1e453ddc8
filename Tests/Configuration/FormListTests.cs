/*
 * These xUnit tests drive the list windows (FormList) of a fresh or prepared project by clicking
 * the main window's Edit menu, then act on the list and on the editor windows it opens. RunList
 * starts the program through ProgramRun.Run, answers the start dialog with a new MICROS project
 * and hands the list to the test's callback. Editors, message boxes and pickers are answered by
 * handlers that each test registers on the run, often sharing captured locals with the list
 * callback to switch answers between clicks. Results are read back from the visible grid cells and
 * from the project's DoipTable after the run ends. A few tests also touch global settings or a
 * local network listener and restore or dispose them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using NBTTABLE;
using Tests.Communication;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.forms.gui;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The list screens (FormList) as the main window opens them, with New, Edit, Copy and
    /// Delete through the editors they name.
    /// </summary>
    public class FormListTests
    {
        /// <summary>
        /// Read anew on every use, so it always gives the table of whatever project the current or
        /// most recent run has loaded, including after the run has returned.
        /// </summary>
        private static DoipTable Table { get { return WorkspaceContext.Current.DoipTableManager.DoipTable; } }

        /// <summary>Starts a new MICROS configuration and opens a list from the Edit menu.</summary>
        private static void RunList(string menuItem, Action<FormList> inList, Action<ProgramRun> setup = null, Action<FormMain> after = null, Action before = null)
        {
            // No file arguments, so the program starts without a project; the first callback gets
            // the main window, the second registers the form handlers before anything opens.
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // Runs before the menu click, so rooms, flags or interfaces added here are already
                // in the table when the list fills its grid.
                if (before != null)
                    before();
                // Marks the project saved first, so a test can check through main.Saved that a
                // list action turned it unsaved.
                main.SetSaved(true);
                // The click opens the FormList that the handler registered below receives.
                Menu(main, menuItem).PerformClick();
                // Runs once the menu click has returned, so it sees the project as the list left
                // it.
                if (after != null)
                    after(main);
            }, run =>
            {
                // Every run starts with a new MICROS project, so the tables begin empty apart from
                // what before adds.
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormList>(list =>
                {
                    // The finally closes the list even when an assertion inside inList throws, so
                    // the click on the menu can return and the run can end.
                    try { inList(list); }
                    finally { list.Close(); }
                });
                // Added after the standard handlers, so a test's editor handlers sit alongside the
                // start dialog and list handlers.
                if (setup != null)
                    setup(run);
            });
        }

        private static ToolStripMenuItem Menu(FormMain main, string name)
        {
            // Reads a private instance field of FormMain by name; a wrong name makes GetField
            // return null and the GetValue call throw.
            return (ToolStripMenuItem)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        private static DataGridView Grid(FormList list)
        {
            return ProgramRun.Find<DataGridView>(list, "dtgList");
        }

        /// <summary>The text of each row, its cells joined by "|".</summary>
        private static string[] Rows(FormList list)
        {
            // Only visible cells count and a null value becomes an empty string, so "LMD
            // 01|||Evening" means four visible columns with the middle two empty.
            return Grid(list).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Where(c => c.Visible).Select(c => Convert.ToString(c.Value))))
                .ToArray();
        }

        private static void Click(Control owner, string button)
        {
            ProgramRun.Find<Button>(owner, button).PerformClick();
        }

        private static void Ok(Form editor)
        {
            // Presses OK on the editor's OKCancelPanel named okCancelPanel1, the panel all these
            // editors use.
            ProgramRun.Find<OKCancelPanel>(editor, "okCancelPanel1").OKButton.PerformClick();
        }

        [Fact]
        public void NewRoomIsListedAndMarksTheProjectUnsaved()
        {
            string[] rows = null;
            // New opens FormRoom, answered by the handler below, which names the room and
            // confirms.
            RunList("roomsToolStripMenuItem", list =>
            {
                Assert.Empty(Rows(list));
                Click(list, "btnNew");
                // Read after the click returns, so the rows already include the room the editor
                // added.
                rows = Rows(list);
            }, run => run.On<FormRoom>(room =>
            {
                ProgramRun.Find<TextBox>(room, "txbName").Text = "Kitchen";
                Ok(room);
            }), main => Assert.False(main.Saved));
            // The first room of an empty project gets the number 01 in its first column.
            Assert.Equal(new[] { "RM  01|Kitchen" }, rows);
            Assert.Contains(Table.rooms.Values, r => r.Name == "Kitchen");
        }
        [Fact]
        public void EditRoomTakesTheNameOnOkAndCancelLeavesTheRoom()
        {
            string[] afterCancel = null, afterOk = null;
            // Shared with the editor handler: the first Edit is answered with Cancel, then set to
            // "OK" for the second.
            string answer = "Cancel";
            RunList("roomsToolStripMenuItem", list =>
            {
                // Edit acts on the row of the current cell, so the first row is selected first.
                Grid(list).CurrentCell = Grid(list).Rows[0].Cells[0];
                Click(list, "btnEdit");
                afterCancel = Rows(list);
                answer = "OK";
                Click(list, "btnEdit");
                afterOk = Rows(list);
            }, run => run.On<FormRoom>(room =>
            {
                // Holds on both openings, which shows that Cancel did not keep the typed "Living".
                Assert.Equal("Hall", ProgramRun.Find<TextBox>(room, "txbName").Text);
                ProgramRun.Find<TextBox>(room, "txbName").Text = "Living";
                OKCancelPanel buttons = ProgramRun.Find<OKCancelPanel>(room, "okCancelPanel1");
                (answer == "OK" ? buttons.OKButton : buttons.CancelButton).PerformClick();
            }), before: () => Table.rooms.Add(1, new Room("Hall", 0, new int[5])));
            Assert.Equal(new[] { "RM  01|Hall" }, afterCancel);
            Assert.Equal(new[] { "RM  01|Living" }, afterOk);
        }

        [Fact]
        public void DeleteRoomAsksAndCancelKeepsIt()
        {
            string[] afterCancel = null, afterOk = null;
            RunList("roomsToolStripMenuItem", list =>
            {
                Grid(list).CurrentCell = Grid(list).Rows[0].Cells[0];
                Click(list, "btnDelete");
                afterCancel = Rows(list);
                Click(list, "btnDelete");
                afterOk = Rows(list);
            }, run =>
            {
                int asked = 0;
                // The first question is answered Cancel and every later one OK, so the first
                // Delete keeps the room and the second removes it.
                run.Answer(text => ++asked == 1 ? DialogResult.Cancel : DialogResult.OK);
            }, before: () => Table.rooms.Add(1, new Room("Hall", 0, new int[5])));
            Assert.Equal(new[] { "RM  01|Hall" }, afterCancel);
            Assert.Empty(afterOk);
            // The room goes from the table as well as from the grid.
            Assert.False(Table.rooms.ContainsKey(1));
        }

        [Fact]
        public void NewLocalMoodThenCopyAndDeleteIt()
        {
            string[] afterNew = null, afterCopy = null, afterDelete = null;
            RunList("functionsToolStripMenuItem", list =>
            {
                // The functions list opens on the "Local mood" kind without a selection being
                // made.
                Assert.Equal("Local mood", ProgramRun.Find<ComboBox>(list, "cmbList").Text);
                Click(list, "btnNew");
                afterNew = Rows(list);
                // Copies the mood just made, which is current after New; the copy takes the next
                // free number, 02.
                Click(list, "btnCopie");
                afterCopy = Rows(list);
                // The first row is selected so Delete removes the original, leaving only the copy.
                Grid(list).CurrentCell = Grid(list).Rows[0].Cells[0];
                Click(list, "btnDelete");
                afterDelete = Rows(list);
            }, run => run.On<FormLMD>(mood =>
            {
                ProgramRun.Find<TextBox>(mood, "txbName").Text = "Evening";
                Ok(mood);
            }));
            Assert.Equal(new[] { "LMD 01|||Evening" }, afterNew);
            Assert.Equal(new[] { "LMD 01|||Evening", "LMD 02|||Evening" }, afterCopy);
            Assert.Equal(new[] { "LMD 02|||Evening" }, afterDelete);
            // Only key 2 is left, so the copy kept its own number after the original was deleted.
            Assert.Equal(new[] { 2 }, Table.localmoods.Keys.ToArray());
        }

        [Fact]
        public void NewGeneralMoodListsTheNamedOutputsUpToTheLastDimmer()
        {
            string[] outputs = null;
            RunList("functionsToolStripMenuItem", list =>
            {
                ComboBox kinds = ProgramRun.Find<ComboBox>(list, "cmbList");
                // Selects the kind whose CmbObject Index is 10; FindIndex returns -1 when no kind
                // has it, which leaves nothing selected.
                kinds.SelectedIndex = kinds.Items.Cast<CmbObject>().ToList().FindIndex(k => k.Index == 10);
                Click(list, "btnNew");
            }, run => run.On<FormGMD>(mood =>
            {
                // Takes the first cell of every row of the only grid inside flpFunctions, that is
                // the output names the editor offers.
                outputs = ProgramRun.Find<FlowLayoutPanel>(mood, "flpFunctions").Controls.OfType<DataGridView>().Single()
                    .Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();
                // Closed without OK, so no mood is added.
                mood.Close();
            }), before: () =>
            {
                // An output interface carrying two dimmers; the table keys it by the hash code of
                // its bus address.
                OutputInterface dimmers = new OutputInterface("Dimmers", 155, new BusAdres(1, 1, 102), 0, 1, 0, 0);
                dimmers.mDimmers.Add(0, new TTDimmer("Spots", 4, 1, 1, 1, 40, false, 10));
                dimmers.mDimmers.Add(1, new TTDimmer("Wall", 4, 1, 1, 2, 40, false, 10));
                Table.ointerfaces.Add(dimmers.Address.GetHashCode(), dimmers);
            });
            // Each dimmer appears with its number and its name.
            Assert.Equal(new[] { "DIM 1 Spots", "DIM 2 Wall" }, outputs);
        }

        [Fact]
        public void CopyOfATunableWhiteFunctionOpensInItsEditor()
        {
            int edited = 0;
            RunList("functionsToolStripMenuItem", list =>
            {
                ComboBox kinds = ProgramRun.Find<ComboBox>(list, "cmbList");
                // Selects the kind whose CmbObject Index is 220.
                kinds.SelectedIndex = kinds.Items.Cast<CmbObject>().ToList().FindIndex(k => k.Index == 220);
                Click(list, "btnNew");
                Click(list, "btnCopie");
                Assert.Equal(2, Grid(list).Rows.Count);
                // Edit is pressed on both the original and the copy; each must open
                // FormTunableWhite.
                for (int i = 0; i < 2; i++)
                {
                    Grid(list).CurrentCell = Grid(list).Rows[i].Cells[0];
                    Click(list, "btnEdit");
                }
            }, run => run.On<FormTunableWhite>(tw => { edited++; Ok(tw); }));
            // The New and both rows' Edit: a copy keyed otherwise than the table keys it had no editor.
            Assert.Equal(3, edited);
            // The copy is in tcDimmers under the key GenerateLookUpKey makes from 1 and 2.
            Assert.Contains(TTCDimmerBase.GenerateLookUpKey(1, 2), Table.tcDimmers.Keys);
        }

        [Fact]
        public void NewRelayInterfaceFromThePickerListsItAndItsRelays()
        {
            string[] interfaces = null;
            int relays = 0;
            RunList("outputsToolStripMenuItem", list =>
            {
                // New opens FormSelectInterface and then FormOutputDef; both are answered below
                // before the click returns.
                Click(list, "btnNew");
                interfaces = Rows(list);
                // The second entry of cmbList lists the relays of the interface instead of the
                // interfaces.
                ProgramRun.Find<ComboBox>(list, "cmbList").SelectedIndex = 1;
                relays = Grid(list).Rows.Count;
            }, run => run.On<FormSelectInterface>(picker =>
            {
                TreeView tree = ProgramRun.Find<TreeView>(picker, "trvInterfaces");
                // Picks the first interface of the first group in the picker tree.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Click(picker, "btnOK");
            }).On<FormOutputDef>(def =>
            {
                // Three outputs, and a power typed for each of the first two while its row is picked.
                NumericUpDown count = ProgramRun.Find<NumericUpDown>(def, "nudCount");
                // The count box gets focus before its value changes, as a user would type into it.
                count.Focus();
                count.Value = 3;
                for (int row = 1; row <= 2; row++)
                {
                    // Focusing a row's name box makes that row the picked one; the power box is
                    // then focused and filled, so row 1 gets 100 and row 2 gets 200.
                    ProgramRun.Find<TextBox>(ProgramRun.Find<OutputLoadItem>(def, "pnlLoad" + row), "txbName0").Focus();
                    ProgramRun.Find<TextBox>(def, "txbPower").Focus();
                    ProgramRun.Find<TextBox>(def, "txbPower").Text = (100 * row).ToString();
                }
                Ok(def);
            }));
            Assert.Equal(new[] { "1.101 ROB|ROB A 1.101" }, interfaces);
            Assert.Equal(3, relays);
            // The third relay was never picked, so its power stays 0.
            Assert.Equal(new[] { 100, 200, 0 }, Table.ointerfaces.Values[0].mRelays.Values.Select(r => r.mPower));
        }

        [Fact]
        public void CeilingFanEditsThroughItsInterfaceAndFansReopenOnTheirModules()
        {
            string edited = null;
            // A unique name in the temp folder, so parallel or earlier runs never share the file.
            string file = Path.Combine(Path.GetTempPath(), "c-" + Guid.NewGuid().ToString("N") + ".nbt");
            // Each New opens the picker once; the two picks are taken in order, first the kind
            // 203, then 205.
            Queue<int> picks = new Queue<int>(new[] { 203, 205 });
            RunList("outputsToolStripMenuItem", list =>
            {
                Click(list, "btnNew");
                Click(list, "btnNew");
                ComboBox kinds = ProgramRun.Find<ComboBox>(list, "cmbList");
                // Switches the list to the kind whose Index is 219 and edits its first row, which
                // must open FormOutputDef.
                kinds.SelectedIndex = kinds.Items.Cast<CmbObject>().ToList().FindIndex(k => k.Index == 219);
                Grid(list).CurrentCell = Grid(list).Rows[0].Cells[0];
                Click(list, "btnEdit");
            }, run => run.On<FormSelectInterface>(picker =>
            {
                TreeView tree = ProgramRun.Find<TreeView>(picker, "trvInterfaces");
                int kind = picks.Dequeue();
                // Searches the children of all groups for the node whose CmbObject tag has the
                // Index taken from the queue; First throws if none has it.
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).First(n => ((CmbObject)n.Tag).Index == kind);
                Click(picker, "btnOK");
            }).On<FormOutputDef>(def =>
            {
                edited = def.Text;
                Ok(def);
            }).OnFileDialogs(file), main => Menus.Click(main, "saveAsToolStripMenuItem"));
            // The title of the editor that opened for the row.
            Assert.Equal("CSF - TDS13522", edited);
            try
            {
                // A second run opens the saved file, so the check is on what was written and read
                // back.
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    Assert.Empty(run.Messages);
                    // Each of the two interfaces comes back with exactly one fan.
                    Assert.Equal(new[] { 1, 1 }, Table.ointerfaces.Values.Select(o => o.mFans.Count));
                });
            }
            finally
            {
                // Deleted in finally so a failed assertion does not leave the file behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void NameHeaderSortsByNameAndTheOrderIsKept()
        {
            string[] sorted = null;
            // The sort order is a program-wide setting; it is reset so an earlier test cannot
            // decide the starting order.
            ClsGlb.sortorder = 0;
            RunList("roomsToolStripMenuItem", list =>
            {
                DataGridView grid = Grid(list);
                // OnColumnHeaderMouseClick is protected, so it is called through reflection; row
                // index -1 marks a header click on the name column.
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(grid.Columns["name"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                sorted = Rows(list);
            }, before: () =>
            {
                Table.rooms.Add(1, new Room("Zolder", 0, new int[5]));
                Table.rooms.Add(2, new Room("Attic", 0, new int[5]));
            });
            // Sorted by name, Attic before Zolder, though Zolder has the lower key.
            Assert.Equal(new[] { "RM  02|Attic", "RM  01|Zolder" }, sorted);
            // The header click leaves the setting at 3.
            Assert.Equal(3, ClsGlb.sortorder);
            // Reset and written back, since the setting outlives this run and would change the
            // order in later runs.
            ClsGlb.sortorder = 0;
            ClsGlb.WriteSettings();
        }

        [Fact]
        public void LivePanelShowsAndSetsAFlagOnTheCentralUnit()
        {
            string shown = null, afterSet = null;
            // The object is disposed after the run, so its listener stops even if an assertion
            // fails.
            using (var centrale = new CentraleStandIn())
            {
                RunList("functionsToolStripMenuItem", list =>
                {
                    ComboBox kinds = ProgramRun.Find<ComboBox>(list, "cmbList");
                    // Selects the kind whose CmbObject Index is 15 and then its first row, which
                    // shows the online test panel.
                    kinds.SelectedIndex = kinds.Items.Cast<CmbObject>().ToList().FindIndex(k => k.Index == 15);
                    Grid(list).CurrentCell = Grid(list).Rows[0].Cells[0];
                    Label value = ProgramRun.Find<Label>(list, "lblLevelVal");
                    // The panel and its value come from the central unit asynchronously, so the
                    // test polls until both are there.
                    WaitFor(() => ProgramRun.Find<GroupBox>(list, "grbTestOnline").Visible && value.Text != "");
                    shown = value.Text;
                    // The first level entry is chosen and sent with btnLevel; the label must then
                    // change.
                    ProgramRun.Find<DomainUpDown>(list, "dudLevel").SelectedIndex = 0;
                    Click(list, "btnLevel");
                    WaitFor(() => value.Text != shown);
                    afterSet = value.Text;
                }, run => run.Answer(text => DialogResult.No).On<FormComError>(report => Click(report, "btnOK")).On<FormCom>(com =>
                {
                    CentraleProject.Connect(com);
                    Click(com, "btnTransmit");
                    WaitFor(() => com.IsDisposed || !com.Visible);
                }), after: main => main.mConnector.Stop(true), before: () =>
                {
                    // The central unit knows the flag (central 0, function 15, load 1) from the transmit.
                    Table.flags.Add(1, new TTFlag("Holiday", 1));
                    FormMain main = Application.OpenForms.OfType<FormMain>().First();
                    // Points the active central at the loopback address and the listener's SSH
                    // port and serial number.
                    main.ActiveCentrale.IpAdres = "127.0.0.1";
                    main.ActiveCentrale.PortNr = centrale.SshPort;
                    main.ActiveCentrale.SerialNumber = centrale.SerialNumber;
                    // Transmits the project before the list opens, so the central unit already
                    // knows the flag.
                    CentraleProject.Click(main, "Transmit");
                });
            }
            // The flag reads Off at first and On after the level is set.
            Assert.Equal("Off", shown);
            Assert.Equal("On", afterSet);
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls for at most 30 seconds, then throws a TimeoutException.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("waited in vain");
                // DoEvents lets the window handle its messages and timers between checks, so the
                // awaited change can happen on this thread.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
