using System;

namespace be.cyladex.prosoft.connections
{
    /// <summary>
    /// Thrown by the CentraleConnector when the program's install folder does not hold the
    /// assemblies the program was built against (a missing or mismatched library), so that no
    /// connection to a central unit can be trusted to work.
    /// </summary>
    public class BinDirectoryCorruptException : Exception
    {
        public BinDirectoryCorruptException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
