// Stands in for a JSON body of the cloud service, as the program's models
// (009_becyladexprosoft/src/Classes/cloud/Models) read and write it, in camel case.
namespace Cloud
{
    public sealed class SshTunnelInfo
    {
        public string SshRelayServerName { get; set; }
        public int SshRelayServerPort { get; set; }
    }
}
