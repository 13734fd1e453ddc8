namespace be.cyladex.dalitable.prototcol.Service
{
    /// <summary>
    /// A service for one DALI device; DeviceInfo is null until the device was identified.
    /// </summary>
    public interface IDaliDeviceService
    {
        DeviceInfo DeviceInfo { get; }
    }
}
