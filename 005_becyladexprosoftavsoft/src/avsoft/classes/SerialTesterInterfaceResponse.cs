namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// The interface (or the local port) answered a record or test command.
    /// </summary>
    public delegate void SerialTesterInterfaceResponse(object sender, InterfaceResultEventArgs e);
}
