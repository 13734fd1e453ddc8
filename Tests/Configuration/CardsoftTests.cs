/*
 * Opens the project from ModuleViews.ProjectFile, pumps until it has loaded, then switches the
 * main window to the card or DALI module with its toolbar button and reads back what the views
 * show. The card tests check the overview rows and summary. They also delete a card with every
 * question answered Yes and import a card file written by the test. The DALI test checks the
 * dimmer grid of the gateway and which buttons are enabled before connecting.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.users;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.usercontrols;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The CARDSOFT and DALISOFT module views: the users, groups and cards of the project and
    /// deleting a card; the DALI interfaces of the project with their dimmers. The project's
    /// users: Anna in group Family, Bert in no group with card 123456; its DALI gateway "Dali
    /// hall" has the dimmers "Hall spots" (address 0) and "Hall wall" (address 1).
    /// </summary>
    public class CardsoftTests
    {
        private static string[] Rows(ListView view)
        {
            // Each row becomes its first three columns joined by |; a user in a group without a
            // card gives name|group| with an empty last column.
            return view.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text))).ToArray();
        }

        [Fact]
        public void TheOverviewShowsTheUsersWithTheirCards()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                ModuleViews.Pump(main, run);
                ModuleViews.Item<ToolStripButton>(main, "tsbCardsoft").PerformClick();
                ListView overview = ProgramRun.Find<ListView>(main, "lsvOverview");
                // The group row comes first, then the users; card 123456 is shown as 123.456.
                Assert.Equal(new[] { "Family||", "Anna|Family|", "Bert||123.456" }, Rows(overview));
                Assert.Equal("2 users, 1 groups, 1 cards", ProgramRun.Find<Label>(main, "lblSummary").Text);
            });
        }

        [Fact]
        public void DeletingACardAsksForACardAndThenTakesItFromItsUser()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                ModuleViews.Pump(main, run);
                ModuleViews.Item<ToolStripButton>(main, "tsbCardsoft").PerformClick();
                ListView overview = ProgramRun.Find<ListView>(main, "lsvOverview");
                ToolStripMenuItem delete = ModuleViews.Item<ToolStripMenuItem>(main, "deleteCardToolStripMenuItem");
                // For the user without a card, the delete shows one message and the project stays
                // saved.
                overview.Items.Cast<ListViewItem>().Single(i => i.Text == "Anna").Selected = true;
                delete.PerformClick();
                Assert.Single(run.Messages);
                Assert.True(main.Saved);
                // The selection is cleared first so only the second user is selected for the next
                // delete.
                overview.SelectedItems.Clear();
                overview.Items.Cast<ListViewItem>().Single(i => i.Text == "Bert").Selected = true;
                delete.PerformClick();
                Assert.Equal(2, run.Messages.Count);
                // After the delete, that user's card is 0, the summary counts 0 cards and the
                // project is marked changed.
                Assert.Equal(0u, ModuleViews.Table.users.Users.Single(u => u.Name == "Bert").ProximityCard);
                Assert.Equal("2 users, 1 groups, 0 cards", ProgramRun.Find<Label>(main, "lblSummary").Text);
                Assert.False(main.Saved);
            }, run => run.Answer(text => DialogResult.Yes));
        }

        [Fact]
        public void ACardFileIsImportedIntoTheCardsOfTheProject()
        {
            string file = Path.Combine(Path.GetTempPath(), "cards-" + Guid.NewGuid().ToString("N") + ".crt");
            using (FileStream stream = File.Create(file))
            {
                // The file begins with a five-byte header, the letters CRT followed by 1 and 16,
                // then a BinaryFormatter stream of ClsCards.
                stream.Write(new byte[] { (byte)'C', (byte)'R', (byte)'T', 1, 16 }, 0, 5);
                ClsCards cards = new ClsCards();
                cards.mCards.Add(new NBTTABLE.Card("Guest", 4242));
                new BinaryFormatter().Serialize(stream, cards);
            }
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                ModuleViews.Pump(main, run);
                ModuleViews.Item<ToolStripButton>(main, "tsbCardsoft").PerformClick();
                ModuleViews.Item<ToolStripMenuItem>(main, "importCardsToolStripMenuItem").PerformClick();
                // After the import, the project's card table holds exactly the one card from the
                // file.
                Assert.Equal(new[] { "Guest:4242" }, ModuleViews.Table.cards.Select(c => c.Name + ":" + c.ID).ToArray());
            }, run => run.On<Form>(dialog =>
            {
                // The handler matches every Form, so the main window is skipped and only the
                // open-file dialog is filled in.
                if (dialog is FormMain)
                    return;
                ComboBox name = dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = file;
                // The button text may carry an & accelerator mark, which is removed before
                // comparing.
                dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            }));
        }

        [Fact]
        public void TheDaliViewListsTheDimmersOfEachDaliInterface()
        {
            ProgramRun.Run(new[] { ModuleViews.ProjectFile() }, (main, run) =>
            {
                ModuleViews.Pump(main, run);
                ModuleViews.Item<ToolStripButton>(main, "tsbDaliSoft").PerformClick();
                UcDaliAddressing dali = ProgramRun.Find<UcDaliAddressing>(main, "ucDaliAddressing1");
                Assert.True(dali.Visible);
                Assert.StartsWith("Dali hall", ProgramRun.Find<ComboBox>(dali, "cmbInterfaces").Text);
                DataGridView dimmers = ProgramRun.Find<DataGridView>(dali, "dgvDevices");
                // Each row's first four cell values joined by |: the same leading value for both,
                // then addresses 0 and 1, a third value and the dimmer name.
                Assert.Equal(new[] { "0|0|3|Hall spots", "0|1|4|Hall wall" },
                    dimmers.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value))).ToArray());
                // Before connecting, Connect is enabled while Read levels and Identify are not,
                // and no critical section is running.
                Assert.True(ProgramRun.Find<Button>(dali, "btnConnect").Enabled);
                Assert.False(ProgramRun.Find<Button>(dali, "btnReadLevels").Enabled);
                Assert.False(ProgramRun.Find<Button>(dali, "btnIdentify").Enabled);
                Assert.False(dali.IsExecutingCriticalSection);
            });
        }
    }
}
