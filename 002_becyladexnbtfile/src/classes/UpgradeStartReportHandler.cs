using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Raised by InterfaceStatus.DoUpgrade when a firmware upgrade of the interface at
    /// <paramref name="adres"/> is started; bit n of <paramref name="upgradeParam"/> marks part n.
    /// </summary>
    public delegate void UpgradeStartReportHandler(BusAdres adres, short upgradeParam);
}
