/*
 * Exposes a TTFanCoil to bindings: each property writes straight to the wrapped object and raises
 * PropertyChanged only on a real change. Switch delays are held as seconds but shown as DateTime
 * values whose minute and second parts carry them. Modes lists heating and cooling as ModeModel
 * entries that call back into GetModeEnabled and SetModeEnabled.
 */
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;
using System.ComponentModel;
using System;

namespace be.cyladex.nbtfile.doip.viewModels
{
    public class TTFanCoilModel : ViewModelBase
    {
        private TTFanCoil mFcu;

        /// <summary>
        /// Mode numbers shared with ModeModel; the switch statements below map each one to an allow
        /// flag on the fan coil.
        /// </summary>
        private const int MODE_HEAT = 95;
        private const int MODE_COOL = 96;
        private const int MODE_FAN = 105;

        public const string NAME_PROPERTY = "Name";
        public const string CONTROLTYPE_PROPERTY = "ControlType";
        public const string SUPPORTEDSPEEDS_PROPERTY = "SupportedSpeeds";
        public const string SWITCH_ON_DELAY_PROPERTY = "SwitchOnDelay";
        public const string SWITCH_OFF_DELAY_PROPERTY = "SwitchOffDelay";
        public const string VALVE_PROTECTION_PROPERTY = "ValveProtection";

        public string Name
        {
            get { return mFcu.Name;}
            set
            {                
                // object.Equals handles a null name on either side.
                if (!object.Equals(mFcu.Name,value))
                {
                    mFcu.Name = value;
                    OnPropertyChanged(NAME_PROPERTY);
                }
            }
        }


        public int ControlType
        {
            get { return (int)mFcu.VentilationControlType;}
            set
            {
                if ((int)mFcu.VentilationControlType != value)
                {
                    // The int is narrowed to a byte before the enum cast, so only its low byte is
                    // kept; SupportedSpeeds does the same.
                    mFcu.VentilationControlType = (be.cyladex.nbtbase.constants.FanControlType)((byte)value);
                    OnPropertyChanged(CONTROLTYPE_PROPERTY);
                }
            }
        }

        public int SupportedSpeeds
        {
            get { return (int)mFcu.SupportedFanSpeeds;}
            set
            {
                if ((int)mFcu.SupportedFanSpeeds != value)
                {
                    mFcu.SupportedFanSpeeds = (be.cyladex.nbtbase.constants.FanSupportedSpeeds)((byte)value);
                    OnPropertyChanged(SUPPORTEDSPEEDS_PROPERTY);
                }
            }
        }
        /// <summary>
        /// The stored seconds are shown as a time of day on a fixed date; see the converters below.
        /// </summary>
        public System.DateTime SwitchOnDelay
        {
            get { return GetDateTimeFromSeconds(mFcu.mSwitchOnDelay);}
            set
            {
                int seconds = GetSecondsFromDateTime(value);
                if (seconds != mFcu.mSwitchOnDelay)
                {
                    mFcu.mSwitchOnDelay = seconds;
                    OnPropertyChanged(SWITCH_ON_DELAY_PROPERTY);
                }
            }
        }
        public System.DateTime SwitchOffDelay
        {
            get { return GetDateTimeFromSeconds(mFcu.mSwitchOffDelay);}
            set
            {
                int seconds = GetSecondsFromDateTime(value);
                if (seconds != mFcu.mSwitchOffDelay)
                {
                    mFcu.mSwitchOffDelay = seconds;
                    OnPropertyChanged(SWITCH_OFF_DELAY_PROPERTY);
                }
            }
        }
        public bool ValveProtection
        {
            get { return mFcu.mValveProtection;}
            set
            {
                if (mFcu.mValveProtection != value)
                {
                    mFcu.mValveProtection = value;
                    OnPropertyChanged(VALVE_PROTECTION_PROPERTY);
                }
            }
        }

        private BindingList<ModeModel> mModes;
        public BindingList<ModeModel> Modes
        {
            get{return mModes;}
        }

        /// <summary>
        /// Only heating and cooling entries are created. MODE_FAN is handled by the mode accessors
        /// but gets no entry here. Names come from the InputDefForm resources.
        /// </summary>
        public TTFanCoilModel(TTFanCoil fcu) : base(fcu)
        {
            mFcu = fcu;
            mModes = new BindingList<ModeModel>();
            ResourceManager manager = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
            Modes.Add(new ModeModel(this, MODE_HEAT, manager.GetString("ModeHeat")));
            Modes.Add(new ModeModel(this, MODE_COOL, manager.GetString("ModeCool")));
        }

        /// <summary>
        /// Casts the base's saved ModelState to TTFanCoil and copies it onto the live object, so
        /// this model keeps the same reference.
        /// </summary>
        public override void RestoreModelState()
        {
            TTFanCoil fcu = (TTFanCoil)ModelState;
            fcu.CopyStateTo(mFcu);                        
        }

        /// <summary>
        /// Uses only the minutes and seconds, ignoring hours and date, then clamps the result to
        /// 0..3599. Example: 01:02:05 gives 2*60 + 5 = 125.
        /// </summary>
        private int GetSecondsFromDateTime(System.DateTime dt)
        {
            int secs = dt.Minute * 60 + dt.Second;
            if (secs < 0)
                return 0;
            else if (secs >= 3600)
                return 3600 - 1;
            else
                return secs;
        }

        /// <summary>
        /// Inverse of the converter above, on 1 January 2000; 125 gives 00:02:05. Inputs outside
        /// 0..3599 make the DateTime constructor throw, since minute and second must stay in range.
        /// </summary>
        private System.DateTime GetDateTimeFromSeconds(int seconds)
        {
            return new System.DateTime(2000, 1, 1, 0, (seconds / 60), (seconds % 60));
        }

        /// <summary>
        /// Unknown mode numbers read as disabled, and SetModeEnabled ignores them.
        /// </summary>
        internal bool GetModeEnabled(int mode)
        {
            switch (mode)
            {
                case MODE_HEAT: return mFcu.mAllowHeating;
                case MODE_COOL: return mFcu.mAllowCooling;
                case MODE_FAN: return mFcu.mAllowVentilation;
                default: return false;
            }
        }

        internal void SetModeEnabled(int mode, bool value)
        {
            switch (mode)
            {
                case MODE_HEAT: mFcu.mAllowHeating = value; break;
                case MODE_COOL: mFcu.mAllowCooling = value; break;
                case MODE_FAN: mFcu.mAllowVentilation = value; break;
                default: break;
            }

        }


    }
}
