namespace be.cyladex.dalitable.prototcol.Discoverer
{
    /// <summary>
    /// The kind of a DALI device found on the bus. Only RGB dimmers carry a firmware version that
    /// the program checks (IDaliDeviceServiceEx.IsCompatibleWithProsoft); a device whose kind was
    /// not recognised is Unknown.
    /// </summary>
    public enum DaliDeviceType
    {
        Unknown = 0,
        RgbDimmer = 1
    }
}
