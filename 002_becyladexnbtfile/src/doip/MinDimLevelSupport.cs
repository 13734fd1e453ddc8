namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Whether the minimum dim level of a dimmer is set on the dimmer itself (it depends on the
    /// DIP switches, the curve type and the edge type) or follows merely from the curve type. The
    /// first is the default: the level is shown and edited in volts.
    /// </summary>
    public enum MinDimLevelSupport
    {
        /// <summary>The level is set on the dimmer, 0 to 4 V in steps of 0.1 V.</summary>
        DipSwitchCurveAndEdge = 0,
        /// <summary>The level follows from the curve type; the dimmer has no level of its own.</summary>
        CurveOnly = 1,
    }
}
