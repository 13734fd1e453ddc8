/*
 * Exercises the main window's menus and tool buttons on a fresh MICROS project: new
 * configurations, exit with unsaved changes, extra central units, the hierarchic list of
 * functions, the production tool, printing and the tool buttons' dialogs. Each test gives
 * ProgramRun.Run a step on the main window, plus handlers for the windows that step opens;
 * StartNew always answers the start screen with New MICROS first. Table reaches the current
 * DoipTable so tests can add objects before opening a view. Nodes flattens a tree view for
 * searching, and Menus finds menu items by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;
using Xunit;

namespace Tests.Configuration
{
    public class MainWindowTests
    {
        /// <summary>
        /// Read fresh on each use, so it follows whatever table the current workspace holds after a
        /// New or Open.
        /// </summary>
        private static DoipTable Table
        {
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        /// <summary>The start screen makes a new MICROS project; then the handlers of the test.</summary>
        private static Action<ProgramRun> StartNew(Action<ProgramRun> more = null)
        {
            // more is optional; when given, it registers the test's own handlers after the
            // start-screen one.
            return run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                if (more != null)
                    more(run);
            };
        }

        [Fact]
        public void TheNewMenuMakesANanosAndAPicosConfiguration()
        {
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // Each New menu item switches the configuration, and the system number, the first
                // central unit's type and the window title change together.
                Menus.Click(main, "dOIPToolStripMenuItem");
                Assert.Equal(5, main.TDSSystem);
                Assert.Equal(5, Table.Centrales.Values[0].Type);
                Assert.EndsWith("NANOS.nbt", main.Text);
                Menus.Click(main, "pICOSToolStripMenuItem");
                Assert.Equal(6, Table.Centrales.Values[0].Type);
                Assert.EndsWith("PICOS.nbt", main.Text);
                // nothing changed yet: no save question, and Save waits for a change
                Assert.Empty(run.Messages);
                Assert.False(Menus.Item(main, "saveToolStripButton").Enabled);
            }, StartNew());
        }

        [Fact]
        public void ExitAsksToSaveAChangedProjectAndCancelKeepsItOpen()
        {
            // A GUID in the name keeps repeated runs apart; the file dialog handler answers with
            // this path when Yes leads to Save As.
            string file = Path.Combine(Path.GetTempPath(), "h1-exit-" + Guid.NewGuid().ToString("N") + ".nbt");
            bool closed = false;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // closed is set by FormClosed, which shows whether Exit actually ended the
                // program.
                main.FormClosed += (s, e) => closed = true;
                // Options, through the handler below that sets a customer name, leaves the project
                // changed, so Exit must ask before closing.
                Menus.Click(main, "Options");
                // run.Answer sets the reply to the following message boxes; Cancel must keep the
                // main window open, and the last message must name the project file.
                run.Answer(text => DialogResult.Cancel);
                Menus.Click(main, "exitToolStripMenuItem");
                Assert.False(closed);
                Assert.Contains("MICROS.nbt", run.Messages.Last());
                // Yes saves the new project through Save As, then the program ends
                run.Answer(text => DialogResult.Yes);
                Menus.Click(main, "exitToolStripMenuItem");
                Assert.True(closed);
            }, StartNew(run => run.On<FormOption>(option =>
            {
                ProgramRun.Find<TextBox>(option, "txtNameKl").Text = "Smith";
                ProgramRun.Find<Button>(option, "btnOK").PerformClick();
            }).OnFileDialogs(file)));
            // The file exists only if Yes went through Save As with the name from OnFileDialogs.
            Assert.True(File.Exists(file));
            File.Delete(file);
        }

        [Fact]
        public void TheHardwareDialogAddsACentralUnitToPickAndAStatusStrip()
        {
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // one central unit: no list to pick from
                Assert.Throws<InvalidOperationException>(() => Menus.Item(main, "ListCentralUnits"));
                // With only one central unit, Item throws because ListCentralUnits is absent; the
                // hardware dialog's handler below adds a second unit.
                Menus.Click(main, "tsmCentralUnits");
                ToolStripComboBox list = (ToolStripComboBox)Menus.Item(main, "ListCentralUnits");
                // Entries read letter, colon, name, and the added unit takes letter B.
                Assert.Equal(new[] { "A: Central unit A", "B: Garage" }, list.Items.Cast<object>().Select(o => o.ToString()).ToArray());
                // Selecting index 1 makes that unit the main window's active central unit.
                list.SelectedIndex = 1;
                Assert.Equal("Garage", main.ActiveCentrale.Name);
                ToolStripPanel bottom = ProgramRun.Find<ToolStripContainer>(main, "toolStripContainer1").BottomToolStripPanel;
                ToolStrip[] strips = bottom.Controls.OfType<ToolStrip>().ToArray();
                // A second status strip appears in the bottom panel, and its first item names the
                // added unit.
                Assert.Equal(2, strips.Length);
                Assert.Equal("B: Garage", strips[1].Items[0].Text);
            }, StartNew(run => run.On<FormHardware>(hardware =>
            {
                ProgramRun.Find<Button>(hardware, "btnAdd").PerformClick();
                ProgramRun.Find<TextBox>(hardware, "txtName").Text = "Garage";
                ProgramRun.Find<Button>(hardware, "btnOK").PerformClick();
            })));
        }

        [Fact]
        public void TheHierarchicListShowsAnUnusedFunctionAndDeletesIt()
        {
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // a mood that switches nothing and that nothing starts
                Table.localmoods.Add(1, new TTLocalMood("Porch mood", 1, 8));
                // The same menu item opens and closes the list, which lives in the main window as
                // trvList.
                Menus.Click(main, "HierarchicList");
                TreeView list = ProgramRun.Find<TreeView>(main, "trvList");
                Assert.True(list.Visible);
                // Searches every level; the mood must appear on the third level (Level 2).
                TreeNode flag = Nodes(list.Nodes).FirstOrDefault(n => n.Level == 2 && n.Text.Contains("Porch mood"));
                Assert.NotNull(flag);
                // right-click on it offers the delete menu
                typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new TreeNodeMouseClickEventArgs(flag, MouseButtons.Right, 1, 5, 5) });
                // OnNodeMouseClick is invoked through reflection to raise the tree's right-click
                // without real mouse input; the delete menu is a private FormMain field read the
                // same way.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(FormMain).GetField("cmsDeleteUnusedFunction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.True(menu.Visible);
                menu.Items["deleteFunctionToolStripMenuItem"].PerformClick();
                // The menu is closed after the click so it is not left visible for the following
                // steps.
                menu.Close();
                // Deleting removes the mood from the table itself, not only from the tree.
                Assert.False(Table.localmoods.ContainsKey(1));
                Assert.DoesNotContain(Nodes(list.Nodes), n => n.Text.Contains("Porch mood"));
                // the button closes the list again
                Menus.Click(main, "HierarchicList");
                Assert.False(list.Visible);
            }, StartNew());
        }

        [Fact]
        public void DoubleClickingTheStartFunctionInTheHierarchicListOpensTheOptions()
        {
            bool opened = false;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // The flag becomes the start function by pointing outpStart at its address; the
                // other TTFncSet arguments are taken as they stand.
                TTFlag flag = new TTFlag("Porch flag", 1, 1, 1);
                Table.flags.Add(1, flag);
                Table.GlbVar.outpStart = new be.cyladex.nbtbase.classes.TTFncSet(flag.mAdres, 0, 255, 0);
                Menus.Click(main, "HierarchicList");
                TreeView list = ProgramRun.Find<TreeView>(main, "trvList");
                // The start node is found by its Tag, an int array whose first element is 53;
                // Single requires exactly one such node, and its parent must be the flag's node.
                TreeNode start = Nodes(list.Nodes).Single(n => n.Tag is int[] && ((int[])n.Tag)[0] == 53);
                Assert.Contains("Porch flag", start.Parent.Text);
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new TreeNodeMouseClickEventArgs(start, MouseButtons.Left, 2, 5, 5) });
                // opened is set by the FormOption handler, which cancels the options at once.
                Assert.True(opened);
            }, StartNew(run => run.On<FormOption>(option =>
            {
                opened = true;
                ProgramRun.Find<Button>(option, "btnCancel").PerformClick();
            })));
        }

        /// <summary>
        /// Depth-first, each parent before its children, through every level; an empty collection
        /// yields nothing.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        [Fact]
        public void TheProductionToolIsOnlyAtTheMakersAndListsTheCentralUnits()
        {
            string[] units = null;
            try
            {
                ProgramRun.Run(new string[0], (main, run) =>
                {
                    // The production item stays unavailable until ClsGlb's global flag is set and
                    // the tsbProsoft button is pressed.
                    Assert.False(Menus.Item(main, "productionToolStripMenuItem").Available);
                    be.cyladex.nbtbase.classes.ClsGlb.AT_CYLADEX = true;
                    Menus.Click(main, "tsbProsoft");
                    Assert.True(Menus.Item(main, "productionToolStripMenuItem").Available);
                    // After this click, the loop below gives the production window up to 500
                    // rounds of 10 ms, about 5 seconds, of message pumping for its handler to fill
                    // units; a timeout leaves units null.
                    Menus.Click(main, "productionToolStripMenuItem");
                    // the tool opens beside the main window: wait for it
                    for (int i = 0; i < 500 && units == null; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }, StartNew(run => run.On<FormProduction>(production =>
                {
                    units = ProgramRun.Find<ListView>(production, "lsvUnits").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    production.Close();
                })));
            }
            finally
            {
                // The global flag is reset in finally so later tests in the same process start
                // without it.
                be.cyladex.nbtbase.classes.ClsGlb.AT_CYLADEX = false;
            }
            // A new project has one central unit, so exactly one row is expected.
            Assert.Equal(1, units.Length);
            Assert.Contains("Central unit A", units[0]);
        }

        [Fact]
        public void PrintTakesEveryPageOfAPulseCounter()
        {
            string[] texts = null;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // A pulse counter on the first central unit is added under its address's hash code
                // before Print opens.
                InputInterface counter = Table.CreateInterface((int)Interfaces.PULSE_COUNTER, Table.Centrales.Values[0]);
                Table.InputInterfaces.Add(counter.Address.GetHashCode(), counter);
                Menus.Click(main, "printToolStripMenuItem");
            }, StartNew(run => run.On<FormPrint>(print =>
            {
                // the interfaces only: a central unit prints from the entry assembly's resources
                ProgramRun.Find<Button>(print, "btnNone").PerformClick();
                // After None, section 1 is the only one checked.
                ProgramRun.Find<CheckedListBox>(print, "clbSections").SetItemChecked(1, true);
                // the lines that Preview and Print lay out
                var lines = (List<PrintLine>)typeof(FormPrint)
                    .GetMethod("CollectLines", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(print, null);
                // CollectLines is private and called through reflection; only data lines whose
                // first text starts with Input are kept.
                texts = lines.Where(l => l.IsData && l.Texts[0].StartsWith("Input")).Select(l => l.Texts[0]).ToArray();
                print.Close();
            })));
            // eight inputs a page, the pages numbered from 1
            Assert.Equal(Enumerable.Range(1, 16).Select(i => "Input " + i), texts);
        }

        [Fact]
        public void TheToolButtonsOpenTheirDialogs()
        {
            var opened = new System.Collections.Generic.List<string>();
            ProgramRun.Run(new string[0], (main, run) =>
            {
                // Buttons are clicked in order, and the handler closes each dialog at once, so
                // opened records them in the same order; Transmit and Receive both open FormCom.
                foreach (string button in new[] { "Options", "printToolStripMenuItem", "aboutToolStripMenuItem", "Transmit", "receiveToolStripMenuItem", "tsmCentralUnits" })
                    Menus.Click(main, button);
                Assert.Equal(new[] { "FormOption", "FormPrint", "AboutBox", "FormCom", "FormCom", "FormHardware" }, opened.ToArray());
            }, StartNew(run => run.On<Form>(form =>
            {
                // The catch-all Form handler also sees the start screen, which StartNew already
                // answers; skipping it keeps it out of the list.
                if (form is FormOpen)
                    return;
                opened.Add(form.GetType().Name);
                form.Close();
            })));
        }
    }
}
