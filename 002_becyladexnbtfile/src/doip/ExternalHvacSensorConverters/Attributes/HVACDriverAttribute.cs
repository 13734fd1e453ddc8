/*
 * Marks a class with a driver name that is set only through the constructor; a class carries at
 * most one.
 */
using System;

namespace be.cyladex.nbtfile.doip.ExternalHvacSensorConverters.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class HVACDriverAttribute : Attribute
    {
        public string DriverName { get; private set; }

        public HVACDriverAttribute(string driverName)
        {
            DriverName = driverName;
        }
    }
}
