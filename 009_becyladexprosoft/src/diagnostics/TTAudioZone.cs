using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of an audio zone (function 31), read only: the zone's state from its reports, byte 0
    /// the selected source (0 = the zone is off, 1..8 = source 1..8) and byte 1 the volume. The
    /// source names are the zone's sources as the diagnostics file lists them (src1..src8).
    /// </summary>
    class TTAudioZone : TTDiagDevice
    {
        private readonly string[] mSources;
        private Label mStateLabel;

        public TTAudioZone(string name, byte cen, short ld, string[] sources, UpdateCallback callback)
            : base(name, cen, 31, ld, TILE_HEIGHT, callback)
        {
            mSources = sources ?? new string[8];
        }

        protected override int DrawDevice(Panel tile)
        {
            mStateLabel = new Label();
            mStateLabel.Bounds = new Rectangle(0, 0, 120, 30);
            mStateLabel.BorderStyle = BorderStyle.FixedSingle;
            mStateLabel.TextAlign = ContentAlignment.MiddleLeft;
            tile.Controls.Add(mStateLabel);
            return 120;
        }

        protected override void ShowNoState()
        {
            mStateLabel.Text = "";
        }

        protected override void ShowState(byte[] data)
        {
            if (data.Length == 0)
            {
                ShowNoState();
                return;
            }
            if (data[0] == 0)
            {
                mStateLabel.Text = "OFF";
                return;
            }
            int source = data[0];
            string text = source <= mSources.Length && !string.IsNullOrEmpty(mSources[source - 1]) ? mSources[source - 1] : "src " + source;
            if (data.Length > 1)
                text += ", vol " + data[1];
            mStateLabel.Text = text;
        }

        protected override void DisposeDevice()
        {
            mStateLabel = null;
        }
    }
}
