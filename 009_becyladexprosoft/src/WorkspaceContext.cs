using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft
{
    /// <summary>
    /// What the open project of the program shares: its table manager (with the table being
    /// edited), the translation resources and the program log. Current is the workspace in use;
    /// setting another one is announced program-wide as "WorkspaceContext" through
    /// DoipEventBroadCast, first as a preview with the old and the new workspace.
    /// </summary>
    public partial class WorkspaceContext : INotifyPropertyChanged, IObserver<LogEntry>
    {
        private static WorkspaceContext mCurrent;

        private readonly List<IDisposable> mLogSubscriptions = new List<IDisposable>();
        private readonly object mLogLock = new object();

        public event PropertyChangedEventHandler PropertyChanged;

        public WorkspaceContext()
        {
            DoipTableManager = new DoipTableManager();
            TranslationResourceService = new TranslationResourceService();
        }

        /// <summary>
        /// The workspace in use; null until the program sets one.
        /// </summary>
        public static WorkspaceContext Current
        {
            get { return mCurrent; }
            set
            {
                if (ReferenceEquals(mCurrent, value))
                    return;
                WorkspaceContext oldContext = mCurrent;
                DoipEventBroadCast.OnPreviewPropertyChanged(null, "WorkspaceContext", oldContext, value);
                mCurrent = value;
                DoipEventBroadCast.OnPropertyChanged(null, "WorkspaceContext");
            }
        }

        public DoipTableManager DoipTableManager { get; private set; }

        public ITranslationResourceService TranslationResourceService { get; private set; }

        /// <summary>
        /// Writes the entry to the program log (the trace listeners of the program), one line
        /// with time, severity, origin, source and action, the message and, when there is one,
        /// the stack trace.
        /// </summary>
        public void WriteLog(LogEntry logEntry)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} {3} {4}: {5}", logEntry.TimeStamp, logEntry.EntryType,
                logEntry.Origin, logEntry.Source, logEntry.Action, logEntry.Message);
            if (!string.IsNullOrEmpty(logEntry.CentralUnitIdentifier))
                line += " (central unit " + logEntry.CentralUnitIdentifier + ")";
            lock (mLogLock)
            {
                Trace.WriteLine(line);
                if (!string.IsNullOrEmpty(logEntry.StackTrace))
                    Trace.WriteLine(logEntry.StackTrace);
                Trace.Flush();
            }
        }

        /// <summary>
        /// Writes every entry of the stream (of a reader, writer or connection) to the program
        /// log, until the stream ends or the workspace is closed.
        /// </summary>
        public void AddLogStream(IObservable<LogEntry> logStream)
        {
            IDisposable subscription = logStream.Subscribe(this);
            lock (mLogLock)
                mLogSubscriptions.Add(subscription);
        }

        /// <summary>
        /// Ends the workspace when the program closes: stops following the log streams, lets the
        /// table manager go and stops asking whether the cloud is available.
        /// </summary>
        public void Close()
        {
            List<IDisposable> subscriptions;
            lock (mLogLock)
            {
                subscriptions = new List<IDisposable>(mLogSubscriptions);
                mLogSubscriptions.Clear();
            }
            foreach (IDisposable subscription in subscriptions)
                subscription.Dispose();
            DoipTableManager.Dispose();
            lock (mCloudLock)
            {
                if (mCloudAvailabilityService != null)
                    mCloudAvailabilityService.Dispose();
            }
        }

        void IObserver<LogEntry>.OnNext(LogEntry value)
        {
            WriteLog(value);
        }

        void IObserver<LogEntry>.OnError(Exception error)
        {
            WriteLog(new LogEntry(Origin.PROSOFT_323, "Log stream", GetType().Name, string.Format("A log stream failed. {0}", error.Message),
                error.StackTrace, EventLogEntryType.Error));
        }

        /// <summary>
        /// A stream that ends has nothing more to write.
        /// </summary>
        void IObserver<LogEntry>.OnCompleted()
        {
        }
    }
}
