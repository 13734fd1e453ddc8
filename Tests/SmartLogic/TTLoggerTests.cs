/*
 * Checks that TTLogger appends its entries to GuiLog.log in the working directory, both on Flush
 * and, without a flush, once 101 entries have been logged.
 */
using System;
using System.IO;
using be.cyladex.logger;
using Xunit;

namespace Tests.SmartLogic
{
    /// <summary>
    /// The logger opens GuiLog.log in the working directory at its first use, once per process, so
    /// both tests share one folder; the fixture makes it, with a line of an earlier run, before that.
    /// </summary>
    [Collection(RunAloneCollection.Name)]
    public class TTLoggerTests : IClassFixture<TTLoggerTests.LogFolder>, IDisposable
    {
        /// <summary>
        /// xUnit creates this once before the class's first test and shares it with both tests, so
        /// both use the log the logger opened first.
        /// </summary>
        public sealed class LogFolder : IDisposable
        {
            public readonly TempFolder Folder = new TempFolder();
            /// <summary>
            /// This earlier line lets the first test show that the logger appends to an existing
            /// log rather than replacing it.
            /// </summary>
            public LogFolder() { File.WriteAllText(System.IO.Path.Combine(Folder.Path, "GuiLog.log"), "earlier run" + Environment.NewLine); }
            public void Dispose() => Folder.Dispose();
        }

        private readonly string mLogFile;
        /// <summary>
        /// This is captured before the constructor changes the directory, and Dispose restores it
        /// after each test.
        /// </summary>
        private readonly string mOldDirectory = Environment.CurrentDirectory;

        public TTLoggerTests(LogFolder folder)
        {
            Environment.CurrentDirectory = folder.Folder.Path;
            mLogFile = Path.Combine(folder.Folder.Path, "GuiLog.log");
        }

        public void Dispose() => Environment.CurrentDirectory = mOldDirectory;

        private string ReadLog()
        {
            // ReadWrite sharing lets the test read the file while the logger may still hold it
            // open for writing.
            using (var stream = new FileStream(mLogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        [Fact]
        public void LogAndFlushAppendToGuiLogInTheWorkingDirectory()
        {
            TTLogger.Log("connection lost");
            TTLogger.Flush();
            string log = ReadLog();
            Assert.StartsWith("earlier run", log);
            Assert.Contains(": connection lost" + Environment.NewLine, log);
        }

        [Fact]
        public void EveryHundredAndFirstEntryIsWrittenWithoutAFlush()
        {
            // The log is flushed first so that entries left by the other test do not count towards
            // the 101.
            TTLogger.Flush();
            for (int i = 1; i <= 101; i++)
                TTLogger.Log("entry " + i);
            Assert.Contains(": entry 101" + Environment.NewLine, ReadLog());
        }
    }
}
