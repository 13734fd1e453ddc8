namespace be.cyladex.dalitable.dalitable
{
    /// <summary>
    /// A DALI dimmer of a DALI table. A value type: the table hands out dimmers as nullable values.
    /// </summary>
    public struct DaliDimmer
    {
        public DaliDimmer(int universe, int address)
        {
            Universe = universe;
            Address = address;
        }

        /// <summary>The universe of the interface the dimmer is on.</summary>
        public int Universe { get; private set; }

        /// <summary>The short address of the dimmer in its universe.</summary>
        public int Address { get; private set; }

        /// <summary>
        /// Texts of the device error codes, indexed by the code itself. Codes 5..9 are the DALI
        /// errors; codes below 5 are not DALI errors and have no text here.
        /// </summary>
        public static readonly string[] DALI_ERRORS = new string[]
        {
            "",
            "",
            "",
            "",
            "",
            "Lamp failure",
            "Ballast failure",
            "No DALI power",
            "DALI short circuit",
            "No DALI response"
        };
    }
}
