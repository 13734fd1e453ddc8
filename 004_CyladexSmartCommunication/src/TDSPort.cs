/*
 * Turns device commands into framed messages for a TDS central unit and sends them over a TCP link
 * held by TdsSocket. It also turns the byte stream coming back into typed events. Each outgoing
 * payload is wrapped as STX, length, payload and checksum, XOR-masked with mExor, and sent up to
 * three times until a CR or LF acknowledgement arrives. Incoming bytes travel from TdsSocket
 * through Srv_received into CharRcv, which rebuilds frames, checks their checksum and dispatches
 * on the type byte to the On* methods and their events. A CCTSIG frame sets the mask and starts a
 * background signed reply; a later CCTLIC frame sets mActivated, which gates most commands and the
 * unmasking of incoming frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Cyladex.SmartCommunication
{
    public delegate void DataReceivedHandler();
    public delegate void CCTSigEventHandler();
    public delegate void IntReportEventHandler(byte[] data);
    public delegate void LogReportEventHandler(char[] data);
    /// <summary>
    /// cen and fnc come from frame bytes 3 and 4, and ld is the big-endian 16-bit value in bytes 5
    /// and 6.
    /// </summary>
    public delegate void UnknowDeviceEventHandler(byte cen, byte fnc, short ld);
    /// <summary>
    /// Same cen, fnc and ld layout as UnknowDeviceEventHandler, plus err from byte 7 and the
    /// remaining payload before the checksum.
    /// </summary>
    public delegate void ExtReportEventHandler(byte cen, byte fnc, short ld, int err, byte[] data);
    public delegate void DoReportEventHandler(byte val, byte[] data);
    public delegate void LicReportEventHandler(byte data);
    public delegate void socketClosedHandler();
    public delegate void connectDoneHandler();
    public delegate void debugMessageHandler(string txt);

    /// <summary>
    /// One instance owns one TdsSocket at a time in Srv. Connect must succeed and a licence report
    /// must set mActivated before FunctionSet, FunctionGet, FunctionGroupGet, FunctionLog or
    /// SendKeepAlive send anything.
    /// </summary>
    public class Tds_Port
    {
        // Received protocol types
        public const byte CCTRLM = (byte)0x00; // Response to message
        public const byte CCTLFN = 3;  // Log function
        public const byte CCTWRF = (byte)4; // Write function to panel
        public const byte CCTORP = 8;  // Output report (from TDS 12xx central units)

        // Received protocol types (program related)    
        public const byte CCTAIT = 5;  // Input Get request
        public const byte CCTGEL = 6;  // Get load state
        public const byte CCTSEL = 7;  // Set load state 
        public const byte CCTFGG = 9;  // Get multiple load states from same central

        // Received protocol types (TDS extended)
        public const byte CCTEOR = 16; // Extended report (for TDS 15xx)

        // received protocol types (Intergrated loader and AES chanel)
        public const byte CCTKAL = (byte)11; // Keep alive
        public const byte CCTLOG = (byte)12; // Log data from Loader or Connect
        public const byte CCTSIG = (byte)13; // Synchronus command
        public const byte CCTLIC = (byte)14; // License type report

        // Update  protocol (Cyladex <-> PC/ CCT <-> Cyladex)
        public const byte CCTDO = 15;  // Update and remote  access
        public const byte CCTSD = 17;  // Socket disconnect


        // Licence types   
        public static byte LIC_NO = 0;
        public static byte LIC_TEST = 1;
        public static byte LIC_FULL = 2;
        public static byte LIC_SNERR = 3;
        public static byte LIC_EXTRA = 4;

        //  Interaction Events
        public event UnknowDeviceEventHandler UnknownDeviceReport;
        public event ExtReportEventHandler ExtReport;
        public event IntReportEventHandler IntReport;
        public event LogReportEventHandler LogReport;
        public event LicReportEventHandler LicReport;
        public event DoReportEventHandler DoReport;
        public event CCTSigEventHandler SigReport;
        public event socketClosedHandler socketClosed;
        public event connectDoneHandler connectDone;

        public int mKey, mBaudRate = 19200, mServerPort;
        public string mServerName;

        // Buffers for reception of messages
        private List<byte> RecBuff = new List<byte>();
        private List<byte> ByteRecBuff = new List<byte>();

        // port of central unit
        TdsSocket Srv;

        // variables for storing status of receiving message
        private bool RecStarted, RecAckn;
        /// <summary>
        /// Set alongside RecAckn but never cleared here, so it records that at least one
        /// acknowledgement has ever arrived.
        /// </summary>
        public bool AckReceived = false;

        // received license type
        public byte mLicType = 0;
        // Has TDS 15xx been activated ? (It has license)
        public bool mActivated = false;

        // variables for exor activation
        private byte mExor;
        /// <summary>
        /// mActNr is the latest 32-bit number from a CCTSIG frame, and mOldActNr keeps the one
        /// before it; both go into the signed activation text.
        /// </summary>
        private int mOldActNr;
        private int mActNr;
        private string mOption;
        private bool mControlTower;

        /// <summary>
        /// Only stores settings; no socket is created until Connect.
        /// </summary>
        public Tds_Port(string SrvName, int SrvPort, string opt, bool ct, int key)
        {
            mControlTower = ct;
            mServerName = SrvName;
            mServerPort = SrvPort;
            mOption = opt;
            mKey = key;
        }
        #region Communication
        /// <summary>
        /// On the first call this creates the socket, subscribes to its events and starts an
        /// asynchronous connect, so true means the attempt has started, not that the link is up.
        /// Later calls return true if the socket is connected; otherwise they restart the connect.
        /// OpenPort reports activated only for an already connected socket, and that case returns
        /// earlier, so this path normally leaves mActivated false until a new licence report
        /// arrives.
        /// </summary>
        public bool Connect()
        {
            // Open port
            if (Srv == null)
            {
                try
                {
                    Srv = new TdsSocket(mServerName, mServerPort, this);
                    if (Srv == null)
                    {
                        return false;
                    }
                    Srv.received += new DataReceivedHandler(Srv_received);
                    Srv.socketClosed += new socketClosedHandler(Srv_socketClosed);
                    Srv.connectDone += new connectDoneHandler(Srv_connectDone);
                    return Srv.StartConnect();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                if (Srv.IsConnected())
                {
                    return true;
                }
                bool activated = false;
                bool ret = Srv.OpenPort(ref activated);
                mActivated = activated;
                return ret;
            }
        }

        public bool IsConnected()
        {
            return ((Srv != null) && (Srv.IsConnected()));
        }

        /// <summary>
        /// Sends only after activation, so keep-alives never go out before a licence is confirmed.
        /// </summary>
        public void SendKeepAlive()
        {
            if (mActivated)
            {
                byte[] sentData = { CCTKAL };
                MessageToTDS(sentData);
            }
        }

        /// <summary>
        /// Clearing Srv makes the next Connect build a fresh TdsSocket. If Srv is already null, the
        /// resulting exception is swallowed, but activation and licence state are reset either way.
        /// </summary>
        public void Close()
        {
            try
            {
                mActivated = false;
                mLicType = LIC_NO;
                Srv.CloseSocket();
                Srv = null;
            }
            catch (Exception) { }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Unlike the other commands, this does not check mActivated.
        /// </summary>
        public int InterfaceGet(byte cen, byte bus, byte adres)
        {
            byte[] sentData = new byte[4];
            sentData[0] = CCTAIT;
            sentData[1] = cen;
            sentData[2] = bus;
            sentData[3] = adres;

            int ret = MessageToTDS(sentData);
            return ret;
        }

        public int FunctionSet(byte cen, int Fnc, int Number, byte setting)
        {
            return FunctionSet(cen, Fnc, Number, setting, null);
        }

        /// <summary>
        /// Returns 0 without sending when not activated, which is the same value MessageToTDS
        /// returns for an acknowledged frame. Only the low 16 bits of Number are sent, so 300
        /// (0x012C) becomes bytes 0x01, 0x2C, and any extra data follows the setting byte.
        /// </summary>
        public int FunctionSet(byte cen, int Fnc, int Number, byte setting, byte[] data)
        {
            if (!mActivated)
            {
                return 0;
            }

            int len = 0;
            if (data != null)
            {
                len = data.Length;
            }

            byte[] sentData = new byte[6 + len];
            sentData[0] = CCTSEL;						//typeEn groepsgrootte:  B, vb cct 7 1 5 100 1
            sentData[1] = cen;						// CCT nummer
            sentData[2] = (byte)Fnc;						// Apparaat type
            sentData[3] = (byte)((Number & 0xFF00) >> 8); 	// highbyte(Device #)
            sentData[4] = (byte)(Number & 0x00FF);			// lowbyte(Device #)
            sentData[5] = setting;						// gewenste toestand (lampen aan of uit)
            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    sentData[6 + i] = data[i];
                }
            }

            return MessageToTDS(sentData);
        }

        /// <summary>
        /// The load number ld is split big-endian into two bytes, exactly as in FunctionSet.
        /// </summary>
        public int FunctionGet(byte cen, byte Fnc, int ld)
        {
            if (!mActivated)
            {
                return 0;
            }
            byte[] sentData = new byte[5];
            sentData[0] = (byte)CCTGEL;					//typeEn groepsgrootte:  B, vb cct 7 1 5 100 1
            sentData[1] = cen;						// CCT nummer
            sentData[2] = Fnc;						// Apparaat type
            sentData[3] = (byte)((ld & 0xFF00) >> 8);     	// highbyte(Device #)
            sentData[4] = (byte)(ld & 0x00FF);			// lowbyte(Device #)

            return MessageToTDS(sentData);
        }

        /// <summary>
        /// Sends the loads in frames of at most 100 two-byte entries, each frame being 3 + 2n
        /// bytes. For 250 loads, three frames carry 100, 100 and 50 loads. Results are OR-combined,
        /// so any failed frame makes the total non-zero. An empty list sends nothing and returns 0.
        /// </summary>
        public int FunctionGroupGet(byte cen, int fnc, List<int> loads)
        {
            if (!mActivated)
            {
                return 0;
            }

            int ret = 0;
            int index = 0;
            while (index < loads.Count)
            {
                byte[] sentData;
                if ((loads.Count - index) > 100)
                {
                    sentData = new byte[3 + (100) * 2];
                }
                else
                {
                    sentData = new byte[3 + (loads.Count - index) * 2];
                }

                sentData[0] = (byte)CCTFGG;						//typeEn groepsgrootte:  B, vb cct 7 1 5 100 1
                sentData[1] = cen;								// CCT nummer
                sentData[2] = (byte)fnc;						// Apparaat type
                int i;
                for (i = 0; (i < loads.Count - index) && (i < 100); i++)
                {
                    int ld = loads[i + index];
                    sentData[(2 * i) + 3] = (byte)((ld & 0xFF00) >> 8); 	// highbyte(Device #)
                    sentData[(2 * i) + 4] = (byte)(ld & 0x00FF);			// lowbyte(Device #)
                }

                index += i;
                ret = ret | MessageToTDS(sentData);
            }
            return ret;
        }

        public int FunctionLog(int Fnc, int State)
        {
            if (!mActivated)
            {
                return 0;
            }

            byte[] sentData = new byte[3];
            sentData[0] = (byte)CCTLFN;
            sentData[1] = (byte)Fnc;
            sentData[2] = (byte)State;

            return MessageToTDS(sentData);
        }

        #endregion

        #region SendUnmodified

        /// <summary>
        /// Writes one raw byte with no framing or mask. It returns 1 on success and 0 otherwise,
        /// the opposite sense to TdsSocket.Send, which uses 0 for success.
        /// </summary>
        public int Send(byte tosend)
        {
            if (Srv == null)
            {
                return 0;
            }
            byte[] b = new byte[1];
            b[0] = tosend;

            if (Srv.Send(b) == 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for characters above 255. Because Connect only
        /// starts an asynchronous connect, a send made right after it can fail and return 0. It
        /// throws ApplicationException only when Connect returns false.
        /// </summary>
        public int Send(string WriteString)
        {
            if (Connect())
            {
                int SendLength = 0;

                byte[] outBytes = new byte[WriteString.Length];
                char[] CharBuffer = WriteString.ToCharArray();

                for (int index = 0; index < WriteString.Length; index++)
                {
                    outBytes[index] = Convert.ToByte(CharBuffer[index]);
                }

                if (Srv.Send(outBytes) == 0)
                {
                    SendLength = WriteString.Length;
                }
                return SendLength;
            }
            else
            {
                throw new ApplicationException("Comm Port Not Open");
            }
        }

        /// <summary>
        /// Copies the first Count bytes, so Count larger than WriteBytes.Length throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int Send(byte[] WriteBytes, int Count)
        {
            if (Connect())
            {
                int SendLength = 0;

                byte[] outBytes = new byte[Count];
                for (int index = 0; index < Count; index++)
                {
                    outBytes[index] = WriteBytes[index];
                }

                if (Srv.Send(outBytes) == 0)
                {
                    SendLength = Count;
                }
                return SendLength;
            }
            else
            {
                throw new ApplicationException("Comm Port Not Open");
            }
        }

        /// <summary>
        /// Returns how many bytes were queued before this read, so 1 means the byte just returned
        /// was the last one, and 0 means nothing was queued.
        /// </summary>
        public int ReadByte(out byte RxByte)
        {
            RxByte = 0x00;
            if (Connect())
            {
                if (ByteRecBuff.Count > 0)
                {
                    RxByte = ByteRecBuff[0];
                    ByteRecBuff.RemoveAt(0);
                    return ByteRecBuff.Count + 1;
                }
                else
                    return 0;
            }
            else
            {
                throw new ApplicationException("Comm Port Not Open");
            }
        }

        public void ClearBuffer()
        {
            ByteRecBuff.Clear();
        }
        #endregion

        #region private methods

        /// <summary>
        /// The length byte counts payload plus two, and the checksum is taken over the unmasked
        /// bytes, then masked. Example: payload {11} (keep-alive) gives len 3 and the frame 0x02,
        /// 3, 11^mExor, (0x02+3+11)^mExor = 16^mExor. mExor starts at 0, so frames go out unmasked
        /// until a CCTSIG frame sets it. A payload of 254 bytes or more overflows the length byte.
        /// Returns 0 on acknowledgement, -2 after three unanswered tries (which also closes the
        /// port), or -1 on an exception.
        /// </summary>
        private int MessageToTDS(byte[] bytes)
        {
            try
            {
                byte len = (byte)(bytes.Length + 2);
                // Cleared before sending so that only an acknowledgement arriving after this frame
                // counts.
                RecAckn = false;

                // Form Message
                byte[] totalBytes = new byte[len + 1];
                totalBytes[0] = 0x02;		// STX-> 0x02
                totalBytes[1] = len;		// LEN-> X+2

                byte checksum = (byte)(0x02 + len);

                for (int i = 0; i < (len - 2); i++)
                {
                    totalBytes[i + 2] = (byte)(bytes[i] ^ mExor);
                    checksum += bytes[i];
                }
                totalBytes[len] = (byte)(checksum ^ mExor);

                // message correct ?
                int ret = -2;
                for (int i = 0; i < 3; i++)
                {
                    Srv.Send(totalBytes);

                    long n = DateTime.Now.Ticks;
                    bool kill = false;
                    // TdsSocket.GetSendBufferLength always returns 0, so this loop ends at once
                    // and the wait is governed by waitAck.
                    while (!kill && Srv.GetSendBufferLength() > 0)
                    {
                        try
                        {
                            Thread.Sleep(50);
                        }
                        catch (Exception) { }
                        kill = (DateTime.Now.Ticks - n) > 5000000; // 1/2 second
                    }
                    waitAck(2000);
                    if (RecAckn)
                    {
                        ret = 0;
                        break;
                    }
                }
                if (!RecAckn)
                {
                    Close();
                    ret = -2;
                }
                return ret;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        // Time in ms
        private void waitAck(int waitTime)
        {
            long n = DateTime.Now.Ticks;
            bool kill = false;
            while (!kill && !RecAckn)
            {
                try
                {
                    Thread.Sleep(50);
                }
                catch (Exception) { }
                kill = (DateTime.Now.Ticks - n) > 10000 * waitTime;
            }
        }

        // Time in ms
        private void Wait(int waitTime)
        {
            long n = DateTime.Now.Ticks;
            bool kill = false;
            while (!kill)
            {
                try
                {
                    Thread.Sleep(250);
                }
                catch (Exception) { }
                kill = (DateTime.Now.Ticks - n) > 10000 * waitTime;
            }
        }


        // Process a received character, divides received message into smaller messages
        // which inturn are processed by the OnProcessMessage function
        private void CharRcv(byte RecByte)
        {
            // A frame is complete when the buffer holds LEN + 1 bytes. For LEN 5 that is STX, LEN,
            // type, two data bytes and the checksum.
            if (RecStarted)// message already begon
            {
                // STX and LEN are never masked; later bytes are unmasked only while mActivated is
                // true.
                if (RecBuff.Count >= 2)// message may be encrypted
                {
                    if (mActivated)
                    {
                        RecBuff.Add((byte)(RecByte ^ mExor));
                    }
                    else
                    {
                        RecBuff.Add(RecByte);
                    }
                }
                else// message is not encrypted
                {
                    RecBuff.Add(RecByte);
                }
                if ((RecBuff.Count > 2) && (RecBuff.Count > RecBuff[1]))// if message is long enough and end is reached
                {
                    if (ChSum())// if checksum is valid
                    {
                        // Frame types without a case here, such as CCTKAL, are dropped silently
                        // after a valid checksum.
                        switch (RecBuff[2])
                        {
                            case CCTSIG: // license request
                                // Needs STX, LEN, type and four number bytes, which is at least 7
                                // bytes.
                                if (RecBuff.Count < 7)
                                {
                                    break;
                                }
                                mOldActNr = mActNr;
                                // The four bytes are read big-endian, so 0x00 0x00 0x01 0x02 gives
                                // 258. The new mask is the XOR of the same four bytes: 0^0^1^2 =
                                // 3.
                                mActNr = (RecBuff[3] << 24) | (RecBuff[4] << 16)
                                       | (RecBuff[5] << 8) | RecBuff[6];
                                mExor = (byte)(RecBuff[3] ^ RecBuff[4] ^ RecBuff[5] ^ RecBuff[6]);
                                // The reply runs on its own thread because MessageToTDS blocks
                                // while waiting for an acknowledgement, and that acknowledgement
                                // can only arrive through the receive path that is running here.
                                Thread thr2 = new Thread(new ThreadStart(ActivateLicense));
                                thr2.Start();
                                if (SigReport != null)
                                {
                                    SigReport();
                                }
                                break;
                            case CCTLIC: // license status
                                try
                                {
                                    OnLicReport(RecBuff);
                                }
                                catch (Exception) { }
                                break;
                            case CCTEOR:
                                OnExtReport(RecBuff.ToArray());
                                break;
                            case CCTAIT: // receive all events
                                OnIntReport(RecBuff);
                                break;
                            case CCTLOG: // log event
                                OnLogReport(RecBuff);
                                break;
                            case CCTGEL: // Unknown apparatus
                                OnUnknownDevice(RecBuff);
                                break;
                            case CCTDO:
                                OnDoReport(RecBuff.ToArray());
                                break;
                        }
                    }

                    // Runs whether or not the checksum matched, so a corrupt frame is discarded
                    // and the next 0x02 starts a new one.
                    RecStarted = false;
                    RecBuff.Clear();
                }
            }
            else// new message
            {
                // Outside a frame, only STX starts a message and CR or LF counts as an
                // acknowledgement; any other byte is ignored.
                if (RecByte == 0x02)// message starts
                {
                    RecStarted = true;
                    RecBuff.Add(RecByte);
                }
                else if ((RecByte == 0x0A) || (RecByte == 0x0D))// acknowledge recieved to serial TDS message
                {
                    RecAckn = true;
                    AckReceived = true;
                }
            }
        }

        //Calculates checksum of RecBuff
        private bool ChSum()
        {
            byte chSum = 0;
            for (int i = 0; i < (RecBuff.Count - 1); i++)
            {
                chSum += RecBuff[i];
            }
            if (chSum == RecBuff[RecBuff.Count - 1])
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Holding the RecBuff lock keeps frame assembly in CharRcv to one thread at a time, even
        /// when receive callbacks arrive on different threads. The loop drains TdsSocket until its
        /// queue is empty.
        /// </summary>
        private void Srv_received()
        {
            lock (RecBuff)
            {
                while (Srv.GetReceiveBufferLength() > 0)
                {
                    byte[] bytes = Srv.ByteReceived();
                    if (bytes != null)
                    {
                        for (int i = 0; i < bytes.Length; i++)
                        {
                            CharRcv(bytes[i]);
                        }
                    }
                    else
                    {
                        Console.WriteLine("null received");
                    }
                }
            }
        }

        private void Srv_socketClosed()
        {
            if (socketClosed != null)
            {
                socketClosed();
            }
        }

        private void Srv_connectDone()
        {
            if (connectDone != null)
            {
                connectDone();
            }
        }
        #endregion

        #region Receive event generation methods
        /// <summary>
        /// FULL, TEST and EXTRA set mActivated. NO, SNERR or any other value clears it, which also
        /// stops unmasking of later incoming frames.
        /// </summary>
        private void OnLicReport(List<byte> RecBuff)
        {
            if (RecBuff.Count < 4)
            {
                return;
            }
            mLicType = RecBuff[3];
            if ((RecBuff[3] == LIC_FULL) || (RecBuff[3] == LIC_TEST) || (RecBuff[3] == LIC_EXTRA))
            {
                mActivated = true;
            }
            else
            {
                mActivated = false;
            }
            if (LicReport != null) { LicReport(RecBuff[3]); }
        }

        /// <summary>
        /// cen and fnc are bytes 3 and 4, ld is bytes 5 and 6, and err is byte 7. The data runs
        /// from byte 8 up to the checksum: a 12-byte frame yields 3 data bytes.
        /// </summary>
        private void OnExtReport(byte[] RecBuff)
        {
            if (RecBuff.Length < 9)
            {
                return;
            }
            short ld = (short)(((uint)RecBuff[5] << 8) | (uint)RecBuff[6]);
            int err = RecBuff[7];
            byte[] data = new byte[RecBuff.Length - 9];
            Array.Copy(RecBuff, 8, data, 0, data.Length);
            if (ExtReport != null) { ExtReport(RecBuff[3], RecBuff[4], ld, err, data); }
        }

        /// <summary>
        /// Copies LEN - 5 bytes starting at byte 3. For LEN 8 that is bytes 3 to 5, while the
        /// checksum sits at byte 8.
        /// </summary>
        private void OnIntReport(List<byte> RecBuff)
        {
            if (RecBuff[1] < 5 || RecBuff.Count < RecBuff[1] - 2)
            {
                return;
            }
            byte[] bytes = new byte[RecBuff[1] - 5];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = RecBuff[i + 3];
                if (bytes[i] < 0)
                {
                    bytes[i] = (byte)(bytes[i] + 256);
                }
            }
            if (IntReport != null) { IntReport(bytes); }
        }

        /// <summary>
        /// Every byte between the type and the checksum becomes one char, so a 10-byte frame yields
        /// 6 characters.
        /// </summary>
        private void OnLogReport(List<byte> RecBuff)
        {
            if (RecBuff.Count < 4)
            {
                return;
            }
            char[] chars = new char[RecBuff.Count - 4];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)RecBuff[i + 3];
            }
            if (LogReport != null) { LogReport(chars); }
        }

        private void OnUnknownDevice(List<byte> RecBuff)
        {
            if (RecBuff.Count < 7)
            {
                return;
            }
            short ld = (short)((uint)(RecBuff[5] << 8) | (uint)RecBuff[6]);
            if (UnknownDeviceReport != null) { UnknownDeviceReport(RecBuff[3], RecBuff[4], ld); }
        }

        /// <summary>
        /// The value is byte 3, and the data runs from byte 4 up to, but not including, the
        /// checksum.
        /// </summary>
        private void OnDoReport(byte[] RecBuff)
        {
            if (RecBuff.Length < 5)
            {
                return;
            }
            byte[] data = new byte[RecBuff.Length - 5];
            Array.Copy(RecBuff, 4, data, 0, data.Length);
            if (DoReport != null)
            {
                DoReport(RecBuff[3], data);
            }
        }

        #endregion

        #region Activation

        // Activation procedure
        // TDS sends out found SN
        // This function activates it with the given SN and
        // checksum from the license file
        // Once activated, the received license is reported
        // with which communication can be established
        private void ActivateLicense()
        {
            string str = "TDS15105/";
            if (mControlTower)
            {
                str = "TDS15111/";
            }
            str += mOption + "/" + mOldActNr + "/";
            string msg = str + mActNr;
            
            // The key parts are Base64 decoded into RSAParameters before import; ImportParameters
            // throws if they do not form a valid private key.
            System.Security.Cryptography.RSAParameters yourKey;
            yourKey = new System.Security.Cryptography.RSAParameters();
            
            yourKey.Modulus = Convert.FromBase64String("RSA_MODULUS_PLACEHOLDER");
            yourKey.Exponent = Convert.FromBase64String("AQAB");
            yourKey.D = Convert.FromBase64String("RSA_D_PLACEHOLDER");
            yourKey.DP = Convert.FromBase64String("RSA_DP_PLACEHOLDER");
            yourKey.DQ = Convert.FromBase64String("RSA_DQ_PLACEHOLDER");
            yourKey.Q = Convert.FromBase64String("RSA_Q_PLACEHOLDER");
            yourKey.P = Convert.FromBase64String("RSA_P_PLACEHOLDER");
            yourKey.InverseQ = Convert.FromBase64String("RSA_INVERSEQ_PLACEHOLDER");
        
            System.Security.Cryptography.RSACryptoServiceProvider myRSA = new System.Security.Cryptography.RSACryptoServiceProvider();
            myRSA.ImportParameters(yourKey);
            
            byte[] ToBeSigned = System.Text.Encoding.ASCII.GetBytes(msg);
            string hashValueString = Convert.ToBase64String(myRSA.SignData(ToBeSigned, "SHA1"));
            
            string actMsg = str + ";" + hashValueString + ";" + mKey;
            
            byte[] sentData = new byte[actMsg.Length + 1];
            sentData[0] = (byte)CCTSIG;
            System.Text.Encoding.ASCII.GetBytes(actMsg).CopyTo(sentData, 1);
            MessageToTDS(sentData);   
        }
        #endregion

        /// <summary>
        /// Two ports are equal when both the server name and the port match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Tds_Port))
            {
                return false;
            }
            Tds_Port p = obj as Tds_Port;
            if (p.mServerPort != mServerPort)
            {
                return false;
            }
            return p.mServerName.Equals(mServerName);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // The port is left out of the text only when it equals 55956.
            if (mServerPort != 55956)
            {
                return mServerName + ":" + mServerPort;
            }
            else
            {
                return mServerName;
            }
        }
    }
}
