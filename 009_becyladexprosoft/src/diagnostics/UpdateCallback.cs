using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Raised by a diagnostics tile when the user sets its device: the owner sends data (the wanted
    /// state, first byte the level) to the load at address.
    /// </summary>
    delegate void UpdateCallback(TTAdres address, byte[] data);
}
