using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft.Classes.cloud
{
    /// <summary>
    /// Keeps the device credentials the cloud gave this program at its last sign-in, as
    /// key=value lines in Cloud.ini beside the program settings (CYLADEX\PROSOFT in the user's
    /// application-data folder), so the next start is signed in without asking.
    /// </summary>
    public class CredentialStore
    {
        private const string KEY_DEVICE_ID = "DeviceId";
        private const string KEY_DEVICE_SECRET = "DeviceSecret";
        private const string KEY_USER_NAME = "UserName";

        private readonly object mLock = new object();

        private static string FileName
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CYLADEX", "PROSOFT");
                return Path.Combine(folder, "Cloud.ini");
            }
        }

        /// <summary>
        /// True when a device id and secret are stored.
        /// </summary>
        public bool HasDeviceCredentialsStored()
        {
            return Load() != null;
        }

        /// <summary>
        /// The stored credentials; null when none (or no readable ones) are stored.
        /// </summary>
        public DeviceCredentials Load()
        {
            lock (mLock)
            {
                if (!File.Exists(FileName))
                    return null;
                Dictionary<string, string> values = new Dictionary<string, string>();
                try
                {
                    foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
                    {
                        int pos = line.IndexOf('=');
                        if (pos > 0)
                            values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
                    }
                }
                catch (IOException)
                {
                    return null;
                }
                string id, secret, userName;
                long deviceId;
                if (!values.TryGetValue(KEY_DEVICE_ID, out id) || !long.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceId) ||
                    !values.TryGetValue(KEY_DEVICE_SECRET, out secret) || secret.Length == 0)
                    return null;
                values.TryGetValue(KEY_USER_NAME, out userName);
                return new DeviceCredentials { DeviceId = deviceId, DeviceSecret = secret, UserName = userName ?? "" };
            }
        }

        public void Save(DeviceCredentials credentials)
        {
            lock (mLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                File.WriteAllLines(FileName, new[]
                {
                    KEY_DEVICE_ID + "=" + credentials.DeviceId.ToString(CultureInfo.InvariantCulture),
                    KEY_DEVICE_SECRET + "=" + credentials.DeviceSecret,
                    KEY_USER_NAME + "=" + credentials.UserName
                }, Encoding.UTF8);
            }
        }

        public void Remove()
        {
            lock (mLock)
            {
                if (File.Exists(FileName))
                    File.Delete(FileName);
            }
        }
    }
}
