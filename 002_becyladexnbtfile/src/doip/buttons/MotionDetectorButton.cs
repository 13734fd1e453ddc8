namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// The motion detector input of a sensor panel; it has no button of its own.
    /// </summary>
    public class MotionDetectorButton : TTButton
    {
        public override bool HasButtonEnbable { get { return false; } }
    }
}
