using System;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// The answer to a record or test command: a result code, or the text a device answered
    /// instead of "ok" (Message; the result is then UnknownErrorServerReturned).
    /// </summary>
    public class InterfaceResultEventArgs : EventArgs
    {
        public InterfaceResultEventArgs(InterfaceCommands command, IRCommandResults result)
        {
            Command = command;
            Result = result;
        }

        public InterfaceResultEventArgs(InterfaceCommands command, string message)
        {
            Command = command;
            Result = IRCommandResults.UnknownErrorServerReturned;
            Message = message;
        }

        public InterfaceCommands Command { get; private set; }
        public IRCommandResults Result { get; private set; }
        public string Message { get; private set; }
    }
}
