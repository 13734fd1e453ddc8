/*
 * Edits one function whose kind (3, 4, 5, 7, 11 or 12) picks the concrete type, the selectors
 * shown and which setting boxes appear. The constructor either builds a new function, numbered
 * with the active central's next free address for that kind, or clones the stored one.
 * AddSelectors then adds one FncSelector per function set and pairs it with a lambda that writes
 * the set back into the copy. OK checks the name, then pushes name, room, icon, every selector's
 * set and the settings into the copy. Store then swaps the copy into the kind's table and Finish
 * receives its number. Cancel only closes, so the table is never touched unless OK completes.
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
    /// Makes (key -1) or edits a function made of a few function sets, by kind: 3 process
    /// function (the set checked, the set run, the test type and a second setting), 4 if/else
    /// (condition, then, else), 5 timed function (a set switched for a delay; name, room and
    /// icon), 7 fan function (light and fan sets, the fan's delay and a setting), 11 transmitter
    /// (one set) and 12 motion detector (its output with the delay, a light and an extra
    /// condition). The edit is made on a copy, which OK stores in the kind's table under its
    /// number.
    /// </summary>
    public partial class FormTwoFnc : Form
    {
        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly int mKind;
        private readonly TTDevice mFunction;
        /// <summary>
        /// Each selector is paired with the write-back into the matching field of mFunction, and OK
        /// runs them in the order they were added.
        /// </summary>
        private readonly List<KeyValuePair<FncSelector, Action<TTFncSet>>> mSelectors = new List<KeyValuePair<FncSelector, Action<TTFncSet>>>();

        public FormTwoFnc(int key, FormList formList, int kind)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            mKind = kind;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;

            // A key of -1 means a new function. Any other key clones the stored entry, so edits
            // stay off the table until Store.
            if (key == -1)
            {
                // The number is also used in the default name: the kind's trimmed short name, a
                // space and nr.
                short nr = table.GetNextFunctionAdress(kind, formList.FrmMain.ActiveCentrale.Nr, false);
                mFunction = CreateFunction(kind, new ShortNames().FncShort[kind].Trim() + " " + nr, nr);
            }
            else
                mFunction = (TTDevice)GetTable(table)[key].Clone();

            txbName.Text = mFunction.Name;
            TTScreenDevice screenDevice = mFunction as TTScreenDevice;
            // Room and icon apply only when the function is a TTScreenDevice. For other kinds the
            // controls stay hidden and OK skips them.
            lblRoom.Visible = cmbRoom.Visible = lblIcon.Visible = cmbIcon.Visible = screenDevice != null;
            if (screenDevice != null)
            {
                FunctionEditorSupport.FillRooms(cmbRoom, table, screenDevice.Room);
                FunctionEditorSupport.FillIcons(cmbIcon, table, screenDevice.Icon);
            }
            // Setting 1 is shown for kinds 3 and 7 and setting 2 only for kind 3, which matches
            // the two cases OK writes back.
            lblSetting1.Visible = nudSetting1.Visible = kind == 3 || kind == 7;
            lblSetting2.Visible = nudSetting2.Visible = kind == 3;
            // Must run after mFunction is assigned, because AddSelectors casts it and reads its
            // sets.
            AddSelectors();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// Any kind outside the six cases throws, so the form fails in its constructor before any
        /// control is filled.
        /// </summary>
        private static TTDevice CreateFunction(int kind, string name, short nr)
        {
            switch (kind)
            {
                case 3: return new TTProcesFnc(name, nr);
                case 4: return new TTIfElseFnc(name, nr);
                case 5: return new TTTimedFnc(name, nr, 0, 0);
                case 7: return new TTFanFnc(name, nr);
                case 11: return new TTTransFnc(name, nr);
                case 12: return new TTMotionDetector(name, nr);
                default: throw new NotSupportedException("Function " + kind + " is not edited here.");
            }
        }

        /// <summary>
        /// The table of the kind, as a dictionary of devices by number.
        /// </summary>
        private IDictionary<int, TTDevice> GetTable(DoipTable table)
        {
            Dictionary<int, TTDevice> devices = new Dictionary<int, TTDevice>();
            // Copies the kind's list into a new dictionary keyed by number. If a key occurs twice,
            // the later entry wins.
            foreach (KeyValuePair<int, TTDevice> entry in table.GetFunctionList((byte)mKind))
                devices[entry.Key] = entry.Value;
            return devices;
        }

        private void AddSelectors()
        {
            switch (mKind)
            {
                case 3:
                    Text = "Process function";
                    TTProcesFnc proces = (TTProcesFnc)mFunction;
                    lblSetting1.Text = "Test type";
                    lblSetting2.Text = "Setting";
                    // The stored setting is clamped to the up-down's Maximum, because assigning a
                    // Value above it throws in WinForms. Only the upper bound is guarded.
                    nudSetting1.Value = Math.Min(nudSetting1.Maximum, proces.GetSetting(0));
                    nudSetting2.Value = Math.Min(nudSetting2.Maximum, proces.GetSetting(1));
                    // The index is passed to AddSelector as the selector's position, counting from
                    // 0 within this kind.
                    Add("Check", proces.mChk, 0, false, set => proces.mChk = set);
                    Add("Output", proces.mOutp, 1, false, set => proces.mOutp = set);
                    break;
                case 4:
                    Text = "If / else function";
                    TTIfElseFnc ifElse = (TTIfElseFnc)mFunction;
                    Add("If", ifElse.mCondition, 0, false, set => ifElse.mCondition = set);
                    Add("Then", ifElse.mContrue, 1, false, set => ifElse.mContrue = set);
                    Add("Else", ifElse.mConfalse, 2, false, set => ifElse.mConfalse = set);
                    break;
                case 5:
                    Text = "Timed function";
                    TTTimedFnc timed = (TTTimedFnc)mFunction;
                    // The delay flag is true only for sets whose delay is edited with them. Only
                    // those selectors receive mFunction.
                    Add("Output (with its delay)", timed.mOutput, 0, true, set => timed.mOutput = set);
                    break;
                case 7:
                    Text = "Fan function";
                    TTFanFnc fan = (TTFanFnc)mFunction;
                    lblSetting1.Text = "Setting";
                    nudSetting1.Value = Math.Min(nudSetting1.Maximum, fan.mSetting);
                    Add("Light", fan.mOutplight, 0, false, set => fan.mOutplight = set);
                    // The light set has no delay; only the fan set gets the delay flag and the
                    // function.
                    Add("Fan (with its delay)", fan.mOutpfan, 1, true, set => fan.mOutpfan = set);
                    break;
                case 11:
                    Text = "Transmitter";
                    TTTransFnc trans = (TTTransFnc)mFunction;
                    Add("Output", trans.mOutput, 0, false, set => trans.mOutput = set);
                    break;
                case 12:
                    Text = "Motion detector";
                    TTMotionDetector detector = (TTMotionDetector)mFunction;
                    // The motion detector's sets are properties rather than fields, but the
                    // write-back works the same way.
                    Add("Output (with its delay)", detector.Output, 0, true, set => detector.Output = set);
                    Add("Light condition", detector.LightCondition, 1, false, set => detector.LightCondition = set);
                    Add("Extra condition", detector.ExtraCondition, 2, false, set => detector.ExtraCondition = set);
                    break;
            }
        }

        private void Add(string caption, TTFncSet set, int index, bool delay, Action<TTFncSet> store)
        {
            // mFunction is passed only when delay is true; otherwise AddSelector gets null.
            FncSelector selector = FunctionEditorSupport.AddSelector(flpFunctions, caption, set, mKind, mFormList, delay ? mFunction : null, index, delay);
            mSelectors.Add(new KeyValuePair<FncSelector, Action<TTFncSet>>(selector, store));
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // A name that is empty or only spaces stops OK, keeps the form open and moves focus to
            // the name box.
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mFunction.Name = txbName.Text.Trim();
            TTScreenDevice screenDevice = mFunction as TTScreenDevice;
            if (screenDevice != null)
            {
                screenDevice.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
                screenDevice.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);
            }
            // Each lambda stores the selector's current set into its own field of the copy.
            foreach (KeyValuePair<FncSelector, Action<TTFncSet>> selector in mSelectors)
                selector.Value(selector.Key.GetTTFncSet());
            // The decimal values are cast to int, which drops any fraction. Kind 3 writes both
            // settings and kind 7 writes only the first.
            if (mKind == 3)
            {
                ((TTProcesFnc)mFunction).SetSetting(0, (int)nudSetting1.Value);
                ((TTProcesFnc)mFunction).SetSetting(1, (int)nudSetting2.Value);
            }
            else if (mKind == 7)
                ((TTFanFnc)mFunction).mSetting = (int)nudSetting1.Value;

            // The table is updated before Finish receives the function's number.
            Store(WorkspaceContext.Current.DoipTableManager.DoipTable);
            FunctionEditorSupport.Finish(mFormList, mFunction.Load);
            Close();
        }

        /// <summary>
        /// Puts the function into its table under its number, in place of the one edited.
        /// </summary>
        private void Store(DoipTable table)
        {
            // The new key is the function's own number. When editing, the old key is removed
            // first, so an entry moved to a new number does not stay behind under its old one. For
            // example, editing key 5 with Load 5 removes the entry and puts it back at 5.
            int key = mFunction.Load;
            switch (mKind)
            {
                case 3:
                    if (mKey != -1) table.procesfncs.Remove(mKey);
                    table.procesfncs[key] = (TTProcesFnc)mFunction;
                    break;
                case 4:
                    if (mKey != -1) table.ifelsefncs.Remove(mKey);
                    table.ifelsefncs[key] = (TTIfElseFnc)mFunction;
                    break;
                case 5:
                    if (mKey != -1) table.timedfncs.Remove(mKey);
                    table.timedfncs[key] = (TTTimedFnc)mFunction;
                    break;
                case 7:
                    if (mKey != -1) table.fanfncs.Remove(mKey);
                    table.fanfncs[key] = (TTFanFnc)mFunction;
                    break;
                case 11:
                    if (mKey != -1) table.transfncs.Remove(mKey);
                    table.transfncs[key] = (TTTransFnc)mFunction;
                    break;
                case 12:
                    if (mKey != -1) table.motionDetectors.Remove(mKey);
                    table.motionDetectors[key] = (TTMotionDetector)mFunction;
                    break;
            }
        }
    }
}
