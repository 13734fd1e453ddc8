namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Output kinds by which DoipTable.GetName looks up an output name: the function code of the
    /// outputs, as the general mood levels written beside them use (relay 1, dimmer 2).
    /// </summary>
    public enum KindMapping
    {
        /// <summary>Relay outputs (function 1).</summary>
        Relays = 1,
        /// <summary>Dimmer outputs (function 2).</summary>
        Dimmers = 2,
    }
}
