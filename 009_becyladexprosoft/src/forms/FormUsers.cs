/*
 * Edits the workspace's user table in a modal dialog: users and groups are shown in two grids
 * bound to the lists of a UserTableModel taken from that table, next to a choice between basic and
 * advanced password management and a group password box. The constructor binds and sorts both
 * grids while mInit is true, so the radio handlers it triggers leave the stored mode alone. Grid
 * context menus add rows through the bound lists and delete the row under the menu. On closing, a
 * rejected password keeps the form open, OK marks the main form unsaved and verifies the model,
 * and every other way of closing restores the model state.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.core;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.util;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.tables;
using be.cyladex.nbtfile.users;
using be.cyladex.nbtfile.users.cloud;
using be.cyladex.nbtfile.xml.node;
using be.cyladex.prosoft.prop;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace be.cyladex.prosoft.forms
{
    public partial class FormUsers : Form
    {
        /// <summary>
        /// Cell indices read by dataGridView1_UserAddedRow when it fills the level, group and
        /// password cells of a row.
        /// </summary>
        const int COL_NAME = 0;
        const int COL_PWD = 1;
        const int COL_GROUP = 2;
        const int COL_LEVEL = 3;

        /// <summary>
        /// Told through SetSaved(false) when the dialog closes on OK.
        /// </summary>
        FormMain mFrmMain;
        /// <summary>
        /// Supplies the bound Users and Groups lists and the two combo lists; RestoreModelState or
        /// VerifyDataValid is called on it when the form closes.
        /// </summary>
        private UserTableModel mTableModel;
        public UserTable mUsers { get; set; }

        /// <summary>
        /// Cleared only at the end of the constructor; until then the radio handlers skip writing
        /// PassWordManagement.
        /// </summary>
        private bool mInit = true;
        /// <summary>
        /// Set by txbPassword_Leave when a typed password is rejected; FormClosing cancels the
        /// close while it is true.
        /// </summary>
        private bool mInvalidData = false;
        /// <summary>
        /// Set only by btnOK_Click, before Close, so FormClosing can tell OK from Cancel, Escape or
        /// the window's close box.
        /// </summary>
        private bool mClosingOnOK = false;

        public FormUsers(FormMain parent)
        {
            InitializeComponent();
            translationResources = new System.ComponentModel.ComponentResourceManager(typeof(FormUsers));
            mFrmMain = parent; 
            mUsers = WorkspaceContext.Current.DoipTableManager.DoipTable.users;

            // A stored mode of 1 selects basic; any other value selects advanced. Checking a radio
            // here raises its CheckedChanged handler, which returns early because mInit is still
            // true.
            if (mUsers.PassWordManagement == 1)
            {
                rdbBasic.Checked = true;
                txbPassword.Text = "11111";
            }
            else
            {
                rdbAdvanced.Checked = true;
            }
            
            // bind users
            mTableModel=mUsers.getModel();
            // Both grids get their edit mode before they are bound: in the designer's EditOnEnter,
            // Mono's grid starts editing the first cell as it is bound, and the Sort below then
            // writes the empty editor into that cell (a group lost its name).
            dtgUsers.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            // The grids bind to the model's lists, not to the designer's binding sources, so edits
            // go straight to the model.
            dtgUsers.DataSource = mTableModel.Users;
            dtgUsers.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            

            ((DataGridViewComboBoxColumn)dtgUsers.Columns["Group"]).DataSource = mTableModel.GroupsWithNone;
            ((DataGridViewComboBoxColumn)dtgUsers.Columns["CloudRole"]).DataSource = mTableModel.AllCloudRoles;
            // Runs after each completed binding of the user grid and sets, per row, whether its
            // CloudRole cell can be edited.
            dtgUsers.DataBindingComplete += DtgUsers_DataBindingComplete;

            // bind groups
            dtgGroups.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dtgGroups.DataSource = mTableModel.Groups;
            dtgGroups.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

            // Mono's grid ends in an exception when its new row is committed to a bound list:
            // users and groups are added from the grids' context menus instead.
            dtgUsers.AllowUserToAddRows = false;
            dtgGroups.AllowUserToAddRows = false;

            // Column 0 is Name in both grids. Sorting a bound grid needs a list that supports
            // sorting; the delete handlers cast these lists to SortableBindingList.
            dtgUsers.Sort(dtgUsers.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            dtgGroups.Sort(dtgGroups.Columns[0], System.ComponentModel.ListSortDirection.Ascending);


            mInit = false;

        }
        
        /// <summary>
        /// Builds a row with a single text cell holding the name and tags it with that name.
        /// </summary>
        private void AddDataGridViewRow(string name) {
            try
            {
                DataGridViewRow row = new DataGridViewRow();
            
                DataGridViewTextBoxCell cellName = new DataGridViewTextBoxCell();
                cellName.Value = name;
                row.Cells.Add(cellName);
                row.Tag = name;
                dtgUsers.Rows.Add(row);
            }
            catch (UserDoesNotExistsException)
            { }


        }

        delegate void RemoveRowDelegate(DataGridViewRow row);     
        
        
        delegate void StartEditCellDelegate(int c, int r);
        
        
        /// <summary>
        /// The group cell's current value is cleared first, before its items are emptied and
        /// refilled from mUsers.GetGroups(), so it is not left holding a value missing from its
        /// items.
        /// </summary>
        private void AddGroupsToCell(DataGridViewComboBoxCell cellGroup, String group)
        {

            if (cellGroup == dtgUsers.CurrentCell)
            {
                cellGroup.Value = null;
            }

            cellGroup.Items.Clear();

            foreach (string g in mUsers.GetGroups())
            {
                cellGroup.Items.Add(g);
            }

            SelectGroupForCell(cellGroup, group);

        }



        /// <summary>
        /// A null group clears the cell; a name not among the items leaves the cell's value
        /// unchanged.
        /// </summary>
        private void SelectGroupForCell(DataGridViewComboBoxCell cellGroup, String group)
        {
            if (group == null)
            {
                cellGroup.Value = null;
            }
            else {
                foreach (String grItem in cellGroup.Items)
                {
                    if (grItem.Equals(group))
                    {
                        cellGroup.Value = grItem;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Fills levels 1 to 10, with 1 labelled owner and 10 guest, each as a CmbObject whose
        /// Index is the level. For lvl 5 the item " 5" is selected; a level outside 1 to 10 selects
        /// nothing.
        /// </summary>
        private void AddLevelsToCell(DataGridViewComboBoxCell cellLevel, int lvl) {

            cellLevel.Items.Clear();

            cellLevel.Items.Add(new CmbObject(1, " " + 1 + " (owner)"));

            for (int i = 2; i <= 9; i++)
            {
                cellLevel.Items.Add(new CmbObject(i, " " + i ));
            }

            cellLevel.Items.Add(new CmbObject(10, 10 + " (guest)"));

            SelectLevelForCell(cellLevel, lvl);
        }


        private void SelectLevelForCell(DataGridViewComboBoxCell cellLevel, int lvl)
        {
            foreach (CmbObject item in cellLevel.Items)
            {
                if (item.Index == lvl)
                {
                    cellLevel.Value = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Makes the cell current before BeginEdit, which edits only the current cell; false keeps
        /// its text unselected.
        /// </summary>
        private void StartEditCell(int col, int row) {
            dtgUsers.CurrentCell = dtgUsers.Rows[row].Cells[col];
            dtgUsers.BeginEdit(false);
        }

        private void RemoveRow(DataGridViewRow row)
        {
            
            dtgUsers.Rows.Remove(row);
        }

        private void RefreshGroups() {
        }


        /// <summary>
        /// The row passed in is the grid's new empty row, so the row just added sits one above it.
        /// Example: after typing into row 3, e.Row.Index is 4 and cells of row 3 get level 1, no
        /// group and "*" as password.
        /// </summary>
        private void dataGridView1_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (rdbBasic.Checked)
            {
                return; // In basic level, all users are in one group
            }
            AddLevelsToCell((DataGridViewComboBoxCell)dtgUsers.Rows[e.Row.Index - 1].Cells[COL_LEVEL], 1);
            AddGroupsToCell((DataGridViewComboBoxCell)dtgUsers.Rows[e.Row.Index - 1].Cells[COL_GROUP], null);
            dtgUsers.Rows[e.Row.Index-1].Cells[COL_PWD].Value = "*";

               
        }

        private void GroupField_TextChanged(object sender, EventArgs e)
        {
        }


        private void PwdField_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Moving focus to OK raises the password box's Leave first, so a typed password is checked
        /// before FormClosing reads mInvalidData.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            btnOK.Focus();
            // FormClosing uses this flag to tell OK apart from every other way of closing. It is
            // set first: Mono closes a modal form as soon as its DialogResult is set.
            mClosingOnOK = true;
            //dialogresult.ok must be set before form close, otherwise errors will be received
            DialogResult = DialogResult.OK;
            Close();

        }

        /// <summary>
        /// With focus on Cancel, txbPassword_Leave skips its check; the designer's
        /// DialogResult.Cancel then closes the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Focus();
        }

        /// <summary>
        /// Reacts only when the button becomes checked, and stores mode 1 only after construction.
        /// </summary>
        private void rdbBasic_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbBasic.Checked)
                return;
            if (mInit)
                return;

            mUsers.PassWordManagement = 1;
        }

        /// <summary>
        /// Shows the tabs and selects per-group passwords whenever advanced becomes checked, also
        /// during construction; mode 2 is stored only after it.
        /// </summary>
        private void rdbAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbAdvanced.Checked)
                return;
            tabControl1.Visible = true;
            rdbPwdPerGroup.Checked = true;
            if (mInit)
                return;
            mUsers.PassWordManagement = 2;
        }

        private void txbPassword_Leave(object sender, EventArgs e)
        {
            // A click on Cancel must not be stopped by a password error. Only a typed password is
            // stored: the box shows a placeholder, not the stored one.
            if (!btnCancel.Focused && txbPassword.Modified)
            {

                // Reset before the attempt, so a corrected password clears an earlier failure.
                mInvalidData = false;

                try
                {
                    // The password is set on group 1. A rejection shows the exception's message
                    // and puts focus back in the box.
                    mUsers.SetPassWordForGroup(1, txbPassword.Text);
                }
                catch (InvalidPassWordException ipe)
                {
                    MessageBox.Show(ipe.Message);
                    mInvalidData = true;
                    txbPassword.Focus();
                }
            }
        }


        private void FormUsers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Focusing OK raises the password box's Leave when it held focus, so a password typed
            // just before closing by the close box or Escape is checked too.
            btnOK.Focus();
            if (mInvalidData)
            {
                e.Cancel = true;
            }
            else if (mClosingOnOK)
            {

                mFrmMain.SetSaved(false);


                // Closing on OK keeps the edited model, marks the main form unsaved and then
                // verifies the data.
                mTableModel.VerifyDataValid();
            }
            else
            {
                // Any close not started by OK, whether Cancel, Escape or the close box, undoes the
                // edits made in the dialog.
                mTableModel.RestoreModelState();
            }
        }


        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Shared by both grids. The sort is redone in the direction the header glyph shows,
            // descending when the glyph is not ascending, and the selection is then cleared.
            DataGridView dtg = (DataGridView)sender;

            // Keep new selection and sort order

            if (dtg.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                dtg.Sort(dtg.Columns[e.ColumnIndex], System.ComponentModel.ListSortDirection.Ascending);
            else
                dtg.Sort(dtg.Columns[e.ColumnIndex], System.ComponentModel.ListSortDirection.Descending);

            dtg.ClearSelection();
        }

        private void dtgUsers_MouseClick(object sender, MouseEventArgs e)
        {
            dataGridView_MouseClick(dtgUsers, e, cmsUser);
        }

        private void dtgGroups_MouseClick(object sender, MouseEventArgs e)
        {
            dataGridView_MouseClick(dtgGroups, e, cmsGroups);
        }

        /// <summary>
        /// Switch edit mode: serves to open ContextMenu with left click
        /// </summary>
        private void dataGridView_MouseClick(DataGridView dgv, MouseEventArgs e, ContextMenuStrip cms)
        {
            // https://stackoverflow.com/questions/45734592/why-is-contextmenustrip-opening-without-right-clicking
            DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);

            if (hit.Type == DataGridViewHitTestType.RowHeader || hit.Type == DataGridViewHitTestType.ColumnHeader
                        || e.Button == System.Windows.Forms.MouseButtons.Right)
            {

                dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                dgv.EndEdit();

                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                    ShowPopUpMenu(dgv, hit.RowIndex, e, cms);
            }
            else {

                dgv.EditMode = DataGridViewEditMode.EditOnEnter;
                return;
            }

        }


        private void dtgUsers_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The editor gets the grid's menu, so a right click inside a cell being edited opens
            // the user menu.
            e.Control.ContextMenuStrip = this.cmsUser;
            // Mono's grid hands a combo cell its editor as the cell edited before left it: the
            // editor shows the cell's own value only when given it here.
            ComboBox combo = e.Control as ComboBox;
            if (combo != null)
                combo.SelectedItem = dtgUsers.CurrentCell.Value;
        }


        private void dtgGroups_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.ContextMenuStrip = this.cmsGroups;
        }


        private void ShowPopUpMenu(DataGridView dgv, int rowindex, MouseEventArgs e, ContextMenuStrip cms)
        {
            // A negative index means a header or the space below the rows was clicked: there is
            // no row to act on, but a user or group can be added.
            if (rowindex < 0)
            {
                cms.Show(dgv, e.Location);
                return;
            }

            // Only the clicked row stays selected, so the delete handler acts on the row the menu
            // was opened for.
            if (dgv.Rows[rowindex].IsNewRow)
                return;

            foreach (DataGridViewCell c in dgv.SelectedCells)
            {
                if (c.RowIndex != rowindex)
                    c.Selected = false;
            }

            foreach (DataGridViewRow r in dgv.SelectedRows)
            {
                if (r.Index != rowindex)
                    r.Selected = false;
            }

            dgv.Rows[rowindex].Selected = true;

            cms.Show(dgv, e.Location);
        }


        private void tsmDeleteGroup_Click(object sender, EventArgs e)
        {
            // The menu opens at the click point, so its screen position, turned into grid
            // coordinates, hit-tests back to the clicked row.
            DeleteGroupGroupBase(dtgGroups, cmsGroups.Left, cmsGroups.Top);

        }

        private void tsmDeleteUser_Click(object sender, EventArgs e)
        {
            DeleteUserGroupBase(dtgUsers, cmsUser.Left, cmsUser.Top);
        }

        private void tsmNewUser_Click(object sender, EventArgs e)
        {
            mTableModel.Users.AddNew();
        }

        private void tsmNewGroup_Click(object sender, EventArgs e)
        {
            mTableModel.Groups.AddNew();
        }

        private void DeleteGroupGroupBase(DataGridView dgv, int x, int y)
        {
            try
            {
                Point p = dgv.PointToClient(new Point(x, y));
                DataGridView.HitTestInfo hit = dgv.HitTest(p.X, p.Y);

                // A point outside every row gives index -1; the indexer then throws and the empty
                // catch ends the delete with nothing removed.
                if (dgv.Rows[hit.RowIndex].IsNewRow)
                    return;

                var items = (SortableBindingList<GroupModel>)dgv.DataSource;
                var model = items[hit.RowIndex];
                // A group that any user belongs to is not removed: users' Group values are
                // compared as strings with the group's ID, and message msbText01 names the group.
                if (mUsers.Users.Any(u => u.Group.ToString() == model.ID))
                {
                    TTMessageBox.Show(String.Format(translationResources.GetString("msbText01"),model.Name),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Removed from the bound list, which takes its row with it (Mono's grid leaves the
                // list as it is when only the row is removed).
                items.Remove(model);

            }
            catch (Exception)
            {


            }
        }
        private void DeleteUserGroupBase(DataGridView dgv, int x, int y)
        {
            try
            {
                Point p = dgv.PointToClient(new Point(x, y));
                DataGridView.HitTestInfo hit = dgv.HitTest(p.X, p.Y);

                if (dgv.Rows[hit.RowIndex].IsNewRow)                
                    return;


                DataGridViewRow row = dgv.Rows[hit.RowIndex];

                // The user comes from the row's bound item, not from its index in the list.
                UserModel userData = (UserModel)(row.DataBoundItem);

                var items = (SortableBindingList<UserModel>)dgv.DataSource;



                // The last system integrator cannot be deleted. Example: with two users flagged
                // IsSystemIntegrator either can go; once one remains, the call returns without a
                // message.
                if (userData.IsSystemIntegrator && !items.ToList().Where(e => e != userData).Any(e => e.IsSystemIntegrator))
                {
                    return;

                }
                items.Remove(userData);
            }
            catch (Exception)
            {


            }
        }



        /// <summary>
        /// A checkbox click only marks the cell dirty; ending the edit at once writes the new value
        /// to the bound user.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

            if (((DataGridView)sender).CurrentCell is DataGridViewCheckBoxCell)
            {
                ((DataGridView)sender).EndEdit();
            }
        }

        /// <summary>
        /// Handling the event, even with an empty body, keeps the grid from showing its default
        /// error dialog for a value it cannot display or store.
        /// </summary>
        private void dtgUsers_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void DtgUsers_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            //Get rows that have email address but no proper cloudrole
            //and set their celltype correctly
            foreach(DataGridViewRow row in dtgUsers.Rows)
            {
                // CloudRole can be chosen only for users with a valid email address; a row without
                // a bound user is read-only.
                var userModel = (UserModel)row.DataBoundItem;
                if(userModel!=null)
                    row.Cells["CloudRole"].ReadOnly = !userModel.HasValidEmailAddress();
                else
                    row.Cells["CloudRole"].ReadOnly = true;
            }
        }

    

        private void dtgUsers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
