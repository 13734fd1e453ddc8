/*
 * Tests a serial code over a plain RS-232 port. It opens the port at the configured baud rate with
 * 8 data bits, no parity and one stop bit, lets the code write itself to the port, and reports any
 * answer other than "ok". ComPortName and SetBaudRate must be set before TestCode runs.
 */
using System;
using System.IO.Ports;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.prosoft.avsoft.avsoft.communication
{
    internal class Rs232Communicator : SerialCommunicator
    {
        private int mBaudRate;
        public string ComPortName { get; set; }

        public void SetBaudRate(int baudRate)
        {
            mBaudRate = baudRate;
        }

        internal override void TestCode(SerialCode serialCode, CarrierType carrierType)
        {
            StartAction();
            SerialPort spRs232 = null;
            try
            {
                // SerialPort rejects a baud rate of zero or less, so if SetBaudRate was never
                // called this throws and the test ends silently in the catch.
                spRs232 = new SerialPort(ComPortName) { BaudRate = mBaudRate, DataBits = 8, Parity = Parity.None, StopBits = StopBits.One, ReadTimeout = 10 };
                spRs232.Open();
                var data = serialCode.TestCodeOnRS232(spRs232);
                // Any answer except the exact string "ok" is passed on as a text message.
                if(data!="ok")
                {
                    RaiseInterfaceReplyReceived(InterfaceCommands.TestIr, data);
                }
                spRs232.Close();
            }
            catch (Exception)
            {
                // Errors are not reported; the port is closed if it is open, and a failure while
                // closing is ignored.
                if (spRs232 != null && spRs232.IsOpen)
                {
                    try
                    {
                        spRs232.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                // ActionFinished is raised on every path, paired with the StartAction at the top.
                FinishAction();
            }
        }
    }
}
