using System;

namespace be.cyladex.nbtfile.exceptions
{
    /// <summary>
    /// A line of a project .ini file cannot be read as what it should hold.
    /// </summary>
    public class IniFileCorruptException : Exception
    {
        public IniFileCorruptException()
            : base("The project file is corrupt.")
        {
        }
    }
}
