/*
 * Declares the callback signatures an Installation uses for extended reports and TDS port
 * connection changes.
 */
using be.cyladex.nbtbase.classes;

namespace Cyladex.SmartLogic
{
    public delegate void InstallationExtReportEventHandler(TTAdres adr, int err, byte[] data, Installation inst);
    public delegate void InstallationTDSPortStatusChanged(Installation inst, bool connected);
}
