using be.cyladex.communication.Messages;

namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// Progress of the program memory being sent to an interface during an upgrade.
    /// </summary>
    public delegate void InterfaceMemoryProgressEventHandler(InterfaceMemoryProgressReportMessage message);
}
