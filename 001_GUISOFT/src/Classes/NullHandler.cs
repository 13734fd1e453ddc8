namespace GUISOFT.Classes
{
    /// <summary>
    /// A call without arguments, queued on a dispatcher (e.g. PopUpPanel.RefreshData).
    /// </summary>
    public delegate void NullHandler();
}
