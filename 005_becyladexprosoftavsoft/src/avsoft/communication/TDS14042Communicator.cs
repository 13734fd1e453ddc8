/*
 * Drives a serial flasher through a ClsCom port to record and test IR codes. The constructor sets
 * the port name and speed, and each call opens the port on demand. Device exceptions become
 * IRCommandResults values sent through InterfaceReplyReceived. A recorded buffer is reduced to the
 * bytes before its 0xff terminator and then length-checked before it is raised as a code.
 */
using System;
using System.Collections.Generic;
using be.cyladex.irtable.communication;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.prosoft.avsoft.avsoft.classes;

namespace be.cyladex.prosoft.avsoft.avsoft.communication
{
    internal class TDS14042Communicator : SerialCommunicator
    {
        private ClsCom mComPort;

        internal TDS14042Communicator()
        {
            InitializeComPort();
        }


        public byte FlasherNumber { get; set; }

        internal override void Close()
        {
            // StopInt is only called while the port reports itself usable.
            if (mComPort.PortOK) mComPort.StopInt();
        }

        internal override void TestCode(SerialCode serialCode, CarrierType carrierType)
        {
            // Tries to open the port once; if it is still not usable the test stops with
            // PortNotOk, before FinishAction.
            if (!mComPort.PortOK) mComPort.ensureOpen();
            if (!mComPort.PortOK)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.PortNotOk);
                return;
            }

            // Attached only for the length of this test; it is removed again after the catch
            // blocks.
            mComPort.CommunicationInProgress += mComPort_CommunicationInProgress;

            // Catch clauses are tried in order, so the first matching type picks the reported
            // result, and the general Exception clause takes whatever is left.
            try
            {
                serialCode.TestCodeOnFlasher(FlasherNumber, mComPort, carrierType);
            }
            catch (NoAVInterfaceException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.AVInterfaceNotFound);
            }
            catch (NullReferenceException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.UnknownErrorServerReturned);
            }
            catch (CodeTooLongException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.CodeTooLong);
            }
            catch (ComTimeOutException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.InterfaceTimeOut);
            }
            catch (ComException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.UnknownError);
            }
            catch (Exception)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, IRCommandResults.UnknownApplicationError);
            }
            // These cleanup steps and FinishAction run after a normal end and after any caught
            // exception.
            mComPort.CommunicationInProgress -= mComPort_CommunicationInProgress;
            mComPort.StopInt();
            mComPort.Close();
            FinishAction();
        }

        internal override void RecordCode(CarrierType carrierType)
        {
            if (!mComPort.PortOK) mComPort.ensureOpen();
            if (!mComPort.PortOK)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.PortNotOk);
                return;
            }

            try
            {
                // Both handlers are attached only around the blocking RecordCode call and removed
                // as soon as it returns.
                mComPort.ReadyToRecordCode += mComPort_ReadyToRecordCode;
                mComPort.CommunicationInProgress += mComPort_CommunicationInProgress;
                var data = mComPort.RecordCode(carrierType);
                mComPort.ReadyToRecordCode -= mComPort_ReadyToRecordCode;
                mComPort.CommunicationInProgress -= mComPort_CommunicationInProgress;
                var codeList = new List<byte>();
                // Byte 0 is skipped, and collection stops at the first 0xff; for example, data {x,
                // 10, 20, 0xff, 5} gives {10, 20}.
                for (var i = 1; i < data.Length; i++)
                {
                    if (data[i] != 0xff)
                        codeList.Add(data[i]);
                    else
                        break;
                }

                // More than 253 bytes is reported as too long, and fewer than 8 as no code
                // transmitted; only lengths between these limits are raised as a recorded code.
                if (codeList.Count > 253)
                {
                    RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.CodeTooLong);
                }
                else if (codeList.Count < 8 || codeList[0] == 0xff || codeList[1] == 0xff || codeList[2] == 0xff || codeList[3] == 0xff || codeList[4] == 0xff || codeList[5] == 0xff || codeList[6] == 0xff || codeList[7] == 0xff || codeList[8] == 0xff)
                    RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.NoCodeTrasmitted);
                else
                {
                    RaiseCodeRecordedEvent(codeList.ToArray());
                }

                mComPort.StopInt();
            }
            catch (NoAVInterfaceException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.AVInterfaceNotFound);
            }
            catch (ComTimeOutException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.InterfaceTimeOut);
            }
            catch (ComException)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.UnknownError);
            }
            catch (Exception)
            {
                RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.UnknownApplicationError);
            }
            // Closed after every handled outcome; StopInt runs only on the path with no exception.
            mComPort.Close();
            FinishAction();
        }

        private void mComPort_CommunicationInProgress()
        {
            // Both handlers report under the RecordIr command, whichever operation is running.
            RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.IrCookieIsAlreadyCommunicating);
        }

        private void mComPort_ReadyToRecordCode()
        {
            RaiseInterfaceReplyReceived(InterfaceCommands.RecordIr, IRCommandResults.NoCommandExecuted);
        }

        private void InitializeComPort()
        {
            mComPort = new ClsCom();

            try
            {
                // The port number comes from the global setting, at 19200 baud; if setting either
                // value throws, the name falls back to COM1.
                mComPort.ComLib.PortName = @"COM" + ClsGlb.mIrSoftPort;
                mComPort.ComLib.BaudRate = 19200;
            }
            catch (Exception)
            {
                mComPort.ComLib.PortName = @"COM1";
            }
        }
    }
}
