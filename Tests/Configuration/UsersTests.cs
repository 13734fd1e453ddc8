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
        private static UserTable Users { get { return WorkspaceContext.Current.DoipTableManager.DoipTable.users; } }

        private static void Fill()
        {
            Users.SetPassWordForGroup(1, "1234");
            Users.Groups[0].Name = "Family";
            Users.Groups.Add(new UserGroup(2, "Guests", ""));
            Users.Users.Add(new User("Alice", 1, "", 0) { IsSystemIntegrator = true });
            Users.Users.Add(new User("Bob", 1, "", 0));
        }

        private static void RunUsers(Action<FormUsers, ProgramRun> inUsers, Action fill = null)
        {
            int opened = 0;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                (fill ?? Fill)();
                main.SetSaved(true);
                Field<ToolStripButton>(main, "tsbUsers").PerformClick();
                Assert.Equal(1, opened);
            }, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormUsers>(users => { opened++; inUsers(users, run); });
            });
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Right-clicks the row of the grid and picks the menu's delete item.</summary>
        private static void DeleteRow(FormUsers form, string grid, int row, string menu, string item)
        {
            DataGridView view = ProgramRun.Find<DataGridView>(form, grid);
            Rectangle cell = view.GetCellDisplayRectangle(0, row, false);
            Field<ContextMenuStrip>(form, menu).Show(view, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            Field<ToolStripMenuItem>(form, item).PerformClick();
        }

        private static string[] Names(FormUsers form, string grid)
        {
            return ProgramRun.Find<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => Convert.ToString(r.Cells[0].Value)).ToArray();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AdvancedModeAndRenamedGroupAreKeptOnOkOnly(bool ok)
        {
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
                if (!form.IsDisposed && form.Visible)
                    form.Close();
                saved = ((FormMain)form.Owner).Saved;
            });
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
                password.Modified = true;
                ok.PerformClick();
            }, () => { });
            Assert.Equal(UserTable.GetEncrypted("4321"), Users.Groups.Single().Password);
        }

        [Fact]
        public void AGroupInUseAndTheLastSystemIntegratorAreNotDeleted()
        {
            RunUsers((form, run) =>
            {
                DeleteRow(form, "dtgUsers", 0, "cmsUser", "tsmDeleteUser");
                Assert.Equal(new[] { "Alice", "Bob" }, Names(form, "dtgUsers"));
                DeleteRow(form, "dtgUsers", 1, "cmsUser", "tsmDeleteUser");
                Assert.Equal(new[] { "Alice" }, Names(form, "dtgUsers"));

                ProgramRun.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                DeleteRow(form, "dtgGroups", 0, "cmsGroups", "tsmDeleteGroup");
                Assert.Contains("\"Family\" still has users", run.Messages.Single());
                DeleteRow(form, "dtgGroups", 1, "cmsGroups", "tsmDeleteGroup");
                Assert.Equal(new[] { "Family" }, Names(form, "dtgGroups"));
                ProgramRun.Find<Button>(form, "btnOK").PerformClick();
            });
            Assert.Equal(new[] { "Alice" }, Users.Users.Select(u => u.Name));
            Assert.Equal(new[] { "Family" }, Users.Groups.Select(g => g.Name));
        }
    }
}
