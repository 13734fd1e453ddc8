/*
 * Keeps at most one TCP link, whose client, stream and reader thread are set and cleared together
 * under mLock. TestCode connects on demand and sends each send part of a code, after Terminate has
 * added any CR or LF. Wait parts sleep on the calling thread. A background ReadLoop thread reports
 * received bytes through DataTransferred until the link ends. It then calls Disconnect, but only
 * if its stream is still the current one. Connection failures and send errors are reported through
 * RaiseInterfaceReplyReceived under InterfaceCommands.TestIr instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.prosoft.avsoft.avsoft.communication
{
    /// <summary>
    /// Tests the codes of an IP device type on the device itself: a raw TCP (telnet) connection
    /// to IpAddress on Port, over which the send parts of a code go out in order (wait parts
    /// pause) and whatever the device sends back is passed on through DataTransferred.
    /// </summary>
    public class TelnetCommunicator : SerialCommunicator
    {
        private const byte CARRIAGE_RETURN = 0x0D;
        private const byte LINE_FEED = 0x0A;
        /// <summary>
        /// Longest wait for the TCP connect, in milliseconds.
        /// </summary>
        private const int CONNECT_TIMEOUT_MS = 3000;

        /// <summary>
        /// Guards mClient, mStream and mReader so that Send, ReadLoop and Disconnect on different
        /// threads see them change together.
        /// </summary>
        private readonly object mLock = new object();
        private TcpClient mClient;
        private NetworkStream mStream;
        private Thread mReader;
        private AudioIpConnStatus mConnStatus = AudioIpConnStatus.NOT_CONNECTED;

        /// <summary>
        /// Bytes sent (sent true) to or received from the device.
        /// </summary>
        public event Action<bool, byte[]> DataTransferred;

        /// <summary>
        /// ConnStatus changed; raised on the thread that changed it.
        /// </summary>
        public event EventHandler ConnectionChanged;

        public TelnetCommunicator()
        {
            IpAddress = "";
        }

        public string IpAddress { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Text commands (ASCII protocol) get CR and/or LF at their end when they lack them.
        /// </summary>
        public bool IsAscii { get; set; }

        public bool AddCarriageReturn { get; set; }

        public bool AddLineFeed { get; set; }

        public AudioIpConnStatus ConnStatus
        {
            get { return mConnStatus; }
            set
            {
                // Setting the same value again raises nothing, so repeated Disconnect calls report
                // only the first change.
                if (mConnStatus == value)
                    return;
                mConnStatus = value;
                if (ConnectionChanged != null)
                    ConnectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the connection to IpAddress:Port; a failure is reported as the answer of a test.
        /// </summary>
        public bool Connect()
        {
            // Closing any old link first makes its reader thread find a different stream and leave
            // the new link alone.
            Disconnect();
            TcpClient client = new TcpClient();
            try
            {
                IAsyncResult result = client.BeginConnect(IpAddress, Port, null, null);
                // The wait handle is also signalled when the connect fails, so Connected is
                // checked as well. A timeout of 3000 ms or a refusal both end here.
                if (!result.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT_MS) || !client.Connected)
                {
                    client.Close();
                    RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, "No connection with " + IpAddress + ":" + Port + ".");
                    return false;
                }
                // Completes the connect; if it throws, the catch below closes the client and
                // reports the exception.
                client.EndConnect(result);
            }
            catch (Exception ex)
            {
                client.Close();
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, "No connection with " + IpAddress + ":" + Port + ": " + ex.Message);
                return false;
            }
            // The client, the stream and the reader thread are published together; the thread gets
            // its own stream reference to compare with mStream later.
            lock (mLock)
            {
                mClient = client;
                mStream = client.GetStream();
                mReader = new Thread(ReadLoop) { IsBackground = true, Name = "Telnet tester" };
                mReader.Start(mStream);
            }
            // Set outside the lock, so ConnectionChanged handlers never run while mLock is held.
            ConnStatus = AudioIpConnStatus.CONNECTED;
            return true;
        }

        public void Disconnect()
        {
            lock (mLock)
            {
                if (mClient != null)
                {
                    try
                    {
                        mClient.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                mClient = null;
                mStream = null;
                mReader = null;
            }
            ConnStatus = AudioIpConnStatus.NOT_CONNECTED;
        }

        internal override void TestCode(SerialCode serialCode, CarrierType carrierType)
        {
            StartAction();
            try
            {
                // If the connection fails, Connect has already reported it; the return still
                // passes through FinishAction.
                if (ConnStatus != AudioIpConnStatus.CONNECTED && !Connect())
                    return;
                foreach (SerialCodePart part in serialCode.GetSerialCodePartList())
                {
                    if (part.IsWaitCode)
                    {
                        // Thread.Sleep takes milliseconds and blocks the calling thread for the
                        // whole pause.
                        Thread.Sleep(part.GetTime());
                        continue;
                    }
                    // Parts that are not sends, and parts without bytes, are skipped.
                    if (part.mDirection != SerialCodePart.DIRECTION_SEND || part.GetCodeBytes() == null || part.GetCodeBytes().Length == 0)
                        continue;
                    Send(Terminate(part.GetCodeBytes()));
                }
            }
            catch (Exception ex)
            {
                Disconnect();
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, ex.Message);
            }
            finally
            {
                FinishAction();
            }
        }

        internal override void Close()
        {
            Disconnect();
        }

        /// <summary>
        /// For example, with IsAscii, AddCarriageReturn and AddLineFeed all true, 41 42 becomes 41
        /// 42 0D 0A. 41 42 0A gets CR inserted before its LF, giving 41 42 0D 0A. A command that
        /// already ends in 0D 0A is unchanged.
        /// </summary>
        private byte[] Terminate(byte[] command)
        {
            if (!IsAscii)
                return command;
            List<byte> bytes = new List<byte>(command);
            bool endsWithLineFeed = bytes.Count > 0 && bytes[bytes.Count - 1] == LINE_FEED;
            int end = endsWithLineFeed ? bytes.Count - 1 : bytes.Count;
            bool endsWithCarriageReturn = end > 0 && bytes[end - 1] == CARRIAGE_RETURN;
            if (AddCarriageReturn && !endsWithCarriageReturn)
                bytes.Insert(end, CARRIAGE_RETURN);
            if (AddLineFeed && !endsWithLineFeed)
                bytes.Add(LINE_FEED);
            return bytes.ToArray();
        }

        private void Send(byte[] bytes)
        {
            NetworkStream stream;
            // Only the reference is taken under the lock; the write runs outside it, so a slow
            // write does not block Disconnect.
            lock (mLock)
                stream = mStream;
            if (stream == null)
                throw new InvalidOperationException("Not connected with " + IpAddress + ".");
            stream.Write(bytes, 0, bytes.Length);
            if (DataTransferred != null)
                DataTransferred(true, bytes);
        }

        /// <summary>
        /// Runs until Read returns 0, because the device closed the link, or throws, which closing
        /// the client causes.
        /// </summary>
        private void ReadLoop(object state)
        {
            NetworkStream stream = (NetworkStream)state;
            byte[] buffer = new byte[1024];
            try
            {
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // A copy of exactly count bytes is passed on, so handlers may keep it while
                    // the buffer is reused.
                    byte[] data = new byte[count];
                    Array.Copy(buffer, data, count);
                    if (DataTransferred != null)
                        DataTransferred(false, data);
                }
            }
            catch (Exception)
            {
            }
            // The device closed the link (or Disconnect did): only the link this thread reads
            // counts.
            bool current;
            lock (mLock)
                current = ReferenceEquals(mStream, stream);
            if (current)
                Disconnect();
        }
    }
}
