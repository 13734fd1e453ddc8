/*
 * Reading IsAvailable or Reason for the first time starts a timer and asks the service once on the
 * caller's thread. After that, the timer calls Check on a pool thread every CHECK_INTERVAL_MS.
 * Check sends the HTTP request outside the lock, updates the shared fields under mLock, and raises
 * the events after leaving the lock, so handlers of background checks run on a pool thread.
 * Dispose stops the timer, but a later property read starts a new one.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using be.cyladex.nbtbase.classes;
using RestSharp;

namespace be.cyladex.prosoft.Classes.cloud
{
    /// <summary>
    /// Tells whether the cloud service answers: the first question asks it at once, then it is
    /// asked again every half minute in the background, and a change is announced as
    /// "IsAvailable" (and "Reason"). The service's address is the program setting
    /// ClsGlb.CloudServiceUrl, read at every check; without one the cloud is NotConfigured and
    /// nothing is asked.
    /// </summary>
    public class CloudAvailabilityService : INotifyPropertyChanged, IDisposable
    {
        private const int CHECK_INTERVAL_MS = 30000;
        /// <summary>
        /// Milliseconds RestSharp waits for the status request; a timeout leaves the response not
        /// Completed, which counts as Unreachable.
        /// </summary>
        private const int TIMEOUT_MS = 3000;

        private readonly object mLock = new object();
        private Timer mTimer;
        /// <summary>
        /// Stays false until the first Check finishes, so the first result is always announced.
        /// </summary>
        private bool mChecked;
        private bool mIsAvailable;
        private CloudAvailabilityReasons mReason = CloudAvailabilityReasons.NotConfigured;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsAvailable
        {
            get
            {
                EnsureChecked();
                return mIsAvailable;
            }
        }

        public CloudAvailabilityReasons Reason
        {
            get
            {
                EnsureChecked();
                return mReason;
            }
        }

        /// <summary>
        /// Asks the service now and announces a change.
        /// </summary>
        public void Check()
        {
            CloudAvailabilityReasons reason = Ask();
            bool changed;
            lock (mLock)
            {
                // For example, a first Check that gives NotConfigured still announces, although
                // mReason already held it; a later Available after Available announces nothing.
                changed = !mChecked || mReason != reason;
                mChecked = true;
                mReason = reason;
                mIsAvailable = reason == CloudAvailabilityReasons.Available;
            }
            if (changed)
            {
                OnPropertyChanged("IsAvailable");
                OnPropertyChanged("Reason");
            }
        }

        public void Dispose()
        {
            lock (mLock)
            {
                if (mTimer != null)
                    mTimer.Dispose();
                mTimer = null;
            }
        }

        private void EnsureChecked()
        {
            bool first;
            lock (mLock)
            {
                // The timer doubles as the started flag; its first tick is CHECK_INTERVAL_MS away,
                // so the first answer comes from the Check below and blocks the caller for up to
                // TIMEOUT_MS.
                first = mTimer == null;
                if (first)
                    mTimer = new Timer(state => Check(), null, CHECK_INTERVAL_MS, CHECK_INTERVAL_MS);
            }
            if (first)
                Check();
        }

        private static CloudAvailabilityReasons Ask()
        {
            string url = ClsGlb.CloudServiceUrl;
            if (string.IsNullOrWhiteSpace(url))
                return CloudAvailabilityReasons.NotConfigured;
            try
            {
                RestClient client = new RestClient(url) { Timeout = TIMEOUT_MS };
                IRestResponse response = client.Execute(new RestRequest("api/status", Method.GET));
                if (response.ResponseStatus != ResponseStatus.Completed)
                    return CloudAvailabilityReasons.Unreachable;
                // A completed answer other than 200 means the service was reached but failed.
                return response.StatusCode == HttpStatusCode.OK ? CloudAvailabilityReasons.Available : CloudAvailabilityReasons.ServiceError;
            }
            catch (UriFormatException)
            {
                // A malformed address counts the same as a missing one.
                return CloudAvailabilityReasons.NotConfigured;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
