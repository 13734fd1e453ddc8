/*
 * Loads a message from the workspace's DoipTable, or builds a new one for function 54, and edits a
 * copy of it in the controls. The table only changes when OK is pressed. OK writes the control
 * values back into the copy and stores it in table.messages under its Load value. ShowType enables
 * the controls that fit the chosen type. GetDisplayName labels each display entry. Cancel closes
 * the form and leaves the table as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits a message (54): a user defined alarm (two texts, beeps, the
    /// interfaces and GUIs with a display that show it) or a data link output (a text, a second
    /// text that may span lines, the e-mail addresses it is sent to). The edit is made on a copy,
    /// which OK stores in the message table under its number.
    /// </summary>
    public partial class FormMessage : Form
    {
        private const int MESSAGE_FUNCTION = 54;

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTMessage mMessage;

        /// <summary>
        /// A key of -1 makes a new message; any other key must already be in table.messages.
        /// </summary>
        public FormMessage(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (key == -1)
            {
                // The new message gets the next free address for function 54 on the active
                // centrale, and its name is the trimmed short function name, a space and that
                // number.
                short nr = table.GetNextFunctionAdress(MESSAGE_FUNCTION, formList.FrmMain.ActiveCentrale.Nr, false);
                mMessage = new TTMessage(new ShortNames().FncShort[MESSAGE_FUNCTION].Trim() + " " + nr, nr);
                mMessage.mMessageType = (byte)MessageType.UserDefinedAlarm;
            }
            else
                mMessage = (TTMessage)table.messages[key].Clone();
            // The display list follows the interfaces and GUIs the table has now.
            mMessage.CheckLcdInfo(table.InputInterfaces, table.guis, key == -1);

            txbName.Text = mMessage.Name;
            cmbType.Items.Add(new CmbObject((int)MessageType.UserDefinedAlarm, "User defined alarm"));
            cmbType.Items.Add(new CmbObject((int)MessageType.DataLinkOutput, "Data link output"));
            FunctionEditorSupport.Select(cmbType, mMessage.mMessageType);
            // A stored type that matches neither item falls back to the first item, the user
            // defined alarm.
            if (cmbType.SelectedIndex == -1)
                cmbType.SelectedIndex = 0;
            txbText1.Text = mMessage.GetText1();
            txbText2.Text = mMessage.GetText2();
            // Clamps the stored beeps to 0..255, so a stored 300 shows as 255.
            nudBeeps.Value = Math.Max(nudBeeps.Minimum, Math.Min(nudBeeps.Maximum, mMessage.GetBeeps()));
            foreach (LcdInfo display in mMessage.mInterfaces.Values)
                clbDisplays.Items.Add(new CmbObject(display.mKey, GetDisplayName(table, display.mKey)), display.mVisible);
            txbEMail.Lines = mMessage.mEMailAdressen.ToArray();
            // The handler is attached after the first selection, so the explicit ShowType call
            // sets the initial state.
            cmbType.SelectedIndexChanged += (sender, e) => ShowType();
            ShowType();

            AcceptButton = okCancelPanel1.OKButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        private static string GetDisplayName(DoipTable table, int key)
        {
            InputInterface inputInterface;
            // Input interfaces are searched before GUIs; a key found in neither shows as the plain
            // number.
            if (table.InputInterfaces.TryGetValue(key, out inputInterface))
                return inputInterface.Address.ToString(true) + " " + inputInterface.Name;
            DoipGuiTable gui;
            if (table.guis.TryGetValue(key, out gui))
                return "GUI " + gui.GetName();
            return key.ToString();
        }

        /// <summary>
        /// A data link output has no beeps and no displays, but e-mail addresses.
        /// </summary>
        private void ShowType()
        {
            // When nothing is selected, GetSelected returns the alarm default, so the form treats
            // the message as an alarm.
            bool alarm = FunctionEditorSupport.GetSelected(cmbType, (int)MessageType.UserDefinedAlarm) == (int)MessageType.UserDefinedAlarm;
            lblBeeps.Enabled = nudBeeps.Enabled = alarm;
            lblDisplays.Enabled = clbDisplays.Enabled = alarm;
            lblEMail.Enabled = txbEMail.Enabled = !alarm;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name keeps the form open and sets focus back on the name
            // box.
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mMessage.Name = txbName.Text.Trim();
            // Values in disabled controls are still saved, whichever type is chosen.
            mMessage.mMessageType = (byte)FunctionEditorSupport.GetSelected(cmbType, (int)MessageType.UserDefinedAlarm);
            mMessage.SetText1(txbText1.Text);
            mMessage.SetText2(txbText2.Text);
            mMessage.SetBeeps((int)nudBeeps.Value);
            for (int i = 0; i < clbDisplays.Items.Count; i++)
            {
                int displayKey = ((CmbObject)clbDisplays.Items[i]).Index;
                // Every key in the list came from mInterfaces, so this lookup finds an entry.
                mMessage.mInterfaces[displayKey].mVisible = clbDisplays.GetItemChecked(i);
            }
            mMessage.mEMailAdressen.Clear();
            // Lines are trimmed and blank ones are dropped, so " x ", "" and "y" store two
            // addresses, "x" and "y".
            mMessage.mEMailAdressen.AddRange(txbEMail.Lines.Select(line => line.Trim()).Where(line => line.Length > 0));

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // The old entry is removed first, so the message is never kept under two keys when
            // Load differs from mKey.
            if (mKey != -1)
                table.messages.Remove(mKey);
            table.messages[mMessage.Load] = mMessage;
            FunctionEditorSupport.Finish(mFormList, mMessage.Load);
            Close();
        }
    }
}
