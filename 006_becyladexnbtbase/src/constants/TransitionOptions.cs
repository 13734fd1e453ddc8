namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Action values of a function selector set (Functions.AUDREG) that tell how its options
    /// are read. The value is not fixed by the code base; it follows FunctionSelectorActions so
    /// that it equals neither ACTPREP nor ACTPREP1.
    /// </summary>
    public enum TransitionOptions : byte
    {
        /// <summary>The options byte holds the function of the selector (TTFncSet.GetFunctionSelectorFunction).</summary>
        BNLINK = 3,
    }
}
