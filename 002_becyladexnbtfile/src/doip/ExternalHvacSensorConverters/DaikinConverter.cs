/*
 * Maps a sensor's external zone number to Daikin-style ids "U:L-NN" and back. A zone number is
 * split into a unit (1 for 0–63, 2 for 64–127), a group of sixteen (1–4) and a two-digit position
 * (00–15). SetExternalSensorId reverses this with 64*(unit-1)+16*(lower-1)+position. Validation
 * checks the six-character shape and these ranges, so only zone numbers 0 to 127 round-trip.
 */
using be.cyladex.nbtfile.doip.bus;

namespace be.cyladex.nbtfile.doip.ExternalHvacSensorConverters
{
    [be.cyladex.nbtfile.doip.ExternalHvacSensorConverters.Attributes.HVACDriver("DaikinDriver")]
    public class DaikinConverter : be.cyladex.nbtfile.interfaces.IExternalHvacSensorIdConverter
    {
        /// <summary>
        /// Translates an internal sensor number to an external Daikin sensor id
        /// </summary>
        /// <param name="ld">The internal sensor number</param>
        /// <returns>external sensor id</returns>
        private string GetExternalSensorId(int ld)
        {
            // Example: 75 gives "2:", then 11, group 11/16+1 = 1 and position 11, so "2:1-11"; 37
            // gives "1:3-05".
            string id = "";
            // convert to a value between 0 and 128
            if (ld < 64)
                id += "1:";
            else
            {
                id += "2:";
                // Numbers of 128 and above leave more than 63 here, giving a group above 4 (128
                // yields "2:5-00"), which IsSensorIdValid rejects.
                ld = ld - 64;
            }

            int lowerheat;
            // convert to a value between 0 and 64
            lowerheat = ld / 16 + 1;
            int unitnr;
            unitnr = ld % 16;
            id += lowerheat + "-" + unitnr.ToString("00");
            
            return id;
        }

        #region IExternalSensorIdConverter Members

        public string GetExternalSensorId(TTSensor sensor)
        {
            return GetExternalSensorId((int)sensor.mExternalZoneNr);
        }

        public string GetNextSensorId(TTSensor lastSensor)
        {
            // With no previous sensor the first id is "1:1-00", zone number 0.
            if (lastSensor == null)
                return GetExternalSensorId(0);
            return GetExternalSensorId(lastSensor.mExternalZoneNr + 1);            
        }

        public bool IsSensorIdValid(string externalSensorId)
        {
            // The length check comes first so the fixed indexes below can never fall outside the
            // string.
            if (externalSensorId.Length != 6)
                return false;

            char[] chars = externalSensorId.ToCharArray();
            int value = 0;
            if (chars.Length != 6)
                return false;

            if (chars[1] != ':')
                return false;

            if (chars[3] != '-')
                return false;


            // Each numeric field is parsed on its own, so every field must be numeric before the
            // ranges are checked.
            if (!int.TryParse(chars[0].ToString(), out value))
                return false;
            if (!int.TryParse(chars[2].ToString(), out value))
                return false;
            if (!int.TryParse(chars[4].ToString()+chars[5].ToString(), out value))
                return false;

            int unit = int.Parse(externalSensorId.Substring(0, 1));
            int lower = int.Parse(externalSensorId.Substring(2, 1));
            int higher = int.Parse(externalSensorId.Substring(4, 2));
            // Units 1–2, groups 1–4 and positions 0–15 are exactly the values GetExternalSensorId
            // can produce for zone numbers 0 to 127.
            if (unit < 1 || unit > 2 || lower < 1 || lower > 4 || higher < 0 || higher > 15)
                return false;


            return true;
        }

        public void SetExternalSensorId(string externalSensorId, TTSensor sensor)
        {
            int unit = int.Parse(externalSensorId.Substring(0, 1));
            int lower = int.Parse(externalSensorId.Substring(2, 1));
            int higher = int.Parse(externalSensorId.Substring(4, 2));


            // Example: "2:1-11" gives 64*1 + 16*0 + 11 = 75, the inverse of GetExternalSensorId.
            int value = 64 * (unit - 1) + 16 * (lower - 1) + higher;
            sensor.mExternalZoneNr = value;
        }

        #endregion
    }
}
