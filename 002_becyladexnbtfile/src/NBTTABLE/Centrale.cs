using System;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Central unit of the older file model: its number, type, name, serial number and MAC
    /// address. Its IP address and port are those of the table (Tables.mIPaddress, mPortNr).
    /// </summary>
    [Serializable]
    public class Centrale
    {
        public byte mNr;
        public int mType;
        public string mName;
        public string mSerialNumber = "";
        public string mMacAdres = "";

        public Centrale(byte nr, int type, string name)
        {
            mNr = nr;
            mType = type;
            mName = name;
        }

        /// <summary>
        /// The central unit of the project model.
        /// </summary>
        public CentralUnit ConvertToDoipTable()
        {
            CentralUnit centralUnit = new CentralUnit(mNr, mType, mName);
            centralUnit.SerialNumber = mSerialNumber;
            centralUnit.MacAdres = mMacAdres;
            return centralUnit;
        }
    }
}
