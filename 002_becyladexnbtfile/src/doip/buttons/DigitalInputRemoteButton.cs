namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// A contact on a digital input that the remote control can also reach.
    /// </summary>
    public class DigitalInputRemoteButton : TTButton
    {
        public override bool IsDigitalInput { get { return true; } }
    }
}
