/*
 * Places equally sized child controls in a grid filled column by column. GetNextPoint returns
 * positions from top to bottom and moves one column to the right after mRows items. SetCount must
 * give the item count before layout, because the row count comes from that count and from how many
 * columns fit the width. Reset restarts the layout, and a resize that changes the column or row
 * count lays out every child again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace be.cyladex.prosoft.diagnostics
{
    class ItemPanel : Panel
    {
        public int X;
        public int Y;
        int Vgap = 5;
        int Hgap = 5;

        int mCount = 0;
        int mRows = 0;
        int mCols = 0;
        int mRow = 0;
        int mCol = 0;

        private Boolean ResizeBusy = false;

        public ItemPanel()
        {
            this.DoubleBuffered = true;
            this.X = 0;
            this.Y = 0;
        }

        public Point GetNextPoint(int breedte, int hoogte)
        {
            // Reset sets mCols to -1, which makes the next request recompute the grid from the
            // item width.
            if (mCols == -1) RecalColsAndRows(breedte);
            // The first item of a layout goes at (5,5), and it counts as row 1 of column 0.
            if (mRow == 0 && mCol == 0)
            {
                X = 5;
                Y = 5;
                mRow++;
                return new Point(X, Y);
            }
            else if (mRow < mRows)
            {
                return GetPointBelow(hoogte);
            }
            else
                return GetPointAfter(breedte);
        }

        private void RecalColsAndRows(int breedte)
        {
            // Example: width 500 and item width 100 give 5 columns, but 5 + 500 + 25 > 500 drops
            // this to 4; with 10 items, 10/4 = 2 plus a remainder gives 3 rows.
            mCols = this.Width / breedte;
            if (5 + (mCols) * breedte + (Hgap) * mCols > this.Width)
            {
                mCols--;
            }
            if (mCols < 1) mCols = 1;
            mRows = mCount / mCols;
            if (mCount % mCols > 0) mRows++;
        }

        private Point GetPointAfter(int breedte)
        {
            // The returned point is the first item of the new column, so the row counter restarts
            // at 1 instead of 0.
            mRow = 1;
            mCol++;
            Y = 5;
            X = X + Hgap + breedte;
            return new Point(X, Y);
        }

        private Point GetPointBelow(int hoogte)
        {
            mRow++;
            Y = Y + Vgap + hoogte;
            return new Point(X, Y);
        }

        internal void Clear()
        {
            for (int i = Controls.Count - 1; i >= 0; i--) Controls[i].Dispose();
            Controls.Clear();
            Reset();
        }

        internal void Reset()
        {
            // Scrolls back to the top so the layout restarts from the panel's origin.
            if (VerticalScroll.Visible) VerticalScroll.Value = 0;
            X = 0;
            Y = 0;
            mRow = 0;
            mCol = 0;
            mCols = -1;
        }

        internal void SetCount(int count)
        {
            this.mCount = count;
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Controls.Count == 0) return;
            int mOldCols = mCols;
            int mOldRows = mRows;
            // The first child's width is used for all children, since the grid assumes equal
            // sizes.
            RecalColsAndRows(Controls[0].Width);
            // Repositions only when the grid shape actually changes, which avoids relayout on
            // every small resize.
            if (mOldCols == mCols && mOldRows == mRows)
            {
            }
            else
            {
                SuspendLayout();
                Reset();
                foreach (Control ctrl in Controls)
                {
                    ctrl.Location = GetNextPoint(ctrl.Width, ctrl.Height);
                }
                ResumeLayout();
            }
        }

        internal void RepositionControls()
        {
            // Does not call Reset itself, so the caller must reset first or the positions continue
            // from the last point handed out.
            foreach (Control ctrl in Controls)
            {
                ctrl.Location = GetNextPoint(ctrl.Width, ctrl.Height);
            }
        }
    }
}
