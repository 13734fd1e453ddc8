namespace be.cyladex.prosoft.Classes.cloud.Models
{
    /// <summary>
    /// A central unit of a cloud installation: the cloud's id of it, its serial number, its number
    /// in the project (the key of DoipTable.Centrales) and the SSH relay server through which the
    /// unit is reached from afar.
    /// </summary>
    public class CentralUnitInfo
    {
        public long Id { get; set; }

        public int SerialNumber { get; set; }

        public int IdInProsoft { get; set; }

        public string SshRelayServerName { get; set; }

        public int SshRelayServerPort { get; set; }
    }
}
