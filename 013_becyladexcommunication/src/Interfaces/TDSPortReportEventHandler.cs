namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// A report of a TDS port, given as the bytes that follow the report type in the frame.
    /// </summary>
    public delegate void TDSPortReportEventHandler(byte[] data);
}
