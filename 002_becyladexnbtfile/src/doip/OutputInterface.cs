namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An interface with outputs: relays, dimmers, motors or fans, numbered on from their start
    /// offsets. A DALI interface also reserves a block of mRgbCount RGB dimmer and mTcCount
    /// tunable-white dimmer functions, starting at mRgbStart and mTcStart (-1 while none is
    /// reserved).
    /// </summary>
    public class OutputInterface : Interface
    {
        public int mRgbStart = -1;
        public int mRgbCount;
        public int mTcStart = -1;
        public int mTcCount;

        /// <summary>
        /// An output interface as its "I" line gives it: name, kind, address and the first relay,
        /// dimmer, motor and fan number.
        /// </summary>
        public OutputInterface(string name, int kind, BusAdres address, int relStart, int dimStart, int motStart, int fanStart)
            : base(kind)
        {
            Name = name;
            Address = address;
            mRelStart = relStart;
            mDimStart = dimStart;
            mMotStart = motStart;
            mFanStart = fanStart;
        }
    }
}
