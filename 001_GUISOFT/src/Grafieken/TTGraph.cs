/*
 * Shows a sensor's or device's logged history as charts in a popup with four views: an exact graph
 * and week, month and year overviews. RefreshData resolves the chart address into a log base path
 * and picks a graph type, line, block or on/off, which it pushes into all four graphs. It then
 * starts a background thread whose SetData reads the "-daily.log", "-monthly.log" and "-all.log"
 * files and hands the parsed series to the graphs. The fields mFirstDispDate, mLastDispDate and
 * mSpanButtonClicked carry the displayed range from one view to the next when a view changes or a
 * drill-down button is clicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using be.cyladex.logger;
using be.cyladex.nbtbase.classes;
using GUISOFT.Classes;
using GUISOFT.Devices.DevicePageControl;
using GUISOFT.PopUpPanels;
using Cyladex.SmartLogic;
using Grid = System.Windows.Controls.Grid;
using MessageBox = System.Windows.MessageBox;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace GUISOFT.Grafieken
{
    public partial class TTGraph : PopUpPanel 
    {
        #region members
        /// <summary>
        /// Graph modes chosen in RefreshData and copied into every graph's mType; they also pick
        /// the parsing branch in ReadOverviewFile and ReadDeviceFile.
        /// </summary>
        public const int TYPE_LINE = 1;
        public const int TYPE_BLOCK = 2;
        public const int TYPE_ONOFF = 3;

        /// <summary>
        /// Identify which graph raised a date change, passed as the opt argument of
        /// mExactGraph_DateChanged.
        /// </summary>
        public const int DAY = 1;
        public const int WEEK = 2;
        public const int MONTH = 3;
        public const int YEAR = 4;

        protected ExactGraph mExactGraph;
        protected MonthOverviewGraph mMonthGraph;
        protected WeekOverviewGraph mWeekGraph;
        protected YearOverviewGraph mYearGraph;

        protected Label lblInterval;

        /// <summary>
        /// Span of available data, set in SetData: the start is the first daily-log date or today,
        /// and the end is always today.
        /// </summary>
        public DateTime mStartDate;
        public DateTime mEndDate;
        protected RadioButton rdbYear;
        protected RadioButton rdbMonth;
        protected RadioButton rdbWeek;
        protected RadioButton rdbDay;
        #endregion 

        #region variables
        private SortedList<DateTime, Double> mValues = new SortedList<DateTime, Double>();
        /// <summary>
        /// Date range currently displayed; it is updated by date-change events and drill-down
        /// clicks and handed to a graph when it becomes visible.
        /// </summary>
        private DateTime mFirstDispDate;
        private DateTime mLastDispDate;
        /// <summary>
        /// Set by the drill-down handlers and cleared by whichever visibility handler next passes
        /// it to SetPrevDates, so it affects only one view switch.
        /// </summary>
        private bool mSpanButtonClicked = false;
        /// <summary>
        /// Log path without suffix, built in RefreshData; SetData appends "-daily.log",
        /// "-monthly.log" or "-all.log".
        /// </summary>
        private String mBaseDir;
        private int mGraphType;

        protected Item mItem;
        /// <summary>
        /// Assigned only when the chart function is 20; it is used for value conversion in
        /// getDoubleSensorVal and for the V-line filters.
        /// </summary>
        private Sensor mSensor = null;
        #endregion variables

        #region constructor

        public TTGraph()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += TTGraph_MouseLeftButtonDown;
        }

        /// <summary>
        /// The chart of a chart item (function 216, action 112); the item gives the address.
        /// </summary>
        public TTGraph(Item item)
            : this()
        {
            mItem = item;
        }

        protected void TTGraph_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marks the routed click as handled so it does not bubble on to elements behind the
            // popup.
            e.Handled = true;
        }

        #endregion constructor

        #region event handlers

        /// <summary>
        /// Only the graph that is currently visible may update the interval label and the stored
        /// range, so date events from hidden graphs are ignored. For example, opt WEEK while the
        /// week graph is collapsed returns before touching lblInterval.
        /// </summary>
        protected void mExactGraph_DateChanged(String dateTime, DateTime first, DateTime last, int opt )
        {
            try
            {
                switch (opt)
                {
                    case DAY:
                        if ( mExactGraph.Visibility != Visibility.Visible) return;
                        break;
                    case WEEK:
                        if (mWeekGraph.Visibility != Visibility.Visible) return;
                        break;
                    case MONTH:
                        if (mMonthGraph.Visibility != Visibility.Visible) return;
                        break;
                    case YEAR:
                        if (mYearGraph.Visibility != Visibility.Visible) return;
                        break;
                }

                // Stores dates without their time part, so a drill-down adds whole days or months
                // to midnight values.
                lblInterval.Content = dateTime;
                mFirstDispDate = first.Date;
                mLastDispDate = last.Date;
            }
            catch (Exception )
            {
                TTLogger.Log("exception in graph date changed");
            }
        }
    
        protected void mYearGraph_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Visibility and IsVisible are both checked, so the handler acts only when this graph
            // is set visible and is actually shown. The flag is cleared right after it is passed,
            // so a later plain view switch reports no drill-down.
            if ( mYearGraph.Visibility == Visibility.Visible && mYearGraph.IsVisible )
            {
                mYearGraph.SetPrevDates( mFirstDispDate, mLastDispDate, mSpanButtonClicked);
                mSpanButtonClicked = false;
            }
        }

        protected void mMonthGraph_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ( mMonthGraph.Visibility == Visibility.Visible && mMonthGraph.IsVisible )
            {
                mMonthGraph.SetPrevDates(mFirstDispDate, mLastDispDate, mSpanButtonClicked);
                mSpanButtonClicked = false;
            }
        }

        protected void mWeekGraph_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ( mWeekGraph.Visibility == Visibility.Visible && mWeekGraph.IsVisible)
            {
                mWeekGraph.SetPrevDates( mFirstDispDate, mLastDispDate, mSpanButtonClicked);
                mSpanButtonClicked = false;
            }
        }

        protected void mExactGraph_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ( mExactGraph.Visibility == Visibility.Visible && mExactGraph.IsVisible )
            {
                mExactGraph.SetPrevDates( mFirstDispDate, mLastDispDate, mSpanButtonClicked);
                mSpanButtonClicked = false;
            }
        }

        /// <summary>
        /// Index is 1-based within the year page. For index 3 the start moves forward two months
        /// and the end is one year after the new start. Checking the month radio button comes last,
        /// after the range and flag are ready for the month graph's SetPrevDates.
        /// </summary>
        protected void mYearGraph_MonthButtonClicked( int index )
        {
            mFirstDispDate = mFirstDispDate.AddMonths( index - 1 );
            mLastDispDate = mFirstDispDate.AddYears(1);
            mSpanButtonClicked = true;
            rdbMonth.IsChecked = true;
        }

        /// <summary>
        /// Index counts weeks from 1. For index 2 the start moves 7 days and the end lies 42 days
        /// after the new start.
        /// </summary>
        protected void mMonthGraph_WeekButtonClicked(int index)
        {
            mFirstDispDate = mFirstDispDate.AddDays( (index - 1) * 7 );
            mLastDispDate = mFirstDispDate.AddDays( 42 );
            mSpanButtonClicked = true;
            rdbWeek.IsChecked = true;
        }

        /// <summary>
        /// Index counts days from 1. For index 3 the start moves 2 days and the end lies 7 days
        /// later.
        /// </summary>
        protected void mWeekGraph_DayButtonClicked(int index)
        {
            mFirstDispDate = mFirstDispDate.AddDays( (index - 1) );
            mLastDispDate = mFirstDispDate.AddDays( 7 );
            mSpanButtonClicked = true;
            rdbDay.IsChecked = true;
        }
        #endregion event handlers

        #region methods
        
        /// <summary>
        /// Does nothing when graphics are disabled in the current settings. Any failure while
        /// resolving the address is logged, and the graphs keep their old data.
        /// </summary>
        public override void RefreshData()
        {
            if (!WorkspaceContext.Current.CurrentSettings.EnableGraphics) return;
            try
            {
                TTAdres adres = mItem.GetChartAddress();
                byte central = adres.Centrale;
                byte fnct = adres.mFnc;
                short nr = adres.mNr;

                // Central 0 stands for the first log interpreter by key order.
                if (central == 0) central = (byte)mWindow.mLogInterpreters.Keys[0];

                // An empty log directory means nothing can be read, so the graphs are left
                // untouched.
                if (mWindow.mLogInterpreters[central].mLogDir == "") return;

                // Function 20 charts a sensor, whose type picks line or block drawing. Every other
                // function is drawn as on/off data, and only the exact graph learns the function
                // number.
                if (fnct == (byte)20)
                {
                    if (!mItem.mInstallation.mSensors.ContainsKey(adres)) return;
                    mSensor = mItem.mInstallation.mSensors[adres];
                    switch (mSensor.mType)
                    {
                        case (int)Sensor.SensorType.eAnalog0To20mA:
                        case (int)Sensor.SensorType.eAnalog0To10V:
                            mGraphType = TTGraph.TYPE_LINE;
                            break;
                        case (int)Sensor.SensorType.eS0Pulse:
                        case (int)Sensor.SensorType.eEnergyMeter:
                            mGraphType = TTGraph.TYPE_BLOCK;
                            break;
                        default:
                            mGraphType = TTGraph.TYPE_LINE;
                            break;
                    }
                    mExactGraph.mType = mGraphType;
                    mMonthGraph.mType = mGraphType;
                    mWeekGraph.mType = mGraphType;
                    mYearGraph.mType = mGraphType;

                    mExactGraph.mSensor = mSensor;
                    mWeekGraph.mSensor = mSensor;
                    mMonthGraph.mSensor = mSensor;
                    mYearGraph.mSensor = mSensor;
                }
                else
                {
                    mGraphType = TTGraph.TYPE_ONOFF;
                    mExactGraph.mType = mGraphType;
                    mMonthGraph.mType = mGraphType;
                    mWeekGraph.mType = mGraphType;
                    mYearGraph.mType = mGraphType;

                    mExactGraph.mFunction = fnct;
                }

                // For example, central 3, function 20 and number 5 give "<logdir>\devices\20\3-5",
                // to which the readers add their file suffixes.
                mBaseDir = mWindow.mLogInterpreters[central].mLogDir + "\\devices\\" + fnct + "\\" + central + "-" + nr;

                // Loading indicators go up before the reader thread starts, so each graph shows
                // them until its SetData call arrives.
                mMonthGraph.ShowLoadingIndicator();
                mWeekGraph.ShowLoadingIndicator();
                mYearGraph.ShowLoadingIndicator();
                mExactGraph.ShowLoadingIndicator();

                // A background STA thread, so it cannot keep the process alive on exit.
                var thread = new Thread(SetData);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Name = "Graph, set Data";
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception)
            {
                TTLogger.Log("Graph Exception in refresh data");
            }
        }

        /// <summary>
        /// Runs on the worker thread. The delegate goes through the dispatcher that
        /// CurrentDispatcher creates for this thread, and InvokeShutdown ends that dispatcher when
        /// the work is done.
        /// </summary>
        private void SetData()
        {
            var Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        // Daily totals feed both the week and the month graph. A missing or short
                        // file is replaced by two empty series, and the start date then falls back
                        // to today.
                        var monthlies = ReadOverviewFile(mBaseDir + "-daily.log");                        
                        if (monthlies == null)
                        {
                            monthlies = new[] { new SortedList<DateTime, Double>(), new SortedList<DateTime, Double>() };
                            mStartDate = DateTime.Now.Date;
                        }
                        else
                            mStartDate = monthlies[0].Count > 0 ? monthlies[0].Keys[0].Date : DateTime.Now.Date;
                        mEndDate = DateTime.Now.Date;

                        // Each graph receives the end date first and the start date second.
                        mExactGraph.SetDates(mEndDate, mStartDate);
                        mMonthGraph.SetDates(mEndDate, mStartDate);
                        mWeekGraph.SetDates(mEndDate, mStartDate);
                        mYearGraph.SetDates(mEndDate, mStartDate);

                        mMonthGraph.SetData(monthlies);
                        mWeekGraph.SetData(monthlies);

                        // The monthly file feeds only the year graph, with the same empty
                        // fallback.
                        SortedList<DateTime, Double>[] lows = ReadOverviewFile(mBaseDir + "-monthly.log");
                        if (lows == null) lows = new[] { new SortedList<DateTime, Double>(), new SortedList<DateTime, Double>() };
                        mYearGraph.SetData(lows);

                        // Raw samples feed the exact graph. ReadDeviceFile may return null when no
                        // matching lines exist.
                        SortedList<DateTime, Double> exacts = ReadDeviceFile(mBaseDir + "-all.log");
                        mExactGraph.SetData(exacts);
                    }
                    catch (Exception e2)
                    {
                        TTLogger.Log("Graph Exception in set data msg:" + e2.Message);
                    }
                }), null);
            Dispatcher.InvokeShutdown();
        }

        /// <summary>
        /// Returns null if the file is missing even after the function-6 fallback, or has fewer
        /// than two lines. Each line is parsed as "epoch-ms;value[;value]". If a line fails to
        /// parse, the exception ends the loop and the series built so far are returned.
        /// </summary>
        private SortedList<DateTime, Double>[] ReadOverviewFile( String filename)
        {
            SortedList<DateTime, Double>[] values = null;
            try
            {
                if (!File.Exists(filename))
                {
                    // Function 6 data may be stored under function 103. The path is rebuilt with
                    // the same central and number and keeps the suffix from the last '-', such as
                    // "-daily.log".
                    var adr = mItem.GetChartAddress();
                    byte central = adr.Centrale == 0 ? (byte)mWindow.mLogInterpreters.Keys[0] : adr.Centrale;
                    if (adr.mFnc == 6)
                        filename = mWindow.mLogInterpreters[central].mLogDir + "\\devices\\" + ((byte)103) + "\\" +
                                   central + "-" + adr.mNr + filename.Substring(filename.LastIndexOf('-'));
                }

                if (!File.Exists(filename)) return null;
                var lines = File.ReadAllLines(filename);
                if (lines.Length < 2) return null;
                var time1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                // Cutoff for old entries: January 1st two years back, stepped back to the Monday
                // on or before it, so the first week starts on a full week.
                var firstDate = new DateTime(DateTime.Now.Year - 2, 1, 1);
                while (firstDate.DayOfWeek != DayOfWeek.Monday) firstDate = firstDate.Subtract(new TimeSpan(1, 0, 0, 0));

                switch (mGraphType)
                {
                    case TTGraph.TYPE_LINE:
                        #region parse LINE
                        // Line graphs get two series from columns 1 and 2. A row is dropped if
                        // either value converts to NaN, such as a raw value above 32512.
                        values = new[] { new SortedList<DateTime, Double>(), new SortedList<DateTime, Double>() };
                        for (var i = 0; i < (lines.Length); i++)
                        {
                            var items = lines[i].Split(';');
                            var dt = time1970.AddMilliseconds(Int64.Parse(items[0]));
                            var dtl = dt.ToLocalTime();
                            if ( dtl.Date.CompareTo( firstDate ) < 0 ) continue;

                            var val1 = getDoubleSensorVal(Int32.Parse(items[1]));
                            var val2 = getDoubleSensorVal(Int32.Parse(items[2]));
                            if (double.IsNaN(val1) || double.IsNaN(val2)) continue;
                            try
                            {
                                // SortedList.Add throws on a duplicate timestamp; the exception is
                                // swallowed, so the first value for a time wins.
                                values[0].Add(dtl, val1);
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                values[1].Add(dtl, val2);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        #endregion parse LINE
                        break;
                    case TTGraph.TYPE_BLOCK:
                        #region parse BLOCK
                        // Block graphs use one series from column 1, without the 32512 maximum
                        // check.
                        values = new[] { new SortedList<DateTime, Double>()};
                        for (var i = 0; i < (lines.Length); i++)
                        {
                            var items = lines[i].Split(';');
                            var dt = time1970.AddMilliseconds(Int64.Parse(items[0]));
                            var dtl = dt.ToLocalTime();
                            if (dtl.Date.CompareTo(firstDate) < 0) continue;

                            var val1 = getDoubleSensorVal(Int32.Parse(items[1]),false);
                            if (double.IsNaN(val1)) continue;
                            try
                            {
                                values[0].Add(dtl, val1);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        #endregion parse BLOCK
                        break;
                    case TTGraph.TYPE_ONOFF:
                        #region parse PULSES
                        // Milliseconds per hour: an on-time of 5400000 ms becomes 1.5 hours,
                        // rounded to one decimal.
                        Double splitms = 3.6e6;
                        values = new[] {new SortedList<DateTime, Double>()};
                        for (int ii = 0; ii < (lines.Length); ii++)
                        {
                            var items = lines[ii].Split(';');
                            var dt = time1970.AddMilliseconds(Int64.Parse(items[0]));
                            var dtl = dt.ToLocalTime();
                            var val = Int64.Parse(items[1]);
                            if (dtl.Date.CompareTo(firstDate) < 0) continue;
                            try
                            {
                                values[0].Add(dtl, Math.Round(val/splitms, 1));
                            }
                            catch (Exception)
                            {
                            }
                            
                        }
                        #endregion parse PULSES
                        break;
                }
            }
            catch (Exception)
            {
                TTLogger.Log("Chart: Exception in ReadOverview file");
            }
            return values;
        }
        
        /// <summary>
        /// Collects raw samples from the "-all.log" file plus today's in-memory log lines of the
        /// interpreter. It returns null when no lines match, and otherwise a series keyed by local
        /// time with the first value kept per timestamp.
        /// </summary>
        private SortedList<DateTime, Double> ReadDeviceFile ( String filename )
        {
            var result = new SortedList<DateTime, Double>();
            try
            {
                TTAdres adres = mItem.GetChartAddress();
                byte fnct = adres.mFnc;
                if (!File.Exists(filename))
                {
                    // The same function-6 to function-103 path fallback as ReadOverviewFile. Here
                    // the function used in the address string also becomes 103.
                    if (adres.mFnc == 6)
                    {
                        byte central = adres.Centrale == 0 ? (byte)mWindow.mLogInterpreters.Keys[0] : adres.Centrale;
                        filename = mWindow.mLogInterpreters[central].mLogDir + "\\devices\\" + ((byte)103) + "\\" +
                                   central + "-" + adres.mNr + filename.Substring(filename.LastIndexOf('-'));
                        fnct = (byte) 103;
                    }
                }

                var lines = new List<String>();
                if (File.Exists(filename))
                    lines.AddRange(File.ReadAllLines(filename).Where(x => x.Contains(";L;V;") || x.Contains(";L;Q;") || x.Contains(";L;S;")));

                int tmp = adres.Centrale;
                if (tmp == 0) tmp = mWindow.mLogInterpreters.Keys[0];

                
                String adrStr;
                // The interpreter's list of today's lines is locked while it is enumerated.
                lock (mWindow.mLogInterpreters[tmp].mLogsToday)
                {
                    // Matched against column 3 of today's lines. It uses the raw central, which
                    // may be 0, while the lookup key tmp is already resolved.
                    adrStr = adres.Centrale + "," + fnct + "," + adres.mNr;
                    foreach (var line in mWindow.mLogInterpreters[tmp].mLogsToday)
                    {
                        try
                        {
                            var items = line.Split(';');
                            if (items[1] == "L")
                            {
                                switch (items[2])
                                {
                                    case "V":
                                        if (!items[3].Equals(adrStr)) break;
                                        // Today's V lines are taken only for pulse and
                                        // energy-meter sensors. This reads mSensor, so a null
                                        // sensor throws here, and that line is logged and skipped.
                                        if ((mSensor.mType == (int)Sensor.SensorType.eS0Pulse ||
                                            mSensor.mType == (int)Sensor.SensorType.eEnergyMeter))
                                            lines.Add(line);
                                        break;
                                    case "Q":
                                        if (items[3].Equals(adrStr))  lines.Add(line);
                                        break;
                                    case "S":
                                        // S lines are taken only for function 20.
                                        if (fnct == 20)
                                            if (items[3].Equals(adrStr)) lines.Add(line);
                                        break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            TTLogger.Log("Exception parsing log line: " + line);
                        }
                    }
                }

                if ( lines.Count == 0 )
                    return null;
                var time1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                var firstDate = new DateTime(DateTime.Now.Year - 2, 1, 1);
                while (firstDate.DayOfWeek != DayOfWeek.Monday) firstDate = firstDate.Subtract(new TimeSpan(1,0,0,0));

                switch (mGraphType)
                {
                    case TTGraph.TYPE_BLOCK:
                    case TTGraph.TYPE_LINE:
                        for (int i = 0; i < lines.Count; i++)
                        {
                            try
                            {
                                var items = lines[i].Split(';');
                                var dt = time1970.AddMilliseconds(Int64.Parse(items[0]));
                                var dtl = dt.ToLocalTime();
                                // Entries before the cutoff date are skipped, as in
                                // ReadOverviewFile.
                                if (dtl.Date.CompareTo(firstDate) < 0) continue;
                                Boolean add = true;
                                switch (items[2])
                                {
                                    case "V":
                                        // V lines are excluded from line and block charts when the
                                        // sensor is a pulse or energy meter.
                                        if (mSensor != null)
                                            if (mSensor.mType == (int)Sensor.SensorType.eS0Pulse ||
                                                mSensor.mType == (int)Sensor.SensorType.eEnergyMeter)
                                                add = false;
                                        break;
                                }

                                if (add)
                                {
                                    // Column 4 holds the raw value, which is converted through the
                                    // sensor type; values that convert to NaN are skipped.
                                    var val = int.Parse(items[4]);

                                    var val2 = getDoubleSensorVal(val);
                                    if (double.IsNaN(val2)) continue;
                                    try
                                    {
                                        if (!result.ContainsKey(dtl))
                                            result.Add(dtl, val2);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
 
                            catch (Exception)
                            {
                            }
                        }
                        break;
                    case TYPE_ONOFF:
                        for (int i = 0; i < lines.Count; i++ )
                        {
                            try
                            {
                                var items = lines[i].Split(';');
                                var dt = time1970.AddMilliseconds(Int64.Parse(items[0]));
                                var dtl = dt.ToLocalTime();
                                if (dtl.Date.CompareTo(firstDate) < 0) continue;
                                // For function 103 or 6 the value comes from column 5, and rows
                                // whose value is 103 are skipped. For other functions column 4 is
                                // used unconverted.
                                if (fnct == (byte)103 || fnct == 6)
                                {
                                    if (Int32.Parse(items[5]) == 103) continue;
                                    try
                                    {
                                        if (!result.ContainsKey(dtl))
                                            result.Add(dtl, (double) Int32.Parse(items[5]));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if (!result.ContainsKey(dtl))
                                            result.Add(dtl, (double) Int32.Parse(items[4]));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;

                }
            }
            catch (Exception )
            {
                TTLogger.Log("Chart, exception in ReadDeviceFile");
            }
            return result;
        }

        /// <summary>
        /// Converts a raw logged integer according to mSensor's type. With checkMax, values above
        /// 32512 give NaN, which callers use to drop the sample. Any exception, including a null
        /// mSensor, is logged and gives 0.
        /// </summary>
        private Double getDoubleSensorVal(int ival, Boolean checkMax = true)
        {
            try
            {
                if (checkMax && ival > 32512) return double.NaN;
                Double result;
                switch (mSensor.mType)
                {
                    case (int)Sensor.SensorType.eAnalog0To10V:
                    case (int)Sensor.SensorType.eHC101V:
                    case (int)Sensor.SensorType.eNTCTemerature:
                        // For example, 2955 gives 295.5 - 273 = 22.5.
                        result = (((Double)ival) / 10) - 273d;
                        result = Math.Round(result, 1);
                        break;
                    case (int)Sensor.SensorType.eCurrentLux:
                    case (int)Sensor.SensorType.eMinLux:
                    case (int)Sensor.SensorType.eMaxLux:
                        result = Sensor.ConvertSensValToLux(ival);
                        break;
                    case (int)Sensor.SensorType.eAnalog0To20mA:
                    case (int)Sensor.SensorType.eH8128mA:
                        if (ival > 1023) return double.NaN; //analog boven 1023 is fout!!!
                        result = mSensor.ConvertSensValToAnalog(ival);
                        break;
                    case (int)Sensor.SensorType.eS0Pulse:
                    case (int)Sensor.SensorType.eEnergyMeter:
                        // For example, 250 pulses with 100 pulses per unit give 2.5 units.
                        result = (((Double) ival)/mSensor.PulseCountPerTotalUnit);
                        break;
                    default:
                        result = ((Double)ival);
                        break;
                }

                return result;
            }
            catch (Exception)
            {
                TTLogger.Log("Exception wile converting sensor value: " + ival + ", checkmax = " + checkMax);
                return 0;
            }
        }
        
        /// <summary>
        /// Fixed key for this panel type, independent of the item it shows.
        /// </summary>
        public override TTAdres GetKey()
        {
            return new TTAdres(0, 0xd8, 0x70); //216, 112
        }
       
        #endregion methods
    }
}
