using System;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtbase.interfaces
{
    /// <summary>
    /// An object that reports what it does as a stream of log entries.
    /// </summary>
    public interface ILogProvider
    {
        IObservable<LogEntry> LogStream { get; }
    }
}
