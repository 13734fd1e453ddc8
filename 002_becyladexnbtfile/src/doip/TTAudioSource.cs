using System;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Audio source of an AV interface (function 119): a source of the device of the IR database
    /// given by brand and type, numbered mNrOnDev on that device, with ten preset names (index 0
    /// is the preset cycle, 1-9 the presets). Its table key is the central unit in the top byte,
    /// the function in bits 16-23 and the load in the low bits, like the audio zones.
    /// </summary>
    public class TTAudioSource : TTDevice
    {
        private const byte AUDIO_SOURCE_FUNCTION = (byte)Functions.AV_SOURCE;
        private const int PRESET_COUNT = 10;

        private static readonly ResourceManager mRsmNames = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);

        /// <summary>
        /// The source is switched through codes of its device.
        /// </summary>
        public bool mControlled;
        /// <summary>
        /// The source is part of the AV device itself.
        /// </summary>
        public bool mInternal;
        /// <summary>
        /// Number of the source on its device, which picks the device's codes for it.
        /// </summary>
        public int mNrOnDev;
        public string mBrand;
        public string mType;

        private readonly string[] mPresetNames = new string[PRESET_COUNT];

        public TTAudioSource(string name, int nr, int centralUnit, bool controlled, bool isInternal, int nrOnDev, string brand, string type)
            : base(name, new TTAdres((byte)centralUnit, AUDIO_SOURCE_FUNCTION, (short)nr))
        {
            mControlled = controlled;
            mInternal = isInternal;
            mNrOnDev = nrOnDev;
            mBrand = brand;
            mType = type;
            for (int i = 0; i < PRESET_COUNT; i++) mPresetNames[i] = "";
        }

        public override int GetHashCode()
        {
            return Centrale << 24 | Fnc << 16 | Load;
        }

        /// <summary>
        /// The key GetHashCode gives a source of that central unit and load.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | AUDIO_SOURCE_FUNCTION << 16 | load;
        }

        /// <summary>
        /// A null name is kept as an empty one.
        /// </summary>
        public void SetPresetName(int index, string name)
        {
            mPresetNames[index] = name ?? "";
        }

        /// <summary>
        /// The name as the user gave it, possibly empty.
        /// </summary>
        public string GetPresetRealName(int index)
        {
            return mPresetNames[index];
        }

        /// <summary>
        /// The name as the user gave it, or, when it has none, the name of the preset action
        /// (AUD_PRESET0..9, the names the function lists use; 0 is the preset cycle).
        /// </summary>
        public string GetPresetDisplayName(int index)
        {
            if (mPresetNames[index].Trim().Length > 0) return mPresetNames[index];
            return mRsmNames.GetString("AUD_PRESET" + index);
        }

        public override Object Clone()
        {
            TTAudioSource clone = new TTAudioSource(String.Copy(Name), Load, Centrale, mControlled, mInternal, mNrOnDev, mBrand, mType);
            for (int i = 0; i < PRESET_COUNT; i++) clone.mPresetNames[i] = mPresetNames[i];
            return clone;
        }
    }
}
