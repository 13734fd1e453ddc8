using System;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Flag (function 15): a state the installation keeps, set and tested by other functions. It
    /// belongs to no central unit; its project file line names central unit 1, or, for the
    /// central units with more than one, the central unit where it is used.
    /// </summary>
    public class TTFlag : TTScreenDevice
    {
        private const byte FLAG_FUNCTION = 15;

        public TTFlag(string name, short nr)
            : this(name, nr, 0, 0)
        {
        }

        public TTFlag(string name, short nr, int room, int icon)
            : base(name, new TTAdres(0, FLAG_FUNCTION, nr), room, icon)
        {
        }

        public override object Clone()
        {
            return new TTFlag(String.Copy(Name), Load, Room, Icon);
        }
    }
}
