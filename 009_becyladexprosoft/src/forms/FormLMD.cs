/*
 * Fills the controls from a cloned mood, with one selector per output, and on OK writes the
 * controls back into the clone and stores it in the table. GetTable picks the table from the kind
 * fixed at construction, so the lookup in the constructor and the store on OK always use the same
 * table. The shared table is only changed inside OKButton_Click, so Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits a mood of kind 8 (local mood, which can be dimmable), 9 (timed
    /// local mood: each function set with its delay) or 118 (step function): name, room, icon,
    /// toggle, and its ten function sets. The edit is made on a copy, which OK stores in the
    /// kind's table under its number; a dimmable local mood gets its dimmer group made again,
    /// one that is no longer dimmable loses it.
    /// </summary>
    public partial class FormLMD : Form
    {
        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly int mKind;
        private readonly TTLocalMood mMood;
        /// <summary>
        /// One selector per output, in index order; the save loop relies on this order to write
        /// selector i back to output i.
        /// </summary>
        private readonly List<FncSelector> mSelectors = new List<FncSelector>();

        public FormLMD(int key, FormList formList, int kind)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            mKind = kind;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                // A new mood gets the next free number for this kind on the active central unit,
                // and its name is the trimmed short name for the kind, a space and that number.
                short nr = table.GetNextFunctionAdress(kind, formList.FrmMain.ActiveCentrale.Nr, false);
                mMood = new TTLocalMood(new ShortNames().FncShort[kind].Trim() + " " + nr, nr, kind);
            }
            else
                mMood = (TTLocalMood)GetTable(table)[key].Clone();

            switch (kind)
            {
                case 9:
                    Text = "Timed local mood";
                    break;
                case 118:
                    Text = "Step function";
                    break;
                default:
                    Text = "Local mood";
                    break;
            }
            txbName.Text = mMood.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mMood.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mMood.Icon);
            chkToggle.Checked = mMood.mToggle;
            chkDimmable.Checked = mMood.Dimmable;
            // The dimmable box only shows for kind 8, and the save forces Dimmable to false for
            // other kinds, so a hidden stale check never sticks.
            chkDimmable.Visible = kind == 8;

            for (int i = 0; i < TTLocalMood.OUTPUT_COUNT; i++)
                mSelectors.Add(FunctionEditorSupport.AddSelector(flpFunctions, "Function " + (i + 1), mMood.mOutput[i], kind, formList, mMood, i, kind == 9));

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// Kinds 9 and 118 have their own tables; any other kind, not only 8, maps to the local
        /// moods.
        /// </summary>
        private TTDeviceList<int, TTLocalMood> GetTable(DoipTable table)
        {
            switch (mKind)
            {
                case 9: return table.timedlmoods;
                case 118: return table.stepfuncties;
                default: return table.localmoods;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name stops the save with the form still open and no field
            // of the mood changed.
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mMood.Name = txbName.Text.Trim();
            mMood.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mMood.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);
            mMood.mToggle = chkToggle.Checked;
            mMood.Dimmable = mKind == 8 && chkDimmable.Checked;
            for (int i = 0; i < mSelectors.Count; i++)
                mMood.mOutput[i] = mSelectors[i].GetTTFncSet();

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            TTDeviceList<int, TTLocalMood> moods = GetTable(table);
            // The old key is removed first because the mood is stored under its Load; with key 5
            // and Load 7 it ends up only under 7. A new mood has nothing to remove.
            if (mKey != -1)
                moods.Remove(mKey);
            moods[mMood.Load] = mMood;
            // Dimmer-group upkeep applies only to kind 8 and runs after the mood is in the table.
            if (mKind == 8)
            {
                if (mMood.Dimmable)
                    table.UpdateDimmableGroup(mMood.Load);
                else
                    table.DeleteDimmableGroup(mMood.Load);
            }
            FunctionEditorSupport.Finish(mFormList, mMood.Load);
            Close();
        }
    }
}
