/*
 * An Item preset for links between pages, which BuildReferenceList sends to an installation's
 * mConnectionItems rather than to its device lists.
 */
using System.Drawing;

namespace Cyladex.SmartLogic
{
    public class ConnectionItem :Item
    {
        /// <summary>
        /// Used for enabled units: it carries the target page index and the installation it opens.
        /// </summary>
        public ConnectionItem(int w, int h, int x, int y, string text, int textLocation, int pageTarget, Installation inst, string imgName):base((byte)1, (byte)216, 0, 0, 0, 101, null, 0, imgName, true, true, w, h, x, y, w, h, text, textLocation, false, new Rectangle(), false, false, "", pageTarget, false, inst)
        {}

        /// <summary>
        /// Used for disabled units: the page target is 0 and the installation is null, so
        /// BuildReferenceList does not register it anywhere.
        /// </summary>
        public ConnectionItem(int w, int h, int x, int y, string text, int textLocation, string imgName) : base(1, 216, 0, 0, 0, 0, null, 0, imgName, true, true, w, h, x, y, w, h, text, textLocation, false, new Rectangle(), false, false, "", 0, false, null)
        { }
    }
}
