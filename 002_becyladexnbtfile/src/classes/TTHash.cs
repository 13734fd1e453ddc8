using System.Collections.Generic;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Checksums of the binary blocks written for the panels (OLED page, text and icon files,
    /// TFT screen tables).
    /// </summary>
    public static class TTHash
    {
        /// <summary>
        /// Fletcher-32 of the bytes: taken as 16-bit little-endian words (an odd last byte as the
        /// low byte of a last word), both running sums modulo 65535; the result holds the second
        /// sum in its high and the first sum in its low 16 bits. The writers store it in four
        /// bytes, least significant first.
        /// </summary>
        public static int CalcFletcher(List<byte> data)
        {
            uint sum1 = 0;
            uint sum2 = 0;
            for (int i = 0; i < data.Count; i += 2)
            {
                uint word = data[i];
                if (i + 1 < data.Count)
                    word |= (uint)data[i + 1] << 8;
                sum1 = (sum1 + word) % 65535;
                sum2 = (sum2 + sum1) % 65535;
            }
            return (int)((sum2 << 16) | sum1);
        }
    }
}
