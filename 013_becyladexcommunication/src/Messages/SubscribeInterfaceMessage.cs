namespace be.cyladex.communication.Messages
{
    /// <summary>
    /// Asks the central unit to forward (Action 1) or to stop forwarding (Action 0) the interface
    /// reports of one message type, e.g. 0x05 for interface status and 0x86 for the memory progress
    /// of an interface upgrade.
    /// </summary>
    public class SubscribeInterfaceMessage
    {
        public byte Action { get; set; }
        public byte MessageType { get; set; }
    }
}
