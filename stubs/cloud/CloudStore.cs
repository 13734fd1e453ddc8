// Stands in for the data of the cloud service: its users, the devices (programs) they signed in
// on, and their installations with the central units, all kept in memory while the stand-in runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Cloud
{
    /// <summary>
    /// The users (name and password, from the command line), the devices registered at a sign-in
    /// (id and secret, with which the program makes its later requests), and the installations,
    /// each of one user. A central unit added to an installation gets the relay server given for
    /// its serial number on the command line, if any. Every member may be called from any thread.
    /// </summary>
    public sealed class CloudStore
    {
        private readonly object mLock = new object();
        private readonly Dictionary<string, string> mUsers;
        private readonly Dictionary<int, KeyValuePair<string, int>> mRelays;
        private readonly Dictionary<long, Device> mDevices = new Dictionary<long, Device>();
        private readonly List<Installation> mInstallations = new List<Installation>();
        private long mNextDeviceId = 1;
        private long mNextInstallationId = 1;
        private long mNextCentralUnitId = 1;

        public CloudStore(Dictionary<string, string> users, Dictionary<int, KeyValuePair<string, int>> relays)
        {
            mUsers = users;
            mRelays = relays;
        }

        /// <summary>
        /// Registers a device for the user; null when the name or password is wrong.
        /// </summary>
        public DeviceCredentials RegisterDevice(string userName, string password)
        {
            lock (mLock)
            {
                string known;
                if (userName == null || !mUsers.TryGetValue(userName, out known) || known != password)
                    return null;
                var device = new Device { Id = mNextDeviceId++, Secret = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)), UserName = userName };
                mDevices[device.Id] = device;
                return new DeviceCredentials { DeviceId = device.Id, DeviceSecret = device.Secret, UserName = userName };
            }
        }

        /// <summary>
        /// The user of the device with this id and secret; null for an unknown device
        /// (knownDevice false) or a wrong secret (knownDevice true).
        /// </summary>
        public string Authenticate(long deviceId, string secret, out bool knownDevice)
        {
            lock (mLock)
            {
                Device device;
                knownDevice = mDevices.TryGetValue(deviceId, out device);
                return knownDevice && device.Secret == secret ? device.UserName : null;
            }
        }

        public void RemoveDevice(long deviceId)
        {
            lock (mLock)
                mDevices.Remove(deviceId);
        }

        public List<InstallationInfo> GetInstallations(string userName)
        {
            lock (mLock)
                return mInstallations.Where(i => i.Owner == userName).Select(i => i.Info).ToList();
        }

        /// <summary>
        /// The user's installation with this id; null when the user has none such.
        /// </summary>
        public InstallationInfo GetInstallation(string userName, long id)
        {
            lock (mLock)
            {
                Installation installation = Find(userName, id);
                return installation == null ? null : installation.Info;
            }
        }

        public InstallationInfo CreateInstallation(string userName, string name, IEnumerable<CentralUnitInfo> centralUnits)
        {
            lock (mLock)
            {
                var installation = new Installation { Owner = userName, Info = new InstallationInfo { Id = mNextInstallationId++, Name = name } };
                foreach (CentralUnitInfo centralUnit in centralUnits ?? Enumerable.Empty<CentralUnitInfo>())
                    installation.Info.CentralUnits.Add(NewCentralUnit(centralUnit));
                mInstallations.Add(installation);
                return installation.Info;
            }
        }

        public bool DeleteInstallation(string userName, long id)
        {
            lock (mLock)
            {
                Installation installation = Find(userName, id);
                return installation != null && mInstallations.Remove(installation);
            }
        }

        /// <summary>
        /// Adds the central unit to the user's installation; null when the user has no such
        /// installation.
        /// </summary>
        public CentralUnitInfo AddCentralUnit(string userName, long installationId, CentralUnitInfo centralUnit)
        {
            lock (mLock)
            {
                Installation installation = Find(userName, installationId);
                if (installation == null)
                    return null;
                CentralUnitInfo added = NewCentralUnit(centralUnit);
                installation.Info.CentralUnits.Add(added);
                return added;
            }
        }

        private Installation Find(string userName, long id)
        {
            return mInstallations.FirstOrDefault(i => i.Owner == userName && i.Info.Id == id);
        }

        private CentralUnitInfo NewCentralUnit(CentralUnitInfo given)
        {
            var centralUnit = new CentralUnitInfo { Id = mNextCentralUnitId++, SerialNumber = given.SerialNumber, IdInProsoft = given.IdInProsoft };
            KeyValuePair<string, int> relay;
            if (mRelays.TryGetValue(given.SerialNumber, out relay))
            {
                centralUnit.SshRelayServerName = relay.Key;
                centralUnit.SshRelayServerPort = relay.Value;
            }
            return centralUnit;
        }

        private sealed class Device
        {
            public long Id;
            public string Secret;
            public string UserName;
        }

        private sealed class Installation
        {
            public string Owner;
            public InstallationInfo Info;
        }
    }
}
