namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// An input reached by the remote control only: it has no button, edge or invert options.
    /// </summary>
    public class RemoteOnlyButton : TTButton
    {
        public override bool HasButtonEnbable { get { return false; } }
        public override bool HasEdgeTriggered { get { return false; } }
        public override bool HasInputInverted { get { return false; } }
    }
}
