using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.OLED
{
    /// <summary>
    /// A clickable area without a face of its own: its background is transparent, so the picture
    /// under it shows through and a derived button draws only what it paints itself. ID names the
    /// button for the code that made it.
    /// </summary>
    public class TransparantButton : UserControl
    {
        public TransparantButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
        }

        public string ID { get; set; }
    }
}
