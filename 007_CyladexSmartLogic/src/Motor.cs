/*
 * Tracks a motor's running state, direction, protection status and an estimated position for
 * display. Update decodes a status report: on/off and direction set the two run states, the third
 * byte sets the protection status, and any further bytes give either a fixed position or a
 * movement to time. For a movement, StartPositionChange works out the time per percent, and a 20
 * ms timer moves the estimated position toward the target, with extra time at the ends of travel.
 * Update and most timer ticks raise MotorStatusChangedEvent; the timer's events come from the
 * timer's own thread.
 */
using System;
using System.Timers;

namespace Cyladex.SmartLogic
{
    /**
     * State of a motor, contains inf of all the buttons
     */
    public class Motor
    {
        private string mName;
        public bool mOn;
        public bool mUp;
        private int mTargetPosition;
        /// <summary>
        /// Milliseconds of drive time per percent of travel, set by StartPositionChange.
        /// </summary>
        private double mTimePerProcent;
        /// <summary>
        /// Margin from the report byte times 1000; it is added to the time spent at positions 0 and
        /// 1.
        /// </summary>
        private int mCorrectionZero;
        /// <summary>
        /// Margin from the report byte times 1000; it is added to the time spent at positions 99
        /// and 100.
        /// </summary>
        private int mCorrectionHundred;
        private double mDifference;
        /// <summary>
        /// Timer ticks measure elapsed time from this moment, and position is computed from
        /// mStartPos rather than from the last estimate.
        /// </summary>
        private DateTime mStartTime;
        private double mStartPos;
        private System.Timers.Timer mTimer;
        private MotorRunState mRunStateToHundred;
        private MotorRunState mRunStateToZero;
        private int mZeroPosition;
        private int mHundredPosition;

        public event EventHandler MotorStatusChangedEvent;
        public MotorProtectionVisibility ProtectionStatus { get; set; }
        public MotorRunState RunStateToHundred
        {
            get { return mRunStateToHundred; }
            set
            {
                if (mRunStateToHundred != value)
                    mRunStateToHundred = value;
            }
        }

        public MotorRunState RunStateToZero
        {
            get { return mRunStateToZero; }
            set
            {
                if (mRunStateToZero != value)
                    mRunStateToZero = value;
            }
        }

        public MotorArrows ZeroArrow { get; set; }
        public MotorArrows HundredArrow { get; set; }

        /// <summary>
        /// The position that shows mZeroText instead of a percentage; values outside 0..49 fall
        /// back to 0.
        /// </summary>
        public int ZeroPosition
        {
            get { return mZeroPosition; }
            set
            {
                if (value < 0 || value > 49) value = 0;
                mZeroPosition = value;
            }
        }

        /// <summary>
        /// The position that shows mHundredText instead of a percentage; values outside 51..100
        /// fall back to 100.
        /// </summary>
        public int HundredPosition
        {
            get { return mHundredPosition; }
            set
            {
                if (value < 51 || value > 100) value = 100;
                mHundredPosition = value;
            }
        }

        private String mZeroText = "Open";
        private String mHundredText = "Closed";
        private String mPositionText = "";

        /// <summary>
        /// -1 means the position is unknown, which shows as empty text.
        /// </summary>
        private int mPosition = -1;

        public Motor(string name, string zeroText, string hundredText, MotorArrows zeroArrow, MotorArrows hundredArrow, int zeroPosition, int hundredPosition)
        {
            mName = name;
            RunStateToHundred = MotorRunState.RUN_STATE_OFF;
            RunStateToZero = MotorRunState.RUN_STATE_OFF;
            mZeroText = zeroText;
            mHundredText = hundredText;
            ZeroArrow = zeroArrow;
            HundredArrow = hundredArrow;
            ZeroPosition = zeroPosition;
            HundredPosition = hundredPosition;
        }


        #region properties
        public string PositionText
        {
            get { return mPositionText; }
            private set
            {
                mPositionText = value;
            }
        }
        #endregion
        /// <summary>
        /// With the default 0 and 100 positions, 0 shows the zero text, 100 the hundred text, and
        /// 37 shows "37%".
        /// </summary>
        private void UpdatePostionText()
        {
            if (mPosition == mZeroPosition)
                PositionText = mZeroText;
            else if (mPosition == mHundredPosition)
                PositionText = mHundredText;
            else if (mPosition >= 0)
                PositionText = mPosition + "%";
            else
                PositionText = "";
        }

        #region implement toString, equals and hashCode
        public override string ToString()
        {
            return mName;
        }
        #endregion

