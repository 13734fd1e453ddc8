namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Actions of a function selector set (Functions.FNCSEL / Functions.AUDREG). With ACTPREP or
    /// ACTPREP1 the level travels in data byte 2 of the stored set. The values are not fixed by
    /// the code base; they are numbered from 1 so that neither equals an empty action (0).
    /// </summary>
    public enum FunctionSelectorActions : byte
    {
        ACTPREP = 1,
        ACTPREP1 = 2,
    }
}
