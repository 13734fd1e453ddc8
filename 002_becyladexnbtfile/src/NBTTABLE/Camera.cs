using System;

namespace NBTTABLE
{
    /// <summary>
    /// The door cameras of the installation: per camera its name, channel frequency, the function
    /// that opens the door (central unit, function, load) and the DTMF codes for the door and for
    /// talking (settings.ini "d;" lines).
    /// </summary>
    [Serializable]
    public class Camera
    {
        /// <summary>
        /// Number of cameras.
        /// </summary>
        public const int SIZE = 50;

        public int[] frequentie;
        public int[] cen;
        public int[] fnc;
        public int[] ld;
        public string[] dtmfdoor;
        public string[] dtmftalk;
        private string[] mNames;

        /// <summary>
        /// Cameras without name, frequency, function or codes.
        /// </summary>
        public Camera()
            : this(new int[SIZE], new string[SIZE], new int[SIZE], new int[SIZE], NewTexts(), NewTexts())
        {
        }

        /// <summary>
        /// The cameras as the old binary layout holds them: frequency, name, function, load, door
        /// code and talk code of each. That layout has no central unit: every camera is on
        /// central unit 0 until the table sets them.
        /// </summary>
        public Camera(int[] frequencies, string[] names, int[] functions, int[] loads, string[] doorCodes, string[] talkCodes)
        {
            frequentie = frequencies;
            mNames = names;
            fnc = functions;
            ld = loads;
            dtmfdoor = doorCodes;
            dtmftalk = talkCodes;
            cen = new int[frequencies.Length];
        }

        private static string[] NewTexts()
        {
            string[] texts = new string[SIZE];
            for (int i = 0; i < SIZE; i++)
                texts[i] = "";
            return texts;
        }

        /// <summary>
        /// The name of the camera; an unnamed camera gives "".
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
