/*
 * Reports false for all four TTButton capabilities, so this input offers no button enable, remote
 * enable, edge or invert option.
 */
namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// An input without any button option.
    /// </summary>
    public class NoOptionsButton : TTButton
    {
        public override bool HasButtonEnbable { get { return false; } }
        public override bool HasRemoteEnable { get { return false; } }
        public override bool HasEdgeTriggered { get { return false; } }
        public override bool HasInputInverted { get { return false; } }
    }
}
