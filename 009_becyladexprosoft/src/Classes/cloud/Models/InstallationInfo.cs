using System.Collections.Generic;

namespace be.cyladex.prosoft.Classes.cloud.Models
{
    /// <summary>
    /// An installation as the cloud keeps it: its id (the project's NbtMetaData.CloudIdentifier),
    /// its name, its central units and the services it has a subscription for.
    /// </summary>
    public class InstallationInfo
    {
        public InstallationInfo()
        {
            CentralUnits = new List<CentralUnitInfo>();
            ServiceSubScriptions = new List<ServiceSubScriptionInfo>();
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public List<CentralUnitInfo> CentralUnits { get; set; }

        public List<ServiceSubScriptionInfo> ServiceSubScriptions { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
