namespace NBTTABLE
{
    /// <summary>
    /// The system byte of a project file: 0 MICROS and 1 MICROS+ for the files of the older
    /// systems (each with its own table sizes), 3 for the system of the project model
    /// (DoipTable.TYPE_MICROS).
    /// </summary>
    public enum TochPlusType
    {
        Micros = 0,
        Micros_Plus = 1,
        DOIP = 3,
    }
}
