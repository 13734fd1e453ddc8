namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a tunable white function (function 220), a level slider.
    /// </summary>
    class TTTunableWhiteFunction : TTLevelDevice
    {
        public TTTunableWhiteFunction(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 220, ld, 220, callback)
        {
        }
    }
}
