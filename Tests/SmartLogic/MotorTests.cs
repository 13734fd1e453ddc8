/*
 * Feeds byte reports to a Motor through Update and checks what it shows: the position text, a run
 * state for each direction, the wind or sun protection, and one MotorStatusChangedEvent per
 * report. The last test lets a reported movement run, then watches the event until the position
 * reaches its target. That event may be raised from another thread.
 */
using System.Collections.Concurrent;
using System.Threading;
using Cyladex.SmartLogic;
using Xunit;
using static Cyladex.SmartLogic.MotorRunState;
using static Cyladex.SmartLogic.MotorProtectionVisibility;

namespace Tests.SmartLogic
{
    /// <summary>
    /// Motor report data: byte 0 the direction (1 = up, towards the zero end), byte 1 the motion
    /// (0 = stopped), as the configuration program's device list reads the same report; byte 2 the
    /// protection; then a fixed position, or target, position, drive time and corrections.
    /// </summary>
    [Collection(RunAloneCollection.Name)]
    public class MotorTests
    {
        /// <summary>
        /// Builds a motor whose zero end shows "Open" and whose hundred end shows "Closed". The
        /// ends default to 0 and 100, so a position byte of 40 shows as "40%".
        /// </summary>
        private static Motor Blind(int zeroPosition = 0, int hundredPosition = 100) =>
            new Motor("Blind", "Open", "Closed", MotorArrows.ARROW_UP, MotorArrows.ARROW_DOWN, zeroPosition, hundredPosition);

        [Fact]
        public void AReportSetsPositionRunStateAndProtectionAndTellsTheView()
        {
            Motor motor = Blind();
            int changes = 0;
            motor.MotorStatusChangedEvent += (s, e) => changes++;

            // Direction 1 (up) while moving gives ACTIVE towards zero and OFF towards hundred.
            // Protection 0x01 means wind, and byte 3, 40, is the position.
            motor.Update(0, new byte[] { 1, 1, 0x01, 40 });

            Assert.Equal("40%", motor.PositionText);
            Assert.Equal(RUN_STATE_ACTIVE, motor.RunStateToZero);
            Assert.Equal(RUN_STATE_OFF, motor.RunStateToHundred);
            Assert.Equal(PROTECTION_WIND_VISIBLE, motor.ProtectionStatus);
            // The whole report raises exactly one change event.
            Assert.Equal(1, changes);
        }

        [Theory]
        [InlineData(1, 1, RUN_STATE_ACTIVE, RUN_STATE_OFF)]
        [InlineData(0, 1, RUN_STATE_OFF, RUN_STATE_ACTIVE)]
        [InlineData(1, 0, RUN_STATE_PASSIVE, RUN_STATE_OFF)] // stopped: the last direction, passive
        [InlineData(0, 0, RUN_STATE_OFF, RUN_STATE_PASSIVE)]
        public void DirectionAndMotionGiveTheRunStates(byte direction, byte motion, MotorRunState toZero, MotorRunState toHundred)
        {
            Motor motor = Blind();
            motor.Update(0, new[] { motion, direction });
            Assert.Equal(toZero, motor.RunStateToZero);
            Assert.Equal(toHundred, motor.RunStateToHundred);
            Assert.Equal("", motor.PositionText); // no position in the report
        }

        [Theory]
        [InlineData(0x00, PROTECTION_NOT_VISIBLE)]
        [InlineData(0x01, PROTECTION_WIND_VISIBLE)]
        [InlineData(0x10, PROTECTION_SUN_VISIBLE)]
        [InlineData(0x11, PROTECTION_WIND_VISIBLE)] // wind before sun
        public void TheProtectionByteShowsWindOrSun(byte protection, MotorProtectionVisibility shown)
        {
            Motor motor = Blind();
            motor.Update(0, new byte[] { 0, 0, protection });
            Assert.Equal(shown, motor.ProtectionStatus);
        }

        [Theory]
        [InlineData(5, "Open")]
        [InlineData(95, "Closed")]
        [InlineData(0, "0%")]
        public void TheEndPositionsShowTheirTexts(byte position, string text)
        {
            // Here the zero end is 5 and the hundred end is 95. A report at either end shows that
            // end's text instead of a percentage, and 0, which is at neither end, shows "0%".
            Motor motor = Blind(5, 95);
            motor.Update(0, new byte[] { 0, 0, 0, position });
            Assert.Equal(text, motor.PositionText);
        }

        [Fact]
        public void AMovementIsFollowedUntilItsTarget()
        {
            Motor motor = Blind();
            // The event may be raised off the test thread, so the test collects texts in a
            // concurrent queue and waits on a handle.
            var seen = new ConcurrentQueue<string>();
            var arrived = new ManualResetEventSlim();
            motor.MotorStatusChangedEvent += (s, e) =>
            {
                seen.Enqueue(motor.PositionText);
                if (motor.PositionText == "45%") arrived.Set();
            };

            // Up and running, from 50 % to 45 % in 1500 ms (drive time 150 x 10 ms), no corrections.
            motor.Update(0, new byte[] { 1, 1, 0, 45, 50, 0x00, 150, 0, 0 });

            // Three seconds leave room over the 1500 ms drive. Seeing 47%, between 50% and 45%,
            // shows that positions are reported while the motor moves, not only at the target.
            Assert.True(arrived.Wait(3000), "did not reach the target");
            Assert.Contains("47%", seen);
        }
    }
}
