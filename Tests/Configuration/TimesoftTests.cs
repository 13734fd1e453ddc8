/*
 * Drives the TIMESOFT view of a loaded project through the main window and checks the outcome in
 * three places at once: the clock table, the tree of clock lists and the pixels of the day panels.
 * Each test opens the module first with OpenTimeSoft, acts through buttons, menus or raised mouse
 * events, and may answer the clock form or message boxes through handlers registered on the run.
 * Times of day are turned into panel rows by Y, and Mark reads the colour at such a row, so a
 * clock's mark can be located without knowing its drawing code.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.usercontrols;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The TIMESOFT module as a user works it: the clock lists in the tree, the week of seven day
    /// panels, new clocks from the tool strip and from a day, editing, moving and deleting a
    /// clock, and the list filters. The project's clocks: "Wake up" (continuous, 7:05, Tuesday
    /// to Saturday) and "Night" (continuous, 23:30, every day).
    /// </summary>
    public class TimesoftTests
    {
        /// <summary>
        /// Colours are compared through ToArgb throughout, because Color equality also compares how
        /// a colour was made (named or from values), while the pixel read back is a plain value
        /// colour.
        /// </summary>
        private static readonly Color Continuous = FormClock.GetListColor(FormClock.LIST_CONTINUOUS);

        private static TIMESOFT_Day_Panel Day(Form main, string name)
        {
            return ProgramRun.Find<TIMESOFT_Day_Panel>(main, name);
        }

        /// <summary>
        /// Maps minutes since midnight onto the panel's rows, with 0 at the top and 1440 at the
        /// last row; for a 481-pixel panel, 7:05 (425 minutes) gives 425 * 480 / 1440 = 141 after
        /// integer division, so a row covers several minutes.
        /// </summary>
        private static int Y(TIMESOFT_Day_Panel day, int minutes)
        {
            return minutes * (day.ClientSize.Height - 1) / 1440;
        }

        /// <summary>The colour of the mark line the day shows at that time of day.</summary>
        private static Color Mark(Form main, string day, int minutes)
        {
            TIMESOFT_Day_Panel panel = Day(main, day);
            // Samples 10 pixels in from the right edge, a column where the assertions expect a
            // clock's mark line.
            return ModuleViews.Pixel(panel, panel.Width - 10, Y(panel, minutes));
        }

        private static TTClockLine Clock(string name)
        {
            // Returns null when no clock has the name, which the rename and delete tests rely on;
            // two clocks with one name make SingleOrDefault throw.
            return ModuleViews.Table.clocks.Values.SingleOrDefault(c => c.Name == name);
        }

        private static void OpenTimeSoft(FormMain main, ProgramRun run)
        {
            ModuleViews.Pump(main, run);
            ModuleViews.Item<ToolStripButton>(main, "tsbTimesoft").PerformClick();
            // Lets the window handle its pending messages so the panels are laid out and drawn
            // before a test reads tree nodes or pixels.
            Application.DoEvents();
        }

        private static void RelayClock(FormClock form, string name, int hour)
        {
            ProgramRun.Find<TextBox>(form, "txtName").Text = name;
            // Only the time of day is meant here; the clock then shows in the tree as, for 21,
            // "21:00 Evening".
            ProgramRun.Find<DateTimePicker>(form, "dtpTime").Value = DateTime.Today.AddHours(hour);
            ProgramRun.Find<FncSelector>(form, "fncSelector").setFncSet(new TTFncSet((byte)Functions.RELAY, 2, 1, 0, 0, 0));
            ProgramRun.Find<Button>(form, "btnOK").PerformClick();
        }

        [Fact]
        public void TheWeekShowsEachClockOnTheDaysItRuns()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenTimeSoft(main, run);
                TreeView tree = ProgramRun.Find<TreeView>(main, "trvClocks");
                // Indexing the root nodes by the list constant holds only while every list is
                // shown; the hidden-list test looks lists up by Tag instead.
                TreeNode[] continuous = tree.Nodes[FormClock.LIST_CONTINUOUS].Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(2, continuous.Length);
                Assert.StartsWith("7:05 Wake up", continuous[0].Text);
                Assert.StartsWith("23:30 Night", continuous[1].Text);
                // Wake up runs Tuesday to Saturday, so 7:05 is marked on Tuesday but not on
                // Monday, while Night's 23:30 is marked even on Sunday.
                Assert.Equal(Continuous.ToArgb(), Mark(main, "pnlTuesDay", 7 * 60 + 5).ToArgb());
                Assert.NotEqual(Continuous.ToArgb(), Mark(main, "pnlMonday", 7 * 60 + 5).ToArgb());
                Assert.Equal(Continuous.ToArgb(), Mark(main, "pnlSunday", 23 * 60 + 30).ToArgb());
                Assert.Equal(DayOfWeek.Monday, Day(main, "pnlMonday").Date.DayOfWeek);
                DateTime monday = Day(main, "pnlMonday").Date;
                ProgramRun.Find<Button>(main, "btnNextWeek").PerformClick();
                Assert.Equal(monday.AddDays(7), Day(main, "pnlMonday").Date);
            });
        }

        [Fact]
        public void ANewWorkdayClockRunsOnTheWorkdaysOnly()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenTimeSoft(main, run);
                // The button opens FormClock, which the handler on the run fills in as a relay
                // clock named Evening at 21:00.
                ModuleViews.Item<ToolStripButton>(main, "newWorkClocktoolStripButton").PerformClick();
                TTClockLine clock = Clock("Evening");
                Assert.Equal(FormClock.LIST_WORKDAY, clock.ClockList);
                // 0x1F sets five day bits where the every-day clock Night has 0x7F with seven,
                // matching the five workdays in the test name.
                Assert.Equal(0x1F, clock.GetDays());
                // Adding a clock leaves the project unsaved.
                Assert.False(main.Saved);
                TreeView tree = ProgramRun.Find<TreeView>(main, "trvClocks");
                Assert.Contains(tree.Nodes[FormClock.LIST_WORKDAY].Nodes.Cast<TreeNode>(), n => n.Text.StartsWith("21:00 Evening"));
                Color workday = FormClock.GetListColor(FormClock.LIST_WORKDAY);
                Assert.Equal(workday.ToArgb(), Mark(main, "pnlFriDay", 21 * 60).ToArgb());
                Assert.NotEqual(workday.ToArgb(), Mark(main, "pnlSaturDay", 21 * 60).ToArgb());
            }, run => run.On<FormClock>(form => RelayClock(form, "Evening", 21)));
        }

        [Fact]
        public void ASpecialClockPickedOnADayRunsOnThatDateOnly()
        {
            DateTime picked = DateTime.MinValue;
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenTimeSoft(main, run);
                TIMESOFT_Day_Panel wednesday = Day(main, "pnlWednesDay");
                // A right click at noon on Wednesday picks that day and time before the context
                // menu's special clock item opens the form.
                ModuleViews.Click(wednesday, MouseButtons.Right, 40, Y(wednesday, 12 * 60));
                ModuleViews.MenuItem(main, "cmsSelectClock", "addSpecialClockToolStripMenuItem1").PerformClick();
                TTClockLine clock = Clock("Party");
                Assert.Equal(FormClock.LIST_SPECIAL, clock.ClockList);
                // picked is set by the form handler from its date picker, so this proves the form
                // opened on the clicked day.
                Assert.Equal(wednesday.Date, picked.Date);
                Assert.Equal(wednesday.Date, clock.Date.Date);
                int minutes = clock.Date.Hour * 60 + clock.Date.Minute;
                // The allowance of five minutes either way covers the loss when a clicked pixel
                // row is turned back into a time.
                Assert.InRange(minutes, 12 * 60 - 5, 12 * 60 + 5);
                Color special = FormClock.GetListColor(FormClock.LIST_SPECIAL);
                Assert.Equal(special.ToArgb(), Mark(main, "pnlWednesDay", minutes).ToArgb());
                Assert.NotEqual(special.ToArgb(), Mark(main, "pnlThursDay", minutes).ToArgb());
                ProgramRun.Find<Button>(main, "btnNextWeek").PerformClick();
                // A special clock is tied to its date, so one week later the same Wednesday panel
                // shows no mark.
                Assert.NotEqual(special.ToArgb(), Mark(main, "pnlWednesDay", minutes).ToArgb());
            }, run => run.On<FormClock>(form =>
            {
                picked = ProgramRun.Find<DateTimePicker>(form, "dtpDate").Value;
                ProgramRun.Find<TextBox>(form, "txtName").Text = "Party";
                ProgramRun.Find<FncSelector>(form, "fncSelector").setFncSet(new TTFncSet((byte)Functions.RELAY, 1, 1, 1, 0, 0));
                ProgramRun.Find<Button>(form, "btnOK").PerformClick();
            }));
        }

        [Fact]
        public void AClockIsEditedFromItsMarkAndMovedByDraggingIt()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenTimeSoft(main, run);
                TIMESOFT_Day_Panel monday = Day(main, "pnlMonday");
                // Two left clicks on Night's mark open it in FormClock, where the handler checks
                // the name and renames it Late.
                ModuleViews.Click(monday, MouseButtons.Left, 40, Y(monday, 23 * 60 + 30), 2);
                // Night is gone and Late is the same clock renamed, so the drag below moves that
                // clock.
                Assert.Null(Clock("Night"));
                TTClockLine clock = Clock("Late");
                // Press, move and release are raised one by one, as a drag would, from 23:30 to
                // 20:00 on the same panel.
                ModuleViews.Raise(monday, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 40, Y(monday, 23 * 60 + 30), 0));
                ModuleViews.Raise(monday, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, Y(monday, 20 * 60), 0));
                ModuleViews.Raise(monday, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 40, Y(monday, 20 * 60), 0));
                // Dragging changes only the time, within the row rounding, and keeps all seven
                // days.
                Assert.InRange(clock.Date.Hour * 60 + clock.Date.Minute, 20 * 60 - 5, 20 * 60 + 5);
                Assert.Equal(0x7F, clock.GetDays());
                Assert.False(main.Saved);
            }, run => run.On<FormClock>(form =>
            {
                Assert.Equal("Night", ProgramRun.Find<TextBox>(form, "txtName").Text);
                ProgramRun.Find<TextBox>(form, "txtName").Text = "Late";
                ProgramRun.Find<Button>(form, "btnOK").PerformClick();
            }));
        }

        [Fact]
        public void DeletingTheSelectedClockAsksFirst()
        {
            int asked = 0;
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenTimeSoft(main, run);
                TIMESOFT_Day_Panel sunday = Day(main, "pnlSunday");
                ModuleViews.Click(sunday, MouseButtons.Left, 40, Y(sunday, 23 * 60 + 30));
                ToolStripButton delete = ModuleViews.Item<ToolStripButton>(main, "DeleteClockToolStripButton");
                Assert.True(delete.Enabled);
                // The handler answers No to the first question, so the clock stays.
                delete.PerformClick();
                Assert.NotNull(Clock("Night"));
                // The second answer is Yes, and only the selected clock is removed; Wake up
                // remains.
                delete.PerformClick();
                Assert.Null(Clock("Night"));
                Assert.NotNull(Clock("Wake up"));
                // Two questions prove each click on delete asked before acting.
                Assert.Equal(2, asked);
                // With the selection deleted, the delete button turns off and Sunday's mark at
                // 23:30 is gone.
                Assert.False(delete.Enabled);
                Assert.NotEqual(Continuous.ToArgb(), Mark(main, "pnlSunday", 23 * 60 + 30).ToArgb());
            }, run => run.Answer(text => ++asked == 1 ? DialogResult.No : DialogResult.Yes));
        }

        [Fact]
        public void AHiddenClockListLeavesTreeAndWeek()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                OpenTimeSoft(main, run);
                TreeView tree = ProgramRun.Find<TreeView>(main, "trvClocks");
                ToolStripButton continuous = ModuleViews.Item<ToolStripButton>(main, "tsbShowCont");
                continuous.PerformClick();
                Assert.False(continuous.Checked);
                // Hiding a list removes its root node, so it is found by Tag rather than by index.
                Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), n => (int)n.Tag == FormClock.LIST_CONTINUOUS);
                Assert.NotEqual(Continuous.ToArgb(), Mark(main, "pnlSunday", 23 * 60 + 30).ToArgb());
                continuous.PerformClick();
                Assert.Contains(tree.Nodes.Cast<TreeNode>(), n => (int)n.Tag == FormClock.LIST_CONTINUOUS);
                Assert.Equal(Continuous.ToArgb(), Mark(main, "pnlSunday", 23 * 60 + 30).ToArgb());
            });
        }
    

        [Fact]
        public void TheThermostatViewShowsTheClocksOfTheZoneAndOtherTheRest()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                // The living zone gets a heating output, and a clock that sets it.
                DoipTable table = ModuleViews.Table;
                // Single throws unless exactly one sensor carries the name.
                int zone = table.Sensors.Keys.Single(k => table.Sensors[k].Name == "Living temperature");
                table.Sensors[zone].SetFnc(0, 21);
                // The clock is put in the table before the module opens, so the tree and week are
                // built with it.
                table.clocks.Add(2, new TTClockLine(new DateTime(2024, 3, 5, 6, 0, 0), new TTFncSet(20, (short)zone, 1, 0, 0, 0), 0, 0, 0, 0x7F, 1, 3, false, "Warm up"));
                OpenTimeSoft(main, run);
                TreeView tree = ProgramRun.Find<TreeView>(main, "trvClocks");
                // Joins the second word of every clock node's text, the first word of its name
                // after the time, so "6:00 Warm up" gives "Warm".
                Func<string> shown = () => string.Join(",", tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text.Split(' ')[1]));
                // All lists shown: the new clock comes before Wake up and Night.
                Assert.Equal("Warm,Wake,Night", shown());
                ToolStripButton thermostat = ModuleViews.Item<ToolStripButton>(main, "tsbThermostat");
                Assert.True(thermostat.Enabled);
                thermostat.PerformClick();
                // The thermostat view keeps only the clock that sets the zone's output and shows
                // the zone panel.
                Assert.Equal("Warm", shown());
                Assert.True(ProgramRun.Find<TableLayoutPanel>(main, "tlpThermostatZone").Visible);
                ModuleViews.Item<ToolStripButton>(main, "tsbNonThermostat").PerformClick();
                // The other view keeps the rest, and no continuous mark is drawn at Warm up's 6:00
                // on Monday.
                Assert.Equal("Wake,Night", shown());
                Assert.NotEqual(Continuous.ToArgb(), Mark(main, "pnlMonday", 6 * 60).ToArgb());
            });
        }
    }
}
