namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a daylight curve (function 26): switched on and off like any on/off
    /// load, its level shown as the reports give it.
    /// </summary>
    class TTDayLightCurveFunction : TTOnOffDevice
    {
        public TTDayLightCurveFunction(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 26, ld, callback)
        {
        }
    }
}
