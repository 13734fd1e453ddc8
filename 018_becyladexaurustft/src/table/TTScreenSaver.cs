using System;
using System.Collections.Generic;

namespace be.cyladex.aurustft.table
{
    /// <summary>
    /// The screensaver of an AURUS TFT panel: its type and its option bytes (numbered from 1),
    /// kept in the panel's option line after the display timeout.
    /// </summary>
    public class TTScreenSaver : ICloneable
    {
        private List<byte> mOptions = new List<byte>();

        public int ScreenSaverType { get; set; }

        /// <summary>Sets option index (1-based); options before it that were never set are 0.</summary>
        public void SetOption(int index, byte value)
        {
            while (mOptions.Count < index)
                mOptions.Add(0);
            mOptions[index - 1] = value;
        }

        public IEnumerable<byte> GetOptions()
        {
            return new List<byte>(mOptions);
        }

        public object Clone()
        {
            TTScreenSaver clone = new TTScreenSaver();
            clone.ScreenSaverType = ScreenSaverType;
            clone.mOptions = new List<byte>(mOptions);
            return clone;
        }
    }
}
