using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using be.cyladex.communication.Interfaces;
using be.cyladex.communication.Messages;

namespace be.cyladex.communication
{
    /// <summary>
    /// The TDS protocol that TdsPort (TCP) and RS232Service (serial port) share; they only move the
    /// bytes. A frame is STX (0x02), LEN (payload length + 2), the payload (its first byte is the
    /// type) and a checksum, the byte sum of everything before it. The central unit acknowledges
    /// each frame with a single 0x0D or 0x0A; a frame is sent up to three times, waiting two seconds
    /// each time for that acknowledge. Received frames with a wrong checksum are dropped.
    /// The types of the 004 runtime's port are kept; interface messages (18) and subscriptions (19)
    /// are numbered here, and a subscribed interface message type comes back as a report of that
    /// type (0x05 interface status, 0x86 memory progress).
    /// </summary>
    public abstract class TdsConnectionServiceBase : ITdsConnectionService
    {
        // Frame types sent to the central unit
        private const byte CCTLFN = 3;   // Log function
        private const byte CCTAIT = 5;   // Interface get (its answers come back with the same type)
        private const byte CCTGEL = 6;   // Get load state (an unknown load is answered with this type)
        private const byte CCTSEL = 7;   // Set load state
        private const byte CCTFGG = 9;   // Get the states of several loads of one function
        private const byte CCTIMS = 18;  // Interface message (and the interfaces' replies)
        private const byte CCTSUB = 19;  // Subscribe to an interface message type

        // Frame types received from the central unit
        private const byte CCTLOG = 12;  // Log text
        private const byte CCTDO = 15;   // Update and remote access
        private const byte CCTEOR = 16;  // Extended report
        private const byte CCTIMP = 0x86; // Memory progress of an interface upgrade

        private const byte STX = 0x02;
        private const int SEND_TRIES = 3;
        private const int ACK_TIMEOUT_MS = 2000;
        private const int RECONNECT_INTERVAL_MS = 1000;
        /// <summary>
        /// How long GetInterfaceInfos waits for answers still on their way after its last request.
        /// </summary>
        private const int ANSWER_TIMEOUT_MS = 2000;

        private readonly bool mPromiscuous;
        private readonly bool mAutoReconnect;
        private readonly object mSendLock = new object();
        private readonly object mConnectLock = new object();
        private readonly ManualResetEventSlim mAckReceived = new ManualResetEventSlim(false);
        private readonly List<byte> mRecBuff = new List<byte>();
        private bool mRecStarted;
        /// <summary>
        /// Counts the openings and closings of the link; a receiving thread stops as soon as the
        /// link it was started for is closed.
        /// </summary>
        private int mSession;
        private volatile ConnectionStatus mConnectionStatus = ConnectionStatus.NotConnected;

        public event ExtReportEventHandler ExtReport;
        public event TDSPortReportEventHandler InterfaceReport;
        public event LogReportEventHandler LogReport;
        public event TDSPortReportEventHandler UpgradeReport;
        public event InterfaceMemoryProgressEventHandler InterfaceMemoryProgressReport;
        public event TDSPortReportEventHandler InterfaceMessageReport;

        /// <param name="promiscuous">Listen only: every report is raised, but nothing is sent (the
        /// Send methods return -1) and the status is Promiscuous once the link is open.</param>
        /// <param name="autoReconnect">When the link drops, open it again every second until it
        /// is back (status RestoredConnected) or Close is called.</param>
        protected TdsConnectionServiceBase(bool promiscuous, bool autoReconnect)
        {
            mPromiscuous = promiscuous;
            mAutoReconnect = autoReconnect;
        }

        public ConnectionStatus ConnectionStatus
        {
            get { return mConnectionStatus; }
        }

        /// <summary>
        /// Why the last Connect could not open the link.
        /// </summary>
        public string ConnectError { get; private set; }

