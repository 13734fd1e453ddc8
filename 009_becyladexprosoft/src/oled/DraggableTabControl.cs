using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.oled
{
    /// <summary>
    /// A tab control whose pages the user reorders by dragging a tab header onto another one. The
    /// page is moved at once, tabPageDragged tells where from and where to, and the moved page is
    /// selected. While pages are being moved mDragging is set, so a SelectedIndexChanged handler
    /// can ignore the changes the move itself causes; a single SelectedIndexChanged follows the
    /// move.
    /// </summary>
    public class DraggableTabControl : TabControl
    {
        public event TabPageDragged tabPageDragged;

        /// <summary>
        /// Set while the control moves pages.
        /// </summary>
        public bool mDragging = false;

        private TabPage mDragPage = null;
        private Point mDragStart;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mDragPage = null;
            if (e.Button != MouseButtons.Left)
                return;
            int index = GetTabIndexAt(e.Location);
            if (index >= 0)
            {
                mDragPage = TabPages[index];
                mDragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mDragPage == null || e.Button != MouseButtons.Left)
                return;
            // A small move is a click, not a drag.
            Size drag = SystemInformation.DragSize;
            if (System.Math.Abs(e.X - mDragStart.X) < drag.Width && System.Math.Abs(e.Y - mDragStart.Y) < drag.Height)
                return;
            int target = GetTabIndexAt(e.Location);
            int source = TabPages.IndexOf(mDragPage);
            if (target < 0 || source < 0 || target == source)
                return;
            MovePage(source, target);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mDragPage = null;
        }

        /// <summary>
        /// Moves the page at oldIndex to newIndex, reports it and selects the moved page.
        /// </summary>
        private void MovePage(int oldIndex, int newIndex)
        {
            TabPage page = TabPages[oldIndex];
            mDragging = true;
            try
            {
                SuspendLayout();
                TabPages.RemoveAt(oldIndex);
                TabPages.Insert(newIndex, page);
                ResumeLayout();
                if (tabPageDragged != null)
                    tabPageDragged(oldIndex, newIndex);
                SelectedIndex = newIndex;
            }
            finally
            {
                mDragging = false;
            }
            OnSelectedIndexChanged(System.EventArgs.Empty);
        }

        private int GetTabIndexAt(Point p)
        {
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(p))
                    return i;
            }
            return -1;
        }
    }
}
