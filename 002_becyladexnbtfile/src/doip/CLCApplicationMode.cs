namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Whether a constant light control function drives one light area or three; the numbers are
    /// the ids of the application mode choices (CLC_APPMODE_1, CLC_APPMODE_2).
    /// </summary>
    public enum CLCApplicationMode
    {
        SingleArea = 1,
        MultiArea = 2,
    }
}
