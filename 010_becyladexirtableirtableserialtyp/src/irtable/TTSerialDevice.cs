using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// A device of the IR database placed on an output of an AV interface: its brand and type
    /// (the keys of SerialLibrary.mSerialBrands) and the audio zones, audio sources or other device
    /// (keys of the table's lists) it serves.
    /// </summary>
    public class TTSerialDevice
    {
        public string mBrand;
        public string mType;
        public List<int> mZones = new List<int>();
        public List<int> mSources = new List<int>();
        public int mOtherDevice;
    }
}