        #region operations
        /// <summary>
        /// new Motor data received
        /// </summary>
        /// <param name="err"></param>
        /// <param name="data"></param>
        public void Update(int err, byte[] data)
        {
            bool on = false;
            if (data[0] == 0x01)
                on = true;
            bool up = true;
            if (data[1] == 0x00)
                up = false;

            mOn = on;
            mUp = up;

            if (data.Length > 2)
                ProtectionStatus = UpdateProtectionStatus(data[2]);//update all state data

            if (data.Length > 3)
            {
                // Bytes from index 3 on carry position data; without them the position becomes
                // unknown, passive run states are shown and the timer stops.
                byte[] speed = new byte[data.Length - 3]; //valid speed data
                Array.Copy(data, 3, speed, 0, speed.Length);
                StartPositionChange(speed);
                UpdateRunStates(false);
            }
            else
            {
                mPosition = -1; //onbekend
                UpdatePostionText();
                UpdateRunStates(true);
                StopTimer();
            }

            FireChangedEvent();
        }

        /// <summary>
        /// Wind bits are checked first, so 0x21 reports wind, 0x20 reports sun, and the inversed
        /// sun codes 3 and 4 (as in 0x30) report nothing.
        /// </summary>
        private MotorProtectionVisibility UpdateProtectionStatus(byte combinedState)
        {
            // bit masks: first nibble (4 bits) represents sun protection, the second one wind protection

            // Wind protection: any value, except 0000 means that protection is active or was active since last readout.

            if ((combinedState & 0x0F) != 0)
            {
                return MotorProtectionVisibility.PROTECTION_WIND_VISIBLE;
            }
            // Sun protection: 0000 = Sun protection is not used.
            //                 0001 = Sun protection not inversed - protection status "ON", Target position: 0%
            //                 0010 = Sun protection not inversed - protection status "OFF", Target position: 0%
            //                 0011 = Sun protection inversed - protection status "ON", Target position 100%.
            //                 0100 = Sun protection inversed - protection status "OFF", Target position: 100%.

            int sunProtectionCode = (combinedState & 0xF0) >> 4;

            if (sunProtectionCode == 1 || sunProtectionCode == 2)
            {
                return MotorProtectionVisibility.PROTECTION_SUN_VISIBLE;
            }

            return MotorProtectionVisibility.PROTECTION_NOT_VISIBLE;
        }

        /// <summary>
        /// mUp marks travel toward zero, so a running motor shows only that direction as active. A
        /// stopped motor shows its last direction as passive when the report carried no position
        /// data, and otherwise shows both directions off.
        /// </summary>
        private void UpdateRunStates(bool showPassiveStates)
        {
            if (mOn)
            {
                if (mUp)
                {
                    RunStateToZero = MotorRunState.RUN_STATE_ACTIVE;
                    RunStateToHundred = MotorRunState.RUN_STATE_OFF;
                }
                else
                {
                    RunStateToZero = MotorRunState.RUN_STATE_OFF;
                    RunStateToHundred = MotorRunState.RUN_STATE_ACTIVE;
                }
            }
            else
            {
                MotorRunState newState = MotorRunState.RUN_STATE_OFF;

                if (showPassiveStates)
                    newState = MotorRunState.RUN_STATE_PASSIVE;

                if (mUp)
                {
                    RunStateToZero = newState;
                    RunStateToHundred = MotorRunState.RUN_STATE_OFF;
                }
                else
                {
                    RunStateToZero = MotorRunState.RUN_STATE_OFF;
                    RunStateToHundred = newState;
                }
            }
        }

        /// <summary>
        /// update internal data to calculate position
        /// </summary>
        /// <param name="data"></param>
        private void StartPositionChange(byte[] data)
        {
            if (data.Length > 5)
            {
                mTargetPosition = data[0];
                mPosition = data[1];
                mStartTime = DateTime.Now;
                mStartPos = mPosition;
                // For example, bytes 0x01 and 0x2C give 300 * 10 = 3000.
                int driveTime = ((data[2] << 8) | data[3]) * 10; //is in 10mS/procent!

                //gebruikt de verbruikstijd & de correctieparameters (uitschakelmarges) om de de tijdsinterval tss 2 procentwaarden te berekenen
                mCorrectionZero = (data[4]) * 1000;//correctie voor indrukken 0/100 totdat motor effectief stopt
                mCorrectionHundred = data[5] * 1000;//in µS
                // The zero margin is subtracted when starting at 0 or 1 or heading to 0, and the
                // hundred margin likewise near 100, so the per-percent time covers only the timed
                // middle of the travel.
                if (mPosition == 0 || mPosition == 1 || mTargetPosition == 0)
                    driveTime -= mCorrectionZero;
                if (mPosition == 100 || mPosition == 99 || mTargetPosition == 100)
                    driveTime -= mCorrectionHundred;
                System.Console.WriteLine("start position change, mTarget= " + mTargetPosition + ", mPosition = " + mPosition + ", time - correction= " + driveTime + "mS");

                mDifference = Math.Abs(mPosition - (double)mTargetPosition);
                if (mDifference == 0)
                {
                    StopTimer();
                    return;
                }
                // For example, moving from 20 to 80 with 3000 gives 3000 / 60 = 50 per percent;
                // after 1000 ms the timer estimates 20 + 1000 / 50 = 40.
                mTimePerProcent = (double)driveTime / mDifference;
                startTimer();
            }
            else
            {
                mPosition = data[0];
                UpdatePostionText();
                Console.WriteLine("received fixed position: " + mPosition);
                StopTimer();
            }
        }

