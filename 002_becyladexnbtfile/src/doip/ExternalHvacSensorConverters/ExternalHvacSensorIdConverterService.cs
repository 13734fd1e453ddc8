using System;
using System.Collections.Generic;
using be.cyladex.nbtfile.doip.ExternalHvacSensorConverters.Attributes;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip.ExternalHvacSensorConverters
{
    /// <summary>
    /// Finds the sensor id converter of an HVAC driver: every class of this assembly that
    /// implements IExternalHvacSensorIdConverter and carries [HVACDriver(name)] is registered
    /// under that driver name, one instance each.
    /// </summary>
    public class ExternalHvacSensorIdConverterService
    {
        private readonly Dictionary<string, IExternalHvacSensorIdConverter> mConverters = new Dictionary<string, IExternalHvacSensorIdConverter>();

        public ExternalHvacSensorIdConverterService()
        {
            foreach (Type type in typeof(ExternalHvacSensorIdConverterService).Assembly.GetTypes())
            {
                if (type.IsAbstract || !typeof(IExternalHvacSensorIdConverter).IsAssignableFrom(type))
                    continue;
                HVACDriverAttribute driver = (HVACDriverAttribute)Attribute.GetCustomAttribute(type, typeof(HVACDriverAttribute));
                if (driver == null)
                    continue;
                // Two converters with the same driver name make Add throw.
                mConverters.Add(driver.DriverName, (IExternalHvacSensorIdConverter)Activator.CreateInstance(type));
            }
        }

        /// <summary>
        /// The converter registered under driverName; a driver without one throws
        /// KeyNotFoundException.
        /// </summary>
        public IExternalHvacSensorIdConverter GetExternalHvacSensorIdConverter(string driverName)
        {
            return mConverters[driverName];
        }
    }
}
