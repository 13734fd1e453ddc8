using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using be.cyladex.communication;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;
using be.cyladex.prosoft.Classes.cloud.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;

namespace be.cyladex.prosoft.Classes.cloud
{
    /// <summary>
    /// The program's client of the cloud service (REST with JSON; the address is the program
    /// setting ClsGlb.CloudServiceUrl). Signing in with a user's name and password registers this
    /// program as a device of that user: the cloud answers with device credentials, which the
    /// credential manager stores and which every later request carries (HTTP basic
    /// authentication, device id and secret). HasValidCloudCredentials tells whether the stored
    /// credentials were accepted; it is announced when it changes. It also tells the relay
    /// server of a central unit's reverse SSH tunnel, and keeps those it was told until
    /// ClearBufferedConnections.
    /// Requests:
    ///   POST api/devices {userName, password, deviceName} → DeviceCredentials; 401 "Bad credentials"
    ///   DELETE api/devices/me (sign out)
    ///   GET api/installations, GET/DELETE api/installations/{id}, POST api/installations {name, centralUnits}
    ///   POST api/installations/{id}/centralunits CentralUnitInfo
    ///   GET/DELETE api/centralunits/{id}/tunnel → {sshRelayServerName, sshRelayServerPort}
    /// An answer other than 2xx carries {message}; unknown device credentials give 401 "No device
    /// with that authentication".
    /// </summary>
    public class CloudService : INotifyPropertyChanged, ISshTunnelService
    {
        private const int TIMEOUT_MS = 15000;

        private static readonly JsonSerializerSettings JSON_SETTINGS = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly CredentialManager mCredentialManager;
        private readonly Dictionary<long, SshTunnelInfo> mTunnels = new Dictionary<long, SshTunnelInfo>();
        private bool mHasValidCloudCredentials;

        public event PropertyChangedEventHandler PropertyChanged;

        public CloudService(CredentialManager credentialManager)
        {
            mCredentialManager = credentialManager;
            mCredentialManager.CredentialsChanged += CredentialManager_CredentialsChanged;
            mHasValidCloudCredentials = credentialManager.HasCloudUserCredentialsAvailable();
        }

        /// <summary>
        /// True while device credentials are stored and the cloud did not refuse them.
        /// </summary>
        public bool HasValidCloudCredentials
        {
            get { return mHasValidCloudCredentials; }
            private set
            {
                if (mHasValidCloudCredentials == value)
                    return;
                mHasValidCloudCredentials = value;
                OnPropertyChanged("HasValidCloudCredentials");
            }
        }

        /// <summary>
        /// Signs the user in: registers this program as a device of the user and stores the
        /// device credentials. Throws CloudServiceException ("Bad credentials") when the cloud
        /// refuses the name or password.
        /// </summary>
        public Task LoginAsync(string userName, string password)
        {
            return Task.Run(() =>
            {
                RestRequest request = new RestRequest("api/devices", Method.POST);
                AddJsonBody(request, new { userName = userName, password = password, deviceName = Environment.MachineName });
                DeviceCredentials credentials = Execute<DeviceCredentials>(request, false);
                if (string.IsNullOrEmpty(credentials.UserName))
                    credentials.UserName = userName;
                mCredentialManager.StoreCredentials(credentials);
            });
        }

        /// <summary>
        /// Signs the user out: the cloud forgets this device and the stored credentials are
        /// removed, also when the cloud cannot be reached.
        /// </summary>
        public void Logout()
        {
            try
            {
                if (mCredentialManager.HasCloudUserCredentialsAvailable())
                    Execute<object>(new RestRequest("api/devices/me", Method.DELETE), true);
            }
            catch (CloudServiceException)
            {
            }
            finally
            {
                mCredentialManager.ForceRemoveCredentials();
            }
        }

        public Task<List<InstallationInfo>> GetInstallationsAsync()
        {
            return Task.Run(() => Execute<List<InstallationInfo>>(new RestRequest("api/installations", Method.GET), true));
        }

        public Task<InstallationInfo> GetInstallationAsync(long id)
        {
            return Task.Run(() =>
            {
                RestRequest request = new RestRequest("api/installations/{id}", Method.GET);
                request.AddUrlSegment("id", id);
                return Execute<InstallationInfo>(request, true);
            });
        }

        /// <summary>
        /// Makes an installation with this name and these central units in the cloud.
        /// </summary>
        public Task<InstallationInfo> CreateInstallationAsync(string name, IEnumerable<CentralUnitInfo> centralUnits)
        {
            return Task.Run(() =>
            {
                RestRequest request = new RestRequest("api/installations", Method.POST);
                AddJsonBody(request, new InstallationInfo { Name = name, CentralUnits = centralUnits.ToList() });
                return Execute<InstallationInfo>(request, true);
            });
        }

