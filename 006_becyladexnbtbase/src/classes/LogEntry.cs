using System;
using System.Diagnostics;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// One log line as the ILogProvider streams carry it: where it comes from, the action and
    /// source (usually the class name), the message, an optional stack trace and its severity.
    /// </summary>
    public class LogEntry
    {
        public DateTime TimeStamp { get; }
        public Origin Origin { get; }
        public string Action { get; }
        public string Source { get; }
        public string Message { get; }
        public string StackTrace { get; }
        public EventLogEntryType EntryType { get; }

        /// <summary>
        /// The central unit the entry is about, when there is one.
        /// </summary>
        public string CentralUnitIdentifier { get; set; }

        public LogEntry(Origin origin, string action, string source, string message, EventLogEntryType entryType)
            : this(origin, action, source, message, null, entryType)
        {
        }

        public LogEntry(Origin origin, string action, string source, string message, string stackTrace, EventLogEntryType entryType)
        {
            TimeStamp = DateTime.Now;
            Origin = origin;
            Action = action;
            Source = source;
            Message = message;
            StackTrace = stackTrace;
            EntryType = entryType;
        }
    }
}
