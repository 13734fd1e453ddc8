using be.cyladex.communication.Interfaces;

namespace be.cyladex.communication.socket
{
    /// <summary>
    /// Holds the TDS port of one central unit connection, so that the AV tester and the record
    /// dialog use whatever port the connection has at the time.
    /// </summary>
    public class TdsPortWrapper
    {
        public TdsPortWrapper(ITdsConnectionService tdsPort)
        {
            TdsPort = tdsPort;
        }

        public ITdsConnectionService TdsPort { get; set; }
    }
}
