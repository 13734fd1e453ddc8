/*
 * Wraps a TCP socket for Tds_Port: resolves the server, connects asynchronously, and queues
 * received bytes until Tds_Port drains them. Each completed receive appends to RcvBuffer under a
 * lock, re-arms the next receive, then raises received. That event leads Tds_Port to call
 * GetReceiveBufferLength and ByteReceived. Closing is signalled through socketClosed, and a
 * finished connect through connectDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Cyladex.SmartCommunication
{
    class TdsSocket
    {
        public Socket IpSocket;
        /// <summary>
        /// One-byte receive buffer, so each receive completion delivers a single byte.
        /// </summary>
        public byte[] buf = new byte[1];

        public event DataReceivedHandler received;
        public event socketClosedHandler socketClosed;
        public event connectDoneHandler connectDone;

        // Received data
        private List<byte> RcvBuffer;

        private string mSrvName;
        private int mSrvPort;
        /// <summary>
        /// Set by StartConnect and cleared by CloseSocket, so a connect that completes after a
        /// close is shut down instead of being used.
        /// </summary>
        private bool mConnecting;
        private Tds_Port mPort;

        internal TdsSocket(string SrvName, int SrvPort, Tds_Port port)
        {
            RcvBuffer = new List<byte>();
            mSrvName = SrvName;
            mSrvPort = SrvPort;
            mPort = port;
        }

        /// <summary>
        /// Runs on a thread-pool thread when BeginConnect completes. Receiving is started before
        /// connectDone is raised so that no incoming byte is missed. connectDone is invoked without
        /// a null check, so it relies on Tds_Port having subscribed.
        /// </summary>
        private void ConnectionMade(IAsyncResult ar)
        {
            try
            {
                Socket l_Socket = (Socket)ar.AsyncState;
                l_Socket.EndConnect(ar);
                if (l_Socket.Connected && mConnecting)
                {
                    WaitForData();
                    connectDone();
                }
                else if (l_Socket.Connected)
                {
                    l_Socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (Exception) { }
            mConnecting = false;
        }

        /// <summary>
        /// Tries the name as a literal address first, then falls back to DNS and uses the first
        /// address returned. Returns false only when resolution fails; true means the connect was
        /// started, not completed.
        /// </summary>
        public bool StartConnect()
        {
            mConnecting = true;
            System.Net.IPAddress ipAdress = null;
            System.Net.IPHostEntry ipHost = null;

            // is Server a it ipadress
            try
            {
                ipAdress = System.Net.IPAddress.Parse(mSrvName);
            }
            catch (Exception)
            {
                // nope, try to get ip adress from name
                try
                {
                    ipHost = System.Net.Dns.GetHostEntry(mSrvName);
                }
                catch (Exception)
                { return false; }
            }

            // Create the end point
            System.Net.IPEndPoint ipEndPoint;
            if (ipAdress != null)
            {
                ipEndPoint = new System.Net.IPEndPoint(ipAdress, mSrvPort);
            }
            else
            {
                ipEndPoint = new System.Net.IPEndPoint(ipHost.AddressList[0], mSrvPort);
            }

            //Create the socket
            IpSocket = new Socket(ipEndPoint.AddressFamily, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

            IpSocket.BeginConnect(ipEndPoint, new AsyncCallback(ConnectionMade), IpSocket);

            return true;
        }

        public bool IsConnected()
        {
            return (IpSocket != null) && IpSocket.Connected;
        }

        /// <summary>
        /// Clears mConnecting first so that a pending ConnectionMade will not start receiving.
        /// socketClosed is raised only if a socket existed.
        /// </summary>
        public void CloseSocket()
        {
            mConnecting = false;
            if (IpSocket != null)
            {
                try
                {
                    try { IpSocket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                    IpSocket.Close();
                    IpSocket = null;
                    if (socketClosed != null) { socketClosed(); }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Reports activated = true only when the socket is already connected; otherwise it starts
        /// a new connect.
        /// </summary>
        public bool OpenPort(ref bool activated)
        {
            if (IpSocket != null && IpSocket.Connected)
            {
                activated = true;
                return true;
            }
            else
            {
                return StartConnect();
            }
        }

        /// <summary>
        /// Returns 0 when the send succeeds, and -1 when there is no socket or the send throws.
        /// </summary>
        public int Send(byte[] buffer)
        {
            if (IpSocket != null)
            {
                try
                {
                    IpSocket.Send(buffer);
                }
                catch (Exception) { return -1; }
                
                return 0;
            }
            return -1;
        }

        public int GetSendBufferLength()
        {
            return 0;
        }

        public int GetReceiveBufferLength()
        {
            lock (RcvBuffer)
            {
                return RcvBuffer.Count;
            }
        }

        public AsyncCallback pfnCallBack;

        private void WaitForData()
        {
            try
            {
                if (pfnCallBack == null)
                {
                    pfnCallBack = new AsyncCallback(OnDataReceived);
                }
                IpSocket.BeginReceive(buf,
                                       0,
                                       buf.Length,
                                       SocketFlags.None,
                                       pfnCallBack,
                                       null);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A zero-byte result means the peer closed the connection, so the socket is closed. The
        /// next receive is armed before the received event is raised, so new bytes keep arriving
        /// while Tds_Port processes the current ones.
        /// </summary>
        internal void OnDataReceived(IAsyncResult ar)
        {
            try
            {
                // Check how much bytes are received and call
                // OnDataReceived to read  the data...
                int iRx = IpSocket.EndReceive(ar);
                if (iRx > 0)
                {
                    lock (RcvBuffer)
                    {
                        for (int i = 0; i < iRx; i++)
                        {
                            RcvBuffer.Add(buf[i]);
                        }
                    }
                    WaitForData();
                    OnEvent();
                }
                else
                {
                    CloseSocket();
                }
            }
            catch (SocketException) { CloseSocket(); }
            catch (Exception) { }
        }

        private void OnEvent()
        {
            if (received != null)
            {
                received();
            }
        }

        /// <summary>
        /// Hands over everything queued so far in one array and empties the queue under the same
        /// lock. Returns null when nothing is waiting.
        /// </summary>
        public byte[] ByteReceived()
        {
            byte[] ret = null;
            lock (RcvBuffer)
            {
                if (RcvBuffer.Count > 0)
                {
                    ret = new byte[RcvBuffer.Count];
                    for (int i = 0; i < ret.Length; i++)
                    {
                        ret[i] = RcvBuffer[i];
                    }
                    RcvBuffer.Clear();
                }
            }
            return ret;
        }
    }
}
