using System;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms;
using NBTTABLE;
using Tests.Communication;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The technical GUI against the stand-in central unit: the tiles of the diagnostics page
    /// the unit holds, with the live states of their loads, and the interface search.
    /// </summary>
    public class DiagnosticsTests
    {
        /// <summary>A relay interface with the relay Ceiling (load 1) at bus 1, address 101.</summary>
        private static OutputInterface Relays()
        {
            OutputInterface relays = new OutputInterface("Relays", 151, new BusAdres(1, 1, 101), 1, 0, 0, 0);
            relays.mRelays.Add(0, new TTRelay("Ceiling", 2, 0, 1, 1, 60));
            return relays;
        }

        /// <summary>The project with the relays.</summary>
        private static string Project(CentraleStandIn unit)
        {
            return CentraleProject.Save(unit, unit.SshPort, table => table.ointerfaces.Add(new BusAdres(1, 1, 101).GetHashCode(), Relays()));
        }

        /// <summary>Connects and transmits through the transmit dialog and opens the technical GUI.</summary>
        private static void OpenTechnicalGui(FormMain main)
        {
            CentraleProject.Click(main, "Transmit");
            CentraleProject.Click(main, "tsbDiagnostics1");
        }

        private static void ConnectAndTransmit(ProgramRun run)
        {
            run.Answer(text => DialogResult.No).On<FormComError>(report => ProgramRun.Find<Button>(report, "btnOK").PerformClick()).On<FormCom>(com =>
            {
                CentraleProject.Connect(com);
                ProgramRun.Find<Button>(com, "btnTransmit").PerformClick();
                CentraleProject.WaitFor(() => com.IsDisposed || !com.Visible, "the transmit");
            });
        }

        [Fact]
        public void TheRelayTileFollowsTheCentralUnitAndSwitchesIt()
        {
            using (var unit = new CentraleStandIn())
            {
                string file = Project(unit);
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    // The relay of the transmitted configuration is off: the device updater asks for it.
                    OpenTechnicalGui(main);
                    TextBox name = CentraleProject.Descendants(main).OfType<TextBox>().Single(t => t.Text.Contains("Ceiling"));
                    Button button = name.Parent.Controls.OfType<Button>().Single();
                    Label level = name.Parent.Controls.OfType<Label>().First();
                    CentraleProject.WaitFor(() => level.Text == "OFF", "the state of the relay");

                    button.PerformClick();
                    CentraleProject.WaitFor(() => level.Text == "ON", "the relay on");

                    // Someone switches it off elsewhere: the central unit reports it to the page.
                    TdsPort elsewhere = new TdsPort("127.0.0.1", unit.TdsPort);
                    Assert.True(elsewhere.Connect());
                    Assert.Equal(0, elsewhere.SendFunctionSet(1, 1, 1, new byte[] { 0 }));
                    CentraleProject.WaitFor(() => level.Text == "OFF", "the relay off again");
                    elsewhere.Close();
                }, ConnectAndTransmit);
            }
        }

        [Fact]
        public void TheInterfaceSearchListsTheInterfacesThatAnswer()
        {
            DoipTable micros = new DoipTable(DoipTable.TYPE_MICROS);
            micros.InitTabel();
            using (var unit = new CentraleStandIn("1 101 " + Relays().getTDS(micros) + " 3", "1 102 14065 1"))
            {
                string file = Project(unit);
                ProgramRun.Run(new[] { file }, (main, run) =>
                {
                    OpenTechnicalGui(main);
                    Control[] controls = CentraleProject.Descendants(main).ToArray();
                    controls.OfType<RadioButton>().Single(b => b.Text == "Interfaces").PerformClick();
                    controls = CentraleProject.Descendants(main).ToArray();
                    controls.OfType<ComboBox>().Single(c => c.Items.Contains("Outputs")).SelectedItem = "Outputs";
                    controls.OfType<RadioButton>().Single(b => b.Text == "Search").PerformClick();
                    DataGridView grid = controls.OfType<DataGridView>().Single(g => g.Columns.Cast<DataGridViewColumn>().Any(c => c.HeaderText == "AUTOBUS voltage"));

                    // The search waits 20 seconds, then asks address 100, 101, 102... on bus 1.
                    CentraleProject.WaitFor(() => grid.Rows.Count == 2, "the answers of 101 and 102");
                    controls.OfType<RadioButton>().Single(b => b.Text == "Stop").PerformClick();
                    string[] rows = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + " " + r.Cells[3].Value).ToArray();
                    Assert.Equal("OK ", rows[0]);
                    Assert.Equal("ERROR Unexpected interface found (TDS14065)", rows[1]);
                }, ConnectAndTransmit);
            }
        }
    }
}
