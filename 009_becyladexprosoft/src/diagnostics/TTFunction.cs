/*
 * Diagnostics tile for a function address: a 30×30 coloured button beside a read-only text box,
 * inside a 350×30 panel. SetState disables the button when there is no data; otherwise it turns
 * the button blue when the first data byte is zero and yellow when it is not, then updates the
 * general error display. Clicking disables the button and forwards the address through
 * Device_Click, so the button stays disabled until the next SetState with data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.nbtbase.enumeration;
using be.cyladex.prosoft.nbtbase.classes;
using be.cyladex;

namespace be.cyladex.prosoft.diagnostics
{
    class TTfunction : TTDiagnosticsDevice
    {
        private Button mButton;
        private TextBox mTextBox;

        
        internal TTfunction(string t, byte cen, int fnc, short ld, int dpi):base(350,30)
        {
            mTekst = t;
            // The central number, function and ld value form the address that Click reports.
            mAdres = new TTAdres(cen, (byte)fnc, ld);
        }

        internal override void DrawDevice(ItemPanel pnl)
        {
            mButton = new Button();
            mTextBox = new TextBox();
            mButton.Click += new EventHandler(mButton_Click);

            // The panel's position comes from the ItemPanel's grid, so that panel must be prepared
            // with SetCount and Reset first.
            Point pntNext = pnl.GetNextPoint(mBreedte, mHoogte);
            mPanel.Bounds = new Rectangle(pntNext, new Size(mBreedte, mHoogte));
            mPanel.BackColor = SystemColors.Control;
            pnl.Controls.Add(mPanel);

            mErrorPanel.Bounds = new Rectangle(new Point(0,0), new Size(30,30));
            mErrorPanel.BackColor = Color.Transparent;

            mButton.FlatStyle = FlatStyle.Flat;
            mButton.Bounds = new Rectangle(new Point(0, 0), new Size(30, 30));
            mButton.TabStop = false;

            mTextBox.ReadOnly = true;
            mTextBox.BorderStyle = BorderStyle.None;
            mTextBox.Text = mTekst;
            // The text box starts 35 px in, after the 30 px button and a 5 px gap, and fills the
            // remaining width.
            mTextBox.Bounds = new Rectangle(35, 0, mBreedte - 30 - 5, 30);
            mTextBox.TabStop = false;
            mTextBox.Multiline = true;
            mTextBox.WordWrap = true;

            mErrorLabel.Font = new Font(mErrorLabel.Font.Name, 8.25f, FontStyle.Bold);
            mErrorLabel.ForeColor = Color.Red;
            mErrorLabel.Text = "";
            mErrorLabel.AutoSize = true;
            int x = mPanel.Width - (mErrorLabel.PreferredWidth + 10);
            int y = mPanel.Height - (mErrorLabel.PreferredHeight + 3);
            mErrorLabel.Location = new Point(x, y);


            // Controls added first sit in front in WinForms z-order, so the error overlay covers
            // the button.
            mPanel.Controls.Add(mErrorPanel);
            mPanel.Controls.Add(mButton);
            mPanel.Controls.Add(mErrorLabel);
            mPanel.Controls.Add(mTextBox);
        }
        internal override void DisposeDevice()
        {
            DisposeControl(mButton);
            DisposeControl(mTextBox);
        }
        internal override void OnClick(object sender, MouseEventArgs e)
        {
            // Tile clicks are ignored for function 60; a direct click on the button still goes
            // through.
            if (mAdres.mFnc == 60) return;
            mButton_Click(sender, e);
        }

        private void mButton_Click(object sender, EventArgs e)
        {
            // Disabling prevents repeated requests until SetState enables the button again with
            // new data.
            mButton.Enabled = false;
            Device_Click();
        }

        internal override void SetState(byte errLengte, byte[] data)
        {
            try
            {
                if (data == null)
                {
                    mButton.Enabled = false;
                    return;
                }
                mButton.Enabled = true;

                if (data[0] == 0)
                {
                    mButton.BackColor = Color.Blue;
                }
                else
                {
                    mButton.BackColor = Color.Yellow;
                }
                SetGeneralError(errLengte, data);
                mErrorPanel.Refresh();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
