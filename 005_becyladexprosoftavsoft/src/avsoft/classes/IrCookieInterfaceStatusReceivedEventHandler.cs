using be.cyladex.nbtfile.classes;

namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// The status of an IR interface (TDS 14065) on a central unit arrived.
    /// </summary>
    public delegate void IrCookieInterfaceStatusReceivedEventHandler(object sender, InterfaceStatus status);
}
