using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.motors
{
    /// <summary>
    /// Motor function (function 6): a motor that is not a motor output of an interface but is
    /// driven through one to three function sets (start/stop, or up and down, or up, down and
    /// stop, as its MotorFunctionType says). It has the settings of every motor (type, run
    /// times, sun, wind, limit switches). Its table key is the central unit in the upper 16 bits
    /// and the number in the lower 16 bits, and the project file stores that key on the "F" line,
    /// so every reading pass finds the function under the same key.
    /// </summary>
    public class TTMotorFnc : TTMotorBase
    {
        private const byte MOTOR_FUNCTION = 6;

        /// <summary>
        /// Tags of the function-set lines of the three functions.
        /// </summary>
        private static readonly char[] FUNCTION_TAGS = { '1', '2', '3' };

        private MotorFunctionTypes mMotorFunctionType = MotorFunctionTypes.UP_DOWN;

        /// <summary>
        /// The function sets that drive the motor: start/stop or up, then down, then stop.
        /// </summary>
        public TTFncSet[] mFunctions = { new TTFncSet(), new TTFncSet(), new TTFncSet() };

        public TTMotorFnc(string name, byte centrale, short nr)
            : base(name, new TTAdres(centrale, MOTOR_FUNCTION, nr), 0, (int)Icons.BuildingCurtain)
        {
        }

        /// <summary>
        /// An empty motor function, filled in by InitFromNbt.
        /// </summary>
        public TTMotorFnc()
            : this("", 0, 0)
        {
        }

        public MotorFunctionTypes MotorFunctionType
        {
            get { return mMotorFunctionType; }
            set { mMotorFunctionType = value; }
        }

        /// <summary>
        /// The number of function sets the type uses.
        /// </summary>
        private int UsedFunctionCount
        {
            get { return (int)mMotorFunctionType; }
        }

        internal override int getMotorFunctionType()
        {
            return (int)mMotorFunctionType;
        }

        /// <summary>
        /// Start/stop has one set, which both starts and stops the motor; the other types start
        /// with up.
        /// </summary>
        public string GetFunctionText1(ResourceManager rsm)
        {
            if (mMotorFunctionType == MotorFunctionTypes.START_STOP)
                return rsm.GetString("MOTOR_FUNCTION_START_STOP");
            return rsm.GetString("MOTOR_FUNCTION_UP");
        }

        public string GetFunctionText2(ResourceManager rsm)
        {
            return rsm.GetString("MOTOR_FUNCTION_DOWN");
        }

        public string GetFunctionText3(ResourceManager rsm)
        {
            return rsm.GetString("MOTOR_FUNCTION_STOP");
        }

        public override int GetHashCode()
        {
            return Centrale << 16 | (ushort)Load;
        }

        /// <summary>
        /// The function sets that drive the motor come first, then the sun and wind sets of the
        /// base.
        /// </summary>
        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            List<TTFncSet> sets = new List<TTFncSet>(mFunctions.Take(UsedFunctionCount));
            sets.AddRange(base.GetAllFunctionSets());
            return sets;
        }

        /// <summary>
        /// Every setting and function set is copied into a new motor function; the function sets
        /// are cloned, so the copy shares none with the source.
        /// </summary>
        public override Object Clone()
        {
            TTMotorFnc clone = new TTMotorFnc(String.Copy(Name), Centrale, Load);
            clone.Room = Room;
            clone.Icon = Icon;
            clone.mPower = mPower;
            clone.mMotorFunctionType = mMotorFunctionType;
            clone.mMotorType = mMotorType;
            clone.mTotalSlatTime = mTotalSlatTime;
            clone.mRuntimeUp = mRuntimeUp;
            clone.mRuntimeDown = mRuntimeDown;
            clone.mInvertDirection = mInvertDirection;
            clone.mAutoAdjustRunTimes = mAutoAdjustRunTimes;
            clone.LevelIndication = LevelIndication;
            clone.mCorrectionZero = mCorrectionZero;
            clone.mCorrectionHundred = mCorrectionHundred;
            clone.mPositionUp = mPositionUp;
            clone.mPositionDown = mPositionDown;
            clone.mFunctionSetSun = mFunctionSetSun.Clone();
            clone.mPositionSun = mPositionSun;
            clone.mActionDelay = mActionDelay;
            clone.mMinimumHoldTimeSun = mMinimumHoldTimeSun;
            clone.mFunctionSetWind = mFunctionSetWind.Clone();
            clone.mPositionWind = mPositionWind;
            clone.mMinimumHoldTimeWind = mMinimumHoldTimeWind;
            clone.LimitSwitchZero = LimitSwitchZero.Clone();
            clone.LimitSwitchHundred = LimitSwitchHundred.Clone();
            for (int i = 0; i < mFunctions.Length; i++)
                clone.mFunctions[i] = mFunctions[i].Clone();
            return clone;
        }

        /// <summary>
        /// "F;6;key;name", the key being the table key (central unit &lt;&lt; 16 | number). A
        /// function without name is written as "Motor function" with its number.
        /// </summary>
        protected override void WriteMotorDefinitionLine(NbtStreamWriter stwr, DoipTable table)
        {
            string name = stwr.CheckName(Name, "Motor function " + Load);
            stwr.WriteData("F", (int)MOTOR_FUNCTION, GetHashCode(), name);
        }

        /// <summary>
        /// Reads the "F" line written by WriteMotorDefinitionLine.
        /// </summary>
        public override void InitFromNbt(string line, int version)
        {
            string[] sets = line.Split(';');
            int key = int.Parse(sets[2]);
            mAdres.mFnc = MOTOR_FUNCTION;
            mAdres.Centrale = (byte)(key >> 16);
            mAdres.mNr = (short)(key & 0xFFFF);
            Name = sets[3];
        }

        protected override List<object> GetOptionLineData()
        {
            List<object> data = base.GetOptionLineData();
            data.Add((int)mMotorFunctionType);
            return data;
        }

        /// <summary>
        /// The function type follows the last base field. Returns the index of the last field
        /// read.
        /// </summary>
        protected override int ProcesOptionLineFromNbt(string[] sets, int version)
        {
            int field = ProcesBaseOptionLineFromNbt(sets, version, 1);
            if (sets.Length > field + 1)
            {
                mMotorFunctionType = (MotorFunctionTypes)int.Parse(sets[field + 1]);
                field++;
            }
            return field;
        }

        /// <summary>
        /// The sets of the used functions are written with the tags '1' to '3', after the sets of
        /// the base.
        /// </summary>
        protected override void WriteFunctionSets(NbtStreamWriter stwr, DoipTable table)
        {
            base.WriteFunctionSets(stwr, table);
            for (int i = 0; i < UsedFunctionCount; i++)
                mFunctions[i].WriteToNbt(stwr, FUNCTION_TAGS[i]);
        }

        protected override void ProcesFunctionSetFromNbt(string[] sets, int version)
        {
            int index = Array.IndexOf(FUNCTION_TAGS, sets[1][0]);
            if (sets[1].Length == 1 && index >= 0)
                mFunctions[index] = new TTFncSet(sets, true);
            else
                base.ProcesFunctionSetFromNbt(sets, version);
        }
    }
}
