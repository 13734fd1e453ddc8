using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip.buttons
{
    /// <summary>
    /// A panel button that can be coupled with its neighbour into one larger button.
    /// </summary>
    public class CoupleButton : TTButton
    {
        public override bool HasCoupleButton { get { return true; } }

        public CoupleButton()
        {
        }

        public CoupleButton(TTFncSet shortFunction)
        {
            SetSFncSet(shortFunction);
        }
    }
}
