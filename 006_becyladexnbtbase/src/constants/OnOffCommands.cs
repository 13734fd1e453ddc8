namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Function codes of the two loads of an analog-control sensor slot, passed as the function of
    /// a new FncSet: the relay that switches and the analog output.
    /// </summary>
    public static class OnOffCommands
    {
        /// <summary>Relay (function 1) on the first load.</summary>
        public const int ON = 1;
        /// <summary>Analog output (function 2) on the second load.</summary>
        public const int ONANALOG = 2;
    }
}
