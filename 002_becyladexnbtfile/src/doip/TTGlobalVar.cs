using System;
using System.Collections.Generic;
using System.Drawing;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The global settings of an installation, the "G" line of the project file (local.ini) with
    /// its "-" function set lines and the "C" (colour) and "D" (colour temperature curve) lines.
    /// The temperature differences are kept in degrees; the file and the central unit take them
    /// in half degrees (TDS value = 2 x value), the frost temperature also offset by 80 (TDS
    /// value = 2 x value + 80).
    /// </summary>
    public class TTGlobalVar
    {
        private float mAnalogDelta;
        private float mDeltaTemp;
        private float mVriesTemp;
        private string mTimeZone = "";

        public HeatingSystemType verwarming;
        public CoolingSystemType koeling;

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

        /// <summary>
        /// Six single digits, written together as one field.
        /// </summary>
        public int[] TeltoNummer = new int[6];

        /// <summary>
        /// The alarm function set and the no-action delay.
        /// </summary>
        public TTService service = new TTService(new TTFncSet(), 0);
        /// <summary>
        /// Function set run when the outputs start.
        /// </summary>
        public TTFncSet outpStart = new TTFncSet();

        public bool PcTime;
        public bool BlinkOnError;
        public string SmtpServer = "";
        public int SmtpPort;
        public string EmailSenderAdres = "";
        public string EmailSenderName = "";
        public bool EnableLogging;
        public bool mPwdProtect;
        public bool mEnablePwdReset;
        public bool EnableSunFunctionOverrule;
        public bool AutoTempZoneON;

        /// <summary>
        /// The colours of the installation, the "C;index;r;g;b" lines.
        /// </summary>
        public List<Color> mColors = new List<Color>();

        /// <summary>
        /// Start and stop of the colour temperature curve of the day, the "D" line in seconds.
        /// </summary>
        public TimeSpan CtcStartTime;
        public TimeSpan CtcStopTime;

        public void SetAnalogDelta(float value)
        {
            mAnalogDelta = value;
        }

        public float getAnalogDeltaVal()
        {
            return mAnalogDelta;
        }

        public byte getAnalogDeltaTDS()
        {
            return (byte)Math.Round(mAnalogDelta * 2);
        }

        public void SetDeltaTemp(float value)
        {
            mDeltaTemp = value;
        }

        public float getDeltaTempVal()
        {
            return mDeltaTemp;
        }

        public byte getDeltaTempTDS()
        {
            return (byte)Math.Round(mDeltaTemp * 2);
        }

        /// <summary>
        /// Frost protection temperature in degrees.
        /// </summary>
        public void SetVriesTemp(float value)
        {
            mVriesTemp = value;
        }

        /// <summary>
        /// E.g. 10.0 gives 100 and -10.0 gives 60.
        /// </summary>
        public byte getVriesTempTDS()
        {
            return (byte)Math.Round(mVriesTemp * 2 + 80);
        }

        public void setTimeZone(string timeZone)
        {
            mTimeZone = timeZone;
        }

        public string getTimeZone()
        {
            return mTimeZone;
        }
    }
}
