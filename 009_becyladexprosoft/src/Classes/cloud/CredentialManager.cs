using System;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft.Classes.cloud
{
    /// <summary>
    /// The cloud user signed in on this program, through the device credentials in the
    /// credential store. Forgetting them (ForceRemoveCredentials, after the cloud refused them)
    /// signs the user out, so the next cloud job asks for a sign-in again.
    /// </summary>
    public class CredentialManager
    {
        private readonly CredentialStore mStore;

        /// <summary>
        /// Raised after the credentials were stored or removed.
        /// </summary>
        public event EventHandler CredentialsChanged;

        public CredentialManager(CredentialStore store)
        {
            mStore = store;
        }

        /// <summary>
        /// The name of the signed-in user; empty when nobody is signed in.
        /// </summary>
        public string CloudUserName
        {
            get
            {
                DeviceCredentials credentials = mStore.Load();
                return credentials == null ? "" : credentials.UserName;
            }
        }

        public bool HasCloudUserCredentialsAvailable()
        {
            return mStore.HasDeviceCredentialsStored();
        }

        /// <summary>
        /// The stored device credentials; null when there are none.
        /// </summary>
        public DeviceCredentials GetDeviceCredentials()
        {
            return mStore.Load();
        }

        public void StoreCredentials(DeviceCredentials credentials)
        {
            mStore.Save(credentials);
            OnCredentialsChanged();
        }

        public void ForceRemoveCredentials()
        {
            mStore.Remove();
            OnCredentialsChanged();
        }

        private void OnCredentialsChanged()
        {
            EventHandler handler = CredentialsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
