namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The first free input, sensor zone, audio zone, audio source and other-device numbers for a
    /// new input interface; each interface takes the ones it uses (SetStartOffsets_Internal).
    /// </summary>
    public class InputStartOffsets
    {
        public int InpStart { get; private set; }
        public int SensorStart { get; private set; }
        public int AudZoneStart { get; private set; }
        public int AudSourceStart { get; private set; }
        public int OtherStart { get; private set; }

        /// <summary>
        /// The offsets in the order DoipTable.GetNextILatch gives them and the "I" line of the
        /// project file holds them: input, sensor zone, audio zone, audio source, other device.
        /// </summary>
        public InputStartOffsets(int[] offsets)
        {
            InpStart = offsets[0];
            SensorStart = offsets[1];
            AudZoneStart = offsets[2];
            AudSourceStart = offsets[3];
            OtherStart = offsets[4];
        }
    }
}
