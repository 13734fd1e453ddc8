using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Licence for a product on one central unit, as the licence code and its signature. The code
    /// starts with the product ("TDS" and five digits, e.g. TDS15101 for five iSGUI seats) and the
    /// nine digit serial number of the central unit it is bound to. Written as "l;code;signature"
    /// to settings.ini and lics.ini.
    /// </summary>
    public class TTLicense
    {
        private const int TYPE_LENGTH = 8;
        private const int SERIAL_LENGTH = 9;

        private string mLicentie = "";
        private string mSignature = "";

        public string getLicentie()
        {
            return mLicentie;
        }

        public string getSignature()
        {
            return mSignature;
        }

        /// <summary>
        /// The product of the licence, e.g. "TDS15101".
        /// </summary>
        public string getType()
        {
            return Part(0, TYPE_LENGTH);
        }

        /// <summary>
        /// The serial number of the central unit the licence is bound to, e.g. "000000000".
        /// </summary>
        public string getCentraleSn()
        {
            return Part(TYPE_LENGTH, SERIAL_LENGTH);
        }

        /// <summary>
        /// The characters of the code from start on, as many as the code has up to length.
        /// </summary>
        private string Part(int start, int length)
        {
            if (mLicentie.Length <= start)
                return "";
            return mLicentie.Substring(start, System.Math.Min(length, mLicentie.Length - start));
        }

        /// <summary>
        /// Reads the line WriteToNbt writes: "l;code;signature".
        /// </summary>
        public void InitFromNbt(string line, int version)
        {
            string[] fields = line.Split(';');
            mLicentie = fields[1];
            mSignature = fields[2];
        }

        public void WriteToNbt(NbtStreamWriter writer, DoipTable table)
        {
            writer.WriteText("l", mLicentie, mSignature);
        }
    }
}
