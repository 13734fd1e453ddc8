using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip.Definitions
{
    /// <summary>
    /// What an HVAC gateway type gives the sensors on its interface: the driver whose converter
    /// turns zones into the gateway's zone ids (DriverName, the [HVACDriver] name), the number of
    /// zones the interface reserves, the temperature range in degrees, the default set point
    /// step in degrees, the default number of fan speeds, the fan speeds the units know
    /// (SupportedSpeeds) against the speeds the central unit uses (CyladexSpeeds) and whether the
    /// user may map them (EnableCustomMapping), and the texts of the zone id label and the sensor
    /// type.
    /// </summary>
    public class HVACConfiguration
    {
        public string BrandName { get; set; }
        public string DriverName { get; set; }
        public int MaximumSensorZones { get; set; }
        public int MinimumTemperature { get; set; }
        public int MaximumTemperature { get; set; }
        public float DefaultResolution { get; set; }
        public int DefaultdefaultSensorSpeed { get; set; }
        public List<int> SupportedSpeeds { get; set; }
        public List<int> CyladexSpeeds { get; set; }
        public bool EnableCustomMapping { get; set; }
        public string ZoneResourceLocation { get; set; }
        public string ZoneTranslationId { get; set; }
        public string SensorTypeResourceLocation { get; set; }
        public string SensorTypeTranslationId { get; set; }
    }
}
