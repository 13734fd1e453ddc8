/*
 * Uses the external zone number itself, written in decimal, as the sensor id; the first id is "1"
 * and each next id adds one. Any string that int.TryParse accepts counts as valid, including
 * negative or signed values, and SetExternalSensorId parses it straight back into the zone number.
 */
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.doip.ExternalHvacSensorConverters.Attributes;
using be.cyladex.nbtfile.doip.bus;

namespace be.cyladex.nbtfile.doip.ExternalHvacSensorConverters
{
    [HVACDriver("MitsubishiDriver")]
    public class MitsubishiConverter : IExternalHvacSensorIdConverter
    {
        #region IExternalSensorIdConverter Members

        public string GetExternalSensorId(TTSensor sensor)
        {
            return sensor.mExternalZoneNr.ToString();
        }

        public string GetNextSensorId(TTSensor lastSensor)
        {
            if (lastSensor == null)
                return "1";

            return (lastSensor.mExternalZoneNr + 1).ToString();
        }

        public bool IsSensorIdValid(string externalSensorId)
        {
            int value;
            return int.TryParse(externalSensorId, out value);
        }

        public void SetExternalSensorId(string externalSensorId, TTSensor sensor)
        {
            // A string that failed IsSensorIdValid makes int.Parse throw here.
            sensor.mExternalZoneNr = int.Parse(externalSensorId);
        }

        #endregion
    }
}
