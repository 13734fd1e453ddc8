using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// Converts the zone of a sensor on an external HVAC system (system number and external zone
    /// number) to and from the zone id text that system uses. Each implementation is marked with
    /// the [HVACDriver] name of the driver it serves.
    /// </summary>
    public interface IExternalHvacSensorIdConverter
    {
        string GetExternalSensorId(TTSensor sensor);

        /// <summary>
        /// The id after the one of lastSensor; with null, the id of the first sensor.
        /// </summary>
        string GetNextSensorId(TTSensor lastSensor);

        bool IsSensorIdValid(string externalSensorId);

        void SetExternalSensorId(string externalSensorId, TTSensor sensor);
    }
}
