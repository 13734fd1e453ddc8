using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// What a card may do at one card reader: whether it gets access there, in which time
    /// schedule (none: always) and which function set runs when it is presented (none when the
    /// reader's input has no function).
    /// </summary>
    public class AccessRule
    {
        public AccessRule(BusAdres reader, bool accessAllowed, string schedule, TTFncSet functionSet)
        {
            Reader = reader;
            AccessAllowed = accessAllowed;
            Schedule = schedule;
            FunctionSet = functionSet;
        }

        /// <summary>
        /// Address of the card reader interface.
        /// </summary>
        public BusAdres Reader { get; private set; }

        public bool AccessAllowed { get; private set; }

        public string Schedule { get; private set; }

        public TTFncSet FunctionSet { get; private set; }
    }
}
