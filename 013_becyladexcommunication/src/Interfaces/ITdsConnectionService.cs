using System.Collections.Generic;
using System.Threading.Tasks;
using be.cyladex.communication.Messages;

namespace be.cyladex.communication.Interfaces
{
    /// <summary>
    /// A TDS link to a central unit (over TCP or a serial port). The Send methods write one TDS
    /// frame and return 0 once the central unit acknowledged it, -2 when it did not after three
    /// tries (the link is then closed) and -1 when the frame could not be written. Answers come
    /// back later as reports, raised on the link's receiving thread.
    /// </summary>
    public interface ITdsConnectionService
    {
        ConnectionStatus ConnectionStatus { get; }

        /// <summary>
        /// The state of a load (type 16), answering FunctionGet and FunctionGroupGet or pushed for
        /// functions under FunctionLog.
        /// </summary>
        event ExtReportEventHandler ExtReport;
        /// <summary>
        /// The status packet of an interface (type 5), answering InterfaceGet.
        /// </summary>
        event TDSPortReportEventHandler InterfaceReport;
        event LogReportEventHandler LogReport;
        /// <summary>
        /// Update and remote access reports (type 15).
        /// </summary>
        event TDSPortReportEventHandler UpgradeReport;
        event InterfaceMemoryProgressEventHandler InterfaceMemoryProgressReport;
        /// <summary>
        /// A reply of an interface to an interface message: sender central unit, bus and address,
        /// then the interface's own bytes (command, result, ...).
        /// </summary>
        event TDSPortReportEventHandler InterfaceMessageReport;

        bool HasExtReportListener(object target);
        bool HasIntReportListener(object target);
        bool HasLogReportListener(object target);
        bool HasUpgradeReportListener(object target);

        /// <summary>
        /// Starts (state 255) or stops (state 0) the reports of every load of function fnc.
        /// </summary>
        int SendFunctionLog(int fnc, int state);
        int SendFunctionGet(byte cen, byte fnc, int ld);
        int SendFunctionSet(byte cen, byte fnc, int ld, byte[] data);
        int SendFunctionGroupGet(byte cen, byte fnc, List<int> loads);
        int SendInterfaceGet(byte cen, byte bus, byte addr);
        int SendInterfaceMessage(byte cen, byte bus, byte addr, byte[] data);
        int SendSubscribeInterfaceMessage(SubscribeInterfaceMessage message);

        /// <summary>
        /// Asks every address of the four buses of central unit cen (0 = the central unit at the
        /// other end of this link) for its status and gives the status packets of the interfaces
        /// that answered with a TDS number. The task fails when a request cannot be sent.
        /// </summary>
        Task<IEnumerable<InterfaceInfoMessage>> GetInterfaceInfos(int cen);
    }
}
