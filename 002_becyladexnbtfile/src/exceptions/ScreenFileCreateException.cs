using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// A touch-screen table could not be turned into its file (binary or XML).
    /// </summary>
    public class ScreenFileCreateException : Exception
    {
        public ScreenFileCreateException(string message)
            : base(message)
        {
        }
    }
}
