/*
 * Converts between a sensor's system number plus external zone number and ids of the form
 * "L<system>.<zone>", where the zone is padded to three digits. It proposes the next id after a
 * given sensor and checks an id's shape before it is parsed back into the sensor. Only the system
 * digit's range, 1 to 8, is enforced; the three zone characters only need to parse together with
 * it.
 */
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.doip.ExternalHvacSensorConverters.Attributes;
using be.cyladex.nbtfile.doip.bus;

namespace be.cyladex.nbtfile.doip.ExternalHvacSensorConverters
{
    [HVACDriver("CoolMasterNetDriver")]
    public class CoolMasterConverter : IExternalHvacSensorIdConverter
    {
        #region IExternalSensorIdConverter Members

        public string GetExternalSensorId(TTSensor sensor)
        {
            // Example: system 2, zone 5 gives "L2.005"; a zone above 999 produces more digits and
            // a seven-character id.
            return "L" + sensor.mSystemNr + "." + sensor.mExternalZoneNr.ToString("000");
        }

        public string GetNextSensorId(TTSensor lastSensor)
        {
            if (lastSensor == null)
                return "L1.100";

            // Keeps the last sensor's system and adds one to its zone, e.g. "L2.102" is followed
            // by "L2.103".
            return "L" + lastSensor.mSystemNr + "." + (lastSensor.mExternalZoneNr + 1).ToString("000");
        }

        public bool IsSensorIdValid(string externalSensorId)
        {
            char[] chars = externalSensorId.ToCharArray();
            int value = 0;
            if (chars.Length != 6)
                return false;

            if (chars[0] != 'L')
                return false;

            if (chars[2] != '.')
                return false;

            // The system character and the three zone characters must form an integer together;
            // after that only the system digit is range-checked.
            if (!int.TryParse(chars[1].ToString() + chars[3].ToString() + chars[4].ToString() + chars[5].ToString(), out value))
                return false;
            int.TryParse(chars[1].ToString(), out value);
            if (value < 1 || value > 8)
                return false;
            return true;
        }

        public void SetExternalSensorId(string externalSensorId, TTSensor sensor)
        {
            // convert L2.102 to external value
            char[] chars = externalSensorId.ToCharArray();
            // Expects an id already accepted by IsSensorIdValid; a shorter id or one with
            // non-digits makes indexing or int.Parse throw.
            int systemNr = int.Parse(chars[1].ToString());
            int sensorNr = int.Parse(chars[3].ToString() + chars[4].ToString() + chars[5].ToString());
            sensor.mExternalZoneNr = sensorNr;            
            sensor.mSystemNr = systemNr;
        }

        #endregion
    }
}
