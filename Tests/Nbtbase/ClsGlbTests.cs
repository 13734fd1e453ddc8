/*
 * Checks that settings saved with WriteSettings are loaded by the next ClsGlb construction.
 * XDG_CONFIG_HOME is pointed at a new temporary folder, and the static fields and the variable are
 * restored afterwards.
 */
using System;
using System.IO;
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Tests.Nbtbase
{
    // The settings live in the application-data folder, which the test points at a folder of its own.
    public class ClsGlbTests
    {
        [Fact]
        public void SettingsWrittenByOneRunAreReadByTheNext()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string folder = Path.Combine(Path.GetTempPath(), "clsglb-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                // Construction loads the static settings.
                new ClsGlb();
                Assert.False(ClsGlb.AT_CYLADEX);

                ClsGlb.sortorder = 3;
                ClsGlb.mIrSoftPort = 4;
                ClsGlb.WriteSettings();
                ClsGlb.sortorder = 0;
                ClsGlb.mIrSoftPort = 1;

                new ClsGlb();
                Assert.Equal(3, ClsGlb.sortorder);
                Assert.Equal(4, ClsGlb.mIrSoftPort);
                Assert.False(ClsGlb.AT_CYLADEX);
            }
            finally
            {
                // Runs even when an assert fails, so other tests get the default static values and
                // the original variable back.
                ClsGlb.sortorder = 0;
                ClsGlb.mIrSoftPort = 1;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