        /// <summary>
        /// A single timer is reused: it is stopped before Start so its interval restarts for the
        /// new movement.
        /// </summary>
        private void startTimer()
        {
            if (mTimer == null)
            {
                mTimer = new Timer(20);
                mTimer.AutoReset = true;
                mTimer.Elapsed += new System.Timers.ElapsedEventHandler(mTimer_Elapsed);
            }
            else
                mTimer.Stop(); //reinit timer for new operation
            mTimer.Start();
        }

        /// <summary>
        /// Each 20 ms tick recomputes the position from the time elapsed since mStartTime; the
        /// direction comes from comparing the target with the current estimate, and equality stops
        /// the timer.
        /// </summary>
        void mTimer_Elapsed(object sender, ElapsedEventArgs e) //could be millisecond detection
        {
            double ticks = DateTime.Now.Subtract(mStartTime).TotalMilliseconds;
            int newPositionValue = -1;

            if (mTargetPosition > mPosition)//move up
            {
                // From a start of 0 or 1 with a zero margin, the position stays 0 for the first
                // percent (from 0 only), then 1 until (2 - start) percents plus the margin have
                // passed, after which the margin is taken off. For example, start 0, 50 per
                // percent, margin 2000: 0 until 50, 1 until 2100, then (ticks - 2000) / 50.
                if (mStartPos < 2 && mCorrectionZero > 0)//correctie aan position 0
                {
                    if (mStartPos == 0 && ticks < mTimePerProcent)
                    {
                        // These early returns skip MotorStatusChangedEvent for this tick.
                        SetPositionFromTimer(0);
                        return;
                    }
                    else if (ticks < (mTimePerProcent * (2 - mStartPos) + mCorrectionZero))
                    {
                        SetPositionFromTimer(1);
                        return;
                    }
                    else
                    {
                        ticks -= mCorrectionZero;
                    }
                }

                newPositionValue = (int)Math.Round(mStartPos + ((double)ticks / mTimePerProcent));

                // Past 99 the hundred margin is taken off, which holds the position at 99 until
                // the margin has elapsed.
                if (newPositionValue > 99 && mCorrectionHundred > 0)
                {
                    ticks -= mCorrectionHundred;
                    newPositionValue = (int)Math.Round(mStartPos + ((double)ticks / mTimePerProcent));
                    if (newPositionValue < 99)
                        newPositionValue = 99; //intermediair niveau bij hoge correctie
                }

                SetPositionFromTimer(newPositionValue);
            }
            else if (mTargetPosition < mPosition)//move down
            {
                // Mirrors the upward case near 100: the position stays 100 during the first
                // percent from 100, then 99 until the margin has passed.
                if (mStartPos > 98 && mCorrectionHundred > 0)
                {
                    if (mStartPos == 100 && ticks < mTimePerProcent)
                    {
                        SetPositionFromTimer(100);
                        return;
                    }
                    else if (ticks < (mTimePerProcent * (mStartPos - 98) + mCorrectionHundred))
                    {
                        SetPositionFromTimer(99);
                        return;
                    }
                    else
                    {
                        ticks -= mCorrectionHundred;
                    }
                }

                newPositionValue = (int)Math.Round(mStartPos - (ticks / mTimePerProcent));
                // Mirrors the hundred-end handling: below 1 the zero margin is taken off, and the
                // position is held at 1 until the margin has elapsed.
                if (newPositionValue < 1 && mCorrectionZero > 0)
                {
                    ticks -= mCorrectionZero;
                    newPositionValue = (int)Math.Round(mStartPos - (ticks / mTimePerProcent));
                    if (newPositionValue > 1)
                        newPositionValue = 1; //intermediair niveau bij hoge correctie
                }
                SetPositionFromTimer(newPositionValue);
            }
            else
            {
                StopTimer();
            }
            FireChangedEvent();
        }

        /// <summary>
        /// Clamps an overshoot to the target, and reaching the target stops the timer; for example,
        /// moving from 38 toward 40, a computed 42 becomes 40.
        /// </summary>
        private void SetPositionFromTimer(int position)
        {
            if ((mPosition < mTargetPosition && position > mTargetPosition) || (mPosition > mTargetPosition && position < mTargetPosition))
                position = mTargetPosition;
            mPosition = position;

            if (mPosition == mTargetPosition)
                StopTimer();

            UpdatePostionText();
        }

        private void StopTimer()
        {
            if (mTimer != null)
                mTimer.Stop();
        }

        private void FireChangedEvent()
        {
            if (MotorStatusChangedEvent != null)
                MotorStatusChangedEvent(this, new EventArgs());
        }
        #endregion

        public bool IsDirectionEnabled
        {
            // Direction is counted as enabled unless ZeroArrow is ARROW_NONE; HundredArrow is not
            // checked.
            get { return ZeroArrow != MotorArrows.ARROW_NONE; }
        }
    }
}
