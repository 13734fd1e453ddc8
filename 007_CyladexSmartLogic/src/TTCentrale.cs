/*
 * Stores a central's IP address and port number exactly as passed to the constructor.
 */
namespace Cyladex.SmartLogic
{
    /// <summary>
    /// Net Central
    /// </summary>
    public class TTCentrale
    {
        public string mIpAddress;
        public int mPortNr;
        public TTCentrale(string ip, int port)
        {
            mIpAddress = ip;
            mPortNr = port;
        }
    }
}
