using System.Collections.Generic;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.Definitions
{
    /// <summary>
    /// The catalogue of interface kinds whose type is chosen when the interface is created, with
    /// the types each kind can be. The HVAC gateway kind has one type per gateway driver (the
    /// drivers of the sensor id converters). The type ids lie outside the HVAC brand numbers
    /// (1-11), because both are listed in the same slave type list of the input form. The
    /// definitions are made once, so a type can be compared by reference.
    /// </summary>
    public class TdsInterfaceService
    {
        private const string RESOURCE_LOCATION = "be.cyladex.resources.Resources.InputDefForm";

        private readonly Dictionary<int, TdsInterfaceDefinition> mDefinitions = new Dictionary<int, TdsInterfaceDefinition>();

        public TdsInterfaceService()
        {
            mDefinitions.Add((int)Interfaces.HVAC_SENS, new TdsInterfaceDefinition
            {
                Id = (int)Interfaces.HVAC_SENS,
                PossibleTdsInterfaceTypes = new List<TdsInterfaceTypeDefinition>
                {
                    new TdsInterfaceTypeDefinition
                    {
                        Id = 101,
                        Alias = "CoolMasterNet",
                        Order = 1,
                        DefaultIpPort = 10102,
                        ResourceLocation = RESOURCE_LOCATION,
                        TranslationId = "TDSTYPE_COOLMASTERNET",
                        HVACConfiguration = new HVACConfiguration
                        {
                            BrandName = "CoolMasterNet",
                            DriverName = "CoolMasterNetDriver",
                            MaximumSensorZones = 64,
                            MinimumTemperature = 16,
                            MaximumTemperature = 32,
                            DefaultResolution = 0.5f,
                            DefaultdefaultSensorSpeed = 3,
                            SupportedSpeeds = new List<int> { 1, 2, 3 },
                            CyladexSpeeds = new List<int> { 1, 2, 3 },
                            EnableCustomMapping = false,
                            ZoneResourceLocation = RESOURCE_LOCATION,
                            ZoneTranslationId = "HVAC_ZONE_COOLMASTERNET",
                            SensorTypeResourceLocation = RESOURCE_LOCATION,
                            SensorTypeTranslationId = "HVAC_SENSOR_COOLMASTERNET"
                        }
                    },
                    new TdsInterfaceTypeDefinition
                    {
                        Id = 102,
                        Alias = "Daikin",
                        Order = 2,
                        DefaultIpPort = 502,
                        ResourceLocation = RESOURCE_LOCATION,
                        TranslationId = "TDSTYPE_DAIKIN",
                        HVACConfiguration = new HVACConfiguration
                        {
                            BrandName = "Daikin",
                            DriverName = "DaikinDriver",
                            // The Daikin zone ids 1:1-00 to 2:4-15 stand for zones 0 to 127.
                            MaximumSensorZones = 128,
                            MinimumTemperature = 16,
                            MaximumTemperature = 32,
                            DefaultResolution = 0.5f,
                            DefaultdefaultSensorSpeed = 3,
                            SupportedSpeeds = new List<int> { 1, 2, 3 },
                            CyladexSpeeds = new List<int> { 1, 2, 3 },
                            EnableCustomMapping = false,
                            ZoneResourceLocation = RESOURCE_LOCATION,
                            ZoneTranslationId = "HVAC_ZONE_DAIKIN",
                            SensorTypeResourceLocation = RESOURCE_LOCATION,
                            SensorTypeTranslationId = "HVAC_SENSOR_DAIKIN"
                        }
                    },
                    new TdsInterfaceTypeDefinition
                    {
                        Id = 103,
                        Alias = "Mitsubishi Electric",
                        Order = 3,
                        DefaultIpPort = 502,
                        ResourceLocation = RESOURCE_LOCATION,
                        TranslationId = "TDSTYPE_MITSUBISHI",
                        HVACConfiguration = new HVACConfiguration
                        {
                            BrandName = "Mitsubishi Electric",
                            DriverName = "MitsubishiDriver",
                            MaximumSensorZones = 50,
                            MinimumTemperature = 16,
                            MaximumTemperature = 32,
                            DefaultResolution = 0.5f,
                            DefaultdefaultSensorSpeed = 3,
                            // The four unit speeds are mapped on the three speeds of the central
                            // unit (the table's mitsubishiSpeeds).
                            SupportedSpeeds = new List<int> { 1, 2, 3, 4 },
                            CyladexSpeeds = new List<int> { 1, 2, 3 },
                            EnableCustomMapping = true,
                            ZoneResourceLocation = RESOURCE_LOCATION,
                            ZoneTranslationId = "HVAC_ZONE_MITSUBISHI",
                            SensorTypeResourceLocation = RESOURCE_LOCATION,
                            SensorTypeTranslationId = "HVAC_SENSOR_MITSUBISHI"
                        }
                    }
                }
            });
        }

        /// <summary>
        /// The definition of the interface kind; a kind without one throws KeyNotFoundException.
        /// </summary>
        public TdsInterfaceDefinition GetTdsInterfaceDefinition(int interfaceKind)
        {
            return mDefinitions[interfaceKind];
        }
    }
}
