/*
 * Builds a working copy of the calculation, either new with the next free number or cloned from
 * the table. A FncSelector is then shown for each function set up to the chosen count. Whenever
 * the count changes, ShowSelectors first writes the selectors' sets back into the copy through
 * KeepEditedSets and then rebuilds the selectors from that copy. On OK, a fresh calculation is
 * built from the current selectors only. It replaces the table entry and is handed to
 * FunctionEditorSupport.Finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits a calculation (23): its name and its function sets, as many as
    /// chosen (1 to 8). The edit is made on a copy, which OK stores in the calculation table
    /// under its number.
    /// </summary>
    public partial class FormCalculation : Form
    {
        private const int CALCULATION_FUNCTION = 23;

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTCalculation mCalculation;
        private readonly List<FncSelector> mSelectors = new List<FncSelector>();
        /// <summary>
        /// Stays true until the constructor's first ShowSelectors has run, so that first build
        /// copies nothing back.
        /// </summary>
        private bool mLoading = true;

        public FormCalculation(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                // A calculation belongs to no central unit.
                short nr = table.GetNextFunctionAdress(CALCULATION_FUNCTION, 0, false);
                // For example, a next number of 5 gives the name "Calculation 5" and stores the
                // calculation under 5.
                mCalculation = new TTCalculation("Calculation " + nr, nr);
            }
            else
                mCalculation = (TTCalculation)table.calculations[key].Clone();

            txbName.Text = mCalculation.Name;
            // At least one selector is shown. A calculation without sets shows one empty set, and
            // one with 11 sets is cut to the maximum of 8.
            int count = Math.Max(1, mCalculation.GetAllFunctionSets().Count());
            nudCount.Value = Math.Min(nudCount.Maximum, count);
            ShowSelectors();
            // The handler is attached only after the first build, so setting Value above does not
            // rebuild the selectors a second time.
            nudCount.ValueChanged += (sender, e) => ShowSelectors();
            mLoading = false;

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// One selector per function set of the chosen number; the sets edited so far are kept.
        /// </summary>
        private void ShowSelectors()
        {
            // Going from 3 sets to 2 stores sets 0 to 2 in the copy before the controls go. The
            // two new selectors then reload sets 0 and 1, and set 2 returns if the count is raised
            // again.
            if (!mLoading)
                KeepEditedSets();
            flpFunctions.SuspendLayout();
            // The list is copied first because disposing a control removes it from the collection
            // being enumerated.
            foreach (Control control in flpFunctions.Controls.Cast<Control>().ToList())
                control.Dispose();
            flpFunctions.Controls.Clear();
            mSelectors.Clear();
            for (int i = 0; i < (int)nudCount.Value; i++)
                mSelectors.Add(FunctionEditorSupport.AddSelector(flpFunctions, "Function " + (i + 1), mCalculation.GetFunctionSetAtIndex(i), CALCULATION_FUNCTION, mFormList, null, i, false));
            flpFunctions.ResumeLayout();
        }

        private void KeepEditedSets()
        {
            for (int i = 0; i < mSelectors.Count; i++)
                mCalculation.SetFunctionSetAtIndex(mSelectors[i].GetTTFncSet(), i);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mCalculation.Name = txbName.Text.Trim();
            // The calculation holds exactly the sets shown: those beyond the chosen number go.
            TTCalculation result = new TTCalculation(mCalculation.Name, mCalculation.Load);
            for (int i = 0; i < mSelectors.Count; i++)
                result.SetFunctionSetAtIndex(mSelectors[i].GetTTFncSet(), i);

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // The old entry is removed first, so that a calculation stored under a different
            // number does not leave its old entry behind.
            if (mKey != -1)
                table.calculations.Remove(mKey);
            table.calculations[result.Load] = result;
            FunctionEditorSupport.Finish(mFormList, result.Load);
            Close();
        }
    }
}
