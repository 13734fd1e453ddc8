using System;
using be.cyladex.nbtbase.classes;

namespace NBTTABLE
{
    /// <summary>
    /// The global settings of the older file model (TTGlobalVar in the project model takes them
    /// over, UpdateOldValues). Heating and cooling are the old type numbers; the temperature
    /// differences are kept in degrees, as TTGlobalVar keeps them.
    /// </summary>
    [Serializable]
    public class GlbVar
    {
        private float mAnalogDelta;
        private float mDeltaTemp;
        private float mVriesTemp;

        public int verwarming;
        public int koeling;

        public int hysHum;
        public int hysLux;
        public int outpWait;
        public int dlaLong;
        public int fadeIn;
        public int fadeOut;
        /// <summary>
        /// One entry per day of the week.
        /// </summary>
        public int[] workdays = new int[7];
        public int autoZomertijd;

        // Names and address lines of the customer (Kl) and the installer (Ins).
        public string nameKl = "";
        public string nameIns = "";
        public string adres1Kl = "";
        public string adres2Kl = "";
        public string adres1Ins = "";
        public string adres2Ins = "";

        // The telephone digits of the old binary layout, seven of each.
        public int[] TeltoString = new int[7];
        public int[] TeltoNummer = new int[7];

        public Service service = new Service(new FncSet(), 0);
        /// <summary>
        /// Function set run when the outputs start.
        /// </summary>
        public FncSet outpStart = new FncSet();

        public void SetAnalogDelta(float value)
        {
            mAnalogDelta = value;
        }

        public float getAnalogDeltaVal()
        {
            return mAnalogDelta;
        }

        public void SetDeltaTemp(float value)
        {
            mDeltaTemp = value;
        }

        public float getDeltaTempVal()
        {
            return mDeltaTemp;
        }

        /// <summary>
        /// Frost protection temperature in degrees.
        /// </summary>
        public void SetVriesTemp(float value)
        {
            mVriesTemp = value;
        }

        public float getVriesTempVal()
        {
            return mVriesTemp;
        }
    }
}
