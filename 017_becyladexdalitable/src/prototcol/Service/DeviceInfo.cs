using be.cyladex.dalitable.prototcol.Discoverer;

namespace be.cyladex.dalitable.prototcol.Service
{
    /// <summary>
    /// What is known of the DALI device a service talks to.
    /// </summary>
    public class DeviceInfo
    {
        public DeviceInfo(DaliDeviceType deviceType)
        {
            DeviceType = deviceType;
        }

        public DaliDeviceType DeviceType { get; private set; }
    }
}
