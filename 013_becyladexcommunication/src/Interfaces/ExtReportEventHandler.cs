namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// An extended report (TDS type 16): the state data of load ld of function fnc on central unit
    /// cen, with the central unit's error byte.
    /// </summary>
    public delegate void ExtReportEventHandler(int cen, int fnc, int ld, byte err, byte[] data);
}
