namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// A log report (TDS type 12): the text the central unit logs, one character per byte.
    /// </summary>
    public delegate void LogReportEventHandler(char[] data);
}
