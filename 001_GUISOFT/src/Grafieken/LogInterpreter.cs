/*
 * Downloads daily log files from a central unit over HTTP, keeps them on disk under the unit's
 * serial number, and turns them into per-address aggregate files. The constructor starts a log
 * thread that resolves the serial number, starts an interpreter thread when log harvesting is
 * enabled, downloads each listed past day newer than the stored progress date, and then polls
 * today's temporary logs every 15 minutes to fill mLogsToday and refresh matching popups. Each
 * downloaded day is written twice: into a year\month archive and into a temp folder that
 * InterpreteLogs drains into all, daily and monthly files under devices. The two threads
 * coordinate through that temp folder, the dates.log progress marker and Thread.Interrupt. Stop
 * sets mStop before it interrupts both threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.logger;
using be.cyladex.sifcommunication;
using System.Threading;
using System.IO;
using Cyladex.SmartLogic;
using System.Net;
using System.Xml.Serialization;
using GUISOFT.Classes;
using System.Windows;
using System.Xml.Schema;
using GUISOFT.PopUpPanels;
using GUISOFT.Windows;
using be.cyladex.nbtbase.classes;
using System.Management;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// Each instance serves one central unit and starts network and disk work from its constructor,
    /// so Stop is needed to end its threads. mLogsToday is replaced by the log thread while other
    /// code may read it, and the swap happens inside a lock on the old list instance.
    /// </summary>
    public class LogInterpreter
    {
        /// <summary>
        /// Result slot for the WebClient completion callback. Client_DownloadDataCompleted stores
        /// the downloaded bytes here, or null on error, and DownloadData reads and clears it after
        /// its wait loop. Because of this, only one download can be in flight at a time.
        /// </summary>
        private byte[] mTotaalOverbodigeArrayWareHetNietDatDeSynchroneDownloadDataNietTeStoppenIs;
        /// <summary>
        /// Holds the filtered V, Q and S lines from today's temporary logs on the central unit. It
        /// is rebuilt on each 15-minute poll, and the whole list object is replaced rather than
        /// edited when the line count changes.
        /// </summary>
        public List<String> mLogsToday = new List<string>();

        /// <summary>
        /// Per-serial root folder under STORE_DIR\CYLADEX\LOGS. It stays empty until the serial
        /// number is resolved, and temp, devices, dates.log and the year\month archive are all
        /// built under it.
        /// </summary>
        internal string mLogDir = "";
        /// <summary>
        /// Last seen on/off state and its time for each full "a,b,c" address string. The counter
        /// calculation uses it to carry a device's state across day and file boundaries. It is held
        /// in memory only and starts empty for each instance.
        /// </summary>
        internal SortedList<string, StateObject> mLastDeviceStates = new SortedList<string, StateObject>();
        public string mSerialNumber;
        public int mCentralNumber;
        private Thread mLogThread;
        private Thread mInterPreteLogThread;
        private GuiWindow mWindow;
        public Cyladex.SmartLogic.TTCentrale mCentrale;

        /// <summary>
        /// Completion flag shared with the download callback. DownloadData clears it before each
        /// request and polls it every 500 ms.
        /// </summary>
        private bool mCurrentLogFileReceived = true;
        private WebClient mWebClient;
        /// <summary>
        /// Set by Stop and checked by the loops of both threads and by DownloadData, so each of
        /// them can give up early.
        /// </summary>
        private bool mStop = false;

        /// <summary>
        /// Its mSensors table decides whether a type-20 address gets daily and monthly files, and
        /// which sensor type drives the aggregation.
        /// </summary>
        private Installation mInstallation;

        //---------------------------------------------------------------------
        // Public methods
        //---------------------------------------------------------------------
        public LogInterpreter(GuiWindow win, int cenNr, TTCentrale cen, Installation inst)
        {
            // The thread is started last, so every field it reads (mCentrale, mInstallation,
            // mWindow) is already assigned.
            mWindow = win;
            mCentrale = cen;
            mCentralNumber = cenNr;
            mInstallation = inst;            

            mLogThread = new Thread(GetLogs);
            mLogThread.Name = "Log Thread " + mCentralNumber;
            mLogThread.Start();
        }

        /// <summary>
        /// mStop is set first so that any loop woken by the interrupts sees it and exits. The
        /// interpreter thread is interrupted and given 2 s, then the log thread is interrupted and
        /// given 20 s, which is long enough for a DownloadData poll to see mStop and cancel. A log
        /// thread still alive after that is only logged, not aborted.
        /// </summary>
        public void Stop()
        {            
            mStop = true;

            if (mLogThread != null && mLogThread.IsAlive)
            {
                if (mInterPreteLogThread != null && mInterPreteLogThread.IsAlive)
                {
                    mInterPreteLogThread.Interrupt();
                    mInterPreteLogThread.Join(2000);
                }
                mLogThread.Interrupt();
                mLogThread.Join(20000);
                if (mLogThread.IsAlive)
                {
                    TTLogger.Log("failed to stop LogThread");   
                }
            }          
        }

        //---------------------------------------------------------------------
        // Private methods
        //---------------------------------------------------------------------
        /*
         yearmonth
            devices
                A_Subnet_Number
                    A_Subnet_Number-all.log
                        all log sorted by                        
                    A_Subnet_Number-daily.log
                        sorted all logs to self daysummery
                    A_Subnet_Number-monthly.log
                        sorted all daily record to self per month (sum and minimum)
         */

        /*
         download all logs 
         monitor for log changes
         * 
         if new logs
         * parse logs
         
         * for new logs add adres
         * on any change:
            * load current checked logs in dictionary
                * open log add all new entries sorted to file.all
                * replace log in dictionair
        */
        private void GetLogs()
        {
            // basehttp is the prefix of every request in this method and is also passed to the
            // per-day GetLogs. With mPortNr 8000, for example, it ends in ":8003".
            String basehttp = mCentrale.mIpAddress;
            //check if http is given if not add it
            if (!basehttp.StartsWith("http://")) basehttp = "http://" + basehttp;
            //set default port to LogListenPort ( porten naar port gebruiker + 3)
            basehttp += ":" + (mCentrale.mPortNr + 3);

            //GET SERIAL NR -----------------------------------------------------
            while (true)
            {
                // This loop retries once a minute until the serial is parsed and the folders
                // exist, so nothing below runs before mLogDir is valid. An interrupt during the
                // one-minute wait ends the thread.
                try
                {
                    HttpWebRequest wrGETURL;
                    wrGETURL = (HttpWebRequest)WebRequest.Create(basehttp+"/cgi-bin/serialnr.cgi");
                    wrGETURL.Proxy = new WebProxy();
                    String result = null;
                    using (HttpWebResponse response = (HttpWebResponse)wrGETURL.GetResponse())
                    {
                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                    // The serial is the line directly after a line equal to "SerialNumber;". If
                    // that marker is the last line, n + 1 is out of range, so the attempt lands in
                    // the catch and is retried a minute later.
                    String[] resultparsed = result.Split('\n');

                    for (int n = 0; n < resultparsed.Length; n++)
                    {
                        if (resultparsed[n] == "SerialNumber;")
                        {
                            mSerialNumber = resultparsed[n + 1];
                            break;
                        }
                    }

                    // A stop that arrives after the serial request returns before any folder is
                    // created.
                    if (mStop) return;
                    String logRoot = App.STORE_DIR + @"\CYLADEX\LOGS\";
                    String logDir = logRoot + mSerialNumber;
                    // The serial becomes a folder name, so it must resolve inside the LOGS root. A
                    // value containing "..\" segments that leave the root throws, and that counts
                    // as a failed attempt.
                    if (!IsInsideFolder(logRoot, logDir))
                        throw new IOException("Invalid serial number received from central unit");
                    mLogDir = logDir;
                    //maak Temp directory aan voor de tijdelijke logs
                    if (!Directory.Exists(mLogDir))
                        Directory.CreateDirectory(mLogDir);
                    // temp is the hand-over folder: per-day downloads land here and InterpreteLogs
                    // deletes each file once it has been handled.
                    if (!Directory.Exists(mLogDir + "\\temp"))
                        Directory.CreateDirectory(mLogDir + "\\temp");                                        
                }
                catch (Exception)
                {
                    // A stop during a failed attempt exits without logging the failure.
                    if (mStop) return;
                    TTLogger.Log("Failed to get Serial number from central unit");
                    //WACHT EEN MINUUT EN PROBEER TERUG
                    try
                    {
                        Thread.Sleep(60000);
                    }
                    catch (ThreadInterruptedException)
                    {
                        return;
                    }
                    continue;
                }

                //thread maken en starten om logs te verwerken
                //if(logharvesting enabled)
                if (!WorkspaceContext.Current.CurrentSettings.EnableLogHarvesting) return;
                //maak thread die logs verwerkt
                mInterPreteLogThread = new Thread(InterpreteLogs);
                // This is reached only with log harvesting enabled; otherwise the thread has
                // already returned after creating the folders, without downloading anything. The
                // interpreter gets the folder as its start argument, sleeps while temp is empty,
                // and is woken by Interrupt from this thread.
                mInterPreteLogThread.Start(mLogDir);
                break;
            }
            
            //try to get logdates from file on  drive if failed set date to 2001-01-01 (eerste dag log)
            DateTime logdate = new DateTime(2001, 1, 1);
            // dates.log is accepted only with exactly four lines framed by "TT", and its third
            // line must be year-month-day as WriteLogDates writes it. The second line must parse
            // as an integer. Any parse error leaves the default start date in place.
            try
            {
                if (File.Exists(mLogDir + @"\dates.log"))
                {
                    String[] lines = File.ReadAllLines(mLogDir + @"\dates.log");
                    if (lines.Length == 4 && lines[0] == "TT" && lines[3] == "TT")
                    {
                        int version = Int32.Parse(lines[1]);
                        String[] l = lines[2].Split('-'); ;
                        logdate = new DateTime(Int32.Parse(l[0]), Int32.Parse(l[1]), Int32.Parse(l[2]));
                    }
                }
            }
            catch (Exception)
            { //inform that log date will be set to 2001-01-01
                TTLogger.Log("Failed to get dates from disk");
            }

            //create list with dates that have to be loaded
            List<DateTime> mLogsToLoad = new List<DateTime>();
            //Haal lijst van logs op
            try
            {
                HttpWebRequest wrGETURL;
                wrGETURL = (HttpWebRequest)WebRequest.Create(basehttp + "/cgi-bin/logdir.cgi");
                wrGETURL.Proxy = new WebProxy();
                String result = null;
                using (HttpWebResponse response = (HttpWebResponse)wrGETURL.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        result = sr.ReadToEnd();
                    }
                }
                // Lines starting with "<" or blank are skipped. A line starting with "/" is a
                // folder header that sets the current year and month, and any other line is a file
                // in that folder. A header with five non-empty "/" parts takes the year from part
                // 4 and the month from the first two characters of part 5, so "/a/b/c/2023/05:"
                // gives 2023 and 5. Any other header resets year to 0, and that header's files are
                // ignored.
                String[] resultparsed = result.Split('\n');

                int year = 0;
                int month = 0;
                for (int n = 0; n < resultparsed.Length; n++)
                {
                    try
                    {
                        if (resultparsed[n].Trim().StartsWith("<") || resultparsed[n].Trim().Equals(""))
                            continue;
                        if (resultparsed[n].StartsWith("/"))
                        {
                            String[] elementen = resultparsed[n].Split(new String[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            if (elementen.Length == 5)
                            {
                                year = Int32.Parse(elementen[3]);
                                month = Int32.Parse(elementen[4].Remove(2));
                            }
                            else
                            {
                                year = 0;
                                month = 0;
                            }
                        }
                        else
                        {
                            if (year == 0) continue;
                            // The day is the second space-separated token with "doip-" and ".log"
                            // removed, so "x doip-07.log" gives 7. Bad lines are swallowed by the
                            // inner catch, so one malformed entry does not stop the rest.
                            String l = resultparsed[n].Trim().Split(' ')[1];
                            l = l.Replace("doip-", "");
                            l = l.Replace(".log", "");
                            int day = Int32.Parse(l);
                            DateTime dt = new DateTime(year, month, day);
                            // A day is queued only if it is after the stored progress date and is
                            // not today; today is left to the templog polling further down.
                            // Inserting at index 0 reverses the listing order, so downloads run
                            // from the last listed day back to the first.
                            if (dt.CompareTo(logdate) > 0 && dt.CompareTo(DateTime.Now.Date) != 0)
                                mLogsToLoad.Insert(0, new DateTime(year, month, day));
                        }
                    }
                    catch (Exception)
                    { //nothing
                    }
                }
            }
            catch (Exception)
            {
                TTLogger.Log("Failed to get list of log files");
            }

            //voor elke log datum log downloaden
            try
            {
                // Each day is downloaded and then written to dates.log, which also wakes the
                // interpreter. mStop is checked before and after the download. The date left in
                // dates.log is the last one processed in this loop's order, and the next start
                // reads it back as logdate.
                foreach (DateTime dt in mLogsToLoad)
                {
                    if (mStop) return;
                    GetLogs(dt, basehttp);
                    if (mStop) return;
                    WriteLogDates(dt);
                }
                // This wakes the interpreter once more in case it went back to sleep before the
                // last temp file appeared. It also runs when no day was queued.
                mInterPreteLogThread.Interrupt();
            }
            catch (Exception xep)
            {
                TTLogger.Log("failed toe get the logs (loop) msg:" + xep.Message);
            }
            //Thread definitie die om de 15 minuten de logs voor vandaag downloaad
            try
            {
                // The loop repeats every 15 minutes (900000 ms) until mStop is set. logsresetted
                // lets yesterday's full log be fetched only once while the hour is 4. It is
                // cleared once the hour is 6, so with 15-minute cycles the fetch happens once per
                // day.
                bool logsresetted = false;
                while (!mStop)
                {                    
                    DateTime now = DateTime.Now;
                    //store logs from yesterday on 4h in the morning
                    if (!logsresetted && now.Hour == 4)
                    {
                        // Yesterday goes through the same per-day GetLogs. It is then recorded
                        // with WriteLogDates, which also wakes the interpreter to process it.
                        DateTime yesterday = now.Subtract(new TimeSpan(1, 0, 0, 0)).Date;
                        GetLogs(yesterday, basehttp);
                        WriteLogDates(yesterday);
                        logsresetted = true;
                    }
                    else if (now.Hour == 6) logsresetted = false;

                    // The list starts empty each cycle, so the shared list is always a full
                    // rebuild from the templog files currently listed.
                    List<string> mLogsTodayTmp = new List<string>();
                    try
                    {
                        HttpWebRequest wrGETURL;
                        wrGETURL = (HttpWebRequest)WebRequest.Create(basehttp + "/cgi-bin/templogdir.cgi");
                        wrGETURL.Proxy = new WebProxy();
                        String result = null;
                        using (HttpWebResponse response = (HttpWebResponse)wrGETURL.GetResponse())
                        {
                            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                            {
                                result = sr.ReadToEnd();
                            }
                        }
                        String[] resultparsed = result.Split('\n');

                        // Files are taken only from the first header that has four "/" parts and
                        // whose last part is "templog:", and reading stops at the next header.
                        // Each file's second non-empty space token becomes a URL under
                        // /gui_data/templog/, and its interpretable lines are appended to the
                        // temporary list.
                        bool found = false;
                        for (int n = 0; n < resultparsed.Length; n++)
                        {
                            // A stop here returns from the whole log thread, not only from this
                            // listing.
                            if (mStop) return;
                            if (resultparsed[n].Trim().StartsWith("<") || resultparsed[n].Trim().Equals(""))
                                continue;
                            if (resultparsed[n].StartsWith("/"))
                            {
                                if (found) break;                                

                                String[] elementen = resultparsed[n].Split(new String[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                if (elementen.Length == 4 && elementen[3].Equals("templog:"))
                                {
                                    found = true;
                                }
                            }
                            else
                            {
                                if (found)
                                {
                                    String l = basehttp + "/gui_data/templog/" + resultparsed[n].Split(new String[] { " " }, StringSplitOptions.RemoveEmptyEntries)[1];
                                    mLogsTodayTmp = GetLogsToday(l, mLogsTodayTmp);
                                }

                            }
                        }
                        // The shared list is replaced only when the number of lines changed, so
                        // equal counts with different content trigger no refresh. Popups whose key
                        // has mFnc 216 and mNr 112 are refreshed through the window's Dispatcher,
                        // so RefreshData runs on the UI thread instead of this log thread.
                        if(mLogsTodayTmp.Count != mLogsToday.Count){                            
                            // The lock is taken on the old list, which is cleared before the field
                            // is pointed at the new one. Code that locks the field after the swap
                            // locks the new list instead.
                            lock (mLogsToday)
                            {
                                mLogsToday.Clear();
                                mLogsToday = mLogsTodayTmp;
                            }                            

                            foreach (List<PopUpPanel> dicit in mWindow.mPopupPanels)
                            {
                                foreach (PopUpPanel p in dicit)
                                {                                    
                                    if (p.GetKey().mFnc == 216 && p.GetKey().mNr == 112)
                                    {                                        
                                        mWindow.Dispatcher.BeginInvoke(new NullHandler(p.RefreshData), null);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failed poll is only logged; the loop still sleeps and tries again on
                        // the next cycle.
                        TTLogger.Log("failed to read log files for today (" + now.ToShortDateString() + " " + now.ToShortTimeString() + ")");
                    }

                    try
                    {
                        TTLogger.Flush();
                        // TTLogger is flushed once per cycle. An interrupt during the sleep
                        // restarts the cycle at once, and the while condition then checks mStop.
                        Thread.Sleep(900000);
                    }
                    catch (ThreadInterruptedException)
                    {//restart direct                        
                    }
                }
            }
            catch (Exception e)
            {
                TTLogger.Log("Exception while reading today log msg:" + e.Message );
            }
        }
        /// <summary>
        /// Both paths are resolved to absolute form and given exactly one trailing backslash before
        /// a case-insensitive prefix test. So "LOGS\ABC" is inside "LOGS" while "LOGS2\ABC" is not,
        /// and a path equal to the root also counts as inside.
        /// </summary>
        private static bool IsInsideFolder(String baseDir, String path)
        {
            String root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + "\\";
            String full = Path.GetFullPath(path).TrimEnd('\\', '/') + "\\";
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the URL from zero-padded month and day, so day 7 of month 3 becomes
        /// /gui_data/&lt;year&gt;/03/doip-07.log. A null from DownloadData (failure, timeout or
        /// stop) is logged and nothing is written. Write errors are logged too, and in both cases
        /// the caller still records the day in dates.log.
        /// </summary>
        private void GetLogs(DateTime dt, String basehttp)
        {
            try
            {
                String url = basehttp + "/gui_data/" + dt.Year + "/"+ dt.Month.ToString("00")+ "/doip-" + dt.Day.ToString("00") + ".log"; ;

                TTLogger.Log("Get log file from = " + basehttp + ", for date = " + dt.ToShortDateString());
                byte[] fileData = DownloadData(url);
                if (mStop) return;
                if (fileData != null)
                {
                    // Free space is checked, and the oldest month possibly removed, before the new
                    // bytes are written.
                    CheckDiskSpace(fileData.LongLength);

                    //saveFile
                    File.WriteAllBytes(mLogDir + @"\temp\" + dt.Year + "_" + dt.Month.ToString("00") + "_doip-" + dt.Day.ToString("00") + ".log", fileData);

                    // The temp copy written just above, named <year>_<MM>_doip-<dd>.log, is
                    // consumed and deleted by InterpreteLogs, which reads the date back out of
                    // that name. This archive copy under <year>\<MM>\ stays and is what ResetLogs
                    // and CheckDiskSpace work on. The temp copy is written first, so the
                    // interpreter can see it before the archive copy exists.
                    if (!Directory.Exists(mLogDir + @"\" + dt.Year + @"\" + dt.Month.ToString("00")))
                        Directory.CreateDirectory(mLogDir + @"\" + dt.Year + @"\" + dt.Month.ToString("00"));
                    File.WriteAllBytes(mLogDir + @"\" + dt.Year + @"\" + dt.Month.ToString("00") + @"\doip-" + dt.Day.ToString("00") + ".log", fileData);                                      
                }
                else TTLogger.Log("No log data received for : " + basehttp + ", date = " + dt.ToShortDateString());
            }
            catch (Exception)
            {
                TTLogger.Log("Failed to receive log file for: " + basehttp + ", date = " + dt.ToShortDateString());
            }
        }
        /// <summary>
        /// Rebuilds the aggregate files: the devices tree is deleted recursively and every archived
        /// day file is copied back into temp under the temp naming pattern. InterpreteLogs
        /// reprocesses them when it next wakes. Any failure, such as a missing devices folder or a
        /// name already in temp (File.Copy does not overwrite), ends the reset at that point.
        /// mLastDeviceStates is not cleared here.
        /// </summary>
        public void ResetLogs()
        {
            try
            {
                Directory.Delete(mLogDir + @"\devices", true);
                //Move all log files
                DateTime startdate = new DateTime();

                // Years from 2000 through the current year and month folders 0 to 12 are probed,
                // and only folders that exist are read.
                for (int yint = 2000; !(yint > DateTime.Now.Year); yint++)
                {
                    for (int i = 0; !(i > 12); i++)
                    {
                        String y = yint.ToString("00");
                        String m = i.ToString("00");
                        if (Directory.Exists(mLogDir + @"\" + y + @"\" + m + @""))
                        {
                            String[] files = Directory.GetFiles(mLogDir + @"\" + y + @"\" + m + @"");
                            foreach (String file in files)
                            {
                                // The day comes from the last six characters of the path:
                                // "...doip-07.log" ends in "07.log", which becomes "07".
                                String d = file.Substring(file.Length - 6, 6);
                                d = d.Replace(".log", "");
                                File.Copy(file, mLogDir + @"\temp\" + y + "_" + m + "_doip-" + d + ".log");
                                startdate = new DateTime(yint, i, Convert.ToInt16(d));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TTLogger.Log("Failed to resetlogs msg:" + e.Message);
            }
        }

        /// <summary>
        /// Appends to the list it is given and returns that same list. If the download returns
        /// null, the MemoryStream constructor throws; the error is logged and the list comes back
        /// unchanged. A stop right after the download also returns the list unchanged.
        /// </summary>
        private List<String> GetLogsToday(String url,  List<String> logstoday)
        {
            try
            {
                byte[] fileData = DownloadData(url);
                if (mStop) return logstoday;
                using (MemoryStream ms = new MemoryStream(fileData))
                {
                    using (StreamReader sw = new StreamReader(ms))
                    {
                        //per line interpreteren                            
                        while ( !sw.EndOfStream)
                        {
                            String l = sw.ReadLine();
                            //only interpretable logs
                            if (l != null && !l.Trim().Equals("") && (l.Contains(";L;V;") || l.Contains(";L;Q;") || l.Contains(";L;S;")))
                                logstoday.Add(l);
                        }
                    }
                }
            }
            catch (Exception)
            {
                TTLogger.Log("Failed to receive log file for today ");
            }

            return logstoday;
        }

        /// <summary>
        /// Wraps the asynchronous WebClient download in a wait that can be abandoned when mStop is
        /// set. After more than 200 polls of 500 ms (about 100 s) the request is cancelled and
        /// restarted. retry passes 2 only at the fourth timeout, so up to four attempts (about 400
        /// s) are made. It returns the bytes left by the callback, or null when cancelled, failed
        /// or timed out.
        /// </summary>
        private byte[] DownloadData(String url)
        {
            try
            {
                // The flag is cleared before the request starts, so only this request's completion
                // can end the wait.
                mCurrentLogFileReceived = false;
                mWebClient = new WebClient();                
                mWebClient.DownloadDataCompleted += Client_DownloadDataCompleted;
                mWebClient.DownloadDataAsync(new Uri(url));
                int sleeptime = 0;
                int retry = 0;
                while (!mCurrentLogFileReceived)
                {
                    try
                    {
                        Thread.Sleep(500);
                        sleeptime++;
                    }
                    catch (ThreadInterruptedException e)
                    {}

                    // An interrupt during the sleep is swallowed and does not count toward the
                    // timeout. This check is what lets Stop end the wait.
                    if (mStop)
                    {
                        mWebClient.CancelAsync();
                        break;
                    }

                    if (sleeptime > 200)
                    {
                        // A cancelled request raises the completion event with Cancelled set,
                        // which the handler ignores. The flag therefore stays false and the loop
                        // waits for the restarted request.
                        mWebClient.CancelAsync();
                        if (retry > 2)
                        {
                            break;
                        }
                        mWebClient.DownloadDataAsync(new Uri(url));
                        retry++;
                        sleeptime = 0;
                    }
                }
                //read results and delete event if succesfull
                byte[] fileData = mTotaalOverbodigeArrayWareHetNietDatDeSynchroneDownloadDataNietTeStoppenIs;
                // The slot is cleared after reading so the next download cannot return these
                // bytes. The handler is detached before Dispose so this client's events no longer
                // reach the class.
                mTotaalOverbodigeArrayWareHetNietDatDeSynchroneDownloadDataNietTeStoppenIs = null;
                mWebClient.DownloadDataCompleted -= Client_DownloadDataCompleted;
                mWebClient.Dispose();
                
                return fileData;
            }
            catch (Exception e)
            {
                // The URL is appended directly after the message text. null is returned, and
                // callers treat it as no data.
                String msg = "Error while downloading data";
                if (url != null)
                    msg += url;
                else msg += ": null";
                TTLogger.Log(msg);
                return null;
            }
        }

        /// <summary>
        /// This can run on a thread other than the log thread. Cancelled completions are ignored.
        /// Reading e.Result throws when the download failed, so the slot becomes null. The flag is
        /// set last, after the slot, so DownloadData finds the result in place once it sees the
        /// flag.
        /// </summary>
        private void Client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Cancelled) return;

            try
            {
                mTotaalOverbodigeArrayWareHetNietDatDeSynchroneDownloadDataNietTeStoppenIs = e.Result;
            }
            catch (Exception ex)
            {
                mTotaalOverbodigeArrayWareHetNietDatDeSynchroneDownloadDataNietTeStoppenIs = null;
            }
            
            mCurrentLogFileReceived = true;
        }

        /// <summary>
        /// Overwrites the progress marker that GetLogs reads at start: four lines "TT", "1",
        /// year-MM-dd and "TT". It then interrupts the interpreter thread so the temp file just
        /// written gets processed.
        /// </summary>
        private void WriteLogDates(DateTime fd)
        {
            try
            {
                String[] lines = new String[4];
                lines[0] = "TT";
                lines[1] = "1";
                lines[2] = fd.Year + "-" + fd.Month.ToString("00") + "-" + fd.Day.ToString("00");
                lines[3] = "TT";
                File.WriteAllLines(mLogDir + @"\dates.log", lines);
                mInterPreteLogThread.Interrupt();
            }
            catch (Exception e)
            {
                TTLogger.Log("Failed to set Logdate to " + fd.ToShortDateString() + " msg=" + e.Message);
            }
        }

        /// <summary>
        /// Reads the free space of the drive holding mLogDir through WMI. The device id is the
        /// root, such as "C:\", with its backslash removed. Clean-up starts when free space is
        /// under 100 times the incoming size; for example, a 200,000-byte file triggers it below
        /// 20,000,000 bytes. Each call removes at most one month folder, the oldest, and any
        /// exception ends the clean-up silently.
        /// </summary>
        private void CheckDiskSpace(long size)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(mLogDir);
                ManagementObject mo = new ManagementObject("win32_logicaldisk.deviceid=\"" + dir.Root.ToString().Replace("\\", "") + "\"");
                mo.Get();
                long free = long.Parse(mo["FreeSpace"].ToString());
                if (free < 100 * size)
                {
                    TTLogger.Log("Disk almost full, deleting eldest logs");
                    // The wait has no time limit and runs on the log thread. An interrupt while
                    // mStop is set returns; other interrupts keep it waiting.
                    while (Directory.GetFiles(mLogDir + @"\temp").Length != 0)
                    {
                        //wait until all logs are processed
                        try
                        {
                            Thread.Sleep(500);
                        }
                        catch (ThreadInterruptedException e)
                        {
                            if (mStop) return;
                        }
                    }
                    TTLogger.Log("Getting eldest logyear");
                    DateTime startdate;

                    // The oldest year is the smallest numeric subfolder of mLogDir; non-numeric
                    // folders such as temp and devices fail to parse and are skipped. int.MaxValue
                    // means no year folder was found, and then nothing is deleted.
                    int year = getEldestDir(mLogDir);
                    if (year != int.MaxValue)
                    {
                        TTLogger.Log("Getting eldest log month");
                        int month = getEldestDir(mLogDir + "\\" + year);
                        if (month != int.MaxValue)
                        {
                            // Device-file lines before the first day of the month after the oldest
                            // one are pruned. For example, oldest month 12 of year Y gives January
                            // 1 of Y + 1.
                            if (month == 12)
                                startdate = new DateTime(year + 1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            else startdate = new DateTime(year, month + 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        }
                        else
                        { // no months in this year delete it and just check diskspace
                            // The non-recursive Delete removes only an empty year folder. The
                            // check then runs again and picks the next oldest year if space is
                            // still short.
                            Directory.Delete(mLogDir + "\\" + year);
                            CheckDiskSpace(size);
                            return;
                        }
                        TTLogger.Log("Deleting logs: " + year + "\\" + month);
                        // Device files are pruned first, then the archived month folder is deleted
                        // recursively. A month-12 folder also takes its year folder, because no
                        // earlier month is left in that year.
                        DeleteOlderFromLog(startdate, mLogDir + @"\devices");

                        Directory.Delete(mLogDir + "\\" + year + "\\" + month.ToString("00"), true);
                        if (month == 12)
                            Directory.Delete(mLogDir + "\\" + year, true);
                    }
                }
            }
            catch (Exception e)
            { //can't check if diskspace is full
            }
        }

        /// <summary>
        /// Returns the smallest subfolder name that parses as an integer, so "03" counts as 3. It
        /// returns int.MaxValue when no name parses or the folder cannot be listed.
        /// </summary>
        private int getEldestDir(String parentDir)
        {
            int eldest = int.MaxValue;
            try
            {
                TTLogger.Log("Getting eldest from: " + parentDir);
                String[] dirs = Directory.GetDirectories(parentDir); 
                foreach (String dir in dirs)
                {
                    try
                    {
                        DirectoryInfo info = new DirectoryInfo(dir);
                        TTLogger.Log("checking if " + info.Name + " is older than " + eldest);
                        int number = Int32.Parse(info.Name);
                        if (number < eldest)
                            eldest = number;
                    }
                    catch (Exception e)
                    {//nothing
                    }
                }
                TTLogger.Log("returning " + eldest + " as eldest");
            }
            catch (Exception e)
            {
                TTLogger.Log("Exception while getting eldest log");
            }
            return eldest;
        }

        /// <summary>
        /// Walks the tree depth-first and rewrites each file, keeping only lines whose first field,
        /// read as milliseconds since the Unix epoch in UTC, is not before startDate. Each file is
        /// deleted and rewritten 500 ms later with the kept lines, which can leave it empty. A line
        /// whose first field is not a number throws and stops the remaining files of that folder.
        /// </summary>
        private void DeleteOlderFromLog(DateTime startDate, String path)
        {
            //filestructure: devices\{adres}\{adres}-date-daily.log                    

            try
            {
                TTLogger.Log("Deleting logs older than " + startDate.ToShortDateString() + " from " + path);
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                String[] dirs = Directory.GetDirectories(path);
                foreach (String dir in dirs)
                {
                    DeleteOlderFromLog(startDate, dir);
                }
                String[] files = Directory.GetFiles(path);
                foreach (String file in files)
                {
                    List<String> logs = new List<string>();

                    String[] lines = File.ReadAllLines(file);
                    for (int n = 0; n < lines.Length; n++)
                    {
                        String[] bits = lines[n].Split(';');
                        // DateTime comparison uses ticks only, so the UTC kind on both sides does
                        // not change the result. A line exactly at startDate is kept.
                        DateTime updatetime = dt.AddMilliseconds(long.Parse(bits[0]));
                        if (!(updatetime.CompareTo(startDate) < 0))
                            logs.Add(lines[n]);
                    }

                    File.Delete(file);
                    Thread.Sleep(500);
                    File.WriteAllLines(file, logs);
                }
            }
            catch (Exception es)
            {
                TTLogger.Log("Exception while deleting older logs");
            }
        }

        /// <summary>
        /// Only writes a log message; neither thread is paused.
        /// </summary>
        internal void Pauze()
        {
            TTLogger.Log("SD Card action on Central unit busy");
        }

        /// <summary>
        /// Temp files are handled oldest first by creation time, so days are merged into the device
        /// files in the order they were written. Each file is deleted after InterpreteLogFile
        /// returns, even when interpretation failed, because that method catches its own errors.
        /// With temp empty the thread sleeps until WriteLogDates, the end of the catch-up loop or
        /// Stop interrupts it.
        /// </summary>
        private void InterpreteLogs(Object dir)
        {
            while (!mStop)
            {
                try
                {
                    DirectoryInfo d = new DirectoryInfo(dir + "\\temp");
                    FileSystemInfo[] fsi = d.GetFileSystemInfos();
                    if (fsi.Length != 0)
                    {
                        var files = from f in fsi orderby f.CreationTime select f;
                        fsi = files.ToArray();
                        for (int n = 0; n < fsi.Length; n++)
                        {
                            InterpreteLogFile(fsi[n].FullName, dir + @"\devices");
                            File.Delete(fsi[n].FullName);
                            if (mStop) break;
                        }
                    }
                    else
                    {
                        try
                        {
                            Thread.Sleep(Timeout.Infinite);
                        }
                        catch (ThreadInterruptedException e)
                        {
                        }
                    }
                }
                catch (Exception e)
                {
                    TTLogger.Log("Exception in Log Interpreter thread msg:" + e.Message );
                }
            }
        }
        /// <summary>
        /// Handles one day file in stages. Valid lines are grouped by address and appended to that
        /// address's all.log. For aggregated types, daily.log is updated and monthly.log rebuilt.
        /// Finally, devices last known as on that have no lines in this file are credited a full
        /// day. Fields split on ';' are [0] milliseconds since the Unix epoch, [1] "L", [2] kind,
        /// [3] address "a,b,c", [4] value and [5] a second value.
        /// </summary>
        private void InterpreteLogFile(String fromPath, String toPath)
        {
            try
            {
                String[] lines = null;
                int retry = 0;
                // An IOException, for example from a file still open elsewhere, is retried up to
                // 20 times 500 ms apart (about 10 s). If every attempt fails, the method returns
                // without writing anything.
                while (retry < 20)
                {
                    try
                    {
                        retry++;
                        lines = File.ReadAllLines(fromPath);
                        break;
                    }
                    catch (IOException e)
                    {
                        //wait 0.5sec
                        try
                        {
                            Thread.Sleep(500);
                        }
                        catch (ThreadInterruptedException f)
                        {
                        }
                    }
                }
                if (lines == null) return;
                    //gegevens per adres afsplitsen en plaatsen in een dictionairy
                    //key is adres (subnet,type,nr)
                    SortedList<String, List<String>> perAdres = new SortedList<string, List<string>>();
                for (int n = 0; n < lines.Length; n++)
                {
                    String[] bits = lines[n].Split(';');//"time;LF;LV;address;value;
                    // Kinds V and Q are kept for any address, and S only when the middle address
                    // part is 1, 2, 6, 15 or 103. B is kept only with exactly six fields, and T
                    // and any other kind are dropped. A line with too few fields or an unparsable
                    // address part is dropped as well.
                    if (bits.Length > 1 && bits[1] == "L")
                    {
                        bool valid = false;
                        String[] adres = null;
                        try
                        {
                            adres = bits[3].Split(',');
                            switch (bits[2])
                            {
                                case "V":
                                case "Q":
                                    valid = true;
                                    break;
                                case "S":
                                    if (int.Parse(adres[1]) == 1 || int.Parse(adres[1]) == 2 ||
                                        int.Parse(adres[1]) == 6 || int.Parse(adres[1]) == 103 || int.Parse(adres[1]) == 15)
                                        valid = true;
                                    break;
                                case "B":
                                    if (bits.Length == 6) valid = true;
                                    break;
                                case "T":
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            valid = false;
                        }
                        if (valid)
                        {
                            // Lines are grouped under the exact address text and keep their
                            // original wording and file order within each address.
                            if (!perAdres.ContainsKey(bits[3]))
                                perAdres.Add(bits[3], new List<String>());
                            perAdres[bits[3]].Add(lines[n]);
                        }
                    }
                }

                for (int n = 0; n < perAdres.Count; n++)
                {
                    // For address "a,b,c", files live in devices\<b>\ and are named
                    // <a>-<c>-all.log, -daily.log and -monthly.log. For example, "3,20,12" appends
                    // to devices\20\3-12-all.log. all.log only grows, by every file processed.
                    String[] adres = perAdres.Keys[n].Split(',');
                    if (!Directory.Exists(toPath + @"\" + adres[1]))
                        Directory.CreateDirectory(toPath + @"\" + adres[1]);

                    if (!File.Exists(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-all.log"))
                        File.WriteAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-all.log", perAdres.Values[n].ToArray());
                    else File.AppendAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-all.log", perAdres.Values[n].ToArray());

                    //2nd algoritme: data verwerken als logs type van een meting zijn en ze van een gekend apparaat komen(op uitzondering van energy meter)
                    if((Int32.Parse(adres[1]) == 20 && mInstallation.mSensors.ContainsKey(new TTAdres(Byte.Parse(adres[0]), 20, Int16.Parse(adres[2])))) 
                        || Int32.Parse(adres[1]) == 1 || Int32.Parse(adres[1]) == 2 || Int32.Parse(adres[1]) == 103 || Int32.Parse(adres[1]) == 6 || Int32.Parse(adres[1]) == 15 )
                    {   
                        //verzamel data in dictionary per dag.
                        SortedList<DateTime, int> dayTotal;
                        //eerst dictionary vullen met gegevens van het huidige bestand
                        dayTotal = new SortedList<DateTime, int>();

                        // Aggregation runs for type-20 addresses present in mInstallation.mSensors
                        // and for middle parts 1, 2, 6, 15 and 103; other addresses get only
                        // all.log. When daily.log already exists, only this file's lines are
                        // aggregated. Otherwise the whole all.log, which now includes this file,
                        // is used, so the first daily file covers all stored history.
                        List<String> logs;
                        if (File.Exists(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log"))
                            logs = perAdres.Values[n];
                        else
                            logs = new List<String>(File.ReadAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-all.log"));

                        // dt is the Unix epoch in UTC. Every timestamp in the all, daily and
                        // monthly files counts milliseconds from it, and keys are turned into
                        // local time, so day boundaries follow the local clock.
                        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        foreach (String log in logs)
                        {
                            bool changeTime = true;
                            String[] bits = log.Split(';');
                            // A value that is not a number throws here. That ends the whole file,
                            // including the addresses after this one.
                            int value = int.Parse(bits[4]);

                            //if register use 2nd part of register
                            if (Int32.Parse(adres[1]) == 6 || Int32.Parse(adres[1]) == 103)
                                value = int.Parse(bits[5]);

                            //skip invalid data
                            if (value > 32512) { continue; }   

                            //create data key
                            DateTime key = dt.AddMilliseconds(long.Parse(bits[0]));
                            // The local time is the dictionary key, so two lines with the same
                            // local time keep only the first.
                            DateTime tmp = key.ToLocalTime();

                            //change start and end for momentary logs
                            if (Int32.Parse(adres[1]) == 20 && (mInstallation.mSensors[new TTAdres(Byte.Parse(adres[0]), 20, Int16.Parse(adres[2]))].mType == (int)SensorType.EMq ||
                                                                mInstallation.mSensors[new TTAdres(Byte.Parse(adres[0]), 20, Int16.Parse(adres[2]))].mType == (int)SensorType.EMs))
                            {

                                // For EMq and EMs sensors only Q lines count, and their time is
                                // moved back onto a quarter-hour. Seconds are dropped and rem =
                                // minute % 15; rem > 7 subtracts rem, otherwise rem + 15 is
                                // subtracted. So 10:23 (rem 8) becomes 10:15 and 10:22 (rem 7)
                                // becomes 10:00. Other kinds for these sensors are skipped through
                                // changeTime.
                                if (bits[2] == "Q")
                                {
                                    int rem = tmp.Minute % 15;
                                    tmp = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, 0);
                                    if (rem > 7)
                                        tmp = tmp.AddMinutes(-1*rem);
                                    else tmp = tmp.AddMinutes(-1 * (rem + 15));
                                }
                                else { changeTime = false;}
                            }

                            //if not already present add value to dictionary
                            try
                            {
                                // The first value for a timestamp wins and later duplicates are
                                // ignored. For THs sensors only values strictly between 2230 and
                                // 3730 are stored.
                                if (changeTime && !dayTotal.ContainsKey(tmp))
                                {
                                    //filter behaviour of temperature sensor
                                    if (Int32.Parse(adres[1]) == 20 && mInstallation.mSensors[new TTAdres(Byte.Parse(adres[0]), 20, Int16.Parse(adres[2]))].mType == (int)SensorType.THs)
                                    {
                                        if (value > 2230 && value < 3730)
                                            dayTotal.Add(tmp, value);
                                    }
                                    else dayTotal.Add(tmp, value);                                    
                                }
                            }
                            catch (Exception)
                            { //failed to add value for current time, dissmiss it
                            }
                        }

                        //Min/max/Total per dag opslaan
                        //dagelijkse logs verzamelen om min/max/total per dag te bepalen
                        //First pass -- choose min max for register and sensor
                        int type;

                        // The mode follows the address. Type-20 EMq or EMs sensors use 2 (summed
                        // per day), and other type-20 sensors use 1 (daily minimum and maximum).
                        // Middle parts 1, 2, 6, 15 and 103 use 3 (on-time per day).
                        switch (Int32.Parse(adres[1]))
                        {
                            //case Sensor
                            case 20:
                                int SensorType = mInstallation.mSensors[new TTAdres(Byte.Parse(adres[0]), 20, Int16.Parse(adres[2]))].mType;
                                switch (SensorType)
                                {
                                    case (int)be.cyladex.nbtbase.classes.SensorType.EMq:
                                    case (int)be.cyladex.nbtbase.classes.SensorType.EMs:
                                        type = 2;
                                        break;
                                    case (int)be.cyladex.nbtbase.classes.SensorType.THs:
                                        type = 1;
                                        break;
                                    default:
                                        type = 1;
                                        break;
                                }
                                break;
                            case 1:
                            case 2:
                            case 6:
                            case 15:
                            case 103:
                                type = 3;
                                break;
                            default:
                                type = 1;
                                break;
                        }
                        switch (type)
                        {
                            case 1: //temperatuur
                                SortedList<DateTime, int> mintemp = new SortedList<DateTime, int>();
                                SortedList<DateTime, int> maxtemp = new SortedList<DateTime, int>();
                                // For each local date the lowest and highest value are found. Both
                                // lists get a new key in the same step, so they always hold the
                                // same dates in the same order.
                                for (int d = 0; d < dayTotal.Count; d++)
                                {
                                    DateTime today = dayTotal.Keys[d].Date;

                                    if (!mintemp.ContainsKey(today)) mintemp.Add(today, dayTotal.Values[d]);
                                    else if (mintemp[today] > dayTotal.Values[d]) mintemp[today] = dayTotal.Values[d];

                                    if (!maxtemp.ContainsKey(today)) maxtemp.Add(today, dayTotal.Values[d]);
                                    else if (maxtemp[today] < dayTotal.Values[d]) maxtemp[today] = dayTotal.Values[d];
                                }
                                //do second pass -- save data
                                SortedList<DateTime, int[]> perDate = new SortedList<DateTime, int[]>();
                                //load log files thatr alreay are interpreted
                                if (File.Exists(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log"))
                                {
                                    // Stored daily lines are read into local-time keys. Lines that
                                    // fail to parse are skipped and are not carried into the
                                    // rewritten file.
                                    String[] lins = File.ReadAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log");
                                    for (int l = 0; l < lins.Length; l++)
                                    {
                                        String[] bais = lins[l].Split(';');
                                        try
                                        {
                                            DateTime ft = dt.AddMilliseconds(long.Parse(bais[0]));
                                            DateTime k = ft.ToLocalTime();
                                            perDate.Add(k, new int[] { Int32.Parse(bais[1]), Int32.Parse(bais[2]) });
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                //merge dictionaries
                                for (int mt = 0; mt < mintemp.Count; mt++)
                                {
                                    // Merging keeps the lower minimum and the higher maximum per
                                    // day: new 2300/2500 against a stored 2280/2450 gives
                                    // 2280/2500. The maximum is read with the minimum list's
                                    // index, which works because both lists share their keys.
                                    if (perDate.ContainsKey(mintemp.Keys[mt]))
                                    {
                                        if (mintemp.Values[mt] < perDate[mintemp.Keys[mt]][0]) perDate[mintemp.Keys[mt]][0] = mintemp.Values[mt];
                                        if (maxtemp.Values[mt] > perDate[maxtemp.Keys[mt]][1]) perDate[maxtemp.Keys[mt]][1] = maxtemp.Values[mt];
                                    }
                                    else perDate.Add(mintemp.Keys[mt], new int[] { mintemp.Values[mt], maxtemp.Values[mt] });
                                }
                                //save results to disk
                                List<String> daylog = new List<string>();
                                foreach (KeyValuePair<DateTime, int[]> k in perDate)
                                {
                                    // Keys are local midnights, and ToUniversalTime turns them
                                    // back into epoch milliseconds, so reading the file again
                                    // yields the same local date keys. Lines are written in date
                                    // order as ms;min;max.
                                    daylog.Add((long)(k.Key.ToUniversalTime().Subtract(dt).TotalMilliseconds) + ";" +
                                        k.Value[0] + ";" + k.Value[1]);
                                }

                                File.WriteAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log", daylog.ToArray());
                                break;
                            case 3: //On/Off counter
                                
                                //eerst dictionary vullen met gegevens van het huidige bestand
                                //dictionary met voor elke dag een dictionary per moment dat er een data wijziging is + ofdezestaat aan is
                                SortedList<DateTime, SortedList<DateTime, int>> perDay = new SortedList<DateTime, SortedList<DateTime, int>>();
                                // State changes are grouped per local day, and each day's list is
                                // sorted by time.
                                for (int d = 0; d < dayTotal.Count; d++)
                                {
                                    DateTime today = dayTotal.Keys[d].Date;
                                    try
                                    {
                                        //add new day structure
                                        if (!perDay.ContainsKey(today))
                                        {
                                            perDay.Add(today, new SortedList<DateTime, int>());                                            
                                        }
                                        //add data
                                        perDay[today].Add(dayTotal.Keys[d], dayTotal.Values[d]);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                //dictionary voor 
                                SortedList<DateTime, int> daytotalon = new SortedList<DateTime, int>();
                                // On-time per day is counted in milliseconds and then handed to
                                // SaveDailyLog, which adds it to any total already stored for that
                                // date. The first change of a day adds the time since midnight if
                                // the device was on before it. The last change, if on, adds the
                                // time left until midnight. In between, each on-to-off change adds
                                // the time since the last off-to-on change. With the previous
                                // state off, the sequence on 08:00, off 12:00, on 20:00 gives 0 +
                                // 4 h + 4 h = 28,800,000 ms.
                                for (int d = 0; d < perDay.Count; d++)
                                {
                                    //get dateTime from day (00:00:00:00)
                                    SortedList<DateTime, int> day = perDay.Values[d];
                                    bool partAdded = false;
                                    StateObject lastOn = null;
                                    //calculate total time
                                    for (int sd = 0; sd < day.Count; sd++)
                                    {
                                        partAdded = false;
                                        if (!daytotalon.ContainsKey(day.Keys[sd].Date))
                                        {                                            
                                            //skip partial days (if the first state change of the day is on behavour off or vice versa)
                                            partAdded = true;
                                            // An unknown previous state defaults to -1, which is
                                            // not 0. So a day that starts with an off change is
                                            // credited from midnight.
                                            if (day.Values[sd] == 0)
                                            {
                                                int laststate = -1;
                                                if (mLastDeviceStates.ContainsKey(perAdres.Keys[n]))
                                                    laststate = (int)mLastDeviceStates[perAdres.Keys[n]].mState;
                                                if (laststate != 0) //the first day
                                                {
                                                    daytotalon.Add(day.Keys[sd].Date, (int)(day.Keys[sd].TimeOfDay.TotalMilliseconds));
                                                }
                                                else
                                                {
                                                    daytotalon.Add(day.Keys[sd].Date, 0);
                                                }
                                                lastOn = new StateObject(day.Keys[sd], 0);
                                            }
                                            else //the last day
                                            {
                                                // Here an unknown previous state defaults to 0, so a
                                                // day that starts with an on change is counted only
                                                // from that change.
                                                int laststate = 0;
                                                if (mLastDeviceStates.ContainsKey(perAdres.Keys[n]))
                                                    laststate = (int)mLastDeviceStates[perAdres.Keys[n]].mState;
                                                if (laststate  == 0)//not last log
                                                {
                                                    daytotalon.Add(day.Keys[sd].Date, 0);
                                                }
                                                else
                                                {
                                                    daytotalon.Add(day.Keys[sd].Date, (int)(day.Keys[sd].TimeOfDay.TotalMilliseconds));
                                                }
                                                lastOn = new StateObject(day.Keys[sd], day.Values[sd]);
                                            }
                                        }
                                        // The last change also stores the day's final state in
                                        // mLastDeviceStates for the next day or file. An on change
                                        // adds the rest of the day here and keeps partAdded true,
                                        // while an off change falls through to the on-to-off step
                                        // below. A day with a single on change at 18:00 after an
                                        // off state gets 6 h = 21,600,000 ms.
                                        if (sd == day.Count - 1)//last one of day
                                        {
                                            partAdded = true;
                                            if (day.Values[sd] != 0)
                                            {
                                                if (lastOn.mState != 0)
                                                {
                                                    daytotalon[day.Keys[sd].Date] = daytotalon[day.Keys[sd].Date] + (int)((new TimeSpan(24, 0, 0)).Subtract(lastOn.mDateTime.TimeOfDay).TotalMilliseconds);
                                                }
                                                else
                                                {
                                                    daytotalon[day.Keys[sd].Date] = daytotalon[day.Keys[sd].Date] + (int)((new TimeSpan(24, 0, 0)).Subtract(day.Keys[sd].TimeOfDay).TotalMilliseconds);
                                                }
                                            }
                                            else
                                            {
                                                partAdded = false; // need calculation
                                            }

                                            //store last known state
                                            if (!mLastDeviceStates.ContainsKey(perAdres.Keys[n]))
                                                mLastDeviceStates.Add(perAdres.Keys[n], new StateObject(day.Keys[sd], day.Values[sd]));
                                            else 
                                            {
                                                mLastDeviceStates[perAdres.Keys[n]].mState = day.Values[sd];
                                                mLastDeviceStates[perAdres.Keys[n]].mDateTime = day.Keys[sd];
                                            }
                                        }
                                        // Only transitions count. On-to-off adds the elapsed time
                                        // and marks lastOn as off, and off-to-on records the new
                                        // start. Repeated on or repeated off changes leave the
                                        // total unchanged.
                                        if (!partAdded)
                                        {
                                            //calc time between lastOn and this dateTime and add                                            
                                            if (day.Values[sd] == 0)
                                            {
                                                if (lastOn.mState != 0)
                                                {
                                                    daytotalon[day.Keys[sd].Date] = daytotalon[day.Keys[sd].Date] + (int)(day.Keys[sd].Subtract(lastOn.mDateTime).TotalMilliseconds);
                                                    lastOn.mDateTime = day.Keys[sd];
                                                    lastOn.mState = 0;
                                                }
                                            }
                                            else
                                            {
                                                if (lastOn.mState == 0)
                                                {
                                                    lastOn.mDateTime = day.Keys[sd];
                                                    lastOn.mState = day.Values[sd];
                                                }
                                            }
                                        }
                                    }
                                }
                                //save day totaals and each changes to disk
                                SaveDailyLog(toPath, adres, daytotalon);                                
                                break;
                            case 2: //Energy meter
                                // Values are summed per local day and then added to the stored
                                // daily totals. For example, 120 and 80 on one day give 200, and a
                                // stored 500 for that day becomes 700.
                                SortedList<DateTime, int> daytotal = new SortedList<DateTime, int>();
                                for (int d = 0; d < dayTotal.Count; d++)
                                {
                                    DateTime today = dayTotal.Keys[d].Date;

                                    if (daytotal.ContainsKey(today))
                                        daytotal[today] = daytotal[today] + dayTotal.Values[d];
                                    else daytotal.Add(today, dayTotal.Values[d]);
                                }
                                //do second pass -- save data
                                SortedList<DateTime, int> perDate2 = new SortedList<DateTime, int>();
                                //load log files thatr alreay are interpreted
                                if (File.Exists(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log"))
                                {
                                    String[] lins = File.ReadAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log");
                                    for (int l = 0; l < lins.Length; l++)
                                    {
                                        String[] bais = lins[l].Split(';');
                                        try
                                        {
                                            DateTime ft = dt.AddMilliseconds(long.Parse(bais[0]));
                                            DateTime k = ft.ToLocalTime();
                                            perDate2.Add(k, Int32.Parse(bais[1]));
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                //merge dictionaries
                                for (int mt = 0; mt < daytotal.Count; mt++)
                                {
                                    if (perDate2.ContainsKey(daytotal.Keys[mt]))
                                    {
                                        perDate2[daytotal.Keys[mt]] = perDate2[daytotal.Keys[mt]] + daytotal.Values[mt];
                                    }
                                    else perDate2.Add(daytotal.Keys[mt], daytotal.Values[mt]);
                                }
                                //save results to disk
                                List<String> daylog2 = new List<string>();
                                foreach (KeyValuePair<DateTime, int> k in perDate2)
                                {
                                    daylog2.Add((long)(k.Key.ToUniversalTime().Subtract(dt).TotalMilliseconds) + ";" +
                                        k.Value);
                                }

                                File.WriteAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log", daylog2.ToArray());
                                break;
                        }
                        //maanden logs aanmaken
                        switch (type)
                        {
                            //temperatuur
                            case 1:
                                // Monthly files are rebuilt from the whole daily.log each time,
                                // with each month keyed by its 15th day in local time. Type 1
                                // keeps the lowest daily minimum and the highest daily maximum. A
                                // daily line that fails to parse here throws and ends this file's
                                // processing.
                                String[] lins = File.ReadAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log");
                                SortedList<DateTime, int[]> monthtemp = new SortedList<DateTime, int[]>();
                                for (int l = 0; l < lins.Length; l++)
                                {
                                    String[] bais = lins[l].Split(';');
                                    DateTime ft = dt.AddMilliseconds(long.Parse(bais[0]));
                                    DateTime k = ft.ToLocalTime();
                                    DateTime key = new DateTime(k.Year, k.Month, 15);
                                    if (!monthtemp.ContainsKey(key))
                                        monthtemp.Add(key, new int[] { Int32.Parse(bais[1]), Int32.Parse(bais[2]) });
                                    else
                                    {
                                        if (monthtemp[key][0] > Int32.Parse(bais[1])) monthtemp[key][0] = Int32.Parse(bais[1]);
                                    }
                                    if (monthtemp[key][1] < Int32.Parse(bais[2])) monthtemp[key][1] = Int32.Parse(bais[2]);
                                }
                                //save results to disk
                                List<String> logs1 = new List<string>();
                                foreach (KeyValuePair<DateTime, int[]> t in monthtemp)
                                {
                                    logs1.Add((long)(t.Key.ToUniversalTime().Subtract(dt).TotalMilliseconds) + ";" +
                                        t.Value[0] + ";" + t.Value[1]);
                                }

                                File.WriteAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-monthly.log", logs1.ToArray());
                                break;
                            //energiemeter
                            case 2:
                            case 3:
                                // Types 2 and 3 sum the daily values per month into a long. For
                                // example, daily on-times of 3,600,000 and 7,200,000 in one month
                                // give 10,800,000.
                                String[] lins2 = File.ReadAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log");
                                SortedList<DateTime, long> monthtot = new SortedList<DateTime, long>();
                                for (int l = 0; l < lins2.Length; l++)
                                {
                                    String[] bais = lins2[l].Split(';');
                                    DateTime ft = dt.AddMilliseconds(long.Parse(bais[0]));
                                    DateTime k = ft.ToLocalTime();
                                    DateTime key = new DateTime(k.Year, k.Month, 15);
                                    if (!monthtot.ContainsKey(key))
                                        monthtot.Add(key, Int32.Parse(bais[1]));
                                    else
                                    {
                                        monthtot[key] = monthtot[key] + Int32.Parse(bais[1]);
                                    }
                                }
                                //save results to disk
                                List<String> logs2 = new List<string>();
                                foreach (KeyValuePair<DateTime, long> t in monthtot)
                                {
                                    logs2.Add((long)(t.Key.ToUniversalTime().Subtract(dt).TotalMilliseconds) + ";" +
                                        t.Value);
                                }
                                File.WriteAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-monthly.log", logs2.ToArray());
                                break;
                        }
                    }
                }
                //loop through laststate to see if files were still open and log are finised
                foreach (String k in mLastDeviceStates.Keys)
                {
                    // An address whose last known state is on, but which has no lines in this
                    // file, is treated as on all day. The date comes from the temp file name:
                    // "<year>_03_doip-07.log" splits on '_' into year, "03" and "doip-07.log", and
                    // characters 5–6 of the last part give 07. That date then gets 86,400,000 ms.
                    // A name without two underscores is logged as an error.
                    if (!perAdres.ContainsKey(k))
                    {
                        if(mLastDeviceStates[k].mState != 0)
                        {
                            //get date from log file name
                            FileInfo info = new FileInfo(fromPath);
                            String[] bits = info.Name.Split('_');
                            if (bits.Length > 2)
                            {
                                int day = int.Parse(bits[2].Substring(5, 2));
                                DateTime date = new DateTime(int.Parse(bits[0]), int.Parse(bits[1]), day);
                                //save 1 entry (at end of day: 00:00:00 next day)
                                SortedList<DateTime, int> daytotalon = new SortedList<DateTime, int>();
                                daytotalon.Add(date, (int)(new TimeSpan(24,0,0).TotalMilliseconds));
                                SaveDailyLog(toPath, k.Split(','), daytotalon);
                            }else{
                                TTLogger.Log("ERROR Log file has wrong name: " + info.Name);
                            }
                        }
                    }
                }                
            }
            catch (Exception e)
            {
                TTLogger.Log("Exception interpreting logfile: " + fromPath + " msg=" + e.Message);
            }                        
        }
        /// <summary>
        /// Adds dayTotalOn into devices\&lt;b&gt;\&lt;a&gt;-&lt;c&gt;-daily.log. Stored "ms;value"
        /// lines are read into local-time keys, dates already present get the new value added, and
        /// new dates are inserted. The whole file is then rewritten in date order. Stored lines
        /// that fail to parse are not carried into the rewrite, and any other exception is only
        /// logged.
        /// </summary>
        private void SaveDailyLog(String toPath, String[] adres, SortedList<DateTime, int> dayTotalOn)
        {
            try
            {
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                //gegevens met daily logs mergen
                SortedList<DateTime, int> perDateon = new SortedList<DateTime, int>();
                //load log files thatr alreay are interpreted
                if (File.Exists(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log"))
                {
                    String[] lins = File.ReadAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log");
                    for (int l = 0; l < lins.Length; l++)
                    {
                        String[] bais = lins[l].Split(';');
                        try
                        {
                            DateTime ft = dt.AddMilliseconds(long.Parse(bais[0]));
                            DateTime k = ft.ToLocalTime();
                            perDateon.Add(k, Int32.Parse(bais[1]));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                //merge dictionaries
                for (int mt = 0; mt < dayTotalOn.Count; mt++)
                {
                    if (perDateon.ContainsKey(dayTotalOn.Keys[mt]))
                    {
                        perDateon[dayTotalOn.Keys[mt]] = perDateon[dayTotalOn.Keys[mt]] + dayTotalOn.Values[mt];
                    }
                    else perDateon.Add(dayTotalOn.Keys[mt], dayTotalOn.Values[mt]);
                }
                //save results to disk
                List<String> daylogon = new List<string>();
                foreach (KeyValuePair<DateTime, int> k in perDateon)
                {
                    // Local midnights are written back as UTC epoch milliseconds, so a later read
                    // maps them to the same local date keys.
                    daylogon.Add((long)(k.Key.ToUniversalTime().Subtract(dt).TotalMilliseconds) + ";" +
                        k.Value);
                }

                File.WriteAllLines(toPath + @"\" + adres[1] + @"\" + adres[0] + "-" + adres[2] + "-daily.log", daylogon.ToArray());

            }
            catch (Exception e)
            {
                TTLogger.Log("Exception while saving daily log");
            }
        }        
    }
}
