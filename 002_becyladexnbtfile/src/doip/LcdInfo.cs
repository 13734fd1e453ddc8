namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// One entry of a display list: the table key of what is shown (a sensor zone, an audio zone,
    /// or for a message the key of an interface or GUI with a display) and whether it is shown
    /// there. Only visible entries are written to the project file.
    /// </summary>
    public class LcdInfo
    {
        public int mKey;
        public bool mVisible;

        public LcdInfo(int key, bool visible)
        {
            mKey = key;
            mVisible = visible;
        }

        /// <summary>
        /// A shown entry.
        /// </summary>
        public LcdInfo(int key)
            : this(key, true)
        {
        }
    }
}
