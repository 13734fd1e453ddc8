using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// One output of an AV interface (serial port, flasher, IP link) and the devices on it.
    /// </summary>
    public class SerialOutput
    {
        public int mIndex;
        public List<TTSerialDevice> mDevices = new List<TTSerialDevice>();

        public SerialOutput(int index)
        {
            mIndex = index;
        }
    }
}
