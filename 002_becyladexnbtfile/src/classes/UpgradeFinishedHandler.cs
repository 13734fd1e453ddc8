using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Raised by InterfaceStatus.ProcessUpgradeReport once no part of the interface at
    /// <paramref name="adres"/> is being upgraded any more.
    /// </summary>
    public delegate void UpgradeFinishedHandler(BusAdres adres);
}
