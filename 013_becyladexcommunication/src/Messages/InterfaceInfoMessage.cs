namespace be.cyladex.communication.Messages
{
    /// <summary>
    /// The status packet of one interface, as the central unit answers an InterfaceGet: central
    /// unit, bus and address, the error byte, the TDS number (big-endian, top bit = increased
    /// precision), the version and the status bytes. OriginalMessage is the packet as received.
    /// </summary>
    public class InterfaceInfoMessage
    {
        public byte[] OriginalMessage { get; private set; }

        public InterfaceInfoMessage(byte[] originalMessage)
        {
            OriginalMessage = originalMessage;
        }

        /// <summary>
        /// The TDS number of the interface without the increased-precision bit; 0 means that no
        /// interface answers at this address.
        /// </summary>
        public int GetTdsNumber()
        {
            return ((OriginalMessage[4] << 8) | OriginalMessage[5]) & 0x7FFF;
        }
    }
}
