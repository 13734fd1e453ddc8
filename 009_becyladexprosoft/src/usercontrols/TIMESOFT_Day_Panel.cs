/*
 * Draws one day as a vertical time line and turns mouse actions on it into calls to FormMain.
 * GetMarks builds the runs of the day from FormMain's visible clocks. OnPaint and HitTest both
 * work from that list, placing each run with MinutesToY, while YToMinutes turns a mouse position
 * back into a snapped time. A left press on a mark is recorded, OnMouseMove turns it into a drag
 * once the mouse has moved far enough, and OnMouseUp hands the new time to FormMain. setFormMain
 * and SetDay must be called first; until then no marks are drawn and no mark can be hit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms;

namespace be.cyladex.prosoft.usercontrols
{
    /// <summary>
    /// One day of the TIMESOFT week view: a time line from 00:00 (top) to 24:00 (bottom) with a
    /// mark for every shown clock line that runs that day, in the colour of its clock list; the
    /// repeats of a line are dashed. Click selects a clock (Ctrl adds to the selection), a double
    /// click edits it, dragging a mark moves its time (in steps of five minutes); a right click or
    /// a double click on free space offers a new clock at that time. FormMain decides which clocks
    /// are shown and does the edits.
    /// </summary>
    public partial class TIMESOFT_Day_Panel : UserControl
    {
        /// <summary>
        /// One day in minutes; the time line maps 0 to the top edge and 1440 to the bottom.
        /// </summary>
        private const int MINUTES_PER_DAY = 1440;
        /// <summary>
        /// Dragged times and new-clock times are rounded to multiples of this.
        /// </summary>
        private const int SNAP_MINUTES = 5;
        /// <summary>
        /// Half the dot height in pixels; HitTest accepts a mark up to two pixels further away than
        /// this.
        /// </summary>
        private const int MARK_HALF_HEIGHT = 4;
        /// <summary>
        /// A left press on a mark becomes a drag only after the mouse has moved more than this many
        /// pixels vertically, so a plain click never moves the clock.
        /// </summary>
        private const int DRAG_THRESHOLD = 3;

        /// <summary>
        /// Source of the shown clocks and target of every edit; while it is null, no marks are
        /// built and the mouse handlers return at once.
        /// </summary>
        private FormMain mFormMain;
        /// <summary>
        /// Position of the day in the week; it stays -1 until SetDay is called, and that keeps
        /// GetMarks empty.
        /// </summary>
        private int mDayIndex = -1;
        private DateTime mDate = DateTime.Today;

        /// <summary>
        /// Key of the clock pressed with the left button, or -1 when there is none; it is kept
        /// until the button is released.
        /// </summary>
        private int mPressedKey = -1;
        /// <summary>
        /// Y of that press, used as the origin for the drag threshold.
        /// </summary>
        private int mPressedY;
        private bool mDragging;
        /// <summary>
        /// Snapped time under the mouse during a drag; it is drawn as a dotted line and passed to
        /// MoveClock on release.
        /// </summary>
        private int mDragMinutes;
        /// <summary>
        /// Key whose text the tool tip holds, or -1 for none, so the tool tip is only reset when
        /// the mouse reaches another clock.
        /// </summary>
        private int mToolTipKey = -1;

        public TIMESOFT_Day_Panel()
        {
            InitializeComponent();
            // All drawing happens in OnPaint, which clears the background itself; ResizeRedraw is
            // needed because every y position scales with the height.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public void setFormMain(FormMain frmMain)
        {
            mFormMain = frmMain;
        }

        /// <summary>
        /// The day shown: its index in the week (Monday 0) and its date.
        /// </summary>
        public void SetDay(int dayIndex, DateTime date)
        {
            mDayIndex = dayIndex;
            // The time part is dropped so that the comparison with DateTime.Today in OnPaint
            // matches.
            mDate = date.Date;
            Invalidate();
        }

        public DateTime Date
        {
            get { return mDate; }
        }

        #region Marks

        /// <summary>
        /// A place on the time line where a clock line runs; Repeat for the runs after the first.
        /// </summary>
        private struct Mark
        {
            public int Key;
            public TTClockLine Clock;
            /// <summary>
            /// Minutes after midnight of this run, from 0 to 1439.
            /// </summary>
            public int Minutes;
            public bool Repeat;
        }

        /// <summary>
        /// The runs of the shown clocks on this day, in the order of the day.
        /// </summary>
        private List<Mark> GetMarks()
        {
            List<Mark> marks = new List<Mark>();
            if (mFormMain == null || mDayIndex < 0)
                return marks;
            foreach (KeyValuePair<int, TTClockLine> clock in mFormMain.GetVisibleClocks())
            {
                if (!mFormMain.ClockRunsOn(clock.Value, mDate))
                    continue;
                // Only the clock's time of day counts here; ClockRunsOn has already decided
                // whether the clock runs on this date.
                int start = clock.Value.Date.Hour * 60 + clock.Value.Date.Minute;
                marks.Add(new Mark { Key = clock.Key, Clock = clock.Value, Minutes = start, Repeat = false });
                if (clock.Value.repInterval > 0)
                {
                    for (int n = 1; n <= clock.Value.repCount; n++)
                    {
                        // Each repeat lies repInterval minutes after the previous one. Repeats
                        // that reach midnight or later are dropped, not wrapped: a clock at 22:00
                        // (1320) with interval 60 and count 3 gives only 23:00, because 1440 ends
                        // the loop.
                        int minutes = start + n * clock.Value.repInterval;
                        if (minutes >= MINUTES_PER_DAY)
                            break;
                        marks.Add(new Mark { Key = clock.Key, Clock = clock.Value, Minutes = minutes, Repeat = true });
                    }
                }
            }
            // Sorting by time lets OnPaint skip overlapping texts from top to bottom; runs at
            // equal times may come in any order.
            marks.Sort((a, b) => a.Minutes.CompareTo(b.Minutes));
            return marks;
        }

        private int MinutesToY(int minutes)
        {
            // One pixel less than the height, so that 24:00 lands on the last row; the minimum of
            // 1 guards against a collapsed control.
            int height = Math.Max(ClientSize.Height - 1, 1);
            // The value is widened to long before multiplying. With a client height of 480, 12:00
            // (720) maps to 720 * 479 / 1440 = 239.
            return (int)((long)minutes * height / MINUTES_PER_DAY);
        }

        private int YToMinutes(int y)
        {
            int height = Math.Max(ClientSize.Height - 1, 1);
            int minutes = (int)((long)y * MINUTES_PER_DAY / height);
            // Rounds to the nearest multiple of five. At client height 480, y 101 gives 145440 /
            // 479 = 303, which becomes 305.
            minutes = (int)Math.Round(minutes / (double)SNAP_MINUTES) * SNAP_MINUTES;
            // The result stays between 00:00 and 23:55, so no new or moved time reaches the next
            // day.
            return Math.Max(0, Math.Min(MINUTES_PER_DAY - SNAP_MINUTES, minutes));
        }

        /// <summary>
        /// The key of the clock whose mark is nearest to y, within the height of a mark; -1 for
        /// none.
        /// </summary>
        private int HitTest(int y)
        {
            int key = -1;
            // A mark counts only within six pixels. Because of the <=, a later mark at the same
            // distance replaces an earlier one, and every run of one clock yields the same key.
            int best = MARK_HALF_HEIGHT + 2;
            foreach (Mark mark in GetMarks())
            {
                int distance = Math.Abs(MinutesToY(mark.Minutes) - y);
                if (distance <= best)
                {
                    best = distance;
                    key = mark.Key;
                }
            }
            return key;
        }

        private static string TimeText(int minutes)
        {
            // For example, 390 minutes gives "06:30".
            return (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Today's column gets a light yellow background.
            g.Clear(mDate == DateTime.Today ? Color.FromArgb(255, 255, 240) : BackColor);
            int width = ClientSize.Width;

            using (Pen hourPen = new Pen(Color.Gainsboro))
            using (Pen quarterPen = new Pen(Color.DarkGray))
            using (Font smallFont = new Font(Font.FontFamily, Math.Max(Font.Size - 1.5f, 6f)))
            {
                for (int hour = 0; hour <= 24; hour++)
                {
                    int y = MinutesToY(hour * 60);
                    // Every sixth hour is drawn with the darker pen.
                    g.DrawLine(hour % 6 == 0 ? quarterPen : hourPen, 0, y, width, y);
                    // Hour labels appear every three hours; there is none at 24, which would fall
                    // below the panel.
                    if (hour % 3 == 0 && hour < 24)
                        TextRenderer.DrawText(g, hour.ToString("00"), smallFont, new Point(1, y + 1), Color.Gray);
                }

                List<Mark> marks = GetMarks();
                int lastTextBottom = int.MinValue;
                foreach (Mark mark in marks)
                {
                    int y = MinutesToY(mark.Minutes);
                    Color color = FormClock.GetListColor(mark.Clock.ClockList);
                    // This is reached only when mFormMain is set, because GetMarks is empty
                    // otherwise.
                    if (mFormMain.IsClockSelected(mark.Key))
                    {
                        // The band is 11 pixels high, from five above the line to five below, so
                        // it covers the dot.
                        using (Brush highlight = new SolidBrush(Color.FromArgb(90, SystemColors.Highlight)))
                            g.FillRectangle(highlight, 0, y - MARK_HALF_HEIGHT - 1, width, 2 * MARK_HALF_HEIGHT + 3);
                    }
                    // The first run of a clock is a solid 2-pixel line with a dot and text;
                    // repeats are thin dashed lines with nothing else.
                    using (Pen markPen = new Pen(color, mark.Repeat ? 1f : 2f))
                    {
                        if (mark.Repeat)
                            markPen.DashStyle = DashStyle.Dash;
                        g.DrawLine(markPen, 14, y, width - 2, y);
                    }
                    if (!mark.Repeat)
                    {
                        using (Brush dot = new SolidBrush(color))
                            g.FillEllipse(dot, 16, y - MARK_HALF_HEIGHT, 2 * MARK_HALF_HEIGHT, 2 * MARK_HALF_HEIGHT);
                        // A text that would run into the one above is left out; the tool tip
                        // shows it.
                        int textTop = y - smallFont.Height - 1;
                        if (textTop >= lastTextBottom)
                        {
                            string text = TimeText(mark.Minutes);
                            if (!string.IsNullOrEmpty(mark.Clock.Name))
                                text += " " + mark.Clock.Name;
                            TextRenderer.DrawText(g, text, smallFont, new Rectangle(26, textTop, Math.Max(width - 28, 1), smallFont.Height),
                                Color.Black, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                            lastTextBottom = y;
                        }
                    }
                }

                if (mDragging)
                {
                    int y = MinutesToY(mDragMinutes);
                    // The shared ClockPen is cloned, so setting the dash style here leaves
                    // FormMain's pen unchanged.
                    using (Pen ghost = (Pen)mFormMain.ClockPen.Clone())
                    {
                        ghost.DashStyle = DashStyle.Dot;
                        g.DrawLine(ghost, 0, y, width, y);
                    }
                    // The drag time is drawn near the right edge, just above the dotted line.
                    TextRenderer.DrawText(g, TimeText(mDragMinutes), smallFont, new Point(Math.Max(width - 40, 0), y - smallFont.Height - 1), Color.Black);
                }
            }
            // The border is drawn last so it stays on top of the highlights and lines.
            using (Pen border = new Pen(Color.Silver))
                g.DrawRectangle(border, 0, 0, width - 1, ClientSize.Height - 1);
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (mFormMain == null)
                return;
            int key = HitTest(e.Y);
            if (e.Button == MouseButtons.Left)
            {
                // A left press on free space does nothing here; a double click handles that case.
                if (key != -1)
                {
                    mFormMain.SelectClock(key, (ModifierKeys & Keys.Control) == Keys.Control);
                    // The press is remembered as a drag candidate. The selection has already
                    // happened, so a click without movement only selects.
                    mPressedKey = key;
                    mPressedY = e.Y;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right press on a mark selects only that clock; on free space the new-clock
                // menu opens at the snapped time under the mouse.
                if (key != -1)
                    mFormMain.SelectClock(key, false);
                else
                    mFormMain.ShowNewClockMenu(this, e.Location, mDayIndex, YToMinutes(e.Y));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mFormMain == null)
                return;
            // While the left button holds a pressed mark, the tool tip is not updated.
            if (mPressedKey != -1 && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (!mDragging && Math.Abs(e.Y - mPressedY) > DRAG_THRESHOLD)
                {
                    mDragging = true;
                    // FormMain is told that a clock is being moved, for as long as the drag lasts.
                    mFormMain.MovingClock = true;
                }
                if (mDragging)
                {
                    // The y is clamped to the client area first, so dragging past an edge pins the
                    // time to 00:00 or 23:55.
                    mDragMinutes = YToMinutes(Math.Max(0, Math.Min(e.Y, ClientSize.Height - 1)));
                    Invalidate();
                }
                return;
            }
            int key = HitTest(e.Y);
            if (key != mToolTipKey)
            {
                mToolTipKey = key;
                // Null clears the tool tip while the mouse is over free space.
                toolTip.SetToolTip(this, key == -1 ? null : mFormMain.GetClockText(key));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mDragging)
            {
                // The drag state is cleared and MovingClock is set back before MoveClock runs, so
                // FormMain sees no move in progress when it applies the new time.
                mDragging = false;
                int key = mPressedKey;
                mPressedKey = -1;
                mFormMain.MovingClock = false;
                mFormMain.MoveClock(key, mDragMinutes);
                return;
            }
            // A release without a drag just forgets the press.
            mPressedKey = -1;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (mFormMain == null || e.Button != MouseButtons.Left)
                return;
            // The mouse-down events of a double click come first, so a clock hit here is already
            // selected when EditClock runs.
            int key = HitTest(e.Y);
            if (key != -1)
                mFormMain.EditClock(key);
            else
                mFormMain.ShowNewClockMenu(this, e.Location, mDayIndex, YToMinutes(e.Y));
        }

        #endregion
    }
}