        #region Link
        protected abstract void OpenTransport();
        protected abstract void CloseTransport();
        protected abstract void WriteTransport(byte[] bytes);
        /// <summary>
        /// Blocks until bytes arrive; 0 or an exception means that the link dropped.
        /// </summary>
        protected abstract int ReadTransport(byte[] buffer);

        /// <summary>
        /// Opens the link and starts receiving. Returns false (status Error) when it cannot be opened.
        /// </summary>
        public bool Connect()
        {
            lock (mConnectLock)
            {
                if (mConnectionStatus >= ConnectionStatus.Connected)
                    return true;
                mConnectionStatus = ConnectionStatus.Connecting;
                try
                {
                    OpenTransport();
                }
                catch (Exception ex)
                {
                    ConnectError = ex.Message;
                    mConnectionStatus = ConnectionStatus.Error;
                    return false;
                }
                int session = Interlocked.Increment(ref mSession);
                mConnectionStatus = mPromiscuous ? ConnectionStatus.Promiscuous : ConnectionStatus.Connected;
                new Thread(() => ReadLoop(session)) { IsBackground = true, Name = "TDS receive " + ToString() }.Start();
                return true;
            }
        }

        public void Close()
        {
            lock (mConnectLock)
            {
                Interlocked.Increment(ref mSession);
                try
                {
                    CloseTransport();
                }
                catch (Exception) { }
                mConnectionStatus = ConnectionStatus.NotConnected;
            }
        }

        private bool IsCurrent(int session)
        {
            return Volatile.Read(ref mSession) == session;
        }

        private void ReadLoop(int session)
        {
            byte[] buffer = new byte[1024];
            while (IsCurrent(session))
            {
                int count;
                try
                {
                    count = ReadTransport(buffer);
                }
                catch (Exception)
                {
                    count = 0;
                }
                if (count <= 0)
                {
                    if (!IsCurrent(session) || !Reopen(session))
                        return;
                    continue;
                }
                lock (mRecBuff)
                {
                    for (int i = 0; i < count; i++)
                        CharRcv(buffer[i]);
                }
            }
        }

        /// <summary>
        /// After the link dropped: without auto reconnect the link is closed; with it, it is opened
        /// again until that works or Close is called.
        /// </summary>
        private bool Reopen(int session)
        {
            lock (mConnectLock)
            {
                if (!IsCurrent(session))
                    return false;
                try
                {
                    CloseTransport();
                }
                catch (Exception) { }
                if (!mAutoReconnect)
                {
                    mConnectionStatus = ConnectionStatus.NotConnected;
                    return false;
                }
                mConnectionStatus = ConnectionStatus.Connecting;
            }
            lock (mRecBuff)
            {
                mRecStarted = false;
                mRecBuff.Clear();
            }
            while (IsCurrent(session))
            {
                Thread.Sleep(RECONNECT_INTERVAL_MS);
                lock (mConnectLock)
                {
                    if (!IsCurrent(session))
                        return false;
                    try
                    {
                        OpenTransport();
                        mConnectionStatus = mPromiscuous ? ConnectionStatus.Promiscuous : ConnectionStatus.RestoredConnected;
                        return true;
                    }
                    catch (Exception) { }
                }
            }
            return false;
        }
        #endregion

        #region Commands
        public int SendFunctionLog(int fnc, int state)
        {
            return MessageToTDS(new byte[] { CCTLFN, (byte)fnc, (byte)state });
        }

        public int SendFunctionGet(byte cen, byte fnc, int ld)
        {
            return MessageToTDS(new byte[] { CCTGEL, cen, fnc, (byte)((ld & 0xFF00) >> 8), (byte)(ld & 0x00FF) });
        }

        /// <summary>
        /// The first data byte is the wanted state (e.g. a dimmer level, 0 = off, 255 = on).
        /// </summary>
        public int SendFunctionSet(byte cen, byte fnc, int ld, byte[] data)
        {
            int len = data == null ? 0 : data.Length;
            byte[] sentData = new byte[5 + len];
            sentData[0] = CCTSEL;
            sentData[1] = cen;
            sentData[2] = fnc;
            sentData[3] = (byte)((ld & 0xFF00) >> 8);
            sentData[4] = (byte)(ld & 0x00FF);
            if (data != null)
                Array.Copy(data, 0, sentData, 5, len);
            return MessageToTDS(sentData);
        }

