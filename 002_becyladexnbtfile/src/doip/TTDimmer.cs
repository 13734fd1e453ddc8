using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Dimmer output of an output interface (function 2): its number is the interface's first
    /// dimmer number plus its place on the interface. Its project file line is
    /// "+;place;2;number;name;minimum dim level;icon;room;power" with, per interface kind, the
    /// option (OLED dimmer) or whether it drives RGB and tunable white DALI lamps (DALI). The
    /// option marks a 1-10 V (fluorescent) dimmer channel against a 0-10 V dimmer with relay.
    /// Name, room and icon changes are reported, so the colour functions coupled to the dimmer
    /// follow them.
    /// </summary>
    public class TTDimmer : TTOutput
    {
        private int mMinimumDimLevel;

        public bool SupportRgb { get; set; }
        public bool SupportTunableWhite { get; set; }

        public TTDimmer(string name, int icon, int room, byte cen, short load, int power, bool option, int minimumDimLevel)
            : base(name, new TTAdres(cen, (byte)Functions.DIMMER, load), room, icon, power)
        {
            Option = option;
            mMinimumDimLevel = minimumDimLevel;
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name == value)
                    return;
                base.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// The lowest level the dimmer dims to, in tenths of a volt (0 to 40).
        /// </summary>
        public int MinimumDimLevel
        {
            get { return mMinimumDimLevel; }
            set { mMinimumDimLevel = value; }
        }

        /// <summary>
        /// The minimum dim level in volts when it is set on the dimmer; 0 when it follows from the
        /// curve type alone.
        /// </summary>
        public decimal GetMinimumDimValue(MinDimLevelSupport support)
        {
            if (support == MinDimLevelSupport.CurveOnly)
                return 0m;
            return mMinimumDimLevel / 10m;
        }

        /// <summary>
        /// Stores a minimum dim level given in volts, rounded to tenths; a dimmer whose level
        /// follows from the curve type keeps no level of its own.
        /// </summary>
        public void SetMinimumDimValueInVolt(decimal volt, MinDimLevelSupport support)
        {
            if (support == MinDimLevelSupport.CurveOnly)
                return;
            mMinimumDimLevel = (int)Math.Round(volt * 10m, MidpointRounding.AwayFromZero);
        }

        public override object Clone()
        {
            TTDimmer clone = new TTDimmer(String.Copy(Name), Icon, Room, Centrale, Load, mPower, Option, mMinimumDimLevel);
            CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Copies what the constructor does not set.
        /// </summary>
        protected void CopyTo(TTDimmer clone)
        {
            clone.SupportRgb = SupportRgb;
            clone.SupportTunableWhite = SupportTunableWhite;
        }
    }
}
