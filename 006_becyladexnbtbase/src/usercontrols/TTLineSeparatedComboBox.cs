/*
 * An owner-drawn TTComboBox in which items flagged AddingSeparator are measured at 1.5 times
 * ItemHeight and drawn with a gray line across their lower part. TTCmb_MeasureItem sets each
 * item's height and TTCmb_DrawItem paints it. WndProc catches WM_CTLCOLORLISTBOX and uses user32
 * SetWindowPos to move and size the drop-down list, based on CalculateDropDownHeight and the
 * primary screen, so the list stays on screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtbase.usercontrols
{
    public class TTLineSeparatedComboBox : TTComboBox
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right; 
            public int Bottom;
        }

        /// <summary>
        /// Static brushes and the pen are shared by every instance. mTextBrush is per instance and
        /// takes ForeColor at construction.
        /// </summary>
        static Brush mHighLightBrush = SystemBrushes.Highlight;
        static Brush mHighLightTextBrush = SystemBrushes.HighlightText;
        static Brush mInactiveBrush = SystemBrushes.InactiveCaptionText;
        static Brush mWhiteBrush = new SolidBrush(Color.White);
        SolidBrush mTextBrush;
        static Pen mPen = new Pen(Color.DarkGray, 1f);


        Brush mCurrentBrush = SystemBrushes.ControlText;

        /// <summary>
        /// Per-draw flags that TTCmb_DrawItem sets early and reads later in the same call.
        /// </summary>
        bool drawline = true;

        bool itemHasSeparator;

        #region user32
        const int AW_HIDE = 0x00010000;
        const int AW_ACTIVATE = 0x00020000;
        const int AW_HOR_POSITIVE = 0x00000001;
        const int AW_HOR_NEGATIVE = 0x00000002;
        const int AW_SLIDE = 0x00040000;
        const int AW_BLEND = 0x00080000;
        const int AW_VER_NEGATIVE = 0x00000008;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int AnimateWindow(IntPtr hwand, int dwTime, int dwFlags);

        const int SWP_NOSIZE = 0x0001;

        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        const uint WM_CTLCOLORLISTBOX = 0x134;
        #endregion

        public TTLineSeparatedComboBox()
        {
            // OwnerDrawVariable is what makes the control call MeasureItem for each item, so
            // separator items can be taller.
            DrawMode = DrawMode.OwnerDrawVariable;
            MeasureItem +=new MeasureItemEventHandler(TTCmb_MeasureItem);
            DrawItem += new DrawItemEventHandler(TTCmb_DrawItem);
            mTextBrush = new SolidBrush(ForeColor);
            MaxDropDownItems = 25;
        }

        public void AddItem(int key, string name, bool separator)
        {
            AddItem(new CmbObject(key, name, separator));
        }

        /// <summary>
        /// Each item counts ItemHeight, each separator item adds 7 px, and 2 px more are added at
        /// the end. Example: 10 items, ItemHeight 15, 2 separators gives 150 + 14 + 2 = 166.
        /// </summary>
        private int CalculateDropDownHeight()
        {
            int height = (ItemCount * ItemHeight);
            foreach (CmbObject co in Items)
                if (co.AddingSeparator) height += 7;
            height += 2;
            return height;
        }

        public override void ClearItems()
        {
            Items.Clear();
        }

        private void TTCmb_DrawItem(object sender, DrawItemEventArgs e)
         {

            // A negative index, as with an empty selection, gets only the default background.
            if (e.Index < 0)
            {
                e.DrawBackground();
                return;
            }

            int height = e.Bounds.Height;

            try
            {
                CmbObject item = (CmbObject)Items[e.Index];
                if (item.AddingSeparator && e.Bounds.X == 0)
                {
                    this.itemHasSeparator = true;

                    // Fill height is cut to two thirds, so the highlight covers the text and
                    // leaves the lower part free for the separator. Example: bounds height 24
                    // gives a fill of 16, and the line below is drawn at Y + 18.
                    height = (int)(height / 1.5);
                }
                else
                {
                    this.itemHasSeparator = false;
                }
            }
            catch (Exception)
            {

            }

            // Disabled items use the inactive brush. With the list closed only the text is drawn,
            // with no fill or separator. With the list open, background, highlight and separator
            // are painted.
            if (!this.Enabled) mCurrentBrush = mInactiveBrush;

            else if (!DroppedDown)
                mCurrentBrush = mTextBrush;
            else
            {
                drawline = true;
                // Bit 1 is DrawItemState.Selected, so the row gets the highlight fill and
                // highlight text.
                if (1 == (1 & (int)e.State))
                {
                    e.Graphics.FillRectangle(mHighLightBrush, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, height);
                    mCurrentBrush = mHighLightTextBrush;
                }
                else
                {
                    // 4096 is DrawItemState.ComboBoxEdit. The edit portion gets neither the white
                    // fill nor a separator line.
                    if (4096 != (4096 & (int)e.State))
                        e.Graphics.FillRectangle(mWhiteBrush, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, height);
                    else
                    {
                        drawline = false;
                    }
                    mCurrentBrush = mTextBrush;
                }

                if (this.itemHasSeparator && drawline)
                {
                    int separatorY = e.Bounds.Y + (int)Math.Round(e.Bounds.Height * 0.75, 0);

                    e.Graphics.DrawLine(mPen, e.Bounds.Location.X, separatorY, e.Bounds.Location.X + e.Bounds.Width, separatorY);
                }
            }

            if (!(e.Index == -1))
                e.Graphics.DrawString(Items[e.Index].ToString(), this.Font, mCurrentBrush, e.Bounds.Left, e.Bounds.Y);
        }

        /// <summary>
        /// Separator items are 1.5 times ItemHeight, so 16 becomes 24. If the lookup fails, the
        /// default height is used.
        /// </summary>
        private void TTCmb_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            try
            {
                CmbObject item = (CmbObject)Items[e.Index];
                if (item.AddingSeparator) e.ItemHeight = (int)(ItemHeight * 1.5);

                else e.ItemHeight = ItemHeight;

            }
            catch (Exception)
            {
                e.ItemHeight = ItemHeight;
            }
        }

        /// <summary>
        /// When the drop-down list asks for its colors, its handle arrives in LParam, and the list
        /// is placed before base processing. By default it goes right under the control. If the
        /// full height would run past the bottom of the primary screen but the plain item height
        /// (Items.Count * ItemHeight) still fits, the list is shortened to the space below.
        /// Example: bottom 900, screen 1080, total 190 and plain 170 gives a height of 178.
        /// Otherwise it opens above the control, and its height is trimmed if its top would be
        /// negative.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CTLCOLORLISTBOX)
            {


                int difTop = 0;
                int totalSize = CalculateDropDownHeight();


                var absoluteBottom = this.PointToScreen(new Point(0, this.Height)).Y;

                var screen = this.RectangleToScreen(this.ClientRectangle);

                difTop = screen.Bottom;

                if (totalSize + absoluteBottom > Screen.PrimaryScreen.Bounds.Height)
                {
                    if (!((Items.Count * ItemHeight) + absoluteBottom < Screen.PrimaryScreen.Bounds.Height - 1))
                    {
                        //"max dropdown gaat misschien wel onder de screen uitkomen wnt er is genbeoeg ruimte om het aan de bovenkant te displayen"
                        difTop = screen.Top - totalSize - 2;
                        if (difTop < 0)
                        {
                            totalSize += difTop;
                            difTop = 0;
                        }
                    }
                    else
                    {
                        //ddl list is te lang, we gaan er de maximum size aan geven
                        totalSize = (Screen.PrimaryScreen.Bounds.Height) - absoluteBottom - 2;

                    }

                }
                // Flag 0 applies both the new position and the new size.
                SetWindowPos(m.LParam, IntPtr.Zero, screen.Left, difTop, DropDownWidth, totalSize, 0);
                base.WndProc(ref m);

            }
            else
            {
                base.WndProc(ref m);
            }
        }

    }
}
