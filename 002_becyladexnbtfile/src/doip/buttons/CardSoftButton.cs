namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// The input of a card reader: a card is presented, so it has no button, edge or invert
    /// options.
    /// </summary>
    public class CardSoftButton : TTButton
    {
        public override bool HasButtonEnbable { get { return false; } }
        public override bool HasEdgeTriggered { get { return false; } }
        public override bool HasInputInverted { get { return false; } }
    }
}
