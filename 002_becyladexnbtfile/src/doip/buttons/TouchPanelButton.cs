namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// A button on the front of a touch panel.
    /// </summary>
    public class TouchPanelButton : TTButton
    {
        public override bool IsTouchPanelButton { get { return true; } }
    }
}
