namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// One row of the Mitsubishi speed map: a fan speed of the central unit and the speed of the
    /// Mitsubishi unit it sets (LOW, MID1, MID2 or HIGH). The grid of the input definition binds
    /// its columns to these properties by name.
    /// </summary>
    public class MitsubishiSpeed
    {
        public int mTTSpeed { get; private set; }
        public string mMitsubishi { get; set; }

        public MitsubishiSpeed(int ttSpeed, string mitsubishi)
        {
            mTTSpeed = ttSpeed;
            mMitsubishi = mitsubishi;
        }
    }
}
