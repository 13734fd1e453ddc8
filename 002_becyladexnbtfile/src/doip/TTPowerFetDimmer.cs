using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Phase cut (power FET) dimmer of an AURUS FP or MD interface: a dimmer with the lamp type
    /// it drives, the edge it cuts on and its dimming curve, all written on its project file line
    /// after the power ("lamp type;edge;curve id;curve value", 0;0 without a curve).
    /// </summary>
    public class TTPowerFetDimmer : TTDimmer
    {
        public int LampTypeId { get; set; }
        public EdgeType EdgeType { get; set; }
        public CurveType CurveType { get; set; }

        public TTPowerFetDimmer(string name, int icon, int room, byte cen, short load, int power, bool option, int minimumDimLevel)
            : base(name, icon, room, cen, load, power, option, minimumDimLevel)
        {
        }

        public override object Clone()
        {
            TTPowerFetDimmer clone = new TTPowerFetDimmer(String.Copy(Name), Icon, Room, Centrale, Load, mPower, Option, MinimumDimLevel);
            CopyTo(clone);
            clone.LampTypeId = LampTypeId;
            clone.EdgeType = EdgeType;
            clone.CurveType = CurveType;
            return clone;
        }
    }
}
