using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Relay output of an output interface (function 1): its number is the interface's first
    /// relay number plus its place on the interface. Its project file line is
    /// "+;place;1;number;name;icon;room;power;option"; the option marks a relay that belongs to a
    /// dimmer channel (a coupled relay), which the lists leave out.
    /// </summary>
    public class TTRelay : TTOutput
    {
        public TTRelay(string name, int icon, int room, byte cen, short load, int power)
            : this(name, icon, room, cen, load, power, false)
        {
        }

        public TTRelay(string name, int icon, int room, byte cen, short load, int power, bool option)
            : base(name, new TTAdres(cen, (byte)Functions.RELAY, load), room, icon, power)
        {
            Option = option;
        }

        public override object Clone()
        {
            return new TTRelay(String.Copy(Name), Icon, Room, Centrale, Load, mPower, Option);
        }
    }
}
