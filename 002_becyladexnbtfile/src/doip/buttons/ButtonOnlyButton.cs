namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// A button that the remote control cannot reach.
    /// </summary>
    public class ButtonOnlyButton : TTButton
    {
        public override bool HasRemoteEnable { get { return false; } }
    }
}
