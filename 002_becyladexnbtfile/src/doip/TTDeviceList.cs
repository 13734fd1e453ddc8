namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Project table list of devices, keyed by number (or by a key packing central unit, function
    /// and number).
    /// </summary>
    public class TTDeviceList<TKey, TValue> : TTSortedList<TKey, TValue> where TValue : TTDevice
    {
        public TTDeviceList(int grootte)
            : base(grootte)
        {
        }

        public TTDeviceList()
        {
        }

        /// <summary>
        /// Deep copy: the devices are cloned, so changing the clone leaves the source list as it
        /// was (a dialog edits the clone and keeps or drops it).
        /// </summary>
        public virtual TTDeviceList<TKey, TValue> Clone()
        {
            TTDeviceList<TKey, TValue> clone = new TTDeviceList<TKey, TValue>(Count);
            for (int i = 0; i < Count; i++)
            {
                clone.Add(Keys[i], (TValue)Values[i].Clone());
            }
            return clone;
        }
    }
}
