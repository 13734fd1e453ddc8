namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Values of an input interface's int Orientation: 0 is upright (vertical), any other value
    /// turned (horizontal).
    /// </summary>
    public static class ORIENTATION
    {
        /// <summary>Upright; the OLED table is vertical.</summary>
        public const int PORTRAIT = 0;
        /// <summary>Turned a quarter; the OLED table is horizontal.</summary>
        public const int LANDSCAPE = 1;
    }
}
