/*
 * Edits one general mood through a dialog built partly at run time. The constructor picks a new
 * number or clones the mood, fills name, room and icon, then adds a level grid with one row per
 * named output and five function selectors to the scrolling panel. Each row carries its output in
 * Tag, and LevelText and LevelValue turn stored levels into cell text and back. OK commits the
 * grid edit, reads every row and selector into the mood and then replaces the table entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// Makes (key -1) or edits a general mood (10): name, room, icon, a level for each named
    /// relay and dimmer of the central units ("not used" leaves the output as it is; a relay is
    /// off (0) or on (100), a dimmer 0 to 100 %), and five more function sets. The edit is made
    /// on a copy, which OK stores in the general mood table under its number.
    /// </summary>
    public partial class FormGMD : Form
    {
        private const int GENERAL_MOOD_FUNCTION = 10;
        /// <summary>
        /// Number of selectors created; OK writes back as many as mSelectors holds, so both loops
        /// stay in step.
        /// </summary>
        private const int EXTRA_FUNCTION_COUNT = 5;
        /// <summary>
        /// Level stored for a relay set to On; Off is stored as 0.
        /// </summary>
        private const int RELAY_ON = 100;
        /// <summary>
        /// Dimmer choices run from 0 to 100 in these steps, giving 21 items after the not-used
        /// entry.
        /// </summary>
        private const int LEVEL_STEP = 5;
        private const string NOT_USED = "-";

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTGeneralMood mMood;
        private readonly DataGridView dtgLevels;
        /// <summary>
        /// Selector i edits extra function set i of the mood, both when loading and when saving.
        /// </summary>
        private readonly List<FncSelector> mSelectors = new List<FncSelector>();

        public FormGMD(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                byte cen = formList.FrmMain.ActiveCentrale.Nr;
                short nr = table.GetNextFunctionAdress(GENERAL_MOOD_FUNCTION, cen, false);
                // New moods get the next free general mood number on the active central unit and a
                // default name of the function's short name plus that number.
                mMood = new TTGeneralMood(new ShortNames().FncShort[GENERAL_MOOD_FUNCTION].Trim() + " " + nr, cen, nr, false);
            }
            else
                mMood = (TTGeneralMood)table.generalmoods[key].Clone();

            txbName.Text = mMood.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mMood.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mMood.Icon);

            dtgLevels = CreateLevelGrid();
            // Controls flow top-down, so this label sits above the grid and the five selectors
            // follow below it.
            flpFunctions.Controls.Add(new Label { Text = "Levels of the outputs", Size = new Size(520, 16), Margin = new Padding(3, 6, 3, 0) });
            flpFunctions.Controls.Add(dtgLevels);
            FillLevels(table);
            for (int i = 0; i < EXTRA_FUNCTION_COUNT; i++)
                mSelectors.Add(FunctionEditorSupport.AddSelector(flpFunctions, "Function " + (i + 1), mMood.GetExtFncs(i), GENERAL_MOOD_FUNCTION, formList, null, i, false));

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// EditOnEnter opens a level drop-down as soon as its cell is entered; the column name
        /// "level" is what OK uses to read each row.
        /// </summary>
        private static DataGridView CreateLevelGrid()
        {
            DataGridView grid = new DataGridView
            {
                Size = new Size(520, 240),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                EditMode = DataGridViewEditMode.EditOnEnter
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "output", HeaderText = "Output", ReadOnly = true, FillWeight = 70 });
            grid.Columns.Add(new DataGridViewComboBoxColumn { Name = "level", HeaderText = "Level", FillWeight = 30, DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton });
            return grid;
        }

        /// <summary>
        /// One row per named relay and dimmer of each central unit; the row's Tag is its
        /// function set (function, load, central unit).
        /// </summary>
        private void FillLevels(DoipTable table)
        {
            foreach (CentralUnit centralUnit in table.Centrales.Values)
            {
                int cen = centralUnit.Nr;
                // Outputs are numbered from 1 up to and including the table's maximum; an output
                // with an empty name gets no row, so OK never reads or changes its stored level.
                for (int i = 1; i <= table.GetMaxRelais(); i++)
                {
                    string name = table.GetName((int)KindMapping.Relays, i, cen);
                    if (name != "")
                        AddRow(table, (byte)KindMapping.Relays, i, cen, name, mMood.GetRlvl(i, cen));
                }
                for (int i = 1; i <= table.GetMaxDimmer(); i++)
                {
                    string name = table.GetName((int)KindMapping.Dimmers, i, cen);
                    if (name != "")
                        AddRow(table, (byte)KindMapping.Dimmers, i, cen, name, mMood.GetDlvl(i, cen));
                }
            }
        }

        private void AddRow(DoipTable table, byte fnc, int load, int cen, string name, int level)
        {
            DataGridViewComboBoxCell levelCell = new DataGridViewComboBoxCell();
            levelCell.Items.Add(NOT_USED);
            if (fnc == (byte)KindMapping.Relays)
            {
                levelCell.Items.Add("Off");
                levelCell.Items.Add("On");
            }
            else
            {
                for (int i = 0; i <= 100; i += LEVEL_STEP)
                    levelCell.Items.Add(i + "%");
                // A stored dimmer level off the 5 % grid, such as 37, gets its own item "37%", so
                // the value set below matches an item in the list.
                if (level != (int)TTGeneralMood.Levels.NotUsed && level % LEVEL_STEP != 0 && level <= 100)
                    levelCell.Items.Add(level + "%");
            }
            levelCell.Value = LevelText(fnc, level);

            DataGridViewRow row = new DataGridViewRow();
            row.Cells.Add(new DataGridViewTextBoxCell { Value = table.MakeString(fnc, load, true, cen) });
            row.Cells.Add(levelCell);
            // OK reads this Tag back to know which output and central unit the chosen level
            // belongs to.
            row.Tag = new TTFncSet(fnc, (short)load, (byte)cen);
            dtgLevels.Rows.Add(row);
        }

        private static string LevelText(byte fnc, int level)
        {
            if (level == (int)TTGeneralMood.Levels.NotUsed)
                return NOT_USED;
            // Any nonzero relay level shows as On, so a stored 50 appears as On and is saved back
            // as 100.
            if (fnc == (byte)KindMapping.Relays)
                return level == 0 ? "Off" : "On";
            return level + "%";
        }

        private static byte LevelValue(byte fnc, string text)
        {
            // A cell value that is not a string reaches here as null and counts as not used.
            if (text == null || text == NOT_USED)
                return (byte)TTGeneralMood.Levels.NotUsed;
            if (fnc == (byte)KindMapping.Relays)
                return (byte)(text == "Off" ? 0 : RELAY_ON);
            // Dimmer text such as "35%" becomes 35 once the percent sign is stripped.
            return byte.Parse(text.TrimEnd('%'));
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            // Commits the cell still in edit mode; without it the last drop-down change would not
            // yet be in its Value when the rows are read.
            dtgLevels.EndEdit();
            mMood.Name = txbName.Text.Trim();
            mMood.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mMood.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);
            foreach (DataGridViewRow row in dtgLevels.Rows)
            {
                TTFncSet output = (TTFncSet)row.Tag;
                byte level = LevelValue(output.mFnc, row.Cells["level"].Value as string);
                if (output.mFnc == (byte)KindMapping.Relays)
                    mMood.SetRlvl(output.Load, level, output.mCentrale);
                else
                    mMood.SetDlvl(output.Load, level, output.mCentrale);
            }
            for (int i = 0; i < mSelectors.Count; i++)
                mMood.SetExtFncs(i, mSelectors[i].GetTTFncSet());

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // Removing the old key first leaves the mood stored only under its own Load number; a
            // new mood is stored without any removal.
            if (mKey != -1)
                table.generalmoods.Remove(mKey);
            table.generalmoods[mMood.Load] = mMood;
            FunctionEditorSupport.Finish(mFormList, mMood.Load);
            Close();
        }
    }
}
