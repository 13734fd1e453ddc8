using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.forms.gui;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Carries the transmit report of one connection display to FormCom's UI thread.
    /// </summary>
    public delegate void ComReportEventHandler(ComErrorReport report, ConnectionDisplay display);
}