        /// <summary>
        /// At most 100 loads go in one frame; more loads take more frames. Returns the results of
        /// the frames or-ed together.
        /// </summary>
        public int SendFunctionGroupGet(byte cen, byte fnc, List<int> loads)
        {
            int ret = 0;
            int index = 0;
            while (index < loads.Count)
            {
                int count = Math.Min(100, loads.Count - index);
                byte[] sentData = new byte[3 + count * 2];
                sentData[0] = CCTFGG;
                sentData[1] = cen;
                sentData[2] = fnc;
                for (int i = 0; i < count; i++)
                {
                    int ld = loads[index + i];
                    sentData[(2 * i) + 3] = (byte)((ld & 0xFF00) >> 8);
                    sentData[(2 * i) + 4] = (byte)(ld & 0x00FF);
                }
                index += count;
                ret = ret | MessageToTDS(sentData);
            }
            return ret;
        }

        public int SendInterfaceGet(byte cen, byte bus, byte addr)
        {
            return MessageToTDS(new byte[] { CCTAIT, cen, bus, addr });
        }

        public int SendInterfaceMessage(byte cen, byte bus, byte addr, byte[] data)
        {
            byte[] sentData = new byte[4 + data.Length];
            sentData[0] = CCTIMS;
            sentData[1] = cen;
            sentData[2] = bus;
            sentData[3] = addr;
            Array.Copy(data, 0, sentData, 4, data.Length);
            return MessageToTDS(sentData);
        }

        public int SendSubscribeInterfaceMessage(SubscribeInterfaceMessage message)
        {
            return MessageToTDS(new byte[] { CCTSUB, message.Action, message.MessageType });
        }

        public Task<IEnumerable<InterfaceInfoMessage>> GetInterfaceInfos(int cen)
        {
            return Task.Run(() =>
            {
                // Keyed by bus and address, so an interface that also reports by itself is listed once.
                var found = new SortedDictionary<int, InterfaceInfoMessage>();
                int answers = 0;
                TDSPortReportEventHandler collect = data =>
                {
                    lock (found)
                    {
                        answers++;
                        if (data.Length >= 6)
                        {
                            var message = new InterfaceInfoMessage(data);
                            if (message.GetTdsNumber() != 0)
                                found[(data[1] << 8) | data[2]] = message;
                        }
                        Monitor.PulseAll(found);
                    }
                };
                InterfaceReport += collect;
                try
                {
                    int requests = 0;
                    for (int bus = 1; bus <= 4; bus++)
                    {
                        for (int addr = 1; addr < 200; addr++)
                        {
                            int ret = SendInterfaceGet((byte)cen, (byte)bus, (byte)addr);
                            if (ret != 0)
                                throw new IOException("InterfaceGet " + cen + "." + bus + "." + addr + " was not sent (" + ret + ")");
                            requests++;
                        }
                    }
                    lock (found)
                    {
                        while (answers < requests && Monitor.Wait(found, ANSWER_TIMEOUT_MS)) { }
                        return (IEnumerable<InterfaceInfoMessage>)found.Values.ToList();
                    }
                }
                finally
                {
                    InterfaceReport -= collect;
                }
            });
        }
        #endregion

        #region Listeners
        public bool HasExtReportListener(object target)
        {
            return HasListener(ExtReport, target);
        }

        public bool HasIntReportListener(object target)
        {
            return HasListener(InterfaceReport, target);
        }

        public bool HasLogReportListener(object target)
        {
            return HasListener(LogReport, target);
        }

        public bool HasUpgradeReportListener(object target)
        {
            return HasListener(UpgradeReport, target);
        }

        private static bool HasListener(Delegate handlers, object target)
        {
            return handlers != null && handlers.GetInvocationList().Any(x => ReferenceEquals(x.Target, target));
        }
        #endregion

