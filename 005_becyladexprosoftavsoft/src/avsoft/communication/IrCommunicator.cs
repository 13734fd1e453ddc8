/*
 * Sends IR record and test commands over the TDS port that serves the current bus address. It
 * turns that port's asynchronous interface messages back into progress, recorded-code and result
 * events. SetConnectionsInfo must run first: it stores the ports keyed by central unit number,
 * subscribes to their message reports, and asks each connected port for interface infos, which it
 * forwards as status events. Sending does not wait for a reply. A reply counts only when its first
 * three bytes match CurrentAddress. Close detaches the handlers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.avsoft.avsoft.classes;

namespace be.cyladex.prosoft.avsoft.avsoft.communication
{
    public class IrCommunicator : SerialCommunicator
    {
        /// <summary>
        /// Keyed by central unit number; GetSelectedTdsPort looks ports up by
        /// CurrentAddress.CentralUnit.
        /// </summary>
        private SortedList<int, TdsPortWrapper> mConnections = null;
        /// <summary>
        /// Byte offsets inside an interface message: bytes 0 to 2 hold the bus address, then the
        /// command byte, then either the result byte or, for progress messages, the packet number
        /// and count.
        /// </summary>
        private const int CommandIndex = 3;
        private const int ResultIndex = 4;
        private const int PacketNumberIndex = 4;
        private const int PacketCountIndex = 5;

        public event IrCookieInterfaceStatusReceivedEventHandler IrCookieStatusReceived;

        /// <summary>
        /// Replies from any other address are ignored, and while this is null nothing is sent.
        /// </summary>
        public BusAdres CurrentAddress { get; set; }
        internal override void TestCode(SerialCode serialCode, CarrierType carrierType)
        {
            // Code parts are numbered from 1 up to and including GetCodePartCount.
            for (int i = 1; i <= serialCode.GetCodePartCount(); i++)
            {
                SerialCodePart notTestedFlash = serialCode.GetCodeForNr(i);
                if (notTestedFlash.IsWaitCode)
                {
                    // The wait byte counts 50 ms steps, so a wait byte of 4 blocks this thread for
                    // 200 ms before the next part is sent.
                    Thread.Sleep(notTestedFlash.GetWaitByte() * 50);
                }
                else
                {
                    SendMessageToCentralUnit(GetTestData(notTestedFlash));
                }
            }
        }



        public void SetConnectionsInfo(SortedList<int, TdsPortWrapper> connections)
        {
            mConnections = connections;
            FillCmbInterfaces();
        }

        private void FillCmbInterfaces()
        {
            foreach (var tdsPortWrapper in mConnections.Values)
            {
                if (tdsPortWrapper.TdsPort != null && tdsPortWrapper.TdsPort.ConnectionStatus == be.cyladex.communication.ConnectionStatus.Connected)
                {
                    // Removing before adding keeps one subscription per port when
                    // SetConnectionsInfo runs more than once.
                    tdsPortWrapper.TdsPort.InterfaceMessageReport -= TdsPort_InterfaceMessageReport;
                    tdsPortWrapper.TdsPort.InterfaceMessageReport += TdsPort_InterfaceMessageReport;
                    var interfaceInfosTask = tdsPortWrapper.TdsPort.GetInterfaceInfos(0);
                    interfaceInfosTask.ContinueWith(x =>
                    {
                        // A faulted request is dropped without any event; only a successful result
                        // is scanned.
                        if (x.Exception != null) return;
                        
                        // Only entries whose TDS number is 14065 become status events.
                        foreach (var interfaceInfoMessage in x.Result.Where(y => y.GetTdsNumber() == 14065))
                        {
                            Tds_Port_IntReport(interfaceInfoMessage.OriginalMessage);
                        }
                    });

                }               
            }
        }

        private void TdsPort_InterfaceMessageReport(byte[] data)
        {
            try
            {
                // Five bytes are the minimum so that the address, command and result offsets can
                // be read.
                if (data.Length < 5) return;
                Console.WriteLine("Interface message received, lenghth =" + data.Length);
                var busAdres = new BusAdres(data[0], data[1], data[2]);
                if (busAdres.Equals(CurrentAddress))
                {
                    // Progress is tested before success, so a message with command byte 0xff never
                    // reaches the record checks; any other non-success reply is reported as a
                    // RecordIr result.
                    if (IsProgressData(data))
                        RaiseProgressReceived(data[PacketNumberIndex], data[PacketCountIndex]);
                    
                    else if (IsSuccessfulRecord(data))
                        CreateCodePart(data);
                    else
                        RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, (IRCommandResults)data[ResultIndex]);



                }
            }
            catch (Exception)
            {
            }
        }

        private void Tds_Port_IntReport(byte[] data)
        {
            try
            {
                // Any failure while parsing the status bytes is swallowed, and no event is raised.
                var interfaceStatus = new InterfaceStatus(data);
                IrCookieStatusReceived?.Invoke(this, interfaceStatus);
            }
            catch (Exception)
            {
            }
        }

        private bool IsProgressData(byte[] data)
        {
            if (data[CommandIndex] == 0xff)
                return true;
            return false;
        }

        private bool IsSuccessfulRecord(byte[] data)
        {
            if (data[CommandIndex] == (byte)InterfaceCommands.RecordIr && data[ResultIndex] == (byte)IRCommandResults.Success) return true;
            return false;
        }

        private void CreateCodePart(byte[] data)
        {
            // Drops the five header bytes (address, command, result); a 12-byte message yields 7
            // code bytes.
            var codeBytes = new byte[data.Length - 5];
            Array.Copy(data, 5, codeBytes, 0, codeBytes.Length);
            RaiseCodeRecordedEvent(codeBytes);
        }

      
        internal override void Close()
        {
            foreach (var tdsPortWrapper in mConnections.Values)
            {

                // Only ports that are still connected are detached.
                if (tdsPortWrapper.TdsPort != null && tdsPortWrapper.TdsPort.ConnectionStatus == be.cyladex.communication.ConnectionStatus.Connected)
                    tdsPortWrapper.TdsPort.InterfaceMessageReport -= TdsPort_InterfaceMessageReport;
            }
        }

        internal override void RecordCode(CarrierType carrierType)
        {   
            // Only starts recording; the recorded code arrives later through
            // TdsPort_InterfaceMessageReport.
            var recordIrData = GetRecordData();
            SendMessageToCentralUnit(recordIrData);
       }

        private void SendMessageToCentralUnit(byte[] data)
        {
            // Both guards return without sending and without raising any event, so the caller gets
            // no reply.
            if (CurrentAddress == null)
            {
                return;
            }
            var port = GetSelectedTdsPort(CurrentAddress);
            if (port == null)
            {
                return;
            }
            var centralUnit = (byte)CurrentAddress.CentralUnit;
            var downstream = (byte)CurrentAddress.Autobus;
            var address = (byte)CurrentAddress.AutobusAddress;
            port.SendInterfaceMessage(centralUnit, downstream, address, data);
        }

        private be.cyladex.communication.Interfaces.ITdsConnectionService GetSelectedTdsPort(BusAdres busAddress)
        {
            if (mConnections == null)
                return null;
            if (mConnections.ContainsKey(busAddress.CentralUnit))
                return mConnections[busAddress.CentralUnit].TdsPort;
            return null;
        }

        private byte[] GetRecordData()
        {
            // A record request is just the single RecordIr command byte, with no arguments.
            var dataBytes = new byte[] { (byte)InterfaceCommands.RecordIr };
            return dataBytes;
        }

        private byte[] GetTestData(SerialCodePart codePart)
        {
            var codeBytes = codePart.GetCodeBytes();
            // Prefixes the TestIr command byte, so 4 code bytes become a 5-byte payload.
            var dataBytes = new byte[codeBytes.Length+1];
            dataBytes[0] = (byte)be.cyladex.nbtbase.constants.InterfaceCommands.TestIr;
            Array.Copy(codeBytes, 0, dataBytes, 1, codeBytes.Length);
            return dataBytes;
        }
    }
}
