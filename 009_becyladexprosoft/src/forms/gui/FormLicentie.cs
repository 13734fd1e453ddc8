/*
 * Builds the dialog from the workspace's current DoipTable and writes back to it only on OK. The
 * constructor localizes captions, then copies each GuiLicense into a grid row. Delete removes rows
 * from the grid alone. OK rebuilds the whole licence list from the grid and swaps it into the
 * table; Cancel closes without touching the table.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// The GUI licences of the project (DoipTable.guilics): licence code, PC code, activation
    /// code and the name of the device each is for, which the GUI files written for the runtime
    /// list. Rows are added, edited and deleted in the grid; a row without licence code is left
    /// out. Nothing changes until OK.
    /// </summary>
    public partial class FormLicentie : Form
    {
        private readonly FormMain mFrmMain;

        public FormLicentie(FormMain frmMain)
        {
            InitializeComponent();
            mFrmMain = frmMain;
            // GetString returns null for a missing resource name, so each caption falls back to
            // its English text.
            ResourceManager rsmGui = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(ProsoftNames).Assembly);
            Text = rsmGui.GetString("GUI_LICENSES") ?? "GUI licences";
            colLicense.HeaderText = rsmGui.GetString("LICENSE_CODE") ?? "Licence code";
            colPc.HeaderText = rsmGui.GetString("PC_CODE") ?? "PC code";
            colActivation.HeaderText = rsmGui.GetString("ACTIVATION_CODE") ?? "Activation code";
            colDevice.HeaderText = rsmGui.GetString("DEVICE_NAME") ?? "Device";
            btnDelete.Text = rsmGui.GetString("DELETE_LICENSE") ?? "Delete";
            btnOk.Text = rsmGui.GetString("BTN_OK") ?? "OK";
            btnCancel.Text = rsmGui.GetString("BTN_CANCEL") ?? "Cancel";
            foreach (GuiLicense license in Table.guilics)
                dgvLicenses.Rows.Add(license.mLicCode, license.mPcCode, license.mActCode, license.mDeviceName);
        }

        /// <summary>
        /// Resolved anew on every access, so the constructor and OK each use whichever table the
        /// workspace holds at that moment.
        /// </summary>
        private static DoipTable Table
        {
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        /// <summary>
        /// An empty cell gives null, which becomes ""; other values are trimmed, e.g. "  AB12 "
        /// becomes "AB12", so a code of only spaces counts as empty.
        /// </summary>
        private static string Cell(DataGridViewRow row, int column)
        {
            object value = row.Cells[column].Value;
            return value == null ? "" : value.ToString().Trim();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Rows are gathered first because removing them while looping over SelectedRows would
            // change that collection; the new-row placeholder cannot be removed.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dgvLicenses.SelectedRows)
                if (!row.IsNewRow)
                    rows.Add(row);
            // When no whole row is selected, for example only a cell, the current row is removed
            // instead.
            if (rows.Count == 0 && dgvLicenses.CurrentRow != null && !dgvLicenses.CurrentRow.IsNewRow)
                rows.Add(dgvLicenses.CurrentRow);
            foreach (DataGridViewRow row in rows)
                dgvLicenses.Rows.Remove(row);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits a cell still in edit mode; without this its typed text would not yet be in
            // Value.
            dgvLicenses.EndEdit();
            List<GuiLicense> licenses = new List<GuiLicense>();
            foreach (DataGridViewRow row in dgvLicenses.Rows)
            {
                if (row.IsNewRow || Cell(row, 0).Length == 0)
                    continue;
                licenses.Add(new GuiLicense(Cell(row, 0), Cell(row, 1), Cell(row, 2), Cell(row, 3)));
            }
            // The list is built completely before this point, then the existing guilics list is
            // emptied and refilled in place rather than replaced.
            Table.guilics.Clear();
            Table.guilics.AddRange(licenses);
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
