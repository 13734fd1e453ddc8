using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The list screens (FormList) as the main window opens them, with New, Edit, Copy and
    /// Delete through the editors they name.
    /// </summary>
    public class FormListTests
    {
        private static DoipTable Table { get { return WorkspaceContext.Current.DoipTableManager.DoipTable; } }

        /// <summary>Starts a new MICROS configuration and opens a list from the Edit menu.</summary>
        private static void RunList(string menuItem, Action<FormList> inList, Action<ProgramRun> setup = null, Action<FormMain> after = null)
        {
            ProgramRun.Run(new string[0], (main, run) =>
            {
                main.SetSaved(true);
                Menu(main, menuItem).PerformClick();
                if (after != null)
                    after(main);
            }, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormList>(list =>
                {
                    try { inList(list); }
                    finally { list.Close(); }
                });
                if (setup != null)
                    setup(run);
            });
        }

        private static ToolStripMenuItem Menu(FormMain main, string name)
        {
            return (ToolStripMenuItem)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        private static DataGridView Grid(FormList list)
        {
            return ProgramRun.Find<DataGridView>(list, "dtgList");
        }

        /// <summary>The text of each row, its cells joined by "|".</summary>
        private static string[] Rows(FormList list)
        {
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
            ProgramRun.Find<OKCancelPanel>(editor, "okCancelPanel1").OKButton.PerformClick();
        }

        [Fact]
        public void NewRoomIsListedAndMarksTheProjectUnsaved()
        {
            string[] rows = null;
            RunList("roomsToolStripMenuItem", list =>
            {
                Assert.Empty(Rows(list));
                Click(list, "btnNew");
                rows = Rows(list);
            }, run => run.On<FormRoom>(room =>
            {
                ProgramRun.Find<TextBox>(room, "txbName").Text = "Kitchen";
                Ok(room);
            }), main => Assert.False(main.Saved));
            Assert.Equal(new[] { "RM  01|Kitchen" }, rows);
            Assert.Contains(Table.rooms.Values, r => r.Name == "Kitchen");
        }
    }
}
