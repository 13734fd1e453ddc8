using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms;

namespace be.cyladex.prosoft.connections
{
    /// <summary>
    /// Holds one CentraleConnection per central unit of the open project (kept in step with the
    /// project's central units whenever the connections are asked for) and switches them all
    /// between the local ways (USB, IP) and the cloud relay.
    /// </summary>
    public class CentraleConnector
    {
        private readonly FormMain mMain;
        private readonly List<CentraleConnection> mConnections = new List<CentraleConnection>();
        private readonly object mLock = new object();

        /// <summary>
        /// Checks the install folder first: every assembly the program was built against must
        /// load from it, otherwise BinDirectoryCorruptException.
        /// </summary>
        public CentraleConnector(FormMain main)
        {
            mMain = main;
            CheckBinDirectory();
            // The version is stamped into every project backup sent to a central unit and
            // decides its up- and downgrades; without four numbers nothing can be sent.
            UpgradeFilesNotOk = GetProgramVersion() == null;
        }

        /// <summary>
        /// True when this installation cannot stamp and compare the configurations it sends
        /// (its version is not four numbers); FormCom then refuses to open.
        /// </summary>
        public bool UpgradeFilesNotOk { get; private set; }

        /// <summary>
        /// The folder the transmit set is written to and a received project is copied to.
        /// </summary>
        internal string WorkFolderPath
        {
            get { return mMain.WorkFolderService.WorkFolderPath; }
        }

        /// <summary>
        /// The four numbers of the program version (Application.ProductVersion), null when it has
        /// another form.
        /// </summary>
        internal static int[] GetProgramVersion()
        {
            string[] parts = Application.ProductVersion.Split('.');
            if (parts.Length != 4)
                return null;
            int[] version = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (!int.TryParse(parts[i], out version[i]) || version[i] < 0 || version[i] > 255)
                    return null;
            }
            return version;
        }

        private static void CheckBinDirectory()
        {
            foreach (AssemblyName reference in typeof(CentraleConnector).Assembly.GetReferencedAssemblies())
            {
                try
                {
                    Assembly.Load(reference);
                }
                catch (Exception ex)
                {
                    throw new BinDirectoryCorruptException(string.Format("{0} could not be loaded from {1}", reference.FullName, Application.StartupPath), ex);
                }
            }
        }

        #region Connections
        /// <summary>
        /// One connection per central unit of the open project, ordered by number. Connections of
        /// central units that left the project are stopped; new central units get one.
        /// </summary>
        public IEnumerable<CentraleConnection> GetConnections()
        {
            lock (mLock)
            {
                Synchronise();
                return mConnections.ToList();
            }
        }

        /// <summary>
        /// The connection of central unit nr; null when the project has no such central unit.
        /// </summary>
        public CentraleConnection GetConnectionForKey(int nr)
        {
            return GetConnections().FirstOrDefault(c => c.Central.Nr == nr);
        }

        public CentraleConnection GetConnectionForIndex(int index)
        {
            return GetConnections().ElementAt(index);
        }

        public bool AllConnected()
        {
            List<CentraleConnection> connections = GetConnections().ToList();
            return connections.Count > 0 && connections.All(c => c.IsConnected());
        }

        /// <summary>
        /// The TDS port of each central unit, by number; the wrappers follow the connections when
        /// they get another port.
        /// </summary>
        public SortedList<int, TdsPortWrapper> GetTdsPortList()
        {
            SortedList<int, TdsPortWrapper> ports = new SortedList<int, TdsPortWrapper>();
            foreach (CentraleConnection connection in GetConnections())
                ports[connection.Central.Nr] = connection.TdsPortWrapper;
            return ports;
        }

        private void Synchronise()
        {
            DoipTable table = WorkspaceContext.Current == null ? null : WorkspaceContext.Current.DoipTableManager.DoipTable;
            List<CentralUnit> centrals = table == null ? new List<CentralUnit>() : table.Centrales.Values.ToList();
            foreach (CentraleConnection gone in mConnections.Where(c => !centrals.Any(cu => ReferenceEquals(cu, c.Central))).ToList())
            {
                gone.Close(false);
                mConnections.Remove(gone);
            }
            foreach (CentralUnit central in centrals)
            {
                if (!mConnections.Any(c => ReferenceEquals(c.Central, central)))
                    mConnections.Add(new CentraleConnection(this, central));
            }
            mConnections.Sort((a, b) => a.Central.Nr.CompareTo(b.Central.Nr));
        }
        #endregion

        #region Switching
        /// <summary>
        /// Connects every central unit over the given local way (its USB adapter or its IP
        /// address).
        /// </summary>
        public void SwitchToLocal(ConnectionType type)
        {
            foreach (CentraleConnection connection in GetConnections())
            {
                connection.UseLocal(type);
                connection.Resume(true);
            }
        }

        /// <summary>
        /// Connects every central unit through the cloud relay.
        /// </summary>
        public void SwitchToRelay()
        {
            foreach (CentraleConnection connection in GetConnections())
            {
                connection.UseRelay();
                connection.Resume(true);
            }
        }

        /// <summary>
        /// The relay server the cloud installation gives for the central unit (matched on its
        /// number in the project); false when there is none.
        /// </summary>
        internal bool GetRelayAddress(CentralUnit central, out string host, out int sshPort)
        {
            host = null;
            sshPort = 0;
            if (WorkspaceContext.Current == null || WorkspaceContext.Current.Installation == null || WorkspaceContext.Current.Installation.CentralUnits == null)
                return false;
            var info = WorkspaceContext.Current.Installation.CentralUnits.FirstOrDefault(c => c.IdInProsoft == central.Nr);
            if (info == null || string.IsNullOrEmpty(info.SshRelayServerName))
                return false;
            host = info.SshRelayServerName;
            sshPort = info.SshRelayServerPort;
            return true;
        }

        /// <summary>
        /// Disconnects every central unit; with wait, their connect threads have ended on return.
        /// </summary>
        public void Stop(bool wait)
        {
            foreach (CentraleConnection connection in GetConnections())
                connection.Stop(wait);
        }

        /// <summary>
        /// Disconnects every central unit and drops the connections (the project is closed or
        /// replaced); the next GetConnections makes them for the project then open.
        /// </summary>
        public void StopAndClear(bool wait)
        {
            List<CentraleConnection> connections;
            lock (mLock)
            {
                connections = mConnections.ToList();
                mConnections.Clear();
            }
            foreach (CentraleConnection connection in connections)
                connection.Close(wait);
        }

        /// <summary>
        /// Detaches the main form's status strips from the connections (the workspace was left).
        /// </summary>
        public void StopToolstripListeners()
        {
            lock (mLock)
            {
                foreach (CentraleConnection connection in mConnections)
                    connection.RemoveListeners();
            }
        }
        #endregion
    }
}
