using System.Collections.Generic;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The outputs of an AV interface, indexed by output number as the project file stores it.
    /// Every interface has output 0 (the serial port of the TDS14042, the IP link, the IR cookie);
    /// the TDS14042 (kind Interface15260) also has its flashers 1 to FLASHER_COUNT.
    /// </summary>
    public class SerialTable
    {
        /// <summary>
        /// Number of IR flashers of the TDS14042 AV interface (chosen here; the code does not
        /// give it).
        /// </summary>
        public const int FLASHER_COUNT = 4;

        public List<SerialOutput> mOutputs = new List<SerialOutput>();

        public SerialTable(int kind)
        {
            mOutputs.Add(new SerialOutput(0));
            if (kind == (int)Interfaces.Interface15260)
            {
                for (int i = 1; i <= FLASHER_COUNT; i++)
                    mOutputs.Add(new Flasher(i, SerialOutputType.TDS14042));
            }
        }
    }
}
