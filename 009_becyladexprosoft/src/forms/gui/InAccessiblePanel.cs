/*
 * Fills its bounds with a diagonal hatch in the page colour and can draw a centred bold label read
 * from the GUI text resources. SetPageColor creates the brush and must run before the first paint,
 * since OnPaint always fills with it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.gui
{
    public class InAccessiblePanel : Panel
    {
        public bool mOnPanelGUI;
        public bool mShowText;
        private HatchBrush mBrush;
        private SolidBrush mTextBrush = null;
        private string mText = "";
        private Point mTextLoc = new Point(0, 0);

        public InAccessiblePanel(bool showText, bool onPnlGui, Rectangle bounds)
        {
            Bounds = bounds;
            mShowText = showText;
            if (mShowText)
            {
                var rsm = new ResourceManager("be.cyladex.resources.Resources.GuiRes",
                                              typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
                mText = rsm.GetString("ReservedForGuiLayout");
                mTextBrush = new SolidBrush(Color.Black);
                Font = new Font(Font.FontFamily, 13, FontStyle.Bold);
            }
            mOnPanelGUI = onPnlGui;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void SetPageColor(Color pageColor)
        {
            var c = Color.Red;
            // The hatch lines are red, or white when the page itself is red, so they stay visible.
            if (pageColor.ToArgb() == Color.Red.ToArgb()) c = Color.White;
            mBrush = new HatchBrush(HatchStyle.BackwardDiagonal, c, pageColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(mBrush, ClientRectangle);
            if (mShowText)
            {
                // The centred position is measured once and cached. X equal to 0 means not yet
                // measured, which is why a computed left of 0 is bumped to 1.
                if (mTextLoc.X == 0)
                {
                    var sOut = e.Graphics.MeasureString(mText, Font);
                    int left = Width / 2 - (int)sOut.Width / 2, top = Height / 2 - (int)sOut.Height / 2;
                    if (left == 0) left = 1;
                    mTextLoc = new Point(left, top);
                }
                e.Graphics.DrawString(mText, Font, mTextBrush, mTextLoc);
            }
        }
    }
}
