namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a constant light control (CLC) function (function 25): switched on and off like any on/off
    /// load, its level shown as the reports give it.
    /// </summary>
    class TTCLCFunctionDiag : TTOnOffDevice
    {
        public TTCLCFunctionDiag(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 25, ld, callback)
        {
        }
    }
}
