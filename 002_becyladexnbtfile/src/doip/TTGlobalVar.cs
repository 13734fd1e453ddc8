using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.interfaces;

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

        /// <summary>
        /// Sensors may switch between heating and cooling by themselves when the automatic
        /// temperature zones are on.
        /// </summary>
        public bool AutoModeEnabled
        {
            get { return AutoTempZoneON; }
        }

        /// <summary>
        /// The days of the week the workdays table marks, as a mask: bit d for day d (0 to 6) whose
        /// entry is set. Clock lines taken over from the old clock files run on these days.
        /// </summary>
        public int GetWorkWeekendDays()
        {
            int days = 0;
            for (int d = 0; d < workdays.Length; d++)
            {
                if (workdays[d] != 0)
                    days |= 1 << d;
            }
            return days;
        }

        /// <summary>
        /// Takes over the settings of the older file model: the heating and cooling types by their
        /// number (the default type for a number the catalogue does not know), the temperature
        /// settings, the days, delays and fades, the names and addresses, the first six
        /// telephone digits, and the alarm and output start function sets converted to the
        /// project model.
        /// </summary>
        public void UpdateOldValues(NBTTABLE.GlbVar old, DoipTable table, IHeatingSystemTypeService heatingSystemTypes, ICoolingSystemTypeService coolingSystemTypes)
        {
            verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(x => x.Value == old.verwarming)
                ?? heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(x => x.IsDefault);
            koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(x => x.Value == old.koeling)
                ?? coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(x => x.IsDefault);
            SetAnalogDelta(old.getAnalogDeltaVal());
            SetDeltaTemp(old.getDeltaTempVal());
            SetVriesTemp(old.getVriesTempVal());
            hysHum = old.hysHum;
            hysLux = old.hysLux;
            outpWait = old.outpWait;
            dlaLong = old.dlaLong;
            fadeIn = old.fadeIn;
            fadeOut = old.fadeOut;
            Array.Copy(old.workdays, workdays, Math.Min(old.workdays.Length, workdays.Length));
            autoZomertijd = old.autoZomertijd;
            nameKl = old.nameKl;
            nameIns = old.nameIns;
            adres1Kl = old.adres1Kl;
            adres2Kl = old.adres2Kl;
            adres1Ins = old.adres1Ins;
            adres2Ins = old.adres2Ins;
            Array.Copy(old.TeltoNummer, TeltoNummer, Math.Min(old.TeltoNummer.Length, TeltoNummer.Length));
            service = new TTService(GConvertor.ConvertFncSet(old.service.mAlarm, table), old.service.mNoactiondla);
            outpStart = GConvertor.ConvertFncSet(old.outpStart, table);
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
