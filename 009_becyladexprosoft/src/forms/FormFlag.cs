/*
 * Edits one flag through a dialog. The constructor either takes the next free flag number on the
 * active central unit and builds a default flag, or clones the table entry under key, then loads
 * name, room and icon into the controls and wires OK and Cancel. OK checks the name, writes the
 * controls back into the flag and only then touches the table, while Cancel just closes.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits a flag (function 15): its name, room and icon. The edit is made on
    /// a copy, which OK stores in the flag table under its number.
    /// </summary>
    public partial class FormFlag : Form
    {
        private const int FLAG_FUNCTION = 15;

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTFlag mFlag;

        public FormFlag(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                // The number comes from the table for function 15 on the active central unit, and
                // the default name is the trimmed short name of that function, a space and the
                // number, so number 4 gives that short name followed by " 4".
                short nr = table.GetNextFunctionAdress(FLAG_FUNCTION, formList.FrmMain.ActiveCentrale.Nr, false);
                mFlag = new TTFlag(new ShortNames().FncShort[FLAG_FUNCTION].Trim() + " " + nr, nr);
            }
            else
                mFlag = (TTFlag)table.flags[key].Clone();

            txbName.Text = mFlag.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mFlag.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mFlag.Icon);

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name stops here, with the form still open and nothing
            // written to the table.
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mFlag.Name = txbName.Text.Trim();
            mFlag.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mFlag.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (mKey == -1)
                table.flags.Add(mFlag.Load, mFlag);
            else
                table.flags[mKey] = mFlag;
            // The flag's number is passed on, whichever branch stored it.
            FunctionEditorSupport.Finish(mFormList, mFlag.Load);
            Close();
        }
    }
}
