using be.cyladex.dalitable.dalitable;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a dimmer output (function 2), a level slider. A dimmer of a DALI gateway carries
    /// the DALI dimmer the diagnostics file describes for it.
    /// </summary>
    class TTDimmer : TTLevelDevice
    {
        public TTDimmer(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 2, ld, 2, callback)
        {
        }

        /// <summary>
        /// The DALI dimmer behind this output; null for a dimmer that is not on a DALI gateway.
        /// </summary>
        public DaliDimmer? DaliDimmer { get; set; }
    }
}
