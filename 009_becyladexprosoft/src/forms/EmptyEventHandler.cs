namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// A call without arguments, posted to a form's UI thread.
    /// </summary>
    public delegate void EmptyEventHandler();
}
