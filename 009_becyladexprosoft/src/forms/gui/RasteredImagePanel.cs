using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// The page canvas of the GUI editor (FormMain.pnlGUI): a panel of the GUI's screen size in
    /// GUI pixels, in the page colour, with the page image at the place the skin leaves for it,
    /// an optional raster that items snap to, and the texts of the items (GuiButtons placed on
    /// it) on the side their text location gives (0 none, 1 above, 2 right, 3 below, 4 left, as
    /// the GUI runtime places them).
    /// </summary>
    public class RasteredImagePanel : Panel
    {
        private const int TEXT_NONE = 0;
        private const int TEXT_ABOVE = 1;
        private const int TEXT_RIGHT = 2;
        private const int TEXT_BELOW = 3;
        private const int TEXT_LEFT = 4;

        private bool mShowRaster;
        private int mInterval = 10;
        private int mOffsetX;
        private int mOffsetY;
        private Image mPageImage;
        private Point mPageImageLocation = Point.Empty;

        public RasteredImagePanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            AllowDrop = true;
        }

        /// <summary>Shows the raster; items snap to it while it is shown.</summary>
        public bool ShowRaster
        {
            get { return mShowRaster; }
            set
            {
                mShowRaster = value;
                Invalidate();
            }
        }

        /// <summary>The distance between the raster lines in GUI pixels (at least 2).</summary>
        public int Interval
        {
            get { return mInterval; }
            set
            {
                mInterval = Math.Max(2, value);
                Invalidate();
            }
        }

        /// <summary>Where the raster starts, from the left edge of the page.</summary>
        public int OffsetX
        {
            get { return mOffsetX; }
            set
            {
                mOffsetX = value;
                Invalidate();
            }
        }

        /// <summary>Where the raster starts, from the top edge of the page.</summary>
        public int OffsetY
        {
            get { return mOffsetY; }
            set
            {
                mOffsetY = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shows a page: its colour and its image at imageLocation (the corner the skin leaves
        /// for the page image), on a canvas of the GUI's size.
        /// </summary>
        public void SetPage(Color pageColor, Image pageImage, Point imageLocation, Size guiSize)
        {
            BackColor = pageColor;
            mPageImage = pageImage;
            mPageImageLocation = imageLocation;
            Size = guiSize;
            Invalidate();
        }

        /// <summary>
        /// The point on the raster nearest to p while the raster is shown; p itself otherwise.
        /// </summary>
        public Point Snap(Point p)
        {
            if (!mShowRaster)
                return p;
            return new Point(SnapValue(p.X, mOffsetX), SnapValue(p.Y, mOffsetY));
        }

        private int SnapValue(int value, int offset)
        {
            return (int)Math.Round((value - offset) / (double)mInterval) * mInterval + offset;
        }

        /// <summary>
        /// Paints what lies under the rectangle of the panel (its colour and the part of the page
        /// image there) into g at (0, 0); the items paint their own background with it.
        /// </summary>
        public void DrawBackgroundPart(Graphics g, Rectangle area)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, 0, 0, area.Width, area.Height);
            if (mPageImage == null)
                return;
            Rectangle imageRect = new Rectangle(mPageImageLocation, mPageImage.Size);
            Rectangle part = Rectangle.Intersect(imageRect, area);
            if (part.IsEmpty)
                return;
            g.DrawImage(mPageImage, new Rectangle(part.X - area.X, part.Y - area.Y, part.Width, part.Height),
                new Rectangle(part.X - imageRect.X, part.Y - imageRect.Y, part.Width, part.Height), GraphicsUnit.Pixel);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (mPageImage != null)
                g.DrawImage(mPageImage, new Rectangle(mPageImageLocation, mPageImage.Size));
            if (mShowRaster)
                DrawRaster(g, e.ClipRectangle);
            DrawItemTexts(g);
        }

        private void DrawRaster(Graphics g, Rectangle clip)
        {
            // A contrasting colour: dark lines on a light page, light lines on a dark one.
            Color line = BackColor.GetBrightness() > 0.5f ? Color.FromArgb(90, Color.Black) : Color.FromArgb(90, Color.White);
            using (Pen pen = new Pen(line))
            {
                int startX = mOffsetX % mInterval;
                if (startX < 0) startX += mInterval;
                int startY = mOffsetY % mInterval;
                if (startY < 0) startY += mInterval;
                for (int x = startX; x < Width; x += mInterval)
                    if (x >= clip.Left && x <= clip.Right)
                        g.DrawLine(pen, x, clip.Top, x, clip.Bottom);
                for (int y = startY; y < Height; y += mInterval)
                    if (y >= clip.Top && y <= clip.Bottom)
                        g.DrawLine(pen, clip.Left, y, clip.Right, y);
            }
        }

        private void DrawItemTexts(Graphics g)
        {
            foreach (Control control in Controls)
            {
                GuiButton button = control as GuiButton;
                if (button == null || !button.Visible || button.mTextLoc == TEXT_NONE || string.IsNullOrEmpty(button.ButtonText))
                    continue;
                SizeF size = g.MeasureString(button.ButtonText, Font);
                float x, y;
                switch (button.mTextLoc)
                {
                    case TEXT_ABOVE:
                        x = button.Left + (button.Width - size.Width) / 2;
                        y = button.Top - size.Height;
                        break;
                    case TEXT_BELOW:
                        x = button.Left + (button.Width - size.Width) / 2;
                        y = button.Bottom;
                        break;
                    case TEXT_LEFT:
                        x = button.Left - size.Width;
                        y = button.Top + (button.Height - size.Height) / 2;
                        break;
                    case TEXT_RIGHT:
                        x = button.Right;
                        y = button.Top + (button.Height - size.Height) / 2;
                        break;
                    default:
                        continue;
                }
                // As the runtime: white text on a half-transparent black band.
                using (SolidBrush band = new SolidBrush(Color.FromArgb(0x80, 0, 0, 0)))
                    g.FillRectangle(band, x - 2, y, size.Width + 4, size.Height);
                g.DrawString(button.ButtonText, Font, Brushes.White, x, y);
            }
        }
    }
}
