using System;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Sensor zone of the older file model: its sensor type (1 KTY, 3 LDR, 4 and 5 voltage, 6 NTC,
    /// 101 external), the one-wire code, port, hysteresis and sampling of the sensor, and the two
    /// outputs (function and three loads each) it drives.
    /// </summary>
    [Serializable]
    public class Sensor : TTObject
    {
        public int mType;
        public int mOWCode;
        public int mPort;
        public int mHysteresis;
        public int mSampling;
        public int[] mFnc;
        public int[] mLd1;
        public int[] mLd2;
        public int[] mLd3;

        public Sensor(int type, int owCode, int port, int hysteresis, int sampling, int[] fnc, int[] ld1, int[] ld2, int[] ld3, string name)
            : base(name)
        {
            mType = type;
            mOWCode = owCode;
            mPort = port;
            mHysteresis = hysteresis;
            mSampling = sampling;
            mFnc = fnc;
            mLd1 = ld1;
            mLd2 = ld2;
            mLd3 = ld3;
        }

        public int GetSensType()
        {
            return mType;
        }

        /// <summary>
        /// The sensor zone with number nr on central unit 1 (the only one of the old model), with
        /// the same type and outputs; the set points start at 0.
        /// </summary>
        public TTSensor ConvertToTTSensor(int nr)
        {
            return new TTSensor(mType, 0, 0, 0, 0, 0, mFnc, mLd1, mLd2, mLd3, Name, 1, (short)nr, 0, "", 0, 0, 0, "");
        }
    }
}
