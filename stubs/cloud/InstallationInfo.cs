// Stands in for a JSON body of the cloud service, as the program's models
// (009_becyladexprosoft/src/Classes/cloud/Models) read and write it, in camel case.
using System.Collections.Generic;

namespace Cloud
{
    public sealed class InstallationInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public List<CentralUnitInfo> CentralUnits { get; set; } = new List<CentralUnitInfo>();
        // The stand-in sells no services: an installation has no subscription.
        public List<object> ServiceSubScriptions { get; set; } = new List<object>();
    }
}
