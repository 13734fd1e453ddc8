using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable;

namespace be.cyladex.irtable.communication
{
    /// <summary>
    /// The TDS14042 flasher on a local serial port: records an IR code from a remote control and
    /// sends codes through one of its flashers.
    /// The wire protocol is not given by the code; this is the plainest one its callers fit.
    /// The PC sends
    ///   RECORD carrier                        record one code with this carrier,
    ///   SEND flasher carrier code... END      send a code (at most MAX_CODE_LENGTH bytes),
    ///   STOP                                  stop what the flasher is doing,
    /// with the carrier as its CarrierType number. The flasher answers each RECORD or SEND with one
    /// status byte: READY (accepted; for RECORD: waiting for a key of the remote control, for
    /// SEND: the code was sent), REFUSED, or BUSY (still busy with an earlier exchange; the status
    /// follows when it is done). After READY to RECORD it sends the recorded code as
    /// RECORD code... END. END (0xFF) never occurs inside a code.
    /// </summary>
    public class ClsCom
    {
        /// <summary>
        /// The longest code part the flasher takes.
        /// </summary>
        public const int MAX_CODE_LENGTH = 253;

        internal const byte RECORD = 0x01;
        internal const byte SEND = 0x02;
        internal const byte STOP = 0x03;
        internal const byte READY = 0x06;
        internal const byte BUSY = 0x07;
        internal const byte REFUSED = 0x15;
        internal const byte END = 0xFF;

        /// <summary>
        /// How long the flasher may take to answer a command.
        /// </summary>
        private const int ANSWER_TIMEOUT_MS = 1000;
        /// <summary>
        /// How long the user has to press the remote control, and an earlier exchange to end
        /// (the recording pop-up runs 10 s).
        /// </summary>
        private const int RECORD_TIMEOUT_MS = 10000;

        /// <summary>
        /// The flasher accepted RECORD and waits for a key of the remote control.
        /// </summary>
        public event Action ReadyToRecordCode;
        /// <summary>
        /// The flasher is still busy with an earlier exchange.
        /// </summary>
        public event Action CommunicationInProgress;

        public ClsCom()
        {
            ComLib = new SerialPort();
            ComLib.BaudRate = 19200;
            ComLib.DataBits = 8;
            ComLib.Parity = Parity.None;
            ComLib.StopBits = StopBits.One;
        }

        /// <summary>
        /// The serial port; set PortName and BaudRate before opening.
        /// </summary>
        public SerialPort ComLib { get; private set; }

        public bool PortOK
        {
            get { return ComLib.IsOpen; }
        }

        /// <summary>
        /// Opens the port when it is closed; when it cannot be opened, PortOK stays false.
        /// </summary>
        public void ensureOpen()
        {
            if (ComLib.IsOpen)
                return;
            try
            {
                ComLib.Open();
                ComLib.DiscardInBuffer();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tells the flasher to stop recording or sending and drops what it sent so far.
        /// </summary>
        public void StopInt()
        {
            if (!ComLib.IsOpen)
                return;
            try
            {
                ComLib.Write(new byte[] { STOP }, 0, 1);
                ComLib.DiscardInBuffer();
            }
            catch (IOException)
            {
            }
            catch (TimeoutException)
            {
            }
        }

        public void Close()
        {
            if (ComLib.IsOpen)
                ComLib.Close();
        }

        /// <summary>
        /// Records one code: RECORD, READY (ReadyToRecordCode is raised), then the code frame.
        /// Returns the frame as received, RECORD first and END last.
        /// </summary>
        /// <exception cref="NoAVInterfaceException">Nothing answers on the port.</exception>
        /// <exception cref="ComTimeOutException">No code came within RECORD_TIMEOUT_MS.</exception>
        /// <exception cref="ComException">The flasher refused, or the port failed.</exception>
        public byte[] RecordCode(CarrierType carrier)
        {
            Command(new byte[] { RECORD, (byte)carrier });
            if (ReadyToRecordCode != null)
                ReadyToRecordCode();
            List<byte> frame = new List<byte>();
            byte value;
            do
            {
                value = ReadByte(RECORD_TIMEOUT_MS, "No code was received from the flasher.");
                frame.Add(value);
            }
            while (value != END);
            return frame.ToArray();
        }

        /// <summary>
        /// Sends one code part through flasher number flasher.
        /// </summary>
        /// <exception cref="NoAVInterfaceException">Nothing answers on the port.</exception>
        /// <exception cref="ComTimeOutException">A busy flasher did not finish in time.</exception>
        /// <exception cref="ComException">The flasher refused, or the port failed.</exception>
        internal void SendCode(byte flasher, CarrierType carrier, byte[] code)
        {
            byte[] frame = new byte[code.Length + 4];
            frame[0] = SEND;
            frame[1] = flasher;
            frame[2] = (byte)carrier;
            Array.Copy(code, 0, frame, 3, code.Length);
            frame[frame.Length - 1] = END;
            Command(frame);
        }

        /// <summary>
        /// Writes a command and waits for READY; every BUSY raises CommunicationInProgress.
        /// </summary>
        private void Command(byte[] command)
        {
            try
            {
                ComLib.DiscardInBuffer();
                ComLib.Write(command, 0, command.Length);
            }
            catch (IOException ex)
            {
                throw new ComException(ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                throw new ComException(ex.Message);
            }
            byte status;
            try
            {
                status = ReadByte(ANSWER_TIMEOUT_MS, "");
            }
            catch (ComTimeOutException)
            {
                throw new NoAVInterfaceException("No flasher answers on " + ComLib.PortName + ".");
            }
            while (status == BUSY)
            {
                if (CommunicationInProgress != null)
                    CommunicationInProgress();
                status = ReadByte(RECORD_TIMEOUT_MS, "The flasher stayed busy.");
            }
            if (status != READY)
                throw new ComException("The flasher refused the command (answer " + status + ").");
        }

        private byte ReadByte(int timeout, string timeoutMessage)
        {
            try
            {
                ComLib.ReadTimeout = timeout;
                int value = ComLib.ReadByte();
                if (value < 0)
                    throw new ComException("The port of the flasher closed.");
                return (byte)value;
            }
            catch (TimeoutException)
            {
                throw new ComTimeOutException(timeoutMessage);
            }
            catch (IOException ex)
            {
                throw new ComException(ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                throw new ComException(ex.Message);
            }
        }
    }
}
