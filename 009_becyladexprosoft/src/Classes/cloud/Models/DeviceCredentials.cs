namespace be.cyladex.prosoft.Classes.cloud.Models
{
    /// <summary>
    /// What the cloud hands a program (a device) when a user signs in on it: the device's id and
    /// secret, with which the program makes its later requests, and the user's name.
    /// </summary>
    public class DeviceCredentials
    {
        public long DeviceId { get; set; }

        public string DeviceSecret { get; set; }

        public string UserName { get; set; }
    }
}
