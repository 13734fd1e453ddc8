/*
 * Carries the TDS protocol of TdsConnectionServiceBase over a plain TCP connection. The class
 * overrides the open, close, write and read transport hooks and maps each of them onto a TcpClient
 * and its NetworkStream.
 */
using System.Net.Sockets;

namespace be.cyladex.communication.socket
{
    /// <summary>
    /// The TDS link to a central unit over TCP (the central unit's TDS port, by default its SSH
    /// port + 1, i.e. 55956).
    /// </summary>
    public class TdsPort : TdsConnectionServiceBase
    {
        private TcpClient mClient;
        private NetworkStream mStream;

        public TdsPort(string host, int port) : base(false, false)
        {
            Host = host;
            Port = port;
        }

        public string Host { get; private set; }
        public int Port { get; private set; }

        protected override void OpenTransport()
        {
            TcpClient client = new TcpClient();
            client.Connect(Host, Port);
            mStream = client.GetStream();
            // Set only after Connect and GetStream succeed, so a failed connect leaves the fields
            // as they were.
            mClient = client;
        }

        protected override void CloseTransport()
        {
            // Before any successful open mClient is null, and closing then does nothing.
            if (mClient != null)
                mClient.Close();
        }

        protected override void WriteTransport(byte[] bytes)
        {
            mStream.Write(bytes, 0, bytes.Length);
        }

        protected override int ReadTransport(byte[] buffer)
        {
            // Returns the byte count read, and 0 once the remote side has closed the connection.
            return mStream.Read(buffer, 0, buffer.Length);
        }

        public override string ToString()
        {
            return Host + ":" + Port;
        }
    }
}
