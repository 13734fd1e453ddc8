namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Result of an IR interface command: byte 4 of the interface's reply (IrCommunicator casts
    /// it), and the outcome the local flasher and serial channels report in the same way. 0 is
    /// success; the other numbers are chosen here.
    /// </summary>
    public enum IRCommandResults : byte
    {
        /// <summary>The command succeeded; a successful record reply carries the code after byte 5.</summary>
        Success = 0,
        /// <summary>The serial port of the flasher could not be opened.</summary>
        PortNotOk = 1,
        /// <summary>No AV interface answered on the port.</summary>
        AVInterfaceNotFound = 2,
        /// <summary>The interface answered with an error the program does not know.</summary>
        UnknownErrorServerReturned = 3,
        /// <summary>The code is longer than the interface can hold (over 253 bytes).</summary>
        CodeTooLong = 4,
        /// <summary>The interface did not answer in time.</summary>
        InterfaceTimeOut = 5,
        /// <summary>A communication error without a more precise cause.</summary>
        UnknownError = 6,
        /// <summary>An error in the program itself while talking to the interface.</summary>
        UnknownApplicationError = 7,
        /// <summary>Nothing, or too short a code, was received while recording.</summary>
        NoCodeTrasmitted = 8,
        /// <summary>The interface is still busy with another exchange.</summary>
        IrCookieIsAlreadyCommunicating = 9,
        /// <summary>No command has run yet: the interface is ready and waits for a code.</summary>
        NoCommandExecuted = 10,
    }
}
