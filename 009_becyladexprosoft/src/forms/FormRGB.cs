/*
 * Builds the editor for one RGB dimmer. The constructor either makes a new dimmer numbered with
 * the table's next free address on the active central unit, or works on a clone of the stored one.
 * It fills the name, room and icon controls and adds three function selectors, keeping them in
 * fields. On OK the name is checked, every control is read back into the dimmer, and the dimmer
 * replaces its table entry before Finish is called with its key.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits an RGB dimmer (217) of its own: name, room, icon and the red,
    /// green and blue dimmer sets. An RGB dimmer that belongs to a DALI dimmer is edited with its
    /// output, not here. The edit is made on a copy, which OK stores in the RGB table under its
    /// key (central unit and number).
    /// </summary>
    public partial class FormRGB : Form
    {
        private const int RGB_FUNCTION = 217;

        private readonly FormList mFormList;
        private readonly int mKey;
        private readonly TTRGBDimmer mDimmer;
        private readonly FncSelector mRed;
        private readonly FncSelector mGreen;
        private readonly FncSelector mBlue;

        public FormRGB(int key, FormList formList)
        {
            InitializeComponent();
            mFormList = formList;
            mKey = key;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // A key of -1 means a new dimmer, named from the function's short name plus its
            // number.
            if (key == -1)
            {
                byte cen = formList.FrmMain.ActiveCentrale.Nr;
                short nr = table.GetNextFunctionAdress(RGB_FUNCTION, cen, false);
                mDimmer = new TTRGBDimmer(new ShortNames().FncShort[RGB_FUNCTION].Trim() + " " + nr, nr, cen);
            }
            else
            {
                // The "as" cast gives null for an entry that is not a TTRGBDimmer, and such an
                // entry is refused.
                TTRGBDimmer stored = table.rgbDimmers[key] as TTRGBDimmer;
                if (stored == null)
                    throw new NotSupportedException("This RGB dimmer is edited with its output.");
                // Edits go to the clone, so closing with Cancel leaves the stored dimmer as it
                // was.
                mDimmer = (TTRGBDimmer)stored.Clone();
            }

            txbName.Text = mDimmer.Name;
            FunctionEditorSupport.FillRooms(cmbRoom, table, mDimmer.Room);
            FunctionEditorSupport.FillIcons(cmbIcon, table, mDimmer.Icon);
            // The selectors are kept in fields because OK reads their sets back from them.
            mRed = FunctionEditorSupport.AddSelector(flpFunctions, "Red", mDimmer.Rood, RGB_FUNCTION, formList, null, 0, false);
            mGreen = FunctionEditorSupport.AddSelector(flpFunctions, "Green", mDimmer.Groen, RGB_FUNCTION, formList, null, 1, false);
            mBlue = FunctionEditorSupport.AddSelector(flpFunctions, "Blue", mDimmer.Blauw, RGB_FUNCTION, formList, null, 2, false);

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name stops the save before anything in the dimmer is
            // changed.
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mDimmer.Name = txbName.Text.Trim();
            mDimmer.Room = FunctionEditorSupport.GetSelected(cmbRoom, 0);
            mDimmer.Icon = FunctionEditorSupport.GetSelected(cmbIcon, 0);
            mDimmer.Rood = mRed.GetTTFncSet();
            mDimmer.Groen = mGreen.GetTTFncSet();
            mDimmer.Blauw = mBlue.GetTTFncSet();

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // The old entry is removed first because the key from GetHashCode may differ after the
            // edit, which would otherwise leave both entries in the table.
            if (mKey != -1)
                table.rgbDimmers.Remove(mKey);
            table.rgbDimmers[mDimmer.GetHashCode()] = mDimmer;
            // Finish gets the same key the dimmer was just stored under.
            FunctionEditorSupport.Finish(mFormList, mDimmer.GetHashCode());
            Close();
        }
    }
}
