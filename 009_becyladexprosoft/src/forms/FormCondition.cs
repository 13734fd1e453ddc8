/*
 * The constructor either asks the table for the next address of function 60 for the active
 * centrale and names the new condition with the trimmed short name, a space and that address, or
 * clones the stored condition. It then fills the name box, the five logic boxes and one function
 * selector per set from that copy. The OK handler checks the name, copies the selectors and logic
 * boxes back into the copy, and swaps the copy into the condition table before passing its number
 * to FunctionEditorSupport.Finish.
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
    /// Makes (key -1) or edits a condition function (60): its name and its five function sets,
    /// each with its logic value. The edit is made on a copy, which OK stores in the condition
    /// table under its number.
    /// </summary>
    public partial class FormCondition : Form
    {
        private const int CONDITION_FUNCTION = 60;
        private const int OUTPUT_COUNT = 5;

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTCondition mCondition;
        /// <summary>
        /// One selector per function set, in the same index order as mLogic, so index i in both
        /// describes set i.
        /// </summary>
        private readonly List<FncSelector> mSelectors = new List<FncSelector>();
        private readonly NumericUpDown[] mLogic;

        public FormCondition(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            mLogic = new[] { nudLogic1, nudLogic2, nudLogic3, nudLogic4, nudLogic5 };
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                short nr = table.GetNextFunctionAdress(CONDITION_FUNCTION, formList.FrmMain.ActiveCentrale.Nr, false);
                mCondition = new TTCondition(new ShortNames().FncShort[CONDITION_FUNCTION].Trim() + " " + nr, nr);
            }
            else
                mCondition = (TTCondition)table.conditions[key].Clone();

            txbName.Text = mCondition.Name;
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                // Clamps the stored logic into the box's 0 to 255 range, because setting Value
                // outside that range throws; a stored 300 shows as 255.
                mLogic[i].Value = Math.Max(mLogic[i].Minimum, Math.Min(mLogic[i].Maximum, mCondition.GetLogic(i)));
                mSelectors.Add(FunctionEditorSupport.AddSelector(flpFunctions, "Function " + (i + 1), mCondition.GetOutput(i), CONDITION_FUNCTION, formList, null, i, false));
            }

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mCondition.Name = txbName.Text.Trim();
            // SetOptions reads the logic values after the first entry, as the project file's "o"
            // line holds them.
            string[] options = new string[OUTPUT_COUNT + 1];
            options[0] = "o";
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                mCondition.SetOutput(i, mSelectors[i].GetTTFncSet());
                // The cast drops any fraction of the box value.
                options[i + 1] = ((int)mLogic[i].Value).ToString();
            }
            mCondition.SetOptions(options);

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // The old key is removed first so that a condition whose Load number differs from its
            // old key is not left in the table twice; a new condition (key -1) has nothing to
            // remove.
            if (mKey != -1)
                table.conditions.Remove(mKey);
            table.conditions[mCondition.Load] = mCondition;
            FunctionEditorSupport.Finish(mFormList, mCondition.Load);
            Close();
        }
    }
}
