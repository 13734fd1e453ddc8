// Stands in for the REST interface of the cloud service, exactly the requests the program's
// CloudService and CloudAvailabilityService make (HTTP with JSON bodies in camel case).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Cloud
{
    /// <summary>
    /// Serves on http://127.0.0.1:PORT/:
    ///   GET api/status                                   → 200
    ///   POST api/devices {userName, password, deviceName} → DeviceCredentials; 401 "Bad credentials"
    ///   DELETE api/devices/me                            → 204 (the device is forgotten)
    ///   GET api/installations                            → the user's installations
    ///   POST api/installations {name, centralUnits}      → the new installation
    ///   GET / DELETE api/installations/{id}
    ///   POST api/installations/{id}/centralunits {serialNumber, idInProsoft} → the added unit
    /// Every request but the first two carries the device credentials (basic authentication,
    /// device id and secret); an unknown device gets 401 "No device with that authentication", a
    /// known one with a wrong secret 401 "Bad credentials". A refusal carries {message}.
    /// </summary>
    public sealed class CloudServer
    {
        private static readonly JsonSerializerOptions JSON = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        private readonly CloudStore mStore;
        private readonly HttpListener mListener = new HttpListener();

        public CloudServer(CloudStore store)
        {
            mStore = store;
        }

        public void Start(int port)
        {
            mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            mListener.Start();
            Task.Run(ListenAsync);
        }

        private async Task ListenAsync()
        {
            while (true)
            {
                HttpListenerContext context = await mListener.GetContextAsync();
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status;
            object answer;
            try
            {
                string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
                status = Route(request, path, out answer);
            }
            catch (JsonException ex)
            {
                status = 400;
                answer = new ErrorAnswer { Message = "Bad request: " + ex.Message };
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " → " + status);
            try
            {
                context.Response.StatusCode = status;
                if (answer != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, answer.GetType(), JSON));
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
            catch (HttpListenerException)
            {
            }
        }

        private int Route(HttpListenerRequest request, string[] path, out object answer)
        {
            answer = null;
            string method = request.HttpMethod;
            if (path.Length < 2 || path[0] != "api")
                return NotFound(out answer);

            if (path.Length == 2 && path[1] == "status" && method == "GET")
                return 200;

            if (path.Length == 2 && path[1] == "devices" && method == "POST")
            {
                SignIn signIn = Read<SignIn>(request);
                DeviceCredentials credentials = signIn == null ? null : mStore.RegisterDevice(signIn.UserName, signIn.Password);
                if (credentials == null)
                    return Refuse(401, "Bad credentials", out answer);
                answer = credentials;
                return 200;
            }

            long deviceId;
            bool knownDevice;
            string userName = Authenticate(request, out deviceId, out knownDevice);
            if (userName == null)
                return Refuse(401, knownDevice ? "Bad credentials" : "No device with that authentication", out answer);

            long id;
            switch (path[1])
            {
                case "devices":
                    if (path.Length == 3 && path[2] == "me" && method == "DELETE")
                    {
                        mStore.RemoveDevice(deviceId);
                        return 204;
                    }
                    break;
                case "installations":
                    if (path.Length == 2 && method == "GET")
                    {
                        answer = mStore.GetInstallations(userName);
                        return 200;
                    }
                    if (path.Length == 2 && method == "POST")
                    {
                        InstallationInfo given = Read<InstallationInfo>(request);
                        if (given == null || string.IsNullOrWhiteSpace(given.Name))
                            return Refuse(400, "An installation needs a name", out answer);
                        answer = mStore.CreateInstallation(userName, given.Name, given.CentralUnits);
                        return 201;
                    }
                    if (path.Length < 3 || !long.TryParse(path[2], out id))
                        break;
                    if (path.Length == 3 && method == "GET")
                    {
                        answer = mStore.GetInstallation(userName, id);
                        return answer == null ? Refuse(404, "No installation " + id, out answer) : 200;
                    }
                    if (path.Length == 3 && method == "DELETE")
                        return mStore.DeleteInstallation(userName, id) ? 204 : Refuse(404, "No installation " + id, out answer);
                    if (path.Length == 4 && path[3] == "centralunits" && method == "POST")
                    {
                        CentralUnitInfo given = Read<CentralUnitInfo>(request);
                        if (given == null)
                            return Refuse(400, "No central unit given", out answer);
                        answer = mStore.AddCentralUnit(userName, id, given);
                        return answer == null ? Refuse(404, "No installation " + id, out answer) : 201;
                    }
                    break;
            }
            return NotFound(out answer);
        }

        /// <summary>
        /// The user of the device whose id and secret the request carries; null when none.
        /// </summary>
        private string Authenticate(HttpListenerRequest request, out long deviceId, out bool knownDevice)
        {
            deviceId = 0;
            knownDevice = false;
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            int colon = pair.IndexOf(':');
            if (colon <= 0 || !long.TryParse(pair.Substring(0, colon), out deviceId))
                return null;
            return mStore.Authenticate(deviceId, pair.Substring(colon + 1), out knownDevice);
        }

        private static T Read<T>(HttpListenerRequest request) where T : class
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                string body = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(body) ? null : JsonSerializer.Deserialize<T>(body, JSON);
            }
        }

        private static int Refuse(int status, string message, out object answer)
        {
            answer = new ErrorAnswer { Message = message };
            return status;
        }

        private static int NotFound(out object answer)
        {
            return Refuse(404, "Not found", out answer);
        }
    }
}
