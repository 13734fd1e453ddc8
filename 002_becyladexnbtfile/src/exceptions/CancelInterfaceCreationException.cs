using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// The user cancelled a dialog that was needed to create an interface; the interface is not
    /// made.
    /// </summary>
    public class CancelInterfaceCreationException : Exception
    {
        public CancelInterfaceCreationException()
            : base("Creating the interface was cancelled.")
        {
        }
    }
}
