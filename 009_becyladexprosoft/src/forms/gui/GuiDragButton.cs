using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// The floating image of the GUI editor: while an item or a library image is dragged onto
    /// the page (FormMain.pnlGUI), this borderless window shows the image beside the mouse
    /// pointer, at the size it will get on the page. The main form makes it once, shows and
    /// hides it so its window exists, and moves it while dragging, and closes it with the main form.
    /// </summary>
    public partial class GuiDragButton : Form
    {
        /// <summary>The window stays this far right of and below the pointer, so the drop goes to the page under the pointer.</summary>
        private const int POINTER_GAP = 4;

        private readonly FormMain mFrmMain;
        private RasteredImagePanel mPanel;
        private Image mImage;

        /// <summary>
        /// panel may be null: the page canvas is made later by the GUI editor, and the window
        /// then uses the main form's page canvas.
        /// </summary>
        public GuiDragButton(FormMain frmMain, RasteredImagePanel panel)
        {
            InitializeComponent();
            mFrmMain = frmMain;
            mPanel = panel;
            // The window goes with the main form.
            if (frmMain != null)
                frmMain.FormClosed += (sender, e) => Close();
        }

        /// <summary>The page canvas the image is dropped on.</summary>
        public RasteredImagePanel PagePanel
        {
            get { return mPanel ?? (mFrmMain == null ? null : mFrmMain.pnlGUI); }
            set { mPanel = value; }
        }

        /// <summary>Whether a drag image is shown.</summary>
        public bool Dragging { get; private set; }

        /// <summary>
        /// Starts showing the image at size (the size the item gets on the page) beside the
        /// pointer.
        /// </summary>
        public void StartDrag(Image image, Size size)
        {
            mImage = image;
            Size = new Size(System.Math.Max(size.Width, 8), System.Math.Max(size.Height, 8));
            Dragging = true;
            MoveToPointer();
            Visible = true;
            Invalidate();
        }

        /// <summary>Follows the pointer; only shown while the pointer is over the page canvas.</summary>
        public void MoveToPointer()
        {
            if (!Dragging)
                return;
            Point pointer = Cursor.Position;
            Location = new Point(pointer.X + POINTER_GAP, pointer.Y + POINTER_GAP);
            RasteredImagePanel panel = PagePanel;
            bool overPage = panel != null && panel.Visible && panel.RectangleToScreen(panel.ClientRectangle).Contains(pointer);
            if (Visible != overPage)
                Visible = overPage;
        }

        /// <summary>Hides the image.</summary>
        public void EndDrag()
        {
            Dragging = false;
            Visible = false;
            mImage = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mImage != null)
                e.Graphics.DrawImage(mImage, ClientRectangle);
            using (Pen pen = new Pen(Color.DimGray))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        /// <summary>The window never takes the focus from the main form.</summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
