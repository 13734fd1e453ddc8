using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.usercontrols
{
    /// <summary>
    /// Tool strip button that shows its image unscaled and, while checked, a frame around it, so
    /// the chosen view of a group of such buttons (all, thermostat, other clocks) stays visible.
    /// </summary>
    public class ImageToolStripButton : ToolStripButton
    {
        public ImageToolStripButton()
        {
            DisplayStyle = ToolStripItemDisplayStyle.Image;
            ImageScaling = ToolStripItemImageScaling.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Checked)
            {
                using (Pen pen = new Pen(SystemColors.Highlight, 2f))
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
            }
        }
    }
}
