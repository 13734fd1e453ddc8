using System;
using System.Linq;
using System.ComponentModel;

namespace be.cyladex.communication
{
    /// <summary>
    /// object containing status information related to the connection of a central (traffic to or from a central).
    /// This object inherits INotifyPropertyChanged so that it can be used with databinding.
    /// </summary>
    public class CentralConnectionStatusInfo : INotifyPropertyChanged
    {
        int _totalRetryCounts;
        int _retyCount;
        State _currentState;
        Exception _lastException;

        /// <summary>
        /// number of failures to wait till we report the central as inaccessible
        /// </summary>
        public int TotalRetryCounts { get { return _totalRetryCounts; } set { if (_totalRetryCounts == value) return; _totalRetryCounts = value; FirePropertyChanged("TotalRetryCounts"); } }
        /// <summary>
        /// number of failures, to be incremented in every failure attemp
        /// </summary>
        public int RetryCount { get { return _retyCount; } set { if (_retyCount == value) return; _retyCount = value; FirePropertyChanged("RetryCount"); } }
        /// <summary>
        /// the current state available (typically)
        /// </summary>
        public State CurrentState { get { return _currentState; } set { if (_currentState == value) return; _currentState = value; FirePropertyChanged("CurrentState"); } }
        /// <summary>
        /// the last exception thrown while trying to make the connection to the central
        /// </summary>
        public Exception LastException { get { return _lastException; } set { if (_lastException == value) return; _lastException = value; FirePropertyChanged("LastException"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
