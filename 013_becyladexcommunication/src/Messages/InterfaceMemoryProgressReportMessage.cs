namespace be.cyladex.communication.Messages
{
    /// <summary>
    /// A memory progress report (type 0x86) of the interface at CentralUnit, BusNumber and
    /// AutoBusAdress: how many bytes of program memory are to be sent in all and how many are sent.
    /// Frame data: cen, bus, address, then both counts as 32-bit big-endian values.
    /// </summary>
    public class InterfaceMemoryProgressReportMessage
    {
        public int CentralUnit { get; private set; }
        public int BusNumber { get; private set; }
        public int AutoBusAdress { get; private set; }
        public int TotalProgramMemoryBytesToSend { get; private set; }
        public int TotalProgramMemoryBytesSent { get; private set; }

        public InterfaceMemoryProgressReportMessage(byte[] data)
        {
            CentralUnit = data[0];
            BusNumber = data[1];
            AutoBusAdress = data[2];
            TotalProgramMemoryBytesToSend = (data[3] << 24) | (data[4] << 16) | (data[5] << 8) | data[6];
            TotalProgramMemoryBytesSent = (data[7] << 24) | (data[8] << 16) | (data[9] << 8) | data[10];
        }
    }
}
