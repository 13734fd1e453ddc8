namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Brand of a Modbus HVAC interface, kept in the interface Option and written as byte 2 of
    /// the Modbus table. The ids are the ones the Modbus slave dialog offers per gateway:
    /// TDS20061 {1, 8, 5, 9, 2, 3}, TDS20062 {10, 7, 6, 11}, TDS20063 {4}, each group listed by
    /// brand name.
    /// </summary>
    public enum HVACBrand
    {
        Daikin = 1,
        Sanyo = 2,
        Toshiba = 3,
        FujitsuHiarlas = 4,
        MitsubishiElectric = 5,
        MitsubishiHeavy = 6,
        LG = 7,
        HitachiYutaki = 8,
        Panasonic = 9,
        Gree = 10,
        SamsungDVM = 11,
    }
}
