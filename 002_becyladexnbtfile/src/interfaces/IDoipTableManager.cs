using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// Gives access to the installation table being edited; the writers and the screen builders
    /// take it instead of the table itself.
    /// </summary>
    public interface IDoipTableManager
    {
        DoipTable DoipTable { get; }

        /// <summary>
        /// True when a control function (a colour or tunable-white function) drives the dimmer;
        /// the screens then show that function instead of the dimmer.
        /// </summary>
        bool IsDimmerUsedInControlFunction(TTDimmer dimmer);
    }
}
