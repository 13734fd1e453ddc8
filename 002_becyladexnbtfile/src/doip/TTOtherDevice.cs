using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Other device of an AV interface (function 129): a device of the IR database that is
    /// neither an amplifier zone nor a source, switched through its codes. Its table key is the
    /// central unit in the top byte, the function in bits 16-23 and the load in the low bits, like
    /// the audio zones and sources.
    /// </summary>
    public class TTOtherDevice : TTDevice
    {
        private const byte OTHER_DEVICE_FUNCTION = (byte)Functions.AV_OTHER;

        public TTOtherDevice(string name, int nr, int centralUnit)
            : base(name, new TTAdres((byte)centralUnit, OTHER_DEVICE_FUNCTION, (short)nr))
        {
        }

        public override int GetHashCode()
        {
            return Centrale << 24 | Fnc << 16 | Load;
        }

        /// <summary>
        /// The key GetHashCode gives a device of that central unit and load.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | OTHER_DEVICE_FUNCTION << 16 | load;
        }

        public override object Clone()
        {
            return new TTOtherDevice(String.Copy(Name), Load, Centrale);
        }
    }
}
