namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// A contact on a digital input; it is not reached by the remote control.
    /// </summary>
    public class DigitalInputButton : TTButton
    {
        public override bool IsDigitalInput { get { return true; } }
        public override bool HasRemoteEnable { get { return false; } }
    }
}
