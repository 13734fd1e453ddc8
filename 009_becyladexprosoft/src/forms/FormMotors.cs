/*
 * Builds a working motor function, either new with the next free number on the active central unit
 * or a clone of the stored entry, and fills the controls from it. ShowSelectors rebuilds the set
 * selectors whenever the type changes, first calling KeepEditedSets so that edits already made
 * pass back into mMotor. OKButton_Click checks the name, copies every control into mMotor and only
 * then swaps it into the table, so a cancelled edit leaves the table untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits a motor function (6): name, room, icon, its type (one start/stop
    /// set, up and down sets, or up, down and stop sets), the run times up and down, the sets of
    /// the type, and the sun and wind sets. The edit is made on a copy, which OK stores in the
    /// motor function table under its key (central unit and number).
    /// </summary>
    public partial class FormMotors : Form
    {
        private const int MOTOR_FUNCTION = 6;

        private static readonly ResourceManager RsmTwoFunction = new ResourceManager("be.cyladex.resources.Resources.TwoFunctionForm", typeof(ProsoftNames).Assembly);

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTMotorFnc mMotor;
        /// <summary>
        /// Selector i edits mMotor.mFunctions[i]; after a rebuild the count equals the numeric
        /// value of the chosen type.
        /// </summary>
        private readonly List<FncSelector> mSelectors = new List<FncSelector>();
        /// <summary>
        /// Stays null until the first ShowSelectors call, which is why KeepEditedSets tests it and
        /// mWindSelector.
        /// </summary>
        private FncSelector mSunSelector;
        private FncSelector mWindSelector;

        public FormMotors(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // A key of -1 asks for a new motor function instead of an edit.
            if (key == -1)
            {
                byte cen = formList.FrmMain.ActiveCentrale.Nr;
                short nr = table.GetNextFunctionAdress(MOTOR_FUNCTION, cen, false);
                // The default name is the trimmed short name, a space and the number, so number 3
                // gives the short name followed by " 3".
                mMotor = new TTMotorFnc(new ShortNames().FncShort[MOTOR_FUNCTION].Trim() + " " + nr, cen, nr);
            }
            else
                mMotor = (TTMotorFnc)table.motorfncs[key].Clone();

            txbName.Text = mMotor.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mMotor.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mMotor.Icon);
            cmbType.Items.Add(new CmbObject((int)MotorFunctionTypes.START_STOP, RsmTwoFunction.GetString("MOTOR_FUNCTION_START_STOP")));
            cmbType.Items.Add(new CmbObject((int)MotorFunctionTypes.UP_DOWN, RsmTwoFunction.GetString("MOTOR_FUNCTION_UP") + " / " + RsmTwoFunction.GetString("MOTOR_FUNCTION_DOWN")));
            cmbType.Items.Add(new CmbObject((int)MotorFunctionTypes.UP_DOWN_STOP, RsmTwoFunction.GetString("MOTOR_FUNCTION_UP") + " / " + RsmTwoFunction.GetString("MOTOR_FUNCTION_DOWN") + " / " + RsmTwoFunction.GetString("MOTOR_FUNCTION_STOP")));
            FunctionEditorSupport.Select(cmbType, (int)mMotor.MotorFunctionType);
            // Setting a NumericUpDown value above its Maximum throws, so a stored 4000 is shown as
            // 3600.
            nudRuntimeUp.Value = Math.Min(nudRuntimeUp.Maximum, mMotor.mRuntimeUp);
            nudRuntimeDown.Value = Math.Min(nudRuntimeDown.Maximum, mMotor.mRuntimeDown);
            // Runs before the handler is attached, when no selectors exist yet, so KeepEditedSets
            // has nothing to copy.
            ShowSelectors();
            cmbType.SelectedIndexChanged += (sender, e) => ShowSelectors();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// The sets the chosen type uses, then the sun and wind sets; the sets edited so far are
        /// kept.
        /// </summary>
        private void ShowSelectors()
        {
            KeepEditedSets();
            mMotor.MotorFunctionType = (MotorFunctionTypes)FunctionEditorSupport.GetSelected(cmbType, (int)mMotor.MotorFunctionType);
            flpFunctions.SuspendLayout();
            // The snapshot is needed because disposing a control removes it from the collection
            // being walked.
            foreach (Control control in flpFunctions.Controls.Cast<Control>().ToList())
                control.Dispose();
            flpFunctions.Controls.Clear();
            mSelectors.Clear();
            string[] captions = { mMotor.GetFunctionText1(RsmTwoFunction), mMotor.GetFunctionText2(RsmTwoFunction), mMotor.GetFunctionText3(RsmTwoFunction) };
            // The numeric value of the type is used as the number of sets, so it must not exceed
            // the three captions.
            for (int i = 0; i < (int)mMotor.MotorFunctionType; i++)
                mSelectors.Add(FunctionEditorSupport.AddSelector(flpFunctions, captions[i], mMotor.mFunctions[i], MOTOR_FUNCTION, mFormList, null, i, false));
            // Indices 3 and 4 come after the at most three sets of the type.
            mSunSelector = FunctionEditorSupport.AddSelector(flpFunctions, "Sun", mMotor.FunctionSetSun, MOTOR_FUNCTION, mFormList, null, 3, false);
            mWindSelector = FunctionEditorSupport.AddSelector(flpFunctions, "Wind", mMotor.FunctionSetWind, MOTOR_FUNCTION, mFormList, null, 4, false);
            flpFunctions.ResumeLayout();
        }

        private void KeepEditedSets()
        {
            // Sets past the count of a smaller new type stay in mFunctions unchanged and come back
            // if a larger type is chosen again.
            for (int i = 0; i < mSelectors.Count; i++)
                mMotor.mFunctions[i] = mSelectors[i].GetTTFncSet();
            if (mSunSelector != null)
                mMotor.mFunctionSetSun = mSunSelector.GetTTFncSet();
            if (mWindSelector != null)
                mMotor.mFunctionSetWind = mWindSelector.GetTTFncSet();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty.
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            // Without this step, changes made in the selectors since the last type change would
            // not reach the stored copy.
            KeepEditedSets();
            mMotor.Name = txbName.Text.Trim();
            // The room falls back to 0 when nothing is selected, while the icon keeps its current
            // value.
            mMotor.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mMotor.Icon = FunctionEditorSupport.GetSelected(cmbIcon, mMotor.Icon);
            mMotor.mRuntimeUp = (int)nudRuntimeUp.Value;
            mMotor.mRuntimeDown = (int)nudRuntimeDown.Value;

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (mKey != -1)
                table.motorfncs.Remove(mKey);
            table.motorfncs[mMotor.GetHashCode()] = mMotor;
            FunctionEditorSupport.Finish(mFormList, mMotor.GetHashCode());
            Close();
        }
    }
}
