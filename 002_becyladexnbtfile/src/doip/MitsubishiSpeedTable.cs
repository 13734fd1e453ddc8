using System.Collections.Generic;
using System.IO;
using System.Text;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Which speed of a Mitsubishi unit behind a WAY interface each of the three fan speeds of the
    /// central unit sets. Written to mitsubishi.ini (ASCII, between TTHIF lines) as one
    /// "s;central unit speed;Mitsubishi speed" line per speed.
    /// </summary>
    public class MitsubishiSpeedTable
    {
        public const string FILE_NAME = "mitsubishi.ini";

        private const string SPEED_TAG = "s";

        public List<MitsubishiSpeed> mSpeedTable = new List<MitsubishiSpeed>
        {
            new MitsubishiSpeed(1, "LOW"),
            new MitsubishiSpeed(2, "MID1"),
            new MitsubishiSpeed(3, "HIGH"),
        };

        /// <summary>
        /// Writes mitsubishi.ini into the folder; false when the file cannot be written.
        /// </summary>
        public bool WriteToFile(string folder)
        {
            try
            {
                NbtStreamWriter writer = new NbtStreamWriter(Path.Combine(folder, FILE_NAME), Encoding.ASCII);
                foreach (MitsubishiSpeed speed in mSpeedTable)
                    writer.WriteData(SPEED_TAG, speed.mTTSpeed, speed.mMitsubishi);
                writer.Finish();
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads mitsubishi.ini from the folder as WriteToFile writes it; the speeds it names get
        /// their Mitsubishi speed. Without the file the map stays as it is.
        /// </summary>
        public void ReadFromFile(string folder)
        {
            string file = Path.Combine(folder, FILE_NAME);
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file, Encoding.ASCII))
            {
                string[] fields = line.Split(';');
                if (fields[0] != SPEED_TAG)
                    continue;
                int ttSpeed = int.Parse(fields[1]);
                MitsubishiSpeed speed = mSpeedTable.Find(s => s.mTTSpeed == ttSpeed);
                if (speed != null)
                    speed.mMitsubishi = fields[2];
            }
        }
    }
}
