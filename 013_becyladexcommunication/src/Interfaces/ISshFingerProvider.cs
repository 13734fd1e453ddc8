namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// Knows the host keys of the SSH servers the program may trust.
    /// </summary>
    public interface ISshFingerProvider
    {
        /// <summary>
        /// The SHA-256 fingerprint (Base64, no padding, as SSH.NET gives it) of the host key the
        /// server at host:port must show; null when none is known.
        /// </summary>
        string GetFingerPrint(string host, int port);
    }
}
