/*
 * Tests the users editor by starting the program empty, making a new MICROS configuration from the
 * opening form, filling its user table and then clicking the main window's Users button. RunUsers
 * registers the handlers in order: the opening form is answered first so a table exists before the
 * fill runs, and the FormUsers handler then runs the test's own steps. Grid rows are added, edited
 * and deleted through the same menus and editing controls a user works, reached by name or by
 * reflection on private fields. Most checks read the table after the editor closes, to see what OK
 * or Cancel kept.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtfile.users;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The users editor (FormUsers) from the main window's Users button, on a new MICROS
    /// configuration that Fill gives the group Family (Alice, the system integrator, and Bob), the
    /// group Guests (nobody) and the one password "1234" for the installation, or that a test
    /// fills its own way.
    /// </summary>
    public class UsersTests
    {
        /// <summary>
        /// Read anew on each use, so it always refers to the table of the current workspace, the
        /// one the new configuration made.
        /// </summary>
        private static UserTable Users { get { return WorkspaceContext.Current.DoipTableManager.DoipTable.users; } }

        private static void Fill()
        {
            // This call must come first: with an empty fill the table has no groups, and Groups[0]
            // is renamed below only after this has made one.
            Users.SetPassWordForGroup(1, "1234");
            Users.Groups[0].Name = "Family";
            Users.Groups.Add(new UserGroup(2, "Guests", ""));
            Users.Users.Add(new User("Alice", 1, "", 0) { IsSystemIntegrator = true });
            Users.Users.Add(new User("Bob", 1, "", 0));
        }

        private static void RunUsers(Action<FormUsers, ProgramRun> inUsers, Action fill = null)
        {
            // Counts FormUsers openings so the test fails if the button opens the editor twice or
            // not at all.
            int opened = 0;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                (fill ?? Fill)();
                // Marked saved after the fill, so a later unsaved state can only come from the
                // editor.
                main.SetSaved(true);
                Field<ToolStripButton>(main, "tsbUsers").PerformClick();
                Assert.Equal(1, opened);
            }, run =>
            {
                // Without this answer the opening form would not go on to a configuration, and
                // Users would have no table to fill.
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormUsers>(users => { opened++; inUsers(users, run); });
            });
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a private field of the form; a wrong name makes GetField return null and the
            // call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Right-clicks the row of the grid and picks the menu's delete item.</summary>
        private static void DeleteRow(FormUsers form, string grid, int row, string menu, string item)
        {
            DataGridView view = ProgramRun.Find<DataGridView>(form, grid);
            Rectangle cell = view.GetCellDisplayRectangle(0, row, false);
            // The menu opens over the centre of the row's first cell, so the form sees that row
            // under the pointer when its delete item runs.
            Field<ContextMenuStrip>(form, menu).Show(view, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        /// <summary>Right-clicks the grid below its rows and picks the item of the menu that opens.</summary>
        private static void NewRow(FormUsers form, string grid, string menu, string item)
        {
            DataGridView view = ProgramRun.Find<DataGridView>(form, grid);
            // OnMouseClick is protected, so it is invoked by reflection; 20 pixels above the
            // grid's bottom lies below the few rows these tests have.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 20, view.Height - 20, 0) });
            // Proves the form's click handler opened its menu before the item is clicked.
            Assert.True(Field<ContextMenuStrip>(form, menu).Visible);
            Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        /// <summary>Edits a cell as the grid does: its editor gets the input, then the edit ends.</summary>
        private static void Edit(DataGridView grid, int row, int column, Action<Control> input)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // Starting the edit creates the editing control the input acts on, and ending it
            // commits that control's value to the cell.
            grid.BeginEdit(true);
            input(grid.EditingControl);
            grid.EndEdit();
        }

        private static string[] Names(FormUsers form, string grid)
        {
            // Skips the grid's placeholder row for new entries; an empty cell gives an empty
            // string.
            return ProgramRun.Find<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AdvancedModeAndRenamedGroupAreKeptOnOkOnly(bool ok)
        {
            // Read inside the handler from the editor's owner, the main window, after the editor
            // has closed.
            bool saved = true;
            RunUsers((form, run) =>
            {
                Assert.True(ProgramRun.Find<RadioButton>(form, "rdbBasic").Checked);
                Assert.Equal(new[] { "Alice", "Bob" }, Names(form, "dtgUsers"));
                RadioButton advanced = ProgramRun.Find<RadioButton>(form, "rdbAdvanced");
                advanced.PerformClick();
                Assert.True(advanced.Checked);
                ProgramRun.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                DataGridView groups = ProgramRun.Find<DataGridView>(form, "dtgGroups");
                Assert.Equal(new[] { "Family", "Guests" }, Names(form, "dtgGroups"));
                groups.CurrentCell = groups.Rows[1].Cells[0];
                groups.BeginEdit(true);
                groups.EditingControl.Text = "Visitors";
                groups.EndEdit();
                ProgramRun.Find<Button>(form, ok ? "btnOK" : "btnCancel").PerformClick();
                // Closes the editor if the button left it open, so the owner's state is read after
                // the dialog ends.
                if (!form.IsDisposed && form.Visible)
                    form.Close();
                saved = ((FormMain)form.Owner).Saved;
            });
            // After OK the advanced mode and the renamed group are in the table and the project is
            // unsaved; after Cancel both stay as filled and the saved mark holds.
            Assert.Equal(ok ? 2 : 1, Users.PassWordManagement);
            Assert.Equal(ok ? "Visitors" : "Guests", Users.Groups[1].Name);
            Assert.Equal(!ok, saved);
        }

        [Fact]
        public void TheBasicPasswordIsStoredOnlyWhenTyped()
        {
            RunUsers((form, run) =>
            {
                TextBox password = ProgramRun.Find<TextBox>(form, "txbPassword");
                Button ok = ProgramRun.Find<Button>(form, "btnOK");
                // Passing through the box stores no password.
                password.Focus();
                ok.Focus();
                Assert.Empty(Users.Groups);
                password.Focus();
                password.Text = "4321";
                // Setting Text from code leaves Modified false, so it is set here to stand for
                // typing.
                password.Modified = true;
                ok.PerformClick();
            }, () => { });
            // The one group made holds the encrypted form of the typed password, not the plain
            // text.
            Assert.Equal(UserTable.GetEncrypted("4321"), Users.Groups.Single().Password);
        }

        /// <summary>
        /// In advanced mode, on Bob in Family: a group and a user from the grids' menus, the user put
        /// in the new group and made owner by their cells; Bob's group cell, entered and left, keeps
        /// Family.
        /// </summary>
        [Fact]
        public void UsersAndGroupsAreAddedFromTheMenus()
        {
            RunUsers((form, run) =>
            {
                ProgramRun.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                NewRow(form, "dtgGroups", "cmsGroups", "tsmNewGroup");
                Edit(ProgramRun.Find<DataGridView>(form, "dtgGroups"), 1, 0, editor => editor.Text = "Staff");
                ProgramRun.Find<TabControl>(form, "tabControl1").SelectedIndex = 0;
                DataGridView users = ProgramRun.Find<DataGridView>(form, "dtgUsers");
                // The group column is looked up by name, as its position is not one of the first
                // three used below.
                int group = users.Columns["Group"].Index;
                NewRow(form, "dtgUsers", "cmsUser", "tsmNewUser");
                Edit(users, 1, 0, editor => editor.Text = "Carol");
                Edit(users, 1, 1, editor => editor.Text = "carol@example.com");
                // The third column's list item at index 1 gives the user the owner role, seen as
                // "Carol:2:owner" in the table.
                Edit(users, 1, 2, editor => ((ComboBox)editor).SelectedIndex = 1);
                Edit(users, 1, group, editor => ((ComboBox)editor).SelectedIndex = 2);
                // Entering and leaving Bob's group cell without a choice must keep his group at
                // Family.
                Edit(users, 0, group, editor => { });
                ProgramRun.Find<Button>(form, "btnOK").PerformClick();
            }, () =>
            {
                Users.PassWordManagement = UserTable.PASSWORD_MANAGEMENT_ADVANCED;
                Users.Groups.Add(new UserGroup(1, "Family", ""));
                Users.Users.Add(new User("Bob", 1, "", 0));
            });
            Assert.Equal(new[] { "Family", "Staff" }, Users.Groups.Select(g => g.Name));
            // Bob keeps group 1 and no role; Carol is in the new group 2 as owner.
            Assert.Equal(new[] { "Bob:1:", "Carol:2:owner" }, Users.Users.Select(u => u.Name + ":" + u.Group + ":" + u.CloudRole));
        }

        [Fact]
        public void AGroupInUseAndTheLastSystemIntegratorAreNotDeleted()
        {
            RunUsers((form, run) =>
            {
                // Alice is the only system integrator, so deleting her row is refused and both
                // names remain.
                DeleteRow(form, "dtgUsers", 0, "cmsUser", "tsmDeleteUser");
                Assert.Equal(new[] { "Alice", "Bob" }, Names(form, "dtgUsers"));
                DeleteRow(form, "dtgUsers", 1, "cmsUser", "tsmDeleteUser");
                Assert.Equal(new[] { "Alice" }, Names(form, "dtgUsers"));

                ProgramRun.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                DeleteRow(form, "dtgGroups", 0, "cmsGroups", "tsmDeleteGroup");
                // Only one message is recorded so far: refusing to delete Alice showed none, and
                // the group still holding Alice is refused with this one.
                Assert.Contains("\"Family\" still has users", run.Messages.Single());
                // Guests has no users, so its row goes and Family is left alone.
                DeleteRow(form, "dtgGroups", 1, "cmsGroups", "tsmDeleteGroup");
                Assert.Equal(new[] { "Family" }, Names(form, "dtgGroups"));
                ProgramRun.Find<Button>(form, "btnOK").PerformClick();
            });
            Assert.Equal(new[] { "Alice" }, Users.Users.Select(u => u.Name));
            Assert.Equal(new[] { "Family" }, Users.Groups.Select(g => g.Name));
        }
    }
}
