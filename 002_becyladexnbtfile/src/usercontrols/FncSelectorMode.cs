namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// What a function selector picks: a whole function set, or only a load for a sensor's
    /// heating, cooling or value action (the input definition form's sensor selectors).
    /// </summary>
    public enum FncSelectorMode
    {
        /// <summary>Function, load, action, level, delay and fades.</summary>
        Normal = 0,
        /// <summary>A load of the functions a sensor switches (relay, dimmer, local mood, flag, fan coil); no action.</summary>
        Load = 1,
    }
}
