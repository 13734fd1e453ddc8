using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Input interface of the older file model: name, kind and bus address, its audio and sensor
    /// zone, options and eight switches. A switch has a short and a long function set, a text,
    /// the short texts for on and off, and the flags of the old binary layout (smooth, stoppable,
    /// scene, last sensor).
    /// </summary>
    [Serializable]
    public class IInterface : TTObject
    {
        public const int SWITCHES = 8;

        public int mKind;
        public BusAdres mAdres;
        public int mAudiozone;
        public int mSensorzone;
        public int mOptions;

        public FncSet[] mShort = new FncSet[SWITCHES];
        public FncSet[] mLong = new FncSet[SWITCHES];
        public string[] mText = new string[SWITCHES];
        public string[] mShortOn = new string[SWITCHES];
        public string[] mShortOff = new string[SWITCHES];
        public bool[] mSmooth = new bool[SWITCHES];
        public bool[] mStoppable = new bool[SWITCHES];
        public bool[] mScene = new bool[SWITCHES];
        public bool[] mLastSensor = new bool[SWITCHES];

        public IInterface(string name, int kind)
            : base(name)
        {
            mKind = kind;
        }

        public void setAudiozone(int zone)
        {
            mAudiozone = zone;
        }

        public void setSensorzone(int zone)
        {
            mSensorzone = zone;
        }

        public void setOptions(int options)
        {
            mOptions = options;
        }

        /// <summary>
        /// Sets switch index.
        /// </summary>
        public void addSw(int index, FncSet shortFnc, FncSet longFnc, string text, string shortOn, string shortOff, bool smooth, bool stoppable, bool scene, bool lastSensor)
        {
            mShort[index] = shortFnc;
            mLong[index] = longFnc;
            mText[index] = text;
            mShortOn[index] = shortOn;
            mShortOff[index] = shortOff;
            mSmooth[index] = smooth;
            mStoppable[index] = stoppable;
            mScene[index] = scene;
            mLastSensor[index] = lastSensor;
        }

        /// <summary>
        /// The input interface of the project model of the same kind at the same address, numbered
        /// from the next free inputs, zones and sources of the table, with the options, the audio
        /// and sensor zone and, on the buttons it has, the function sets and texts of the
        /// switches (text as comment, the short texts as the engravings).
        /// </summary>
        public InputInterface ConvertToInputInterface(DoipTable table)
        {
            int[] offsets = table.GetNextILatch(mKind, false, null, mAdres.CentralUnit);
            InputInterface inputInterface = InputInterface.CreateInputInterface(Name, mKind, mAdres,
                offsets[0], offsets[1], offsets[2], offsets[3], offsets[4]);
            inputInterface.setOptions(mOptions);
            inputInterface.mAudiozone = mAudiozone;
            inputInterface.mSensorzone = mSensorzone;

            for (int i = 0; i < SWITCHES; i++)
            {
                TTButton button = inputInterface.GetButtonAtIndex(i);
                if (button == null || mShort[i] == null)
                    continue;
                button.SetSFncSet(GConvertor.ConvertFncSet(mShort[i], table));
                button.SetLFncSet(GConvertor.ConvertFncSet(mLong[i], table));
                button.Comment = mText[i];
                button.EngravingTop = mShortOn[i];
                button.EngravingBottom = mShortOff[i];
            }
            return inputInterface;
        }
    }
}
