/*
 * Edits one ventilation, either as a clone of the stored entry or as a new one numbered with the
 * active central's next free address. The speeds combo drives ShowSelectors, which rebuilds one
 * FncSelector per speed. Before rebuilding, it saves the sets being edited into the copy, so
 * lowering and then raising the count brings them back. OK writes name, room, icon and speed
 * count, then keeps only the sets of the shown speeds. It finally replaces the table entry under
 * the ventilation's number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits a ventilation (19): name, room, icon, the number of speeds it has
    /// (two to five) and the function set of each speed (the key of the set is the speed). The
    /// edit is made on a copy, which OK stores in the ventilation table under its number.
    /// </summary>
    public partial class FormVentilation : Form
    {
        private const int VENTILATION_FUNCTION = 19;

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTVentilation mVentilation;
        /// <summary>
        /// Keyed by speed, from 1 up to the chosen count, so the sets are read and stored in speed
        /// order.
        /// </summary>
        private readonly SortedList<int, FncSelector> mSelectors = new SortedList<int, FncSelector>();

        public FormVentilation(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                byte cen = formList.FrmMain.ActiveCentrale.Nr;
                short nr = table.GetNextFunctionAdress(VENTILATION_FUNCTION, cen, false);
                mVentilation = new TTVentilation(new ShortNames().FncShort[VENTILATION_FUNCTION].Trim() + " " + nr, nr, cen);
            }
            else
                mVentilation = (TTVentilation)table.ventfncs[key].Clone();

            txbName.Text = mVentilation.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mVentilation.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mVentilation.Icon);
            cmbSpeeds.Items.Add(new CmbObject((int)TTMultiSpeedFanBase.FanSpeeds.TwoSpeeds, Classes.Resources.NamesRsm.GetString("TWO_STEPS")));
            cmbSpeeds.Items.Add(new CmbObject((int)TTMultiSpeedFanBase.FanSpeeds.TreeSpeeds, Classes.Resources.NamesRsm.GetString("TREE_STEPS")));
            cmbSpeeds.Items.Add(new CmbObject((int)TTMultiSpeedFanBase.FanSpeeds.FourSpeeds, Classes.Resources.NamesRsm.GetString("FOUR_STEPS")));
            cmbSpeeds.Items.Add(new CmbObject((int)TTMultiSpeedFanBase.FanSpeeds.FiveSpeeds, Classes.Resources.NamesRsm.GetString("FIVE_STEPS")));
            FunctionEditorSupport.Select(cmbSpeeds, (int)mVentilation.SupportedFanSpeeds);
            // If the stored speed count matches none of the four items, three speeds are selected
            // instead.
            if (cmbSpeeds.SelectedIndex == -1)
                FunctionEditorSupport.Select(cmbSpeeds, (int)TTMultiSpeedFanBase.FanSpeeds.TreeSpeeds);
            // On this first call mSelectors is empty, so KeepEditedSets stores nothing.
            ShowSelectors();
            // The handler is attached after the initial selection, so the Select calls above do
            // not rebuild the selectors a second time.
            cmbSpeeds.SelectedIndexChanged += (sender, e) => ShowSelectors();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        private int SpeedCount
        {
            // Three speeds is the fallback when nothing is selected. The selected item's value is
            // used directly as the number of selectors.
            get { return FunctionEditorSupport.GetSelected(cmbSpeeds, (int)TTMultiSpeedFanBase.FanSpeeds.TreeSpeeds); }
        }

        /// <summary>
        /// A selector per speed of the chosen number; the sets edited so far are kept.
        /// </summary>
        private void ShowSelectors()
        {
            // Must come before the controls are disposed, because it reads each selector's set.
            KeepEditedSets();
            flpFunctions.SuspendLayout();
            // The list is copied first, because disposing a control removes it from the Controls
            // collection being enumerated.
            foreach (Control control in flpFunctions.Controls.Cast<Control>().ToList())
                control.Dispose();
            flpFunctions.Controls.Clear();
            mSelectors.Clear();
            for (int speed = 1; speed <= SpeedCount; speed++)
            {
                TTFncSet set;
                // A speed without a stored set starts with an empty TTFncSet.
                if (!mVentilation.FunctionSetList.TryGetValue(speed, out set))
                    set = new TTFncSet();
                mSelectors.Add(speed, FunctionEditorSupport.AddSelector(flpFunctions, TTMultiSpeedFanBase.GetFanSpeedName(speed), set, VENTILATION_FUNCTION, mFormList, null, speed, false));
            }
            flpFunctions.ResumeLayout();
        }

        private void KeepEditedSets()
        {
            foreach (KeyValuePair<int, FncSelector> selector in mSelectors)
                mVentilation.FunctionSetList[selector.Key] = selector.Value.GetTTFncSet();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mVentilation.Name = txbName.Text.Trim();
            mVentilation.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mVentilation.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);
            // The speed count is stored as the selected item's value, cast to FanSupportedSpeeds.
            mVentilation.SupportedFanSpeeds = (FanSupportedSpeeds)SpeedCount;
            // The ventilation holds the sets of its speeds only.
            mVentilation.FunctionSetList.Clear();
            foreach (KeyValuePair<int, FncSelector> selector in mSelectors)
                mVentilation.FunctionSetList[selector.Key] = selector.Value.GetTTFncSet();

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // When editing, the old key is removed before the ventilation is stored under its Load
            // number.
            if (mKey != -1)
                table.ventfncs.Remove(mKey);
            table.ventfncs[mVentilation.Load] = mVentilation;
            FunctionEditorSupport.Finish(mFormList, mVentilation.Load);
            Close();
        }
    }
}
