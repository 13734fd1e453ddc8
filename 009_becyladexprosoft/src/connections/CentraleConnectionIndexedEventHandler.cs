using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.prosoft.connections
{
    /// <summary>
    /// A request for the password of a protected project (received from a central unit or read
    /// from a file): who asks, and the attempt (0 to 2; 3 when the attempts ran out). FormMain
    /// posts it to its UI thread with it.
    /// </summary>
    public delegate void CentraleConnectionIndexedEventHandler(IPassWordRequester requester, int attempt);
}
