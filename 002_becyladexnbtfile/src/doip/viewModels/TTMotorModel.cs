using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip.viewModels
{
    /// <summary>
    /// View model of a motor (or motor function) for the motor dialog: what the motor supports and
    /// the level indications it can use.
    /// </summary>
    public class TTMotorModel : ViewModelBase
    {
        public const string VALID_LEVEL_INDICATIONS_PROPERTY = "ValidLevelIndications";

        protected TTMotorBase mMotor;
        private List<CmbObject> mValidLevelIndications = new List<CmbObject>();

        public TTMotorModel(TTMotorBase motor)
            : base(motor)
        {
            mMotor = motor;
            InitValidLevelIndications();
        }

        /// <summary>
        /// Whether the motor types with slats can be chosen.
        /// </summary>
        public virtual bool SupportsSlattedTypes
        {
            get { return true; }
        }

        /// <summary>
        /// Whether separate run times up and down can be set.
        /// </summary>
        public virtual bool SupportsDoubleRuntime
        {
            get { return true; }
        }

        /// <summary>
        /// Caption of the up/down limits: the motor type's texts of 0% and 100%, e.g. "Up - Down".
        /// </summary>
        public string LimitUpDownText
        {
            get { return mMotor.mMotorType.ZeroText + " - " + mMotor.mMotorType.HundredText; }
        }

        /// <summary>
        /// The level indications this motor supports, as combo items.
        /// </summary>
        public List<CmbObject> ValidLevelIndications
        {
            get { return mValidLevelIndications; }
        }

        /// <summary>
        /// Rebuilds ValidLevelIndications from the ones the motor supports; it depends on the
        /// motor's settings, so it is called again when they change.
        /// </summary>
        protected void InitValidLevelIndications()
        {
            mValidLevelIndications = GetAllLevelIndications()
                .Where(x => mMotor.SupportsLevelIndication((MotorLevelIndicationTypes)x.Index))
                .ToList();
            OnPropertyChanged(VALID_LEVEL_INDICATIONS_PROPERTY);
        }

        /// <summary>
        /// Copies the settings of the saved motor back into the motor.
        /// </summary>
        public override void RestoreModelState()
        {
            TTMotorBase saved = (TTMotorBase)ModelState;
            mMotor.Name = saved.Name;
            mMotor.Room = saved.Room;
            mMotor.Icon = saved.Icon;
            mMotor.mPower = saved.mPower;
            mMotor.mMotorType = saved.mMotorType;
            mMotor.mTotalSlatTime = saved.mTotalSlatTime;
            mMotor.mRuntimeUp = saved.mRuntimeUp;
            mMotor.mRuntimeDown = saved.mRuntimeDown;
            mMotor.mInvertDirection = saved.mInvertDirection;
            mMotor.mAutoAdjustRunTimes = saved.mAutoAdjustRunTimes;
            // Set before the corrections and positions, because the setter resets them.
            mMotor.LevelIndication = saved.LevelIndication;
            mMotor.mCorrectionZero = saved.mCorrectionZero;
            mMotor.mCorrectionHundred = saved.mCorrectionHundred;
            mMotor.mFunctionSetSun = saved.mFunctionSetSun;
            mMotor.mPositionSun = saved.mPositionSun;
            mMotor.mActionDelay = saved.mActionDelay;
            mMotor.mMinimumHoldTimeSun = saved.mMinimumHoldTimeSun;
            mMotor.mFunctionSetWind = saved.mFunctionSetWind;
            mMotor.mPositionWind = saved.mPositionWind;
            mMotor.mMinimumHoldTimeWind = saved.mMinimumHoldTimeWind;
            mMotor.LimitSwitchZero = saved.LimitSwitchZero;
            mMotor.LimitSwitchHundred = saved.LimitSwitchHundred;
            mMotor.mPositionUp = saved.mPositionUp;
            mMotor.mPositionDown = saved.mPositionDown;
            InitValidLevelIndications();
        }

        /// <summary>
        /// Every level indication as a combo item: the value as index, its name as text
        /// ("Correction time").
        /// </summary>
        public static List<CmbObject> GetAllLevelIndications()
        {
            List<CmbObject> list = new List<CmbObject>();
            foreach (MotorLevelIndicationTypes type in Enum.GetValues(typeof(MotorLevelIndicationTypes)))
            {
                string words = Regex.Replace(type.ToString(), "([a-z])([A-Z])", "$1 $2");
                list.Add(new CmbObject((int)type, words.Substring(0, 1) + words.Substring(1).ToLower()));
            }
            return list;
        }

        /// <summary>
        /// The item of the list whose index is value, or null when there is none.
        /// </summary>
        public static CmbObject GetCmbObjectFromList(List<CmbObject> list, int value)
        {
            return list.FirstOrDefault(x => x.Index == value);
        }
    }
}
