namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Sensor type numbers of light sensor brands, passed where a sensor type selects the value
    /// conversion (DudObject, ProsoftClass.GetFloatValue: types 3, 4, 5 and 11 convert a byte to
    /// lux).
    /// </summary>
    public static class Maxius
    {
        /// <summary>Lutron light sensor: the normal-range light sensor type (4).</summary>
        public const int Lutron = 4;
    }
}
