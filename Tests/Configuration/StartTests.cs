/*
 * Starts the program with no arguments and checks that the opening form appears first and that its
 * new-MICROS button leaves the main window with a fresh configuration table and a TDSSystem of 3.
 */
using System.Windows.Forms;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using Xunit;

namespace Tests.Configuration
{
    public class StartTests
    {
        [Fact]
        public void TheStartScreenMakesANewMicrosConfiguration()
        {
            bool offered = false;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                Assert.True(offered);
                Assert.NotNull(WorkspaceContext.Current.DoipTableManager.DoipTable);
                Assert.Equal(3, main.TDSSystem);
            }, run => run.On<FormOpen>(open =>
            {
                offered = true;
                ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick();
            }));
        }
    }
}
