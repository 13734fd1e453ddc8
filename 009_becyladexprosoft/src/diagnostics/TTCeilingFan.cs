namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a ventilation (ceiling fan) function (function 19): switched on and off like any on/off
    /// load, its level shown as the reports give it.
    /// </summary>
    class TTCeilingFan : TTOnOffDevice
    {
        public TTCeilingFan(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 19, ld, callback)
        {
        }
    }
}
