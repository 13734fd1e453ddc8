// Part of the stand-in central unit (see Program.cs): the interfaces on its buses.
using System;
using System.Collections.Generic;
using System.IO;

namespace Centrale
{
    /// <summary>
    /// The interfaces the unit answers InterfaceGet for, read from a text file with one interface
    /// a line: "bus address tds [version]" (decimal; '#' starts a comment), e.g. "1 105 14065 3".
    /// </summary>
    public class InterfaceList
    {
        public const byte NOT_FOUND = 111;

        private readonly Dictionary<int, int[]> mInterfaces = new Dictionary<int, int[]>();

        public static InterfaceList Load(string file)
        {
            var list = new InterfaceList();
            if (file == null)
                return list;
            foreach (string rawLine in File.ReadAllLines(file))
            {
                string line = rawLine.Split('#')[0].Trim();
                if (line.Length == 0)
                    continue;
                string[] fields = line.Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
                int bus = int.Parse(fields[0]);
                int address = int.Parse(fields[1]);
                int tds = int.Parse(fields[2]);
                int version = fields.Length > 3 ? int.Parse(fields[3]) : 1;
                list.mInterfaces[(bus << 8) | address] = new[] { tds, version };
            }
            return list;
        }

        /// <summary>
        /// The TDS number of the interface at bus and address; 0 for an empty address.
        /// </summary>
        public int TdsNumber(byte bus, byte address)
        {
            int[] entry;
            return mInterfaces.TryGetValue((bus << 8) | address, out entry) ? entry[0] : 0;
        }

        /// <summary>
        /// The status packet of the interface at bus and address: cen, bus, address, error 0, the
        /// TDS number (big-endian) and the version; an empty address answers with error 111
        /// ("not found", as the program's InterfaceStatus reads it) and TDS number 0.
        /// </summary>
        public byte[] StatusPacket(byte cen, byte bus, byte address)
        {
            int[] entry;
            byte error = 0;
            if (!mInterfaces.TryGetValue((bus << 8) | address, out entry))
            {
                entry = new[] { 0, 0 };
                error = NOT_FOUND;
            }
            return new byte[] { cen, bus, address, error, (byte)(entry[0] >> 8), (byte)entry[0], (byte)entry[1] };
        }
    }
}
