using System;
using System.Collections.Generic;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Fan with several speeds (ventilation, fan coil): a function of its own (19 or 22) that
    /// drives the relays of a fan interface through numbered function sets, one per key of
    /// FunctionSetList (written with the tag '0' + key). The first set names the relay whose
    /// interface carries the fan. It has a control type and a number of supported speeds, both
    /// written to the project file as numbers.
    /// </summary>
    public abstract class TTMultiSpeedFanBase : TTOutput, IPrintable
    {
        /// <summary>
        /// Speed counts a fan can be set to; the number is the count of speeds, the same as
        /// FanSupportedSpeeds uses, so a FanSpeeds value is stored as SupportedFanSpeeds.
        /// </summary>
        public enum FanSpeeds : byte
        {
            TwoSpeeds = 2,
            TreeSpeeds = 3,
            FourSpeeds = 4,
            FiveSpeeds = 5,
        }

        /// <summary>
        /// Names of the control types and speeds of the fan functions.
        /// </summary>
        public static ResourceManager mRsmMan = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);

        /// <summary>
        /// The speed levels a fan with that number of speeds can be set to: 1 up to the number of
        /// speeds (0 is off).
        /// </summary>
        public static readonly Dictionary<FanSupportedSpeeds, int[]> FAN_SPEEDS = new Dictionary<FanSupportedSpeeds, int[]>
        {
            {FanSupportedSpeeds.AutomaticNoControl, new[] {1}},
            {FanSupportedSpeeds.TwoSteps, new[] {1, 2}},
            {FanSupportedSpeeds.ThreeSteps, new[] {1, 2, 3}},
            {(FanSupportedSpeeds)FanSpeeds.FourSpeeds, new[] {1, 2, 3, 4}},
            {(FanSupportedSpeeds)FanSpeeds.FiveSpeeds, new[] {1, 2, 3, 4, 5}},
        };

        /// <summary>
        /// "Speed n".
        /// </summary>
        public static string GetFanSpeedName(int fanSpeed)
        {
            return String.Format(mRsmMan.GetString("FAN_SPEED"), fanSpeed);
        }

        /// <summary>
        /// "Speed n/Off", the level of a toggle between the speed and off.
        /// </summary>
        public static string GetFanSpeedAndOffName(int fanSpeed)
        {
            return String.Format(mRsmMan.GetString("FAN_SPEED_AND_OFF"), fanSpeed);
        }

        internal FanControlType mVentControlType;
        internal FanSupportedSpeeds mFanSupportedSpeeds;
        internal SortedList<int, TTFncSet> mFunctionSetList = new SortedList<int, TTFncSet>();

        protected TTMultiSpeedFanBase(string name, short load, int room, int icon, byte centralUnit, byte fnc,
            FanControlType ventControlType, FanSupportedSpeeds fanSupportedSpeeds)
            : base(name, new TTAdres(centralUnit, fnc, load), room, icon, 0)
        {
            mVentControlType = ventControlType;
            mFanSupportedSpeeds = fanSupportedSpeeds;
        }

        /// <summary>
        /// The control types this kind of fan offers, by number, with their names.
        /// </summary>
        public abstract SortedList<int, string> ControlTypes { get; }

        public FanControlType VentilationControlType
        {
            get { return mVentControlType; }
            set { mVentControlType = value; }
        }

        public FanSupportedSpeeds SupportedFanSpeeds
        {
            get { return mFanSupportedSpeeds; }
            set { mFanSupportedSpeeds = value; }
        }

        /// <summary>
        /// The function sets by their number.
        /// </summary>
        public SortedList<int, TTFncSet> FunctionSetList
        {
            get { return mFunctionSetList; }
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return mFunctionSetList.Values;
        }

        public int RequiredPages
        {
            get { return 1; }
        }

        /// <summary>
        /// Prints the name, then one row per function set: its number, the short function name
        /// and the display name of what it drives.
        /// </summary>
        public virtual void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames sn = new ShortNames();
            element.AddText(GetDisplayString(true, true, tabel), 4, 1);
            element.AddBlankLine(6);
            foreach (KeyValuePair<int, TTFncSet> functionSet in mFunctionSetList)
            {
                string[] data = new string[3];
                data[0] = functionSet.Key.ToString();
                data[1] = sn.FncShort[functionSet.Value.mFnc];
                data[2] = tabel.GetDisplayString(functionSet.Value.mCentrale, functionSet.Value.mFnc, functionSet.Value.Load);
                element.AddText(data, new int[] { 10, 40, 80 }, 3);
            }
        }
    }
}
