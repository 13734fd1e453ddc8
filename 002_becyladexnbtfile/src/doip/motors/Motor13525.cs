/*
 * Defines a motor output variant that only forwards its constructor arguments to TTMotor and keeps
 * no fields of its own. It reports motor function type 25 and always declines runtime adjustment,
 * so the printout from TTMotorBase omits the automatic-runtime-adjustment line. Clone produces a
 * new Motor13525 by feeding every current setting back through the full constructor.
 */
using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.doip.motors
{
    class Motor13525 : TTMotor
    {
        public Motor13525(Byte centralUnit, short nr, bool PositionEnabled)
            : base(centralUnit, nr, PositionEnabled)
        {
        }

        public Motor13525(string name, int icon, int room, Byte centrale, short load, int power, int pulsetime, int runtime)
            : base(name, icon, room, centrale, load, power, pulsetime, runtime)
        {
        }

        public Motor13525(string name, int icon, int room, byte centrale, short load, int power, MotorType motorType, int pulsetime, int runtimeUp, int runtimeDown, bool invertDirection, bool autoAdjustRuntimes, MotorLevelIndicationTypes levelIndication, int correctionZero, int correctionHundred, TTFncSet functionSetSun, int positionSun, int actionDelay, int minimumHoldTimeSun,
                 TTFncSet functionSetWind, int positionWind, int minimumHoldTimeWind, TTFncSet limitSwitchZero, TTFncSet limitSwitchHundred, int positionUp, int positionDown)
            : base(name, icon, room, centrale, load, power, motorType, pulsetime, runtimeUp, runtimeDown, invertDirection, autoAdjustRuntimes, levelIndication, correctionZero, correctionHundred, functionSetSun,
                  positionSun, actionDelay, minimumHoldTimeSun, functionSetWind, positionWind, minimumHoldTimeWind, limitSwitchZero, limitSwitchHundred, positionUp, positionDown)
        {
        }

        public Motor13525()
        {
        }

        /// <summary>
        /// Returning false makes PrintAdvanced leave out the automatic runtime adjustment setting,
        /// whatever value mAutoAdjustRunTimes holds.
        /// </summary>
        public override bool CanAdjustRuntimes
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This value, together with CanAdjustRuntimes, is all that sets this class apart from
        /// Motor13524, which returns 24.
        /// </summary>
        internal override int getMotorFunctionType()
        {
            return 25;
        }

        /// <summary>
        /// The name is copied with String.Copy. mTotalSlatTime fills the pulse-time argument, and
        /// the sun, wind and limit switch function sets are handed over unchanged instead of being
        /// rebuilt.
        /// </summary>
        public override Object Clone()
        {
            return new Motor13525(String.Copy(Name), Icon, Room, Centrale, Load, mPower, mMotorType, mTotalSlatTime, mRuntimeUp, mRuntimeDown, mInvertDirection, mAutoAdjustRunTimes, LevelIndication, mCorrectionZero, mCorrectionHundred, mFunctionSetSun,
                                   mPositionSun, mActionDelay, mMinimumHoldTimeSun, mFunctionSetWind, mPositionWind, mMinimumHoldTimeWind, LimitSwitchZero, LimitSwitchHundred, mPositionUp, mPositionDown);
        }
    }
}
