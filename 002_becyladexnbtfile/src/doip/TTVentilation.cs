using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Ventilation (function 19): a fan with two to five speeds on the relays of a fan interface,
    /// driven through its numbered function sets. It has a room and an icon; its option line is
    /// "o;room;icon;control type;speeds". A ventilation offers no control type of its own, so it
    /// keeps control type number 0.
    /// </summary>
    public class TTVentilation : TTMultiSpeedFanBase
    {
        private const byte VENTILATION_FUNCTION = (byte)Functions.Ventilation;

        private static readonly SortedList<int, string> mVentilationControlTypes = new SortedList<int, string>();

        public TTVentilation(string name, short load, byte centralUnit)
            : base(name, load, 0, 0, centralUnit, VENTILATION_FUNCTION, default(FanControlType), FanSupportedSpeeds.ThreeSteps)
        {
        }

        public override SortedList<int, string> ControlTypes
        {
            get { return mVentilationControlTypes; }
        }

        public override object Clone()
        {
            TTVentilation clone = new TTVentilation(String.Copy(Name), Load, Centrale);
            clone.Room = Room;
            clone.Icon = Icon;
            clone.mPower = mPower;
            clone.mVentControlType = mVentControlType;
            clone.mFanSupportedSpeeds = mFanSupportedSpeeds;
            foreach (KeyValuePair<int, TTFncSet> functionSet in mFunctionSetList)
                clone.mFunctionSetList.Add(functionSet.Key, functionSet.Value.Clone());
            return clone;
        }
    }
}
