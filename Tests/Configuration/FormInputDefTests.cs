/*
 * Adds one input interface per program run to a new project through the clicks a user makes, then
 * checks what reached the DoipTable. AddInput chains the steps: the body clicks Inputs, the
 * FormList handler clicks New and closes the list, each FormSelectInterface takes the next pick
 * from a queue, the test's handler works FormInputDef, and the check runs once the list is closed.
 * Sub-dialogs such as FormLCD, FormOLED, FormServus, FormAURUS_4_TEMP and FrmSelectDevice get
 * their handlers through setup. Table reads the current workspace each time, so it always sees the
 * project of the run in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtfile.userControls;
using be.cyladex.prosoft;
using be.cyladex.prosoft.avsoft;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.lcd;
using be.cyladex.prosoft.oled;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// FormInputDef as a user reaches it: a new MICROS project, Inputs, New in the input list,
    /// the kind picked in the catalogue; the dialog and the sub-dialogs it opens are driven
    /// through their controls.
    /// </summary>
    public class FormInputDefTests
    {
        private static DoipTable Table
        {
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        /// <summary>
        /// Adds an interface of the kind through FormList's New; picks gives the types picked in
        /// each interface chooser (FormSelectInterface) in turn, the catalogue's first. The
        /// handler works FormInputDef; check runs once the list is closed again.
        /// </summary>
        private static void AddInput(int[] picks, Action<FormInputDef> edit, Action check, Action<ProgramRun> setup = null)
        {
            // One queue for the whole run, so successive choosers take successive picks; Dequeue
            // throws if more choosers open than picks were given.
            var queue = new Queue<int>(picks);
            ProgramRun.Run(new string[0], (main, run) =>
            {
                MenuItem(main, "Inputs").PerformClick();
                check();
            }, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormList>(list =>
                {
                    ProgramRun.Find<Button>(list, "btnNew").PerformClick();
                    // The dialogs New opens run inside the click, so the list is closed only after
                    // the new interface has been added or refused.
                    list.Close();
                });
                run.On<FormSelectInterface>(select =>
                {
                    int pick = queue.Dequeue();
                    TreeView tree = ProgramRun.Find<TreeView>(select, "trvInterfaces");
                    // Only the second level of the tree is searched, matching each node's
                    // CmbObject Index with the pick; a pick no node has, such as -1, cancels the
                    // chooser instead.
                    TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).FirstOrDefault(n => ((CmbObject)n.Tag).Index == pick);
                    if (node == null)
                    {
                        ProgramRun.Find<Button>(select, "btnCancel").PerformClick();
                        return;
                    }
                    tree.SelectedNode = node;
                    ProgramRun.Find<Button>(select, "btnOK").PerformClick();
                });
                run.On<FormInputDef>(edit);
                if (setup != null)
                    setup(run);
            });
        }

        private static void AddInput(int kind, Action<FormInputDef> edit, Action check, Action<ProgramRun> setup = null)
        {
            AddInput(new[] { kind }, edit, check, setup);
        }

        private static ToolStripItem MenuItem(Form form, string name)
        {
            foreach (ToolStrip strip in AllControls(form).OfType<ToolStrip>())
            {
                // Find with true also looks through drop-down items, so a name anywhere in the
                // form's tool strips is found.
                ToolStripItem[] found = strip.Items.Find(name, true);
                if (found.Length > 0)
                    return found[0];
            }
            throw new InvalidOperationException(form.GetType().Name + " has no menu item " + name);
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each control before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control owner)
        {
            foreach (Control c in owner.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c))
                    yield return d;
            }
        }

        private static void OK(Form form)
        {
            ProgramRun.Find<OKCancelPanel>(form, "okCancelPanel").OKButton.PerformClick();
        }

        private static void Cancel(Form form)
        {
            ProgramRun.Find<OKCancelPanel>(form, "okCancelPanel").CancelButton.PerformClick();
        }

        /// <summary>Types into a text box as a user does: focus, text, then the focus moves on.</summary>
        private static void Type(Control box, string text)
        {
            box.Focus();
            box.Text = text;
        }

        private static void Pick(ComboBox combo, string text)
        {
            // First throws when no item's ToString equals the text, so a renamed entry fails the
            // test at once.
            combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString() == text);
        }

        private static InputInterface Single()
        {
            // Fails unless exactly one interface was added, then returns that one.
            Assert.Equal(1, Table.InputInterfaces.Count);
            return Table.InputInterfaces.Values[0];
        }

        [Fact]
        public void ANewTouchPanelIsWrittenWithItsNameAndTheShortFunctionOfAButton()
        {
            AddInput(38, def =>
            {
                Type(ProgramRun.Find<TextBox>(def, "txbName"), "Hall panel");
                // The button labelled 5 in grbTypeInterface picks the fifth button, which the
                // check reads back at index 4; index 3 is checked to have been left without a
                // function.
                AllControls(def).OfType<Button>().First(b => b.Parent.Name == "grbTypeInterface" && b.Text == "5").PerformClick();
                FncSelector shortPress = ProgramRun.Find<FncSelector>(ProgramRun.Find<DualFncSelector>(def, "dualFncSelectorButton"), "fncSelShort");
                Pick(ProgramRun.Find<ComboBox>(shortPress, "cmbFunction"), "Regime");
                // Load index 1 is what the check later expects in the short function's Load.
                ProgramRun.Find<ComboBox>(shortPress, "cmbLoad").SelectedIndex = 1;
                Type(ProgramRun.Find<TextBox>(def, "txbDescription"), "Lights");
                OK(def);
            }, () =>
            {
                InputInterface panel = Table.InputInterfaces.Values[0];
                Assert.Equal(38, panel.GetKind());
                Assert.Equal("Hall panel", panel.Name);
                TTFncSet set = panel.GetButtonAtIndex(4).getSFncSet();
                Assert.NotEqual(0, set.mFnc);
                Assert.Equal(1, set.Load);
                Assert.Equal("Lights", panel.GetButtonAtIndex(4).Comment);
                Assert.Equal(0, panel.GetButtonAtIndex(3).getSFncSet().mFnc);
            });
        }

        [Fact]
        public void CancelLeavesTheTableAsItWas()
        {
            // Counted inside the handler, while FormInputDef is open, so the check compares
            // against the table as the dialog found it.
            int sensors = -1;
            AddInput(247, def =>
            {
                sensors = Table.Sensors.Count;
                Type(ProgramRun.Find<TextBox>(def, "txbName"), "Cellar");
                Cancel(def);
            }, () =>
            {
                Assert.Empty(Table.InputInterfaces);
                Assert.Equal(sensors, Table.Sensors.Count);
            });
        }

        [Fact]
        public void TheAurusTempPanelAsksForItsDisplaySensorAndKeepsTheAnswer()
        {
            bool asked = false;
            FormInputDef shown = null;
            // The question comes as the dialog shows; OK is pressed once it is answered.
            AddInput(54, def =>
            {
                // The question may show before or after this handler runs; whichever comes second
                // presses OK, so both orders end with the dialog closed.
                shown = def;
                if (asked)
                    OK(def);
            }, () =>
            {
                Assert.True(asked);
                Assert.False(((AURUS_4_TEMP_Interface)Single()).HasDisplaySensor());
            }, run => run.On<FormAURUS_4_TEMP>(ask =>
            {
                asked = true;
                ProgramRun.Find<RadioButton>(ask, "rdbNone").Checked = true;
                OK(ask);
                // BeginInvoke queues the OK on FormInputDef so it runs only after the question
                // dialog has closed.
                if (shown != null)
                    shown.BeginInvoke((Action)(() => OK(shown)));
            }));
        }

        [Fact]
        public void AModbusInterfaceTakesTheSlaveTypePickedAndNoneIsMadeWhenThePickIsCancelled()
        {
            // Kind 241 opens a second chooser, whose pick 7 must become the interface's Option.
            // The second run cancels that chooser with -1, so FormInputDef never opens and no
            // interface is made.
            AddInput(new[] { 241, 7 }, def => OK(def), () => Assert.Equal(7, Single().Option));
            bool opened = false;
            AddInput(new[] { 241, -1 }, def => opened = true, () =>
            {
                Assert.False(opened);
                Assert.Empty(Table.InputInterfaces);
            });
        }

        [Fact]
        public void TheLcdTouchPanelsCustomizeOpensFormLCDOnTheInterface()
        {
            bool shown = false;
            // Customize opens FormLCD, which is simply confirmed; the panel must then come with a
            // second interface of kind 44 and have its mSensorDisplayInfo set.
            AddInput(43, def =>
            {
                ProgramRun.Find<Button>(def, "btnCustomize").PerformClick();
                OK(def);
            }, () =>
            {
                Assert.True(shown);
                // keys 9 to 16 take the next address (kind 44), which FormList copies with the panel
                Assert.Equal(new[] { 43, 44 }, Table.InputInterfaces.Values.Select(i => (int)i.Kind));
                Assert.NotNull(Table.InputInterfaces.Values[0].mSensorDisplayInfo);
            }, run => run.On<FormLCD>(lcd =>
            {
                shown = true;
                OK(lcd);
            }));
        }
        [Fact]
        public void ATemperatureSensorChosenOnAnAnalogInputGoesIntoTheTableOnOK()
        {
            int sensors = -1;
            // Picking a temperature sensor must add exactly one sensor to the interface and one to
            // the table, under the same key.
            AddInput(247, def =>
            {
                sensors = Table.Sensors.Count;
                Pick(ProgramRun.Find<ComboBox>(def, "cmbSensorType"), "Temperature sensor");
                OK(def);
            }, () =>
            {
                InputInterface analog = Single();
                Assert.Single(analog.Sensors);
                Assert.Equal(sensors + 1, Table.Sensors.Count);
                Assert.True(Table.Sensors.ContainsKey(analog.Sensors.Keys[0]));
            });
        }

        [Fact]
        public void AnOledPanelsPagesAreNamedInFormOLEDAndTheTabsFollow()
        {
            string tab = null;
            // The page is named Living in FormOLED; the tab text is read after that dialog closes
            // and before OK, to show the tabs follow the new name at once.
            AddInput(48, def =>
            {
                ProgramRun.Find<Button>(def, "btnCustomize").PerformClick();
                tab = ProgramRun.Find<TabControl>(def, "tbcAurusOLED").TabPages[0].Text;
                OK(def);
            }, () =>
            {
                Assert.Equal("Living", tab);
                Assert.Equal("Living", ((AURUS_OLED_Interface)Single()).mOledTable.mPages[0].mName);
            }, run => run.On<FormOLED>(oled =>
            {
                ProgramRun.Find<TextBox>(oled, "txbPageName").Text = "Living";
                OK(oled);
            }));
        }
        [Fact]
        public void NoIrHvacInterfaceIsMadeWhenItsDevicePickIsCancelled()
        {
            bool picked = false, opened = false;
            // Cancelling the device pick must stop the whole addition: FormInputDef never opens
            // and the table stays without an interface.
            AddInput(59, def => opened = true, () =>
            {
                Assert.True(picked);
                Assert.False(opened);
                Assert.Empty(Table.InputInterfaces);
            }, run => run.On<FrmSelectDevice>(device =>
            {
                picked = true;
                ProgramRun.Find<OKCancelPanel>(device, "okCancelPanel1").CancelButton.PerformClick();
            }));
        }

        [Fact]
        public void AServusPanelsCustomizeOpensFormServus()
        {
            bool shown = false;
            // Customize must open FormServus, which is confirmed; the interface added must still
            // have kind 29.
            AddInput(29, def =>
            {
                ProgramRun.Find<Button>(def, "btnCustomize").PerformClick();
                OK(def);
            }, () =>
            {
                Assert.True(shown);
                Assert.Equal(29, Single().GetKind());
            }, run => run.On<FormServus>(servus =>
            {
                shown = true;
                OK(servus);
            }));
        }
    }
}
