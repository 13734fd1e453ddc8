using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// One tile of the diagnostics view: a load of the central unit (central, function, load) as
    /// the diagnostics file relais.gui lists it. Draw puts a 350 px wide tile into the item panel:
    /// the device's own controls on the left, the read-only name to the right of them and an error
    /// text at the bottom right. SetState takes the extended reports of the load; a tile that is
    /// not drawn keeps the last state and shows it once drawn. Setting the device goes through the
    /// UpdateCallback given at construction.
    /// </summary>
    abstract class TTDiagDevice
    {
        protected const int TILE_WIDTH = 350;
        /// <summary>
        /// The item panel lays tiles out as equal-size cells, so the tiles that can share a page
        /// have one height.
        /// </summary>
        protected const int TILE_HEIGHT = 50;

        private readonly TTAdres mAddress;
        private readonly string mName;
        private readonly int mHeight;
        private readonly UpdateCallback mCallback;

        private Panel mPanel;
        private TextBox mNameBox;
        private Label mErrorLabel;

        private bool mHasState;
        private byte mError;
        private byte[] mData;

        protected TTDiagDevice(string name, byte cen, int fnc, short ld, int height, UpdateCallback callback)
        {
            mName = name;
            mAddress = new TTAdres(cen, (byte)fnc, ld);
            mHeight = height;
            mCallback = callback;
        }

        public TTAdres Address
        {
            get { return mAddress; }
        }

        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// True while the tile's controls exist.
        /// </summary>
        public bool IsDrawn
        {
            get { return mPanel != null; }
        }

        /// <summary>
        /// The last report carried an error code; 0 and 0x80 mean no error.
        /// </summary>
        protected bool InError
        {
            get { return mHasState && mError != 0 && mError != 0x80; }
        }

        internal void Draw(ItemPanel pnlItems)
        {
            Point location = pnlItems.GetNextPoint(TILE_WIDTH, mHeight);
            mPanel = new Panel();
            mPanel.Bounds = new Rectangle(location, new Size(TILE_WIDTH, mHeight));
            mPanel.BackColor = SystemColors.Control;

            int controlsWidth = DrawDevice(mPanel);

            mErrorLabel = new Label();
            mErrorLabel.AutoSize = true;
            mErrorLabel.Font = new Font(mErrorLabel.Font.Name, 8.25f, FontStyle.Bold);
            mErrorLabel.ForeColor = Color.Red;
            mErrorLabel.Text = "";

            mNameBox = new TextBox();
            mNameBox.ReadOnly = true;
            mNameBox.BorderStyle = BorderStyle.None;
            mNameBox.BackColor = SystemColors.Control;
            mNameBox.Multiline = true;
            mNameBox.WordWrap = true;
            mNameBox.TabStop = false;
            mNameBox.Text = mName;
            mNameBox.Bounds = new Rectangle(controlsWidth + 5, 0, TILE_WIDTH - controlsWidth - 5, mHeight);

            // The error text lies over the name box.
            mPanel.Controls.Add(mErrorLabel);
            mPanel.Controls.Add(mNameBox);
            pnlItems.Controls.Add(mPanel);

            if (mHasState)
                ApplyState();
            else
                ShowNoState();
        }

        /// <summary>
        /// Adds the device's controls to the tile and returns the width they take from the left.
        /// </summary>
        protected abstract int DrawDevice(Panel tile);

        /// <summary>
        /// Shows the state bytes of a report (possibly fewer than the device normally sends).
        /// </summary>
        protected abstract void ShowState(byte[] data);

        /// <summary>
        /// The tile is drawn before any report of its load came in.
        /// </summary>
        protected abstract void ShowNoState();

        protected abstract void DisposeDevice();

        /// <summary>
        /// An extended report of the load: the central unit's error code and the state bytes.
        /// </summary>
        internal void SetState(byte err, byte[] data)
        {
            mHasState = true;
            mError = err;
            mData = data ?? new byte[0];
            if (IsDrawn)
                ApplyState();
        }

        private void ApplyState()
        {
            if (InError)
                mErrorLabel.Text = "ERROR: " + InterfaceStatus.GetErrorString(mError, false);
            else
                mErrorLabel.Text = "";
            mErrorLabel.Location = new Point(TILE_WIDTH - (mErrorLabel.PreferredWidth + 3), mHeight - mErrorLabel.PreferredHeight);
            mErrorLabel.BringToFront();
            ShowState(mData);
        }

        /// <summary>
        /// Asks the owner to set the load to data (the wanted state first).
        /// </summary>
        protected void SendUpdate(byte[] data)
        {
            if (mCallback != null)
                mCallback(mAddress, data);
        }

        /// <summary>
        /// Removes the tile's controls; the device keeps its last state and can be drawn again.
        /// Calling it twice does nothing the second time.
        /// </summary>
        internal void Dispose()
        {
            if (mPanel == null)
                return;
            DisposeDevice();
            mPanel.Dispose();
            mPanel = null;
            mNameBox = null;
            mErrorLabel = null;
        }

        /// <summary>
        /// The text the central unit's reports give for a level: 0 off, 255 on, else the number.
        /// </summary>
        protected static string GetLevelText(byte level)
        {
            if (level == 0)
                return "OFF";
            if (level == 255)
                return "ON";
            return level.ToString();
        }
    }
}
