using System;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Audio zone of the older file model: the audio input it listens to, its zone number on the
    /// audio system and its name.
    /// </summary>
    [Serializable]
    public class AudioZone : TTObject
    {
        public int mInput;
        public int mZone;

        public AudioZone(int input, int zone, string name)
            : base(name)
        {
            mInput = input;
            mZone = zone;
        }

        /// <summary>
        /// The audio zone of the project model on central unit 1 (the only one of the old model),
        /// its load and system number the zone number.
        /// </summary>
        public TTAudioZone ConvertToTTAudioZone()
        {
            TTAudioZone zone = new TTAudioZone(Name, 1, (short)mZone);
            zone.mParam = mZone;
            return zone;
        }
    }
}
