using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.aurustft.table;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.usercontrols;

namespace be.cyladex.prosoft.aurustft
{
    /// <summary>
    /// The screen of an AURUS TFT panel: its pages as the screen builder made them from the
    /// installation (a page per room, the regime pages, the panel's own buttons), shown in the
    /// visualiser the caller made for the panel's table, with the items of the selected page; and
    /// the panel's screensaver (type and option bytes, written in its option line; options can be
    /// changed and added, as the screensaver keeps them). The form
    /// works on the interface it is given (the caller's copy); GetInterface gives it back after
    /// OK, with the screensaver set. The main window is the one the project is open in; the form
    /// needs nothing of it.
    /// </summary>
    public partial class FormTouchScreen : Form
    {
        private readonly ScreenVisualiser mVisualiser;
        private readonly AURUS_TFT_Interface mInterface;
        private bool mInit = false;

        public FormTouchScreen(ScreenVisualiser visualiser, AURUS_TFT_Interface tftInterface, FormMain frmMain)
        {
            InitializeComponent();
            mVisualiser = visualiser;
            mInterface = tftInterface;
            Text = tftInterface.Name;
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);

            mVisualiser.Dock = DockStyle.Fill;
            pnlScreen.Controls.Add(mVisualiser);
            mVisualiser.ItemClicked += new EventHandler(mVisualiser_ItemClicked);

            mInit = true;
            for (int i = 0; i < mVisualiser.PageCount; i++)
                lsbPages.Items.Add(mVisualiser.GetPageTitle(i));
            FillScreenSaver();
            mInit = false;
            if (lsbPages.Items.Count > 0)
                lsbPages.SelectedIndex = 0;
        }

        /// <summary>
        /// The interface the form worked on.
        /// </summary>
        public InputInterface GetInterface()
        {
            return mInterface;
        }

        #region pages

        private void lsbPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit || lsbPages.SelectedIndex < 0)
                return;
            mVisualiser.Page = lsbPages.SelectedIndex;
            lsbItems.Items.Clear();
            foreach (TTAdres address in mVisualiser.GetItems())
                lsbItems.Items.Add(mVisualiser.GetItemText(address));
        }

        private void mVisualiser_ItemClicked(object sender, EventArgs e)
        {
            TTAdres selected = mVisualiser.SelectedItem;
            List<TTAdres> items = mVisualiser.GetItems();
            for (int i = 0; i < items.Count; i++)
            {
                if (selected != null && items[i].Equals(selected))
                {
                    lsbItems.SelectedIndex = i;
                    return;
                }
            }
        }

        #endregion pages

        #region screensaver

        private void FillScreenSaver()
        {
            TTScreenSaver saver = mInterface.GetScreenSaver();
            grbScreenSaver.Enabled = saver != null;
            if (saver == null)
                return;
            udScreenSaverType.Value = Math.Max(udScreenSaverType.Minimum, Math.Min(udScreenSaverType.Maximum, saver.ScreenSaverType));
            dtgOptions.Rows.Clear();
            int index = 1;
            foreach (byte option in saver.GetOptions())
            {
                dtgOptions.Rows.Add(index, option);
                index++;
            }
        }

        private void btnAddOption_Click(object sender, EventArgs e)
        {
            dtgOptions.Rows.Add(dtgOptions.Rows.Count + 1, 0);
        }

        private void dtgOptions_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != clmValue.Index)
                return;
            byte value;
            if (!byte.TryParse(Convert.ToString(e.FormattedValue), out value))
            {
                e.Cancel = true;
                dtgOptions.Rows[e.RowIndex].ErrorText = "0 ... 255";
            }
            else
                dtgOptions.Rows[e.RowIndex].ErrorText = "";
        }

        /// <summary>
        /// Puts the type and the option bytes of the list in the interface's screensaver.
        /// </summary>
        private void StoreScreenSaver()
        {
            TTScreenSaver saver = mInterface.GetScreenSaver();
            if (saver == null)
                return;
            saver.ScreenSaverType = (int)udScreenSaverType.Value;
            for (int i = 0; i < dtgOptions.Rows.Count; i++)
                saver.SetOption(i + 1, Convert.ToByte(dtgOptions.Rows[i].Cells[clmValue.Index].Value));
        }

        #endregion screensaver

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ValidateChildren())
                return;
            StoreScreenSaver();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
