using System.IO.Ports;

namespace be.cyladex.communication
{
    /// <summary>
    /// The TDS link to a central unit over a serial port (its USB port), 19200 baud, 8N1.
    /// </summary>
    public class RS232Service : TdsConnectionServiceBase
    {
        private SerialPort mSerialPort;

        public RS232Service(bool promiscuous, bool autoReconnect) : base(promiscuous, autoReconnect)
        {
        }

        /// <summary>
        /// The serial port of the central unit, e.g. "COM3" or "/dev/ttyUSB0".
        /// </summary>
        public string PortName { get; set; }

        protected override void OpenTransport()
        {
            SerialPort serialPort = new SerialPort(PortName, 19200, Parity.None, 8, StopBits.One);
            serialPort.Open();
            mSerialPort = serialPort;
        }

        protected override void CloseTransport()
        {
            if (mSerialPort != null)
                mSerialPort.Close();
        }

        protected override void WriteTransport(byte[] bytes)
        {
            mSerialPort.Write(bytes, 0, bytes.Length);
        }

        protected override int ReadTransport(byte[] buffer)
        {
            return mSerialPort.Read(buffer, 0, buffer.Length);
        }

        public override string ToString()
        {
            return PortName;
        }
    }
}
