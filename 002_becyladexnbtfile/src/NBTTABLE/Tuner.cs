using System;

namespace NBTTABLE
{
    /// <summary>
    /// The preset channels of the TV or radio tuner of the installation: per channel its name
    /// and frequency (settings.ini "t;" and "p;" lines).
    /// </summary>
    [Serializable]
    public class Tuner
    {
        /// <summary>
        /// Number of channels.
        /// </summary>
        public const int SIZE = 50;

        public int[] frequentie;
        private string[] mNames;

        /// <summary>
        /// Channels without name or frequency.
        /// </summary>
        public Tuner()
            : this(new int[SIZE], new string[SIZE])
        {
        }

        public Tuner(int[] frequencies, string[] names)
        {
            frequentie = frequencies;
            mNames = names;
        }

        /// <summary>
        /// The name of the channel; an unnamed channel gives "".
        /// </summary>
        public string GetName(int index)
        {
            return mNames[index] ?? "";
        }

        public void SetName(int index, string name)
        {
            mNames[index] = name;
        }
    }
}
