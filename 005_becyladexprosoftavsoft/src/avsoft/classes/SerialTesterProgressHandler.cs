namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// A progress packet of the interface arrived.
    /// </summary>
    public delegate void SerialTesterProgressHandler(object sender, InterfaceProgressEventArgs e);
}
