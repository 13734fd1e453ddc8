/*
 * Downloads diagnostic files and daily logs from a central unit over SSH/SCP, packs them into a
 * zip, and reports progress and log messages. GetLogs is the only public entry point. It gets
 * connected ssh and scp clients from the connection service and fetches a fixed set of environment
 * files. It then parses a remote directory listing into history dates and today's log names, joins
 * today's logs into one file, and zips and deletes everything under the work directory. Last, it
 * downloads missing history logs on a worker task that a timer can cancel. Progress goes into a
 * shared LogServiceStatusInfo, and failures are reported through LogStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Renci.SshNet;
using be.cyladex.communication.Extensions;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.Extensions;
using IOException = System.IO.IOException;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.communication.Interfaces;
using System.Diagnostics;
using be.cyladex.communication.Master.Extensions;
using System.Threading;
using System.Reactive.Threading.Tasks;
using System.Reactive.Subjects;

namespace be.cyladex.communication
{
    public class CentralUnitLogService : ICentralUnitLogService, ILogProvider, IDisposable
    {
        /// <summary>
        /// Exposes the Subject below as a plain observable, so callers can subscribe but cannot
        /// push entries. Entries are pushed as they happen, so a subscriber only sees entries
        /// emitted after it subscribes.
        /// </summary>
        public IObservable<LogEntry> LogStream { get { return _relayLogStream; } }
        Subject<LogEntry> _relayLogStream = new Subject<LogEntry>();

        /// <summary>
        /// Result codes returned by GetLogs. Which one is returned depends on the earlier steps'
        /// failure flag and the outcome of the history download, decided at the end of GetLogs.
        /// </summary>
        public const int LOG_SUCCES = 0;
        public const int LOG_FAILED = 1;
        public const int LOG_PARTFAILED = 16;
        public const int LOG_PARTFAILED_REBOOT_REQUIRED = 24;
        /// <summary>
        /// One static delegate serves every timer that GetLogs creates. The per-call token source
        /// and clients travel in the timer's state argument, not in fields.
        /// </summary>
        static TimerCallback s_timerCallback = new TimerCallback(TimeoutCallbackLogic);

        ICentralConnectionService _centralConnectionService;
        string _workDirectory;
        string _doipLogDirectory;
        /// <summary>
        /// Held in milliseconds. It is the due time of the timer that cancels the history download.
        /// </summary>
        int _loghistoryRetrievalTimeout;

        /// <summary>
        /// Turned back into an ASCII string and used as the zip password for entries whose name
        /// ends in ".ini".
        /// </summary>
        byte[] b_array = System.Text.Encoding.ASCII.GetBytes("ZIP_PASSWORD_PLACEHOLDER");


        /// <summary>
        /// The work directory appends the unit id straight after "\logs", with no separator. For
        /// example, base "C:\w" and id 7 give "C:\w\logs7\log". The timeout argument is in seconds
        /// and is multiplied by 1000.
        /// </summary>
        public CentralUnitLogService(ICentralConnectionService centralConnctionService, string baseWorkDirectory, string doipLogDirectory, int logRetrievalTimeout)
        {
            _centralConnectionService = centralConnctionService;
            _workDirectory = baseWorkDirectory + @"\logs" + _centralConnectionService.ProsoftCentralUnitId + @"\log";
            _doipLogDirectory = doipLogDirectory;
            _loghistoryRetrievalTimeout = logRetrievalTimeout * 1000; //make sure we have ms
        }

        /// <summary>
        /// Walks the local doip directory from year folders to month folders to day files, and
        /// turns each day file path into a date. GetHistoryLogList uses this to leave out dates
        /// already stored locally.
        /// </summary>
        private List<DateTime> getCurrentLogList()
        {
            //list to contain the logs we already have
            return Directory.GetDirectories(_doipLogDirectory).Where(dirPath => dirPath.IsLogYearDirectory()).SelectMany(dirPath => Directory.GetDirectories(dirPath), (dirPath, monthPath) => new { dirPath, monthPath }).Where(b => b.monthPath.IsMonthDirectory()).SelectMany(b => Directory.GetFiles(b.monthPath), (b, dayPath) => dayPath.ToDateTimeFromDayPath()).ToList();

        }

        /// <summary>
        /// show log package on local system
        /// implememtation: sharpzip - ICSharpCode libraries for creating zip file and clear subfolders
        /// </summary>
        private void CreateLogZip(string zipFileName, SshClient sshClient, ScpClient scpClient, LogServiceStatusInfo statusInfo)
        {
            // Collects every file under the work directory, recursively, so the files
            // GetEnvironmentFiles put in the "log" subfolder are included.
            List<string> files = new List<string>();
            files = GetFiles(_workDirectory, files);
            // The share of the 0–10 progress range left for zipping. After GetEnvironmentFiles has
            // set Procent to 6, this is 4.
            double maxFilePart = 10 - statusInfo.Procent;
            statusInfo.FileName = Path.GetFileNameWithoutExtension(zipFileName);
            Crc32 crc = new Crc32();
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFileName)))
            {
                // SharpZipLib compression levels run from 0 to 9, so 3 trades some compression for
                // speed.
                s.SetLevel(3);
                double filesDone = 0;
                double tickCompleteDone = 0;
                int totalFiles = files.Count;
                // Consumes the list from the front, so files.Count is the number still to do. That
                // count drives the progress arithmetic below. With no files the loop never runs,
                // so the division by totalFiles is never reached.
                while (files.Count > 0)
                {
                    var fileName = files[0];
                    files.RemoveAt(0);
                    // A file that disappeared after it was listed is skipped, but it still counts
                    // toward progress.
                    if (File.Exists(fileName))
                    {
                        using (FileStream fileStream = File.OpenRead(fileName))
                        {
                            byte[] buffer = new byte[fileStream.Length];
                            fileStream.Read(buffer, 0, buffer.Length);
                            var fi = new FileInfo(fileName).Name;
                            string dirYear = "", dirMonth = "";
                            // For files whose name starts with "doip", the entry name is prefixed
                            // with the grandparent folder name and then the parent folder name.
                            // This keeps same-named day files from different folders apart inside
                            // the zip.
                            if (fi.StartsWith("doip"))
                            {
                                DirectoryInfo di = new FileInfo(fileName).Directory;
                                dirYear = di.Name;
                                dirMonth = di.Parent.Name;
                                fi = dirMonth + "\\" + dirYear + "\\" + fi;
                            }
                            ZipEntry entry = new ZipEntry(fi);
                            // The stream's Password is set before PutNextEntry so it applies to
                            // this entry. It is reset to null so that later non-.ini entries are
                            // stored without a password.
                            if (fi.EndsWith(".ini"))
                                s.Password = System.Text.Encoding.ASCII.GetString(b_array);
                            else
                                s.Password = null;

                            entry.DateTime = DateTime.Now;
                            entry.Size = fileStream.Length;
                            // CRC and size are taken from the whole buffer and set on the entry
                            // before PutNextEntry writes the entry header.
                            crc.Reset();
                            crc.Update(buffer);
                            entry.Crc = crc.Value;
                            s.PutNextEntry(entry);
                            s.Write(buffer, 0, buffer.Length);
                        }
                        // The source is deleted after it is written to the zip, so the next run
                        // starts with no files in the work directory. Folders are kept.
                        File.Delete(fileName);
                    }
                    // Progress moves only when the whole-percent share of processed files grows.
                    // For example, with 4 files and maxFilePart 4: after the first file, filesDone
                    // is 25 and ticksToAdd is 2*25/100 = 0.5, so Procent goes from 6 to 6.5. After
                    // the second file, ticksToAdd is 1.0 and Procent goes to 7.5.
                    if (((totalFiles - files.Count) * 100 / totalFiles) > filesDone)
                    {
                        filesDone = (totalFiles - files.Count) * 100 / totalFiles;
                        double ticksToAdd = (maxFilePart - 2) * (double)filesDone / 100;
                        if (Math.Round(ticksToAdd, 1) > tickCompleteDone)
                        {
                            tickCompleteDone = Math.Round(ticksToAdd, 1);
                            statusInfo.Procent = Math.Round(statusInfo.Procent, 1) + Math.Round(ticksToAdd, 1);
                        }
                    }
                }
                //avoid to have a none corrrect total procent
                statusInfo.Procent = 9;
            }
        }

        /// <summary>
        /// Disposing the Subject ends the relay. Call this only after GetLogs has returned, because
        /// every step emits entries through it.
        /// </summary>
        public void Dispose()
        {
            _relayLogStream.Dispose();
        }

        /// <summary>
        /// get a file from the central unit with the scp client
        /// </summary>
        private void DownloadFile(string fileName, System.IO.FileInfo newFile, ScpClient scpClient)
        {
            // Download errors are logged as warnings and swallowed, so one missing environment
            // file does not stop the files after it.
            try
            {
                scpClient.Download(fileName, newFile);
            }
            catch (System.Exception e)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get logs from central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, e.Message), e.StackTrace, EventLogEntryType.Warning));
            }
        }

        /// <summary>
        /// Compiles the log file list from the doip file
        /// Apperantly not all log files are present in our doip dir, so we need to crawl it
        /// We use this crawled list for selection of the logfiles we need to download later
        /// </summary>
        /// <param name="todayLogs"></param>
        /// <param name="sshClient"></param>
        /// <returns></returns>
        private List<DateTime> GetHistoryLogList(List<string> todayLogs, SshClient sshClient, int numberOfLogs = int.MaxValue)
        {
            // Also fills todayLogs with the names of files listed under templog, so it must run
            // before GetLogToday. Parse or ssh errors are logged and rethrown, and GetLogs then
            // sets its failure flag.
            if (!Directory.Exists(_doipLogDirectory))
                Directory.CreateDirectory(_doipLogDirectory);

            // Dates on or before this one are dropped as too old.
            DateTime minLoggingTime = new DateTime(2001, 01, 01);

            List<DateTime> historyDates = new List<DateTime>();     // log file endings               

            //list to contain the logs we already have
            List<DateTime> currentDates;

            SshCommand cmd;

            try
            {
                currentDates = getCurrentLogList();

                // The output is split into non-empty lines. A line starting with "/" is a
                // directory header; every other line is an entry of the most recent header.
                cmd = sshClient.RunCommand("/cyladex/system/getlogdiroutput.sh");
                string[] cmdResult = cmd.Result.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                int currentYear = 0, currentMonth = 0;
                bool todayLogFiles = false;

                /* besjonderheden op central :
                 *   in / : de subdirs per jaar
                 *   per jaar : de subdirs per maand (namig MM)
                 *   per maand : de logfiles van de maand per dag zonder bestandsnaam maar met volle datum (logentries)
                 *      volle datum : jjjj-mm-dd
                 *   in /gui_data/templog staan ook logfiles
                 */
                foreach (var itmResult in cmdResult)
                {
                    if (itmResult.StartsWith("/"))
                    {
                        var parts = itmResult.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

                        // A header such as "/cyladex/httpdir/gui_data/2013/07:" splits into 5
                        // parts with a 4-character year in parts[3]. That gives year 2013 and
                        // month 7, after the trailing colon is removed from "07:".
                        if (parts.Length == 5 && parts[3].Length == 4)   //year subdir and month items
                        {
                            todayLogFiles = false;
                            currentYear = int.Parse(parts[3]);
                            currentMonth = int.Parse(parts[4].Replace(":", ""));
                        }
                        else
                            if (parts.Length == 4 && parts[3].Equals("templog:"))
                        {
                            todayLogFiles = true;
                            currentYear = 0;
                            currentMonth = 0;
                        }
                        else
                        {
                            todayLogFiles = false;
                            currentYear = 0;
                            currentMonth = 0;
                        }

                    }
                    else
                    {
                        // The second space-separated token has "doip-" and ".log" removed and is
                        // parsed as the day. A token that is not a number, or a day outside the
                        // month, throws into the catch below.
                        if (currentYear != 0)
                        {
                            //<YEAR>    <FB><BD>  4096 2013-07-17.10:51:22 doip-17.log
                            var logFile = itmResult.Trim().Split(' ')[1];
                            logFile = logFile.Replace("doip-", "");
                            logFile = logFile.Replace(".log", "");
                            var currentDay = int.Parse(logFile);
                            var currentLogDateTime = new DateTime(currentYear, currentMonth, currentDay);
                            // A date is kept only if it is after the minimum date, is not today,
                            // and is not already stored locally. Because the filter checks only
                            // local copies, a date listed twice by the remote is added twice.
                            if (currentLogDateTime.CompareTo(minLoggingTime) > 0 && currentLogDateTime.CompareTo(DateTime.Now.Date) != 0 && !currentDates.Any(x => x == currentLogDateTime))  //skip very old logs and no logs of today
                                historyDates.Insert(0, currentLogDateTime);
                        }
                        else if (todayLogFiles)
                        {
                            todayLogs.Add(itmResult.Trim().Split(' ')[1]);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to retrieve or parse the logs entry list for central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                throw;
            }
            // first we sort all the dates to have the most recent first
            historyDates = historyDates.OrderByDescending(x => x).ToList();
            if (numberOfLogs != int.MaxValue)
            {
                historyDates = historyDates.OrderByDescending(x => x).Take(numberOfLogs).ToList();
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Trimmed down the list of logs to retrieve to {0} amout of log files for central unit {1}", numberOfLogs, _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));
            }

            return historyDates;
        }

        /// <summary>
        /// Gets the doip logs from the central unit to this pc
        /// </summary>
        /// <returns></returns>
        private bool GetDoipHistoryLogs(List<DateTime> historyDates, SshClient sshClient, ScpClient scpClient, LogServiceStatusInfo statusInfo, CancellationToken Token)
        {
            // Progress restarts at 10. Each date adds 99 divided by the count; with 3 dates, each
            // adds 33.
            bool retVal = true;
            statusInfo.Procent = 10;
            if (historyDates.Count > 0)
            {
                double partOfProcent = 99d / historyDates.Count;
                foreach (var historyDate in historyDates)
                {
                    // Cancellation is checked only between dates, so a download already in
                    // progress is not interrupted by the token itself.
                    Token.ThrowIfCancellationRequested();
                    // The result is combined with &= rather than returned early, so one failed
                    // date makes the result false while the remaining dates are still attempted.
                    retVal &= GetHistoryLogs(historyDate, "/cyladex/httpdir", scpClient, statusInfo);
                    statusInfo.Procent += partOfProcent;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the "static" files from the central unit
        /// * cyladex.log 
        /// * jprosoft.run 
        /// * power.log 
        /// * local.ini
        /// * cards.ini
        /// * config.ini
        /// * sensors.ini
        /// * clocks.ini
        /// * lics.ini
        /// * jprosoft.log
        /// * buram.bin
        /// </summary>
        private void GetEnvironmentFiles(SshClient sshClient, ScpClient scpClient, LogServiceStatusInfo statusInfo)
        {
            // Progress runs from 1, goes up by one at four points to 5, and ends fixed at 6.
            // CreateLogZip relies on this value for its share.
            statusInfo.Procent = 1;

            statusInfo.FileName = "cyladex.log";
            DownloadFile("/logs/cyladex.log", new FileInfo(_workDirectory + @"\cyladex.log"), scpClient);

            statusInfo.FileName = "jprosoft.run";
            DownloadFile("/cyladex/jprosoft/jprosoft.run", new FileInfo(_workDirectory + @"\jprosoft.run"), scpClient);

            statusInfo.FileName = "power.log";
            DownloadFile("/cyladex/power.log", new FileInfo(_workDirectory + @"\power.log"), scpClient);

            statusInfo.FileName = "local.ini";
            DownloadFile("/cyladex/jprosoft/local.ini", new FileInfo(_workDirectory + @"\local.ini"), scpClient);
            statusInfo.Procent++;

            statusInfo.FileName = "cards.ini";
            DownloadFile("/cyladex/jprosoft/cards.ini", new FileInfo(_workDirectory + @"\cards.ini"), scpClient);

            statusInfo.FileName = "config.ini";
            DownloadFile("/cyladex/jprosoft/config.ini", new FileInfo(_workDirectory + @"\config.ini"), scpClient);

            statusInfo.FileName = "sensors.ini";
            DownloadFile("/cyladex/jprosoft/sensors.ini", new FileInfo(_workDirectory + @"\sensors.ini"), scpClient);

            statusInfo.FileName = "clocks.ini";
            DownloadFile("/cyladex/jprosoft/clocks.ini", new FileInfo(_workDirectory + @"\clocks.ini"), scpClient);
            statusInfo.Procent++;

            statusInfo.FileName = "lics.ini";
            DownloadFile("/cyladex/jprosoft/lics.ini", new FileInfo(_workDirectory + @"\lics.ini"), scpClient);
            statusInfo.Procent++;

            statusInfo.FileName = "jprosoft.log";
            // These two files go into the "log" subfolder, which GetLogs creates beforehand.
            DownloadFile("/logs/jprosoft.log", new FileInfo(_workDirectory + @"\log\jprosoft.log"), scpClient);
            statusInfo.Procent++;

            statusInfo.FileName = "buram.bin";
            DownloadFile("/temp/buram.bin", new FileInfo(_workDirectory + @"\log\buram.bin"), scpClient);

            // The remote copy of buram.bin is removed after the download attempt, whether or not
            // the download succeeded.
            sshClient.RunCommand("rm /temp/buram.bin");

            statusInfo.Procent = 6;

        }

        /// <summary>
        /// Returns all files in directories and subdirectories
        /// </summary>
        private List<string> GetFiles(string dir, List<string> files)
        {
            // Depth-first: a folder's own files are added before its subfolders'. The same list
            // instance is filled and returned.
            foreach (string fileName in Directory.GetFiles(dir))
            {
                files.Add(fileName);
            }
            foreach (var subdir in Directory.GetDirectories(dir))
            {
                files = GetFiles(subdir, files);
            }
            return files;
        }

        /// <summary>
        /// Get previous logs
        /// </summary>
        private bool GetHistoryLogs(DateTime dt, string basehttp, ScpClient scpClient, LogServiceStatusInfo statusInfo)
        {
            // Builds the remote path (basehttp/gui_data/YYYY/MM/doip-DD.log) and the local path
            // (doipdir\YYYY\MM\doip-DD.log) from the same date. For example, 2013-07-05 gives
            // ".../2013/07/doip-05.log". A file that already exists locally returns true with no
            // download.
            var fileName = String.Format(basehttp + @"/gui_data/{0}/{1}/doip-{2}.log", dt.Year, dt.Month.ToString("00"), dt.Day.ToString("00"));
            var newFileName = String.Format(@"{0}\{1}\{2}\doip-{3}.log", _doipLogDirectory, dt.Year, dt.Month.ToString("00"), dt.Day.ToString("00"));

            //if the file already exists locally, skip it
            if (File.Exists(newFileName))
                return true;

            try
            {
                // The year and month folders are created on demand, because the SCP download does
                // not create local parent folders.
                if (!Directory.Exists(String.Format(_doipLogDirectory + @"\{0}\{1}", dt.Year, dt.Month.ToString("00"))))
                    Directory.CreateDirectory(String.Format(_doipLogDirectory + @"\{0}\{1}", dt.Year, dt.Month.ToString("00")));
                statusInfo.FileName = dt.Year + "-" + dt.Month.ToString("00") + "-" + "doip-" + dt.Day.ToString("00") + ".log";
                scpClient.Download(fileName, new FileInfo(newFileName));
                return true;
            }
            catch (System.Exception exc)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get file {0} from central unit {1}. {2}", fileName, _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                // A partial file is removed so the existence check above does not treat it as
                // complete on the next run.
                if (File.Exists(newFileName)) File.Delete(newFileName);
                return false;
            }
        }

        /// <summary>
        /// Perform all required actions to download logs from Prosoft Galaxy - see documentation (2.8.13.1 Manuele CU2 opvragen van logfiles) 
        /// </summary>
        /// <param name="numberOfLogs">number of logs to get : range : int (>= 0 && <= int.MaxValue) where int.MaxValue means majorly all logs</param>
        /// <returns>
        /// Returns an integer:
        ///     0 : Success, all files downloaded
        ///     1 : Failure, none of the files downloaded
        ///     16 : Some of the files downloaded, partial failure
        ///     24 : History logs could not be downloaded
        /// </returns>
        public int GetLogs(string zipFileName, int numberOfLogs, LogServiceStatusInfo statusInfo)
        {
            // Steps run in a fixed order: clients, environment files, history list (which also
            // yields today's names), today's log, zip, and history download. A failure in one of
            // the middle steps only sets the failure flag; a client failure returns LOG_FAILED at
            // once.
            statusInfo.Procent = 0;

            SshClient sshClient;
            try
            {
                // A new status object is passed on each call, and nothing here reads it
                // afterwards.
                sshClient = _centralConnectionService.GetSshClient(new CentralConnectionStatusInfo());
            }
            catch (Exception exc)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get ssh client available for central unit {0} connection. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                return LOG_FAILED;
            }

            if (!sshClient.IsConnected)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get ssh client available for central unit {0} connection.", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Error));
                return LOG_FAILED;
            }

            ScpClient scpClient;
            try
            {
                scpClient = _centralConnectionService.GetScpClient(new CentralConnectionStatusInfo());
            }
            catch (Exception exc)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get scp client available for central unit {0} connection. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                return LOG_FAILED;
            }


            if (!scpClient.IsConnected)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get scp client available for central unit {0} connection", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Error));
                return LOG_FAILED;
            }

            try
            {
                 
                // Both folders must exist before GetEnvironmentFiles downloads into them.
                if (!Directory.Exists(_workDirectory)) Directory.CreateDirectory(_workDirectory);
                if (!Directory.Exists(_workDirectory + @"\log")) Directory.CreateDirectory(_workDirectory + @"\log");

                sshClient.RunCommand("echo 3PL >> /dev/iocmd");

                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Today logs written to log folder for central unit {0}", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));



                List<DateTime> historyDates = new List<DateTime>();
                List<string> todayLogs = new List<string>();



                // Set by any failing step before the history download. Together with that
                // download's result, it picks the return code.
                bool failure = false;

                //get the env files
                try
                {
                    GetEnvironmentFiles(sshClient, scpClient, statusInfo);
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Successfully to got environment files (ini + jprosoft log) from central unit {0}", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));
                }
                catch (Exception exc)
                {
                    failure = true;
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get environment files (ini + jprosoft log) from central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                }

                //pause to have no conflict when full pocessor use
                System.Threading.Tasks.Task.Delay(2000).Wait();

                try
                {
                    // Must come before GetLogToday, which reads the todayLogs list this call
                    // fills. If it throws, historyDates stays empty and todayLogs may be
                    // incomplete.
                    historyDates = GetHistoryLogList(todayLogs, sshClient, numberOfLogs);
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Successfully compiled log dates list from central unit {0}", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));
                }
                catch (Exception exc)
                {
                    failure = true;
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed compile log dates list from central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                }


                // Get the 'todays log' and subsequent logs                 
                try
                {
                    // GetLogToday catches its own exceptions and returns a bool, so this catch
                    // handles only what escapes it.
                    GetLogToday(todayLogs, "/cyladex/httpdir", scpClient, statusInfo);
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Successfully to get today log from central unit {0}", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));
                }
                catch (Exception exc)
                {
                    failure = true;
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get today log from central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                }

                //get the archived and zip files
                try
                {
                    // This zips what is in the work directory at this moment. The history logs
                    // fetched below are stored in the doip directory, not in this zip.
                    CreateLogZip(zipFileName, sshClient, scpClient, statusInfo);
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Successfully created log zip file for central unit {0}", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));
                }
                catch (Exception exc)
                {
                    failure = true;
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to create log zip file for central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                }


                // The timer gets the token source and both clients through a tuple. After the
                // timeout it cancels the token and disposes the scp client.
                var _tokenSource = new CancellationTokenSource();
        
                var arg = new Tuple<CancellationTokenSource, SshClient, ScpClient>(_tokenSource, sshClient, scpClient);
                var t = new System.Threading.Timer(s_timerCallback, arg, _loghistoryRetrievalTimeout, 1);

                //get the archived logfiles from central and store it on local machine
                try
                {
                    // Passing the token to StartNew also means a token cancelled before the task
                    // starts leaves the task cancelled, and Wait then throws.
                    var task = System.Threading.Tasks.Task.Factory.StartNew(() => GetDoipHistoryLogs(historyDates, sshClient, scpClient, statusInfo, _tokenSource.Token), _tokenSource.Token, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default);


                    task.Wait();

                    // History download ok and no earlier failure gives LOG_SUCCES (0). Ok with an
                    // earlier failure gives LOG_PARTFAILED (16). Not ok with an earlier failure
                    // gives LOG_FAILED (1). Not ok without one gives
                    // LOG_PARTFAILED_REBOOT_REQUIRED (24).
                    if (task.Exception == null && task.IsCompleted && task.Result)
                        return failure ? LOG_PARTFAILED : LOG_SUCCES;
                    return failure ? LOG_FAILED : LOG_PARTFAILED_REBOOT_REQUIRED;
                }
                catch (Exception exc)
                {
                    // A timeout cancellation or a thrown exception reaches here as an
                    // AggregateException from Wait, and is mapped the same way as a false result.
                    _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get logs for central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                    return failure ? LOG_FAILED : LOG_PARTFAILED_REBOOT_REQUIRED;
                }
                finally
                {
                    // The token source and timer are disposed on every path once the task has
                    // ended.
                    _tokenSource.Dispose();
                    t.Dispose();
                }
            }
            catch (System.Exception exc)
            {
                // Reached only by an exception outside the step-level try blocks, such as a folder
                // that cannot be created. Such cases fall through to LOG_FAILED.
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to get logs from central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
            }

            return LOG_FAILED;
        }

        private static void TimeoutCallbackLogic(object obj)
        {
            // Locking the tuple means overlapping timer firings run this one at a time. The
            // IsCancellationRequested check below then turns every firing after the first into a
            // no-op.
            lock (obj)
            {
                var arg = obj as Tuple<CancellationTokenSource, SshClient, ScpClient>;
                if (arg == null) return;
                try
                {
                    if (arg.Item1.IsCancellationRequested) return;

                    // Any exception from cancel callbacks or from disposing the client is
                    // swallowed, because an exception escaping a timer callback would end the
                    // process.
                    arg.Item1.Cancel(true);

                    // because of timeout dispose the scp client to avoid reuse
                    if (arg.Item3.IsConnected)
                        arg.Item3.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Downloads the templog files listed by GetHistoryLogList into one memory stream, then
        /// writes them out as today.log in the work directory. A file that fails is logged and
        /// skipped, and the method returns false.
        /// </summary>
        private bool GetLogToday(List<string> names, string basehttp, ScpClient scpClient, LogServiceStatusInfo statusInfo)
        {
            bool retVal = true;
            try
            {
                string newFileName = _workDirectory + @"\today.log";
                // Any previous today.log has to be deleted first, because FileMode.CreateNew below
                // throws if the file exists.
                if (File.Exists(newFileName)) File.Delete(newFileName);

                using (var ms = new System.IO.MemoryStream())
                {
                    // Names are read from last to first, so the file listed last comes first in
                    // today.log. An empty list produces an empty today.log.
                    for (int i = names.Count - 1; i >= 0; i--)
                    {
                        var fileName = basehttp + "/gui_data/templog/" + names[i];
                        try
                        {
                            statusInfo.FileName = "today.log";
                            // Each download appends at the stream's current position, so the files
                            // are joined end to end.
                            scpClient.Download(fileName, ms);
                        }
                        catch (System.Exception exc)
                        {
                            _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to retrieve the log {0} for central unit {1}. {2}", names[i], _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                            retVal = false;
                        }

                    }

                    using (FileStream file = new FileStream(newFileName, FileMode.CreateNew))
                    {
                        // The stream is rewound because it was left at its end after the
                        // downloads; without this, CopyTo would write nothing.
                        ms.Position = 0;
                        ms.CopyTo(file);
                    }
                }
            }
            catch (Exception exc)
            {
                _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Failed to retrieve the logs of today for central unit {0}. {1}", _centralConnectionService.ProsoftCentralUnitId, exc.Message), exc.StackTrace, EventLogEntryType.Error));
                retVal = false;
            }

            if (retVal) _relayLogStream.OnNext(new LogEntry(be.cyladex.nbtbase.classes.Origin.Client, "GetLogs", GetType().Name, string.Format("Successfully retrieved todays logs for central unit {0}", _centralConnectionService.ProsoftCentralUnitId), EventLogEntryType.Information));
            return retVal;

        }



    }
}
