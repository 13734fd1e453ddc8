using System;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a load that is switched on and off (a relay, a mood, a flag, any function without a
    /// tile of its own): a flat 30 px button, blue while the level is 0 and yellow otherwise, and
    /// the level as the reports give it. A click sends 0 to a load that is on and 255 to one that
    /// is off; the button stays disabled until the next report of the load.
    /// </summary>
    class TTOnOffDevice : TTDiagDevice
    {
        private Button mButton;
        private Label mLevelLabel;
        private bool mOn;

        public TTOnOffDevice(string name, byte cen, int fnc, short ld, UpdateCallback callback)
            : base(name, cen, fnc, ld, TILE_HEIGHT, callback)
        {
        }

        protected override int DrawDevice(Panel tile)
        {
            mButton = new Button();
            mButton.FlatStyle = FlatStyle.Flat;
            mButton.Bounds = new Rectangle(0, 0, 30, 30);
            mButton.TabStop = false;
            mButton.Click += new EventHandler(mButton_Click);

            mLevelLabel = new Label();
            mLevelLabel.Bounds = new Rectangle(35, 0, 40, 30);
            mLevelLabel.TextAlign = ContentAlignment.MiddleLeft;

            tile.Controls.Add(mButton);
            tile.Controls.Add(mLevelLabel);
            return 75;
        }

        protected override void ShowNoState()
        {
            mButton.Enabled = false;
            mLevelLabel.Text = "";
        }

        protected override void ShowState(byte[] data)
        {
            if (data.Length == 0)
            {
                ShowNoState();
                return;
            }
            mOn = data[0] != 0;
            mButton.BackColor = mOn ? Color.Yellow : Color.Blue;
            mLevelLabel.Text = GetLevelText(data[0]);
            mButton.Enabled = true;
        }

        private void mButton_Click(object sender, EventArgs e)
        {
            mButton.Enabled = false;
            SendUpdate(new byte[] { mOn ? (byte)0 : (byte)255 });
        }

        protected override void DisposeDevice()
        {
            mButton = null;
            mLevelLabel = null;
        }
    }
}
