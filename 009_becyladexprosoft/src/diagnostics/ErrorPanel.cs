using System;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Transparent overlay over the button of an old-style tile (TTDiagnosticsDevice): it draws a
    /// red cross while its owner is in error and passes mouse clicks on to the owner's OnClick, so
    /// the button stays usable under it.
    /// </summary>
    class ErrorPanel : Panel
    {
        private readonly TTDiagnosticsDevice mOwner;

        internal ErrorPanel(TTDiagnosticsDevice owner)
        {
            mOwner = owner;
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;
            // Shown by SetGeneralError when an error comes in.
            Visible = false;
            MouseClick += new MouseEventHandler(ErrorPanel_MouseClick);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!mOwner.mError)
                return;
            using (Pen pen = new Pen(Color.Red, 3))
            {
                e.Graphics.DrawLine(pen, 0, 0, Width - 1, Height - 1);
                e.Graphics.DrawLine(pen, 0, Height - 1, Width - 1, 0);
            }
        }

        private void ErrorPanel_MouseClick(object sender, MouseEventArgs e)
        {
            mOwner.OnClick(sender, e);
        }
    }
}