        #region Frames
        /// <summary>
        /// Sends one frame and waits for its acknowledge: 0 when acknowledged, -2 when three tries
        /// went unacknowledged (the link is then closed, status Error), -1 when nothing can be sent.
        /// </summary>
        private int MessageToTDS(byte[] payload)
        {
            if (mPromiscuous)
                return -1;
            byte[] frame = BuildFrame(payload);
            lock (mSendLock)
            {
                if (mConnectionStatus < ConnectionStatus.Connected)
                    return -1;
                for (int i = 0; i < SEND_TRIES; i++)
                {
                    mAckReceived.Reset();
                    try
                    {
                        WriteTransport(frame);
                    }
                    catch (Exception)
                    {
                        return -1;
                    }
                    if (mAckReceived.Wait(ACK_TIMEOUT_MS))
                        return 0;
                }
                Close();
                mConnectionStatus = ConnectionStatus.Error;
                return -2;
            }
        }

        /// <summary>
        /// STX, LEN (payload length + 2), payload, checksum (byte sum of STX, LEN and the payload).
        /// </summary>
        private static byte[] BuildFrame(byte[] payload)
        {
            byte len = (byte)(payload.Length + 2);
            byte[] frame = new byte[len + 1];
            frame[0] = STX;
            frame[1] = len;
            byte checksum = (byte)(STX + len);
            for (int i = 0; i < payload.Length; i++)
            {
                frame[i + 2] = payload[i];
                checksum += payload[i];
            }
            frame[len] = checksum;
            return frame;
        }

        /// <summary>
        /// Takes one received byte: it starts, continues or ends a frame, or, between frames, it is
        /// the acknowledge of the frame last sent.
        /// </summary>
        private void CharRcv(byte recByte)
        {
            if (mRecStarted)
            {
                mRecBuff.Add(recByte);
                if ((mRecBuff.Count > 2) && (mRecBuff.Count > mRecBuff[1]))
                {
                    byte[] frame = mRecBuff.ToArray();
                    mRecStarted = false;
                    mRecBuff.Clear();
                    if (ChecksumOk(frame))
                        OnFrame(frame[2], frame.Skip(3).Take(frame.Length - 4).ToArray());
                }
            }
            else if (recByte == STX)
            {
                mRecStarted = true;
                mRecBuff.Add(recByte);
            }
            else if ((recByte == 0x0A) || (recByte == 0x0D))
            {
                mAckReceived.Set();
            }
        }

        private static bool ChecksumOk(byte[] frame)
        {
            byte checksum = 0;
            for (int i = 0; i < frame.Length - 1; i++)
                checksum += frame[i];
            return checksum == frame[frame.Length - 1];
        }

        /// <summary>
        /// Raises the report of a received frame; data holds the bytes between the type and the
        /// checksum. Other types (an unknown load, ...) raise nothing.
        /// </summary>
        private void OnFrame(byte type, byte[] data)
        {
            switch (type)
            {
                case CCTEOR:
                    // cen, fnc, load (2 bytes, big-endian), error, state bytes
                    if (data.Length < 5)
                        return;
                    byte[] state = new byte[data.Length - 5];
                    Array.Copy(data, 5, state, 0, state.Length);
                    ExtReport?.Invoke(data[0], data[1], (data[2] << 8) | data[3], data[4], state);
                    break;
                case CCTAIT:
                    InterfaceReport?.Invoke(data);
                    break;
                case CCTLOG:
                    LogReport?.Invoke(data.Select(x => (char)x).ToArray());
                    break;
                case CCTDO:
                    UpgradeReport?.Invoke(data);
                    break;
                case CCTIMP:
                    if (data.Length < 11)
                        return;
                    InterfaceMemoryProgressReport?.Invoke(new InterfaceMemoryProgressReportMessage(data));
                    break;
                case CCTIMS:
                    InterfaceMessageReport?.Invoke(data);
                    break;
            }
        }
        #endregion
    }
}
