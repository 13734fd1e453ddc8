/*
 * Shows one read-only number in a diagnostic tile. DrawDevice creates the single bordered label,
 * ShowState writes the decoded report into it, and ShowNoState blanks it. Because the label only
 * exists between DrawDevice and DisposeDevice, calling either Show method outside that window
 * dereferences null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a calculation (function 23), read only: the result the reports carry, big-endian in
    /// their first two bytes (or the first byte alone).
    /// </summary>
    class TTCalculation : TTDiagDevice
    {
        private Label mValueLabel;

        /// <summary>
        /// Fixes the function code at 23 and the height at TILE_HEIGHT; the other arguments go
        /// unchanged to the base.
        /// </summary>
        public TTCalculation(string name, byte cen, short ld, UpdateCallback callback)
            : base(name, cen, 23, ld, TILE_HEIGHT, callback)
        {
        }

        protected override int DrawDevice(Panel tile)
        {
            mValueLabel = new Label();
            mValueLabel.Bounds = new Rectangle(0, 0, 75, 30);
            mValueLabel.BorderStyle = BorderStyle.FixedSingle;
            mValueLabel.TextAlign = ContentAlignment.MiddleCenter;
            tile.Controls.Add(mValueLabel);
            // Returns 75, the same width as the label's bounds.
            return 75;
        }

        protected override void ShowNoState()
        {
            mValueLabel.Text = "";
        }

        protected override void ShowState(byte[] data)
        {
            // Worked example: data {0x01, 0x2C} gives (1 << 8) | 44 = 300. Bytes are unsigned, so
            // the result is 0 to 65535, and any bytes after the second are ignored.
            if (data.Length == 0)
                mValueLabel.Text = "";
            else if (data.Length == 1)
                mValueLabel.Text = data[0].ToString();
            else
                mValueLabel.Text = ((data[0] << 8) | data[1]).ToString();
        }

        protected override void DisposeDevice()
        {
            // After this, ShowState or ShowNoState would fail until DrawDevice runs again.
            mValueLabel = null;
        }
    }
}
