namespace GUISOFT.converters
{
    /// <summary>
    /// Searches the camera stream buffer for JPEG markers and MIME boundaries.
    /// </summary>
    public static class ByteArrayUtility
    {
        /// <summary>
        /// Returns the index in array where needle starts, looking only at the count bytes from
        /// startIndex on, or -1 when needle is not wholly inside that range. For example, FF D8 in
        /// { 00, FF, D8, 01 } searched from 0 over 4 bytes gives 1.
        /// </summary>
        public static int Find(byte[] array, byte[] needle, int startIndex, int count)
        {
            int needleLength = needle.Length;
            // The last place where the whole needle still fits inside the range.
            int last = startIndex + count - needleLength;

            for (int i = startIndex; i <= last; i++)
            {
                int j = 0;
                while (j < needleLength && array[i + j] == needle[j])
                    j++;
                if (j == needleLength)
                    return i;
            }
            return -1;
        }
    }
}
