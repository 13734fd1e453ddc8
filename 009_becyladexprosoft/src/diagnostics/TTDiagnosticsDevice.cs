/*
 * Abstract base for one device tile in the diagnostics view. Draw creates the shared container
 * panel, error overlay and error label, then calls the subclass's DrawDevice to place its own
 * controls in an ItemPanel. Subclasses feed device data through SetState and call SetGeneralError,
 * which reads an error byte counted from the end of the data and shows or hides the error label
 * and overlay. A click goes through Device_Click to the Click event with the device address.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.diagnostics 
{
    [Obsolete("Replaced by TTDiagDevice")]
    abstract class TTDiagnosticsDevice
    {
        internal String mTekst;
        internal TTAdres mAdres;
        internal int mLvl;
        internal Panel mPanel;
        internal Boolean mError = false;
        internal ErrorPanel mErrorPanel;
        internal Label mErrorLabel;
        
        internal delegate void ClickHandler(TTAdres adr);

        internal event ClickHandler Click;

        protected int mBreedte;
        protected int mHoogte;

        internal TTDiagnosticsDevice(int width, int height)
        {
            mBreedte = width;
            mHoogte = height;
        }

        internal void Draw(ItemPanel pnlItems)
        {
            mPanel = new Panel();
            // The overlay receives this device, so it can refer back to the tile it covers.
            mErrorPanel = new ErrorPanel(this);
    
            mErrorLabel = new Label();
            DrawDevice(pnlItems);
        }

        internal abstract void DrawDevice(ItemPanel pnlItems);

        internal void Dispose()
        {
            DisposeControl(mPanel);
            DisposeControl(mErrorPanel);
            DisposeControl(mErrorLabel);
            DisposeDevice();
        }

        /// <summary>
        /// Setting c to null clears only the parameter; the device's fields still refer to the
        /// disposed controls.
        /// </summary>
        internal void DisposeControl(Control c) {
            if (c != null)
            {
                c.Dispose();
                c = null;
            }
        }

        internal abstract void DisposeDevice();

        internal virtual byte GetSetting()
        {
            return 103;
        }
        internal void Device_Click()
        {
            mErrorPanel.Refresh();
            // Click is invoked directly, so callers should check HasClickHandler or attach a
            // handler before clicks can happen.
            Click(mAdres);
        }

        internal Boolean HasClickHandler()
        {
            if (Click == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal abstract void SetState(byte err, byte[] data);

        internal virtual void OnClick(object sender, MouseEventArgs e)
        {
            
        }

        protected void SetGeneralError(byte errorLengte, byte[] data)
        {
            try
            {
                // The error byte sits errorLengte bytes from the end, e.g. length 2 in 6 bytes
                // reads data[4]; 0 and 0x80 both count as no error.
                byte error = data[data.Length - errorLengte];
                if (error > 0 && error != 0x80)
                {
                    mError = true;
                    mErrorLabel.Text = "ERROR: " + InterfaceStatus.GetErrorString(error, false);
                    // Keeps the label's right edge 3 px inside the panel and its bottom on the
                    // panel's bottom edge, so the text stays visible when it changes.
                    int x = mPanel.Width - (mErrorLabel.PreferredWidth + 3);
                    int y = mPanel.Height - (mErrorLabel.PreferredHeight);
                    mErrorLabel.Location = new Point(x, y);
                    mErrorPanel.Visible = true;
                }
                else
                {
                    mError = false;
                    mErrorLabel.Text = "";
                    int x = mPanel.Width - (mErrorLabel.PreferredWidth + 3);
                    int y = mPanel.Height - (mErrorLabel.PreferredHeight);
                    mErrorLabel.Location = new Point(x, y);
                    mErrorPanel.Visible = false;
                    mErrorPanel.BringToFront();
                }
            }
            catch (Exception ex) { }
        }
    }
}
