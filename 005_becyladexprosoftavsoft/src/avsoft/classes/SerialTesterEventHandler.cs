namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// A record or test action of a serial communicator starts or finishes.
    /// </summary>
    public delegate void SerialTesterEventHandler(object sender);
}
