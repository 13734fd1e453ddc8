using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a motor output or motor function (function 6): a 0..100 % position slider and a
    /// status line. Reports carry: byte 0 running (1), byte 1 the direction (not 0 = up), byte 2
    /// the protection state (low nibble 1 = wind protection active, high nibble 1 or 2 = sun
    /// protection active) and from byte 3 the position: the target and the current position
    /// followed by drive data (6 bytes or more) or the position alone. Moving the slider sends the
    /// wanted position; the slider stays disabled until the next report.
    /// </summary>
    class TTMotor : TTDiagDevice
    {
        /// <summary>
        /// Taller than the other tiles for the status line; the motors page holds only motors.
        /// </summary>
        private const int MOTOR_TILE_HEIGHT = 65;

        // The motor function type the diagnostics file gives (the tile treats every type alike).
        private readonly int mOption;
        private readonly bool mHasSunProtection;
        private readonly bool mHasWindProtection;

        private LabelSlider mSlider;
        private Label mStatusLabel;

        /// <param name="opt">The motor function type the diagnostics file gives.</param>
        public TTMotor(string name, byte cen, short ld, int opt, bool hasSunProtection, bool hasWindProtection, UpdateCallback callback)
            : base(name, cen, 6, ld, MOTOR_TILE_HEIGHT, callback)
        {
            mOption = opt;
            mHasSunProtection = hasSunProtection;
            mHasWindProtection = hasWindProtection;
        }

        protected override int DrawDevice(Panel tile)
        {
            mSlider = new LabelSlider(2);
            mSlider.AutoSize = false;
            mSlider.Bounds = new Rectangle(0, 0, 200, 45);
            mSlider.TabStop = false;
            mSlider.Changed += new LabelSlider.SliderChanged(mSlider_Changed);

            mStatusLabel = new Label();
            mStatusLabel.Bounds = new Rectangle(0, 47, 200, 16);

            tile.Controls.Add(mSlider);
            tile.Controls.Add(mStatusLabel);
            return 200;
        }

        protected override void ShowNoState()
        {
            mSlider.Enabled = false;
            mStatusLabel.Text = "";
        }

        protected override void ShowState(byte[] data)
        {
            if (data.Length < 2)
            {
                ShowNoState();
                return;
            }
            List<string> status = new List<string>();
            if (data[0] == 0x01)
                status.Add(data[1] != 0 ? "Running up" : "Running down");
            else
                status.Add("Stopped");
            if (data.Length > 2)
            {
                if (mHasWindProtection && (data[2] & 0x0F) != 0)
                    status.Add("Wind protection");
                int sun = (data[2] & 0xF0) >> 4;
                if (mHasSunProtection && (sun == 1 || sun == 2))
                    status.Add("Sun protection");
            }
            mStatusLabel.Text = string.Join(", ", status.ToArray());

            if (data.Length > 3)
            {
                // Six bytes or more: target, current position, drive time and corrections.
                int position = data.Length - 3 > 5 ? data[4] : data[3];
                mSlider.SetLabel(position, 0);
            }
            else
            {
                // No position known: the slider can still send one.
                mSlider.Enabled = true;
            }
            mSlider.IsInError = InError;
            mSlider.Refresh();
        }

        private void mSlider_Changed()
        {
            SendUpdate(new byte[] { mSlider.GetValue() });
        }

        protected override void DisposeDevice()
        {
            mSlider = null;
            mStatusLabel = null;
        }
    }
}
