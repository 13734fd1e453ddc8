/*
 * Carries one port report through the TDSQueue: a command code (Installation uses 15 for do
 * reports and 16 for extended reports), the device address, an error code, the payload and the
 * Installation it came from.
 */
using Cyladex.SmartCommunication;
using TN = be.cyladex.nbtbase.classes;

namespace Cyladex.SmartLogic
{
    public class ReportMessage
    {
        public TN.TTAdres mAdres;
        public int mErr;
        public int mCommand;
        public byte[] mData;
        public Installation mInstallation;

        public ReportMessage(int command, TN.TTAdres adr, int err, byte[] data, Installation inst)
        {
            mCommand = command;
            mAdres = adr;
            mErr = err;
            mData = data;
            mInstallation = inst;
        }
    }
}
