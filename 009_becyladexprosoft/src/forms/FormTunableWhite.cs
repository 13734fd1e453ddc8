/*
 * Builds an editable copy of a tunable-white function, shows it in the name, room, icon and Kelvin
 * controls plus two function selectors, and on OK checks the inputs, writes them back into the
 * copy and stores it in the DOIP table's tcDimmers dictionary. BasicTcDimmer has to be assigned
 * after construction, because ShowDimmer uses the FormList passed to the constructor and reads the
 * current workspace table. Cancel only closes the form and never writes to the table.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Edits a tunable-white function of its own (220): name, room, icon, the colour temperature
    /// of its warm and cold white channels and their dimmer sets. BasicTcDimmer is the function
    /// edited (a new one has number -1); the edit is made on a copy, which OK stores in the
    /// tunable-white table under its key (central unit and number), a new one under the next
    /// free number.
    /// </summary>
    public partial class FormTunableWhite : Form
    {
        private const int TUNABLE_WHITE_FUNCTION = 220;

        private readonly FormList mFormList;
        /// <summary>
        /// mStored is the object as it was assigned and is used to find its old table entry;
        /// mDimmer is the working copy that receives the edits.
        /// </summary>
        private TTBasicTcDimmer mStored;
        private TTBasicTcDimmer mDimmer;
        private FncSelector mWarmWhite;
        private FncSelector mColdWhite;

        public FormTunableWhite(FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        public TTBasicTcDimmer BasicTcDimmer
        {
            get { return mStored; }
            set
            {
                // Assigning the same object again returns early, so the controls and any unsaved
                // edits are not rebuilt.
                if (ReferenceEquals(mStored, value))
                    return;
                mStored = value;
                mDimmer = value == null ? null : (TTBasicTcDimmer)value.Clone();
                ShowDimmer();
            }
        }

        private void ShowDimmer()
        {
            // The panel is cleared before the null check, so assigning null also removes the
            // selectors of a previously shown function.
            flpFunctions.Controls.Clear();
            if (mDimmer == null)
                return;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            txbName.Text = mDimmer.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mDimmer.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mDimmer.Icon);
            // Clamping keeps NumericUpDown from throwing on out-of-range values; for example, a
            // stored 0 K is shown as 1000 and 25000 K as 20000.
            nudKelvinWarmWhite.Value = Math.Max(nudKelvinWarmWhite.Minimum, Math.Min(nudKelvinWarmWhite.Maximum, mDimmer.KelvinWarmWhite));
            nudKelvinColdWhite.Value = Math.Max(nudKelvinColdWhite.Minimum, Math.Min(nudKelvinColdWhite.Maximum, mDimmer.KelvinColdWhite));
            mWarmWhite = FunctionEditorSupport.AddSelector(flpFunctions, "Warm white", mDimmer.WarmWhite, TUNABLE_WHITE_FUNCTION, mFormList, null, 0, false);
            mColdWhite = FunctionEditorSupport.AddSelector(flpFunctions, "Cold white", mDimmer.ColdWhite, TUNABLE_WHITE_FUNCTION, mFormList, null, 1, false);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (mDimmer == null)
            {
                Close();
                return;
            }
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            // Equal values are rejected as well, so 3000 K and 3000 K fail this check.
            if (nudKelvinWarmWhite.Value >= nudKelvinColdWhite.Value)
            {
                TTMessageBox.Show("The warm white must be below the cold white.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                nudKelvinWarmWhite.Focus();
                return;
            }
            mDimmer.Name = txbName.Text.Trim();
            mDimmer.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mDimmer.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);
            // The casts cannot overflow, because the spinner maximum of 20000 is below
            // short.MaxValue.
            mDimmer.KelvinWarmWhite = (short)nudKelvinWarmWhite.Value;
            mDimmer.KelvinColdWhite = (short)nudKelvinColdWhite.Value;
            mDimmer.WarmWhite = mWarmWhite.GetTTFncSet();
            mDimmer.ColdWhite = mColdWhite.GetTTFncSet();

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // A new function gets its number before it is hashed, since the number is part of the
            // key. An existing function's old entry is removed by its original key first, in case
            // the edited copy now hashes to a different key.
            if (mStored.Load == -1)
                mDimmer.Load = table.GetNextFunctionAdress(TUNABLE_WHITE_FUNCTION, mDimmer.Centrale, false);
            else
                table.tcDimmers.Remove(mStored.GetHashCode());
            table.tcDimmers[mDimmer.GetHashCode()] = mDimmer;
            FunctionEditorSupport.Finish(mFormList, mDimmer.GetHashCode());
            Close();
        }
    }
}
