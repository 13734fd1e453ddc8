using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Draws a recorded IR code part as its signal: the marks (carrier on) and spaces (carrier off)
    /// whose lengths the code bytes hold, one after the other, scaled to the width of the control.
    /// A click on the signal cuts the code there (a recording often catches the repeat of a key
    /// too): the marks and spaces after the clicked one are dropped, and CodePartCut is raised.
    /// </summary>
    public partial class ucIRCodePreview : UserControl
    {
        private const int MARGIN = 6;

        private SerialCodePart mPart;
        private int mHoverIndex = -1;

        /// <summary>
        /// The shown code part was cut; its bytes (and so its time) changed.
        /// </summary>
        public event EventHandler CodePartCut;

        public ucIRCodePreview()
        {
            InitializeComponent();
            ResizeRedraw = true;
        }

        /// <summary>
        /// The code part to show; null or a wait part shows nothing.
        /// </summary>
        public void SetIRCodePart(SerialCodePart part)
        {
            mPart = part;
            mHoverIndex = -1;
            Invalidate();
        }

        /// <summary>
        /// The mark and space bytes of the part: an IR cookie part leaves out its carrier byte.
        /// </summary>
        private int FirstSignalByte
        {
            get { return mPart != null && mPart.OutputType == SerialOutputType.TDS14065 ? 1 : 0; }
        }

        private byte[] SignalBytes
        {
            get
            {
                if (mPart == null || mPart.IsWaitCode)
                    return null;
                byte[] bytes = mPart.GetCodeBytes();
                if (bytes == null || bytes.Length <= FirstSignalByte)
                    return null;
                return bytes;
            }
        }

        private long GetTotalLength(byte[] bytes)
        {
            long total = 0;
            for (int i = FirstSignalByte; i < bytes.Length; i++)
                total += bytes[i];
            return Math.Max(total, 1);
        }

        /// <summary>
        /// The index of the byte (mark or space) drawn at x, or -1.
        /// </summary>
        private int GetByteIndexAt(int x)
        {
            byte[] bytes = SignalBytes;
            if (bytes == null)
                return -1;
            float scale = (ClientSize.Width - 2 * MARGIN) / (float)GetTotalLength(bytes);
            float position = MARGIN;
            for (int i = FirstSignalByte; i < bytes.Length; i++)
            {
                position += bytes[i] * scale;
                if (x < position)
                    return i;
            }
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            byte[] bytes = SignalBytes;
            if (bytes == null)
            {
                TextRenderer.DrawText(g, "No code recorded", Font, ClientRectangle, SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            int high = MARGIN;
            int low = ClientSize.Height - MARGIN;
            float scale = (ClientSize.Width - 2 * MARGIN) / (float)GetTotalLength(bytes);
            float x = MARGIN;
            using (Pen signal = new Pen(Color.Navy, 1f))
            using (Brush hover = new SolidBrush(Color.FromArgb(60, Color.Red)))
            {
                for (int i = FirstSignalByte; i < bytes.Length; i++)
                {
                    // Marks and spaces take turns, starting with a mark.
                    bool mark = (i - FirstSignalByte) % 2 == 0;
                    float next = x + bytes[i] * scale;
                    int y = mark ? high : low;
                    if (i == mHoverIndex)
                        g.FillRectangle(hover, x, 0, Math.Max(next - x, 1f), ClientSize.Height);
                    if (i > FirstSignalByte)
                        g.DrawLine(signal, x, high, x, low);
                    g.DrawLine(signal, x, y, next, y);
                    x = next;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = GetByteIndexAt(e.X);
            if (index != mHoverIndex)
            {
                mHoverIndex = index;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mHoverIndex = -1;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            byte[] bytes = SignalBytes;
            int index = GetByteIndexAt(e.X);
            if (bytes == null || index < 0 || index >= bytes.Length - 1)
                return;
            if (TTMessageBox.Show(this, "Cut the code after the marked part? The rest of the code is removed.",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            byte[] cut = new byte[index + 1];
            Array.Copy(bytes, cut, cut.Length);
            mPart.SetCodeBytes(cut);
            mHoverIndex = -1;
            Invalidate();
            if (CodePartCut != null)
                CodePartCut(this, EventArgs.Empty);
        }
    }
}
