/*
 * Models a fan coil unit at function code 22, a multi-speed fan with allowed heating, cooling and
 * ventilation modes, switch-on and switch-off delays, and valve protection. The public short
 * constructor makes a 4-pipe unit with three speeds. Clone builds a new unit at the same load and
 * central unit, then copies every other setting through CopyStateTo. Other code in the assembly
 * can also use CopyStateTo to copy settings onto an existing unit. Print lists the allowed heating
 * and cooling modes and the fan speeds.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;

using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip
{
    public class TTFanCoil : TTMultiSpeedFanBase
    {
        /// <summary>
        /// Labels for the two control types this unit offers, 2-pipe and 4-pipe, returned by
        /// ControlTypes.
        /// </summary>
        public static readonly SortedList<int, string> mFcuTypes = new SortedList<int, string>
        {
            {(int)FanControlType.FCU2Pipe, mRsmMan.GetString("FCU_2PIPE")},
            {(int)FanControlType.FCU4Pipe, mRsmMan.GetString("FCU_4PIPE")},
        };

        public override SortedList<int, string> ControlTypes
        {
            get { return mFcuTypes; }
        }

        /// <summary>
        /// Speed choices keyed 1 to 3, labelled two, three and four steps.
        /// </summary>
        public static readonly SortedList<int, string> mSupportedSpeeds = new SortedList<int, string>
        {
            {1, mRsmMan.GetString("TWO_STEPS")},
            {2, mRsmMan.GetString("TREE_STEPS")},
            {3, mRsmMan.GetString("FOUR_STEPS")},
        };

        internal Boolean mAllowHeating = true;
        internal Boolean mAllowCooling = true;
        internal Boolean mAllowVentilation = true;

        /// <summary>
        /// The delays start at 30 and 90 until changed or overwritten by CopyStateTo.
        /// </summary>
        internal int mSwitchOnDelay = 30;
        internal int mSwitchOffDelay = 90;
        internal Boolean mValveProtection = true;

        public TTFanCoil(string name, short load, byte centralUnit, FanControlType ventControlType,
            FanSupportedSpeeds fanSupportedSpeeds)
            : base(name, load, 0, 0, centralUnit, 22, ventControlType, fanSupportedSpeeds)
        {
        }

        public TTFanCoil(string name, short load, byte centralUnit)
            : this(name, load, centralUnit, FanControlType.FCU4Pipe, FanSupportedSpeeds.ThreeSteps)
        {
        }


        /// <summary>
        /// Called only by Clone, which fills in the name and all other settings afterward.
        /// </summary>
        private TTFanCoil(short load, byte centralUnit)
            : this(String.Empty, load, centralUnit)
        {
        }

        public override bool IsSingleRoomDevice()
        {
            return false;
        }

        public override bool IsScreenAble()
        {
            return false;
        }

        internal override string GetDisplayString(bool addfunction, bool addNumber, DoipTable tabel)
        {
            // Unlike dim groups, no room or icon names are added here, only the name.
            string str = GetDisplayStringStart(addfunction, addNumber, tabel);
            str += Name;
            return str.TrimEnd(new char[0]);
        }

        public override Object Clone()
        {
            TTFanCoil clone = new TTFanCoil(Load, Centrale);
            CopyStateTo(clone);
            return clone;
        }

        /// <summary>
        /// Function sets are cloned per key and take the place of those the target had.
        /// </summary>
        internal void CopyStateTo(TTFanCoil fcu)
        {
            // Load and central unit are not copied; the target keeps the ones it was built with.
            fcu.Name = Name;

            fcu.mValveProtection = mValveProtection;

            fcu.mVentControlType = mVentControlType;
            fcu.SupportedFanSpeeds = SupportedFanSpeeds;

            fcu.mSwitchOffDelay = mSwitchOffDelay;
            fcu.mSwitchOnDelay = mSwitchOnDelay;

            fcu.mAllowHeating = mAllowHeating;
            fcu.mAllowCooling = mAllowCooling;
            fcu.mAllowVentilation = mAllowVentilation;

            fcu.mFunctionSetList.Clear();
            foreach (var keyValuePair in mFunctionSetList)
            {
                fcu.mFunctionSetList.Add(keyValuePair.Key, keyValuePair.Value.Clone());
            }
        }

        public override void Print(PrintElement element, DoipTable tabel, int key, bool Extended, int page)
        {
            ResourceManager rsmMan = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            ResourceManager dialogResourceManager = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);

            element.AddText(GetDisplayString(true, true, tabel), 4, 1);
            element.AddBlankLine();
            element.AddBlankLine();

            string modes = "";
            if (this.mAllowHeating)
                modes += dialogResourceManager.GetString("ModeHeat") + ", ";
            if (this.mAllowCooling)
                modes += dialogResourceManager.GetString("ModeCool") + ", ";
            // Drops the trailing ", " so that with both modes allowed the line reads the heating
            // label, a comma and the cooling label. With neither allowed the value stays empty.
            if (modes.Length > 2)
                modes = modes.Substring(0, modes.Length - 2);

            element.AddData(dialogResourceManager.GetString("HVAC_Modes") + " ", modes, 5, 1);

            string speeds = "";
            // Any speed setting other than the three listed leaves the value empty.
            switch (this.mFanSupportedSpeeds)
            {
                case FanSupportedSpeeds.AutomaticNoControl:
                    speeds = dialogResourceManager.GetString("SPEED_NOCONTROL");
                    break;
                case FanSupportedSpeeds.TwoSteps:
                    speeds = dialogResourceManager.GetString("SPEED_LOWHIGH");
                    break;
                case FanSupportedSpeeds.ThreeSteps:
                    speeds = dialogResourceManager.GetString("SPEED_LOWMEDHIGH");
                    break;
            }

            element.AddData(dialogResourceManager.GetString("HVAC_Speeds") + " ", speeds, 5, 1);
        }

        public bool SupportsMode(int mode)
        {
            // Mode 96 reports cooling and 95 reports heating; any other mode is unsupported.
            if (mode == 96)
            {
                return mAllowCooling;
            }
            else if (mode == 95)
            {
                return mAllowHeating;
            }

            return false;
        }

        internal int GetSpeedCount()
        {
            // Three steps gives 3, two steps gives 2, and every other setting gives 1.
            if (this.SupportedFanSpeeds == FanSupportedSpeeds.ThreeSteps) return 3;
            else if (this.SupportedFanSpeeds == FanSupportedSpeeds.TwoSteps) return 2;
            else return 1;
        }
    }
}
