/*
 * Opens FormCLC from the functions list of a new MICROS project and checks the single function
 * that OK adds. The script clicks the private functions menu item through reflection, and setup
 * handlers answer FormOpen, FormList and FormCLC in turn. An exception inside FormCLC is kept and
 * the form closed so the run can end. It is thrown again once Run returns, before the stored
 * function's settings are checked.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using be.cyladex.prosoft.forms;
using Xunit;

namespace Tests.Configuration
{
    /// <summary>
    /// The constant light control editor (FormCLC), from New on the functions list of a new
    /// MICROS configuration.
    /// </summary>
    public class CLCTests
    {
        /// <summary>
        /// Picks an item by its display text; Single fails the test if the text is missing or
        /// appears more than once.
        /// </summary>
        private static void Pick(Form form, string combo, string text)
        {
            ComboBox box = ProgramRun.Find<ComboBox>(form, combo);
            box.SelectedItem = box.Items.Cast<object>().Single(item => item.ToString() == text);
        }

        [Fact]
        public void ANewMultiAreaFunctionIsAddedWithItsPresetsOnOk()
        {
            TTCLCFunction[] added = null;
            Exception failure = null;
            ProgramRun.Run(new string[0], (main, run) =>
            {
                ((ToolStripMenuItem)typeof(FormMain).GetField("functionsToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                added = WorkspaceContext.Current.DoipTableManager.DoipTable.clcFunctions.Values.ToArray();
            }, run =>
            {
                run.On<FormOpen>(open => ProgramRun.Find<Button>(open, "btnNewMicros").PerformClick());
                run.On<FormList>(list =>
                {
                    // The list is closed in every case so the dialog chain ends even if picking or
                    // New fails.
                    try
                    {
                        Pick(list, "cmbList", "Constant light control");
                        ProgramRun.Find<Button>(list, "btnNew").PerformClick();
                    }
                    finally { list.Close(); }
                });
                run.On<FormCLC>(clc =>
                {
                    try
                    {
                        Pick(clc, "cmbApplication", "Multi area");
                        Pick(clc, "cmbSensorLocation", "Darkest area");
                        Pick(clc, "cmbPidControl", "Slow");
                        // A general delay makes it a motion-triggered function; a walk-through delay
                        // under 20 s becomes 20 s.
                        DateTimePicker general = ProgramRun.Find<DateTimePicker>(clc, "dtGeneralDelayTime");
                        general.Value = general.MinDate.AddMinutes(5);
                        ProgramRun.Find<CheckBox>(clc, "chkActivateWalkTrough").Checked = true;
                        DateTimePicker walk = ProgramRun.Find<DateTimePicker>(clc, "dtWalkthroughDelayTime");
                        walk.Value = walk.MinDate.AddSeconds(5);
                        Assert.Equal(walk.MinDate.AddSeconds(20), walk.Value);
                        ProgramRun.Find<CheckBox>(clc, "chkActiveSafetyMode").Checked = true;
                        // A typed standby target goes to the nearest level on leaving the field.
                        ProgramRun.Find<TabControl>(clc, "tabMain").SelectedIndex = 1;
                        DomainUpDown standby = ProgramRun.Find<DomainUpDown>(clc, "upSafetyStandbyTarget");
                        // The box gets focus before the text is typed, and focus then moves to OK,
                        // so the box's leave handling runs before the click.
                        standby.Focus();
                        standby.Text = "480";
                        ProgramRun.Find<Button>(clc, "btnOk").Focus();
                        Assert.Equal("472 Lx", standby.SelectedItem.ToString());
                        ProgramRun.Find<Button>(clc, "btnOk").PerformClick();
                    }
                    catch (Exception ex)
                    {
                        // The failure is kept and the form closed, so the run can return instead
                        // of waiting on an open dialog; it is thrown again after the run.
                        failure = ex;
                        clc.Close();
                    }
                });
            });
            if (failure != null)
                throw new Exception("in FormCLC: " + failure.Message, failure);
            TTCLCFunction clcFunction = Assert.Single(added);
            Assert.Equal(CLCApplicationMode.MultiArea, clcFunction.ApplicationMode);
            Assert.Equal(CLCSensorLocation.Darkest, clcFunction.SensorLocation);
            Assert.Equal(PIDMode.Slow, clcFunction.PidMode);
            Assert.Equal("A", clcFunction.GetClcType());
            Assert.True(clcFunction.IsWalkThroughEnabled && clcFunction.IsSafetyModeEnabled);
            Assert.Equal(TimeSpan.FromSeconds(20), clcFunction.WalkTroughDelayTime);
            Assert.Equal(107, clcFunction.SafetyTargetInLux);
            // A new multi-area function gets these presets for its three light-source areas:
            // actions reduce, reduce, extra with levels 10, 30 and 80.
            Assert.Equal(new byte[] { (byte)CLCCorrectionMode.ReduceLux, (byte)CLCCorrectionMode.ReduceLux, (byte)CLCCorrectionMode.ExtraLux },
                new[] { clcFunction.LightSourceArea1.Act, clcFunction.LightSourceArea2.Act, clcFunction.LightSourceArea3.Act });
            Assert.Equal(new byte[] { 10, 30, 80 }, new[] { clcFunction.LightSourceArea1.Lvl, clcFunction.LightSourceArea2.Lvl, clcFunction.LightSourceArea3.Lvl });
        }
    }
}
