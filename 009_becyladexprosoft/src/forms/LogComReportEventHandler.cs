using be.cyladex.prosoft.forms.gui;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Carries the result code of a receive, log download or SD card action of one connection
    /// display to FormCom's UI thread (FormCom.SendLogReport).
    /// </summary>
    public delegate void LogComReportEventHandler(int result, ConnectionDisplay display);
}
