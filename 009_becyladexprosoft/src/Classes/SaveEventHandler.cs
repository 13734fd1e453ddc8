namespace be.cyladex.prosoft.Classes
{
    /// <summary>
    /// Marshals FormMain.SetSaved to the UI thread (the saved state of the open project).
    /// </summary>
    public delegate void SaveEventHandler(bool saved);
}
