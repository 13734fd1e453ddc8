namespace be.cyladex.prosoft.Classes.cloud.Models
{
    /// <summary>
    /// A subscription of an installation to a cloud service.
    /// </summary>
    public class ServiceSubScriptionInfo
    {
        public ServiceInfo Service { get; set; }
    }
}
