namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Command byte of an IR interface message: the first data byte the configuration program
    /// sends to the interface (record: the command alone; test: the command followed by the code
    /// bytes), and byte 3 of the interface's reply. A reply whose command byte is 0xFF is a
    /// progress packet, so no command uses that value. The numbers are chosen here.
    /// </summary>
    public enum InterfaceCommands : byte
    {
        /// <summary>Record the next code the interface receives from a remote control.</summary>
        RecordIr = 1,
        /// <summary>Send the code bytes that follow as a test.</summary>
        TestIr = 2,
    }
}
