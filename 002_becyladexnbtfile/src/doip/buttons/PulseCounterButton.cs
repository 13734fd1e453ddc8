namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// A digital input that can count pulses.
    /// </summary>
    public class PulseCounterButton : TTButton
    {
        public override bool IsDigitalInput { get { return true; } }
        public override bool HasPulseCounter { get { return true; } }
    }
}
