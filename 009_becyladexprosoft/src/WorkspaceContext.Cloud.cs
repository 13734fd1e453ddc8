using System.ComponentModel;
using be.cyladex.prosoft.Classes.cloud;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft
{
    /// <summary>
    /// The cloud side of the workspace: how its central units are reached (ConnectionMode), the
    /// cloud installation it belongs to, and the cloud services (sign-in, installations, relay
    /// tunnels, availability), made on first use.
    /// </summary>
    public partial class WorkspaceContext
    {
        private ConnectionMode mConnectionMode = ConnectionMode.Offline;
        private InstallationInfo mInstallation;
        private CredentialStore mCredentialStore;
        private CredentialManager mCredentialManager;
        private CloudService mCloudService;
        private CloudAvailabilityService mCloudAvailabilityService;
        private readonly object mCloudLock = new object();

        /// <summary>
        /// Offline for a project opened from a file or made new, Remote for an installation
        /// opened from the cloud, RemoteDeploy for a file deployed to a cloud installation.
        /// Announced as "ConnectionMode".
        /// </summary>
        public ConnectionMode ConnectionMode
        {
            get { return mConnectionMode; }
            set
            {
                if (mConnectionMode == value)
                    return;
                mConnectionMode = value;
                OnPropertyChanged("ConnectionMode");
            }
        }

        /// <summary>
        /// The cloud installation of the workspace; null when it has none. Announced as
        /// "Installation".
        /// </summary>
        public InstallationInfo Installation
        {
            get { return mInstallation; }
            set
            {
                if (ReferenceEquals(mInstallation, value))
                    return;
                mInstallation = value;
                OnPropertyChanged("Installation");
            }
        }

        public CredentialStore CredentialStore
        {
            get
            {
                lock (mCloudLock)
                    return mCredentialStore ?? (mCredentialStore = new CredentialStore());
            }
        }

        public CredentialManager CredentialManager
        {
            get
            {
                CredentialStore store = CredentialStore;
                lock (mCloudLock)
                    return mCredentialManager ?? (mCredentialManager = new CredentialManager(store));
            }
        }

        public CloudService CloudService
        {
            get
            {
                CredentialManager manager = CredentialManager;
                lock (mCloudLock)
                    return mCloudService ?? (mCloudService = new CloudService(manager));
            }
        }

        public CloudAvailabilityService CloudAvailabilityService
        {
            get
            {
                lock (mCloudLock)
                    return mCloudAvailabilityService ?? (mCloudAvailabilityService = new CloudAvailabilityService());
            }
        }

        /// <summary>
        /// True when the cloud service answers.
        /// </summary>
        public bool IsCloudBackendAvailable
        {
            get { return CloudAvailabilityService.IsAvailable; }
        }

        /// <summary>
        /// Why the cloud service can or cannot be reached.
        /// </summary>
        public CloudAvailabilityReasons CloudAvailabilityReason
        {
            get { return CloudAvailabilityService.Reason; }
        }

        /// <summary>
        /// Forgets the relay tunnels of the central units that the cloud told of, so that the next
        /// connection asks for them again.
        /// </summary>
        public void ClearBufferedConnections()
        {
            lock (mCloudLock)
            {
                if (mCloudService == null)
                    return;
            }
            CloudService.ClearBufferedTunnels();
        }

        /// <summary>
        /// Readies the workspace for another project: the relay tunnels of the previous one are
        /// forgotten, and so is its cloud installation, unless the project is being deployed to a
        /// cloud installation (RemoteDeploy), whose installation was chosen for it.
        /// </summary>
        public void CleanWorkspace()
        {
            ClearBufferedConnections();
            if (ConnectionMode != ConnectionMode.RemoteDeploy)
                Installation = null;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