        public Task DeleteInstallationAsync(long id)
        {
            return Task.Run(() =>
            {
                RestRequest request = new RestRequest("api/installations/{id}", Method.DELETE);
                request.AddUrlSegment("id", id);
                Execute<object>(request, true);
            });
        }

        /// <summary>
        /// Adds a central unit to the installation, in the cloud and to installation.CentralUnits.
        /// </summary>
        public void AddCentralUnit(InstallationInfo installation, CentralUnitInfo centralUnit)
        {
            RestRequest request = new RestRequest("api/installations/{id}/centralunits", Method.POST);
            request.AddUrlSegment("id", installation.Id);
            AddJsonBody(request, centralUnit);
            installation.CentralUnits.Add(Execute<CentralUnitInfo>(request, true));
        }

        public SshTunnelInfo GetSshTunnelInfo(long centralUnitId)
        {
            lock (mTunnels)
            {
                SshTunnelInfo known;
                if (mTunnels.TryGetValue(centralUnitId, out known))
                    return known;
            }
            RestRequest request = new RestRequest("api/centralunits/{id}/tunnel", Method.GET);
            request.AddUrlSegment("id", centralUnitId);
            SshTunnelInfo tunnel = Execute<SshTunnelInfo>(request, true);
            if (tunnel != null && !string.IsNullOrEmpty(tunnel.SshRelayServerName))
            {
                lock (mTunnels)
                    mTunnels[centralUnitId] = tunnel;
            }
            return tunnel;
        }

        public Task<SshTunnelInfo> GetSshTunnelInfoAsync(long centralUnitId)
        {
            return Task.Run(() => GetSshTunnelInfo(centralUnitId));
        }

        public void DeleteSshTunnelInfo(long centralUnitId)
        {
            lock (mTunnels)
                mTunnels.Remove(centralUnitId);
            RestRequest request = new RestRequest("api/centralunits/{id}/tunnel", Method.DELETE);
            request.AddUrlSegment("id", centralUnitId);
            Execute<object>(request, true);
        }

        /// <summary>
        /// Forgets the relay tunnels the cloud told of, so that the next connection asks again.
        /// </summary>
        public void ClearBufferedTunnels()
        {
            lock (mTunnels)
                mTunnels.Clear();
        }

        private static void AddJsonBody(RestRequest request, object body)
        {
            request.AddParameter("application/json", JsonConvert.SerializeObject(body, JSON_SETTINGS), ParameterType.RequestBody);
        }

        /// <summary>
        /// Sends the request (with the device credentials when authenticated) and reads the
        /// answer as T. A refusal throws CloudServiceException with the service's message; a
        /// refusal of the device credentials also drops them.
        /// </summary>
        private T Execute<T>(RestRequest request, bool authenticated)
        {
            string url = ClsGlb.CloudServiceUrl;
            if (string.IsNullOrWhiteSpace(url))
                throw new CloudServiceException("No cloud service is set up.", 0);
            if (authenticated)
            {
                DeviceCredentials credentials = mCredentialManager.GetDeviceCredentials();
                if (credentials == null)
                    throw new CloudServiceException("No device with that authentication", 401);
                string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.DeviceId + ":" + credentials.DeviceSecret));
                request.AddHeader("Authorization", "Basic " + token);
            }
            request.AddHeader("Accept", "application/json");

            RestClient client = new RestClient(url) { Timeout = TIMEOUT_MS };
            // Sent from a pool thread: RestSharp waits for the task that writes a request body,
            // and under Mono that task may go on through the caller's UI thread, which then
            // waits for itself (AddCentralUnit is called from the UI thread).
            IRestResponse response = Task.Run(() => client.Execute(request)).Result;
            if (response.ResponseStatus != ResponseStatus.Completed)
                throw new CloudServiceException(string.Format("The cloud service cannot be reached. {0}", response.ErrorMessage), 0);

            int status = (int)response.StatusCode;
            if (status < 200 || status > 299)
            {
                string message = ReadMessage(response.Content) ?? response.StatusDescription;
                if (authenticated && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    mCredentialManager.ForceRemoveCredentials();
                    HasValidCloudCredentials = false;
                }
                throw new CloudServiceException(message, status);
            }
            if (string.IsNullOrWhiteSpace(response.Content))
                return default(T);
            return JsonConvert.DeserializeObject<T>(response.Content, JSON_SETTINGS);
        }

        private static string ReadMessage(string content)
        {
            try
            {
                ErrorAnswer answer = JsonConvert.DeserializeObject<ErrorAnswer>(content ?? "", JSON_SETTINGS);
                return answer == null ? null : answer.Message;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private void CredentialManager_CredentialsChanged(object sender, EventArgs e)
        {
            HasValidCloudCredentials = mCredentialManager.HasCloudUserCredentialsAvailable();
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The body of a refused request.
        /// </summary>
        private class ErrorAnswer
        {
            public string Message { get; set; }
        }
    }
}
