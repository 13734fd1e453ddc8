using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a digital input (function 52), read only: a 30 px square, blue while the input is
    /// released (level 0) and yellow while it is active, grey until the first report.
    /// </summary>
    class TTDigInput : TTDiagDevice
    {
        private Panel mIndicator;

        public TTDigInput(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 52, ld, TILE_HEIGHT, callback)
        {
        }

        protected override int DrawDevice(Panel tile)
        {
            mIndicator = new Panel();
            mIndicator.Bounds = new Rectangle(0, 0, 30, 30);
            mIndicator.BorderStyle = BorderStyle.FixedSingle;
            tile.Controls.Add(mIndicator);
            return 30;
        }

        protected override void ShowNoState()
        {
            mIndicator.BackColor = SystemColors.ControlDark;
        }

        protected override void ShowState(byte[] data)
        {
            if (data.Length == 0)
            {
                ShowNoState();
                return;
            }
            mIndicator.BackColor = data[0] != 0 ? Color.Yellow : Color.Blue;
        }

        protected override void DisposeDevice()
        {
            mIndicator = null;
        }
    }
}
