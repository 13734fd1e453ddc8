using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.motors
{
    /// <summary>
    /// Motor output of a motor interface, addressed as function 6 with its load on the central
    /// unit. The interface kind decides the motor class (CreateMotor). In the project file a motor
    /// is one "+" line (index on the interface, 103, load, name, power), the option line of the
    /// base with the slat time and the automatic run-time adjustment added at its end, and the
    /// function-set lines of the base.
    /// </summary>
    public abstract class TTMotor : TTMotorBase
    {
        /// <summary>
        /// Function number under which motors are addressed (the screens use 103 for it).
        /// </summary>
        private const byte MOTOR_FUNCTION = 6;

        /// <summary>
        /// Extra fields this class adds after the base fields of the option line.
        /// </summary>
        private const int OPTION_LINE_EXTRA_PARAMETERS = 2;

        /// <summary>
        /// Interface kinds of the motor interfaces, as the interface catalogue lists them:
        /// 201 TDS13524, 202 TDS13525 (206 is TDS13526).
        /// </summary>
        private const int KIND_TDS13524 = 201;
        private const int KIND_TDS13525 = 202;

        /// <summary>
        /// Position of the motor on its interface, the first field of the "+" line.
        /// </summary>
        private int mMotorIndexOnInterface;

        /// <summary>
        /// A motor without name on load nr; without position feedback its level indication is
        /// None.
        /// </summary>
        protected TTMotor(byte centralUnit, short nr, bool positionEnabled)
            : base("", new TTAdres(centralUnit, MOTOR_FUNCTION, nr), 0, (int)Icons.BuildingCurtain)
        {
            LevelIndication = positionEnabled ? MotorLevelIndicationTypes.CorrectionTime : MotorLevelIndicationTypes.None;
        }

        /// <summary>
        /// The same run time is taken for both directions; pulsetime is the total slat time.
        /// </summary>
        protected TTMotor(string name, int icon, int room, byte centrale, short load, int power, int pulsetime, int runtime)
            : base(name, new TTAdres(centrale, MOTOR_FUNCTION, load), room, icon, power)
        {
            mTotalSlatTime = pulsetime;
            mRuntimeUp = runtime;
            mRuntimeDown = runtime;
        }

        protected TTMotor(string name, int icon, int room, byte centrale, short load, int power, MotorType motorType, int pulsetime, int runtimeUp, int runtimeDown, bool invertDirection, bool autoAdjustRuntimes, MotorLevelIndicationTypes levelIndication, int correctionZero, int correctionHundred, TTFncSet functionSetSun, int positionSun, int actionDelay, int minimumHoldTimeSun,
                 TTFncSet functionSetWind, int positionWind, int minimumHoldTimeWind, TTFncSet limitSwitchZero, TTFncSet limitSwitchHundred, int positionUp, int positionDown)
            : base(name, new TTAdres(centrale, MOTOR_FUNCTION, load), room, icon, power, motorType, pulsetime, runtimeUp, runtimeDown, invertDirection, autoAdjustRuntimes, levelIndication, correctionZero, correctionHundred, functionSetSun,
                  positionSun, actionDelay, minimumHoldTimeSun, functionSetWind, positionWind, minimumHoldTimeWind, limitSwitchZero, limitSwitchHundred, positionUp, positionDown)
        {
        }

        /// <summary>
        /// An empty motor, filled in by InitFromNbt.
        /// </summary>
        protected TTMotor()
            : this((byte)0, (short)0, true)
        {
        }

        /// <summary>
        /// The motor class of an interface kind: TDS13524 and TDS13525 have their own class, every
        /// other motor interface (TDS13526) gets Motor13526.
        /// </summary>
        public static TTMotor CreateMotor(Interfaces kind)
        {
            switch ((int)kind)
            {
                case KIND_TDS13524:
                    return new Motor13524();
                case KIND_TDS13525:
                    return new Motor13525();
                default:
                    return new Motor13526();
            }
        }

        /// <summary>
        /// The writer sets the motor's index on its interface before WriteToNbt, because the "+"
        /// line starts with it.
        /// </summary>
        public void SetMotorIndexOnInterface(int index)
        {
            mMotorIndexOnInterface = index;
        }

        /// <summary>
        /// "+;index;103;load;name;power". A motor without name is written as a space: the reader
        /// leaves a motor named "&lt;NOT USED&gt;" out.
        /// </summary>
        protected override void WriteMotorDefinitionLine(NbtStreamWriter stwr, DoipTable table)
        {
            string name = stwr.CheckName(Name, " ");
            stwr.WriteData("+", mMotorIndexOnInterface, (int)Functions.MOTOR, Load, name, mPower);
        }

        /// <summary>
        /// Reads the "+" line written by WriteMotorDefinitionLine; the central unit is not on the
        /// line, the reader takes it from the interface. A line without power keeps power 0; a
        /// name of a space is no name.
        /// </summary>
        public override void InitFromNbt(string line, int version)
        {
            string[] sets = line.Split(';');
            mMotorIndexOnInterface = int.Parse(sets[1]);
            mAdres.mFnc = MOTOR_FUNCTION;
            mAdres.mNr = short.Parse(sets[3]);
            Name = sets[4] == " " ? "" : sets[4];
            if (sets.Length > 5) mPower = int.Parse(sets[5]);
        }

        protected override List<object> GetOptionLineData()
        {
            List<object> data = base.GetOptionLineData();
            data.Add(mTotalSlatTime);
            data.Add(mAutoAdjustRunTimes);
            return data;
        }

        /// <summary>
        /// The slat time and the run-time adjustment follow the last base field; a line written
        /// before they were added keeps the defaults. Returns the index of the last field read.
        /// </summary>
        protected override int ProcesOptionLineFromNbt(string[] sets, int version)
        {
            int field = ProcesBaseOptionLineFromNbt(sets, version, OPTION_LINE_EXTRA_PARAMETERS);
            if (sets.Length > field + OPTION_LINE_EXTRA_PARAMETERS)
            {
                mTotalSlatTime = int.Parse(sets[field + 1]);
                mAutoAdjustRunTimes = bool.Parse(sets[field + 2]);
                field += OPTION_LINE_EXTRA_PARAMETERS;
            }
            return field;
        }
    }
}
