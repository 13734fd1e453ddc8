namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Part of the program a LogEntry comes from.
    /// </summary>
    public enum Origin
    {
        /// <summary>the configuration program itself (main form)</summary>
        PROSOFT_323 = 0,
        /// <summary>project file reading and writing (old .nbt layouts)</summary>
        File = 1,
        /// <summary>reading the unpacked project files (ini readers)</summary>
        TTTOOLS = 2,
        /// <summary>writing files for the central unit</summary>
        Network = 3,
        /// <summary>connections to the central unit (tunnels, port forwarding)</summary>
        Communication = 4,
        /// <summary>services that fetch data from the central unit (logs)</summary>
        Client = 5
    }
}
