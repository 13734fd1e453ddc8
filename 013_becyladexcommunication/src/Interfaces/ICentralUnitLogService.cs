namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// Gathers the logs and configuration files of one central unit into a zip.
    /// </summary>
    public interface ICentralUnitLogService
    {
        /// <summary>
        /// Returns 0 when everything came, 1 when it failed, 16 when a part failed, 24 when only
        /// the history logs failed (CentralUnitLogService.LOG_*).
        /// </summary>
        int GetLogs(string zipFileName, int numberOfLogs, LogServiceStatusInfo statusInfo);
    }
}
