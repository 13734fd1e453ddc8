namespace be.cyladex.prosoft.Classes.cloud.Models
{
    /// <summary>
    /// A cloud service an installation can subscribe to; ServiceName is the name a project asks
    /// for (TTServiceSubScription.Name).
    /// </summary>
    public class ServiceInfo
    {
        public string ServiceName { get; set; }
    }
}
