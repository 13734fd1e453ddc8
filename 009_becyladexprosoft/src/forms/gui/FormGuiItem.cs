/*
 * Copies one GUI item's settings into the dialog's controls and lets the user edit them. On OK it
 * checks the link fields and writes everything back to the same GuiButton object. SetTexts must
 * run before LoadItem, because LoadItem selects entries in the lists that SetTexts fills.
 * Positions and sizes are limited to the GUI's own width and height, and the angle is edited in
 * whole degrees while the item holds radians. Whether the item is a link decides which controls
 * are enabled: the link group for links, the popup rectangle for every other item.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// The properties of an item of a GUI page: its text and where the text stands (none,
    /// above, right, below, left: the runtime's text places), whether it shows and scales its
    /// image, its place, size and angle, read only, password protection, its popup (open when
    /// the page opens, all popups open, place and size), and for a link item (URL group) what it
    /// does: open a web address, go to a page of the GUI, show a camera or open a popup window
    /// with the address. Nothing changes until OK.
    /// </summary>
    public partial class FormGuiItem : Form
    {
        /// <summary>The actions of a link item, in the order of the kind list.</summary>
        private static readonly byte[] LINK_ACTIONS = { 0, (byte)FunctionAction.NextPage, (byte)FunctionAction.VideoLookUpCam, (byte)FunctionAction.PopupWindow };

        private readonly DoipGuiTable mGuiTable;
        private readonly GuiButton mButton;
        private readonly ResourceManager mRsmGui;
        private readonly bool mLink;

        public FormGuiItem(FormMain frmMain, DoipGuiTable guiTable, GuiButton button)
        {
            InitializeComponent();
            mGuiTable = guiTable;
            mButton = button;
            mRsmGui = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(ProsoftNames).Assembly);
            // An item without a function set is never a link.
            mLink = button.mFncSet != null && button.mFncSet.mFnc == (byte)FunctionType.URLActionGroup;
            SetTexts();
            LoadItem();
        }

        private string Res(string key)
        {
            return mRsmGui.GetString(key) ?? key;
        }

        private void SetTexts()
        {
            Text = Res("ITEM_PROPERTIES");
            lblFunction.Text = Res("FUNCTION");
            lblText.Text = Res("ITEM_TEXT");
            lblTextLoc.Text = Res("TEXT_LOCATION");
            chbShowImage.Text = Res("SHOW_IMAGE");
            chbScaleImage.Text = Res("SCALE_IMAGE");
            lblPosition.Text = Res("POSITION");
            lblSize.Text = Res("ITEM_SIZE");
            lblAngle.Text = Res("ANGLE");
            chbReadOnly.Text = Res("READ_ONLY");
            chbProtected.Text = Res("PASSWORD_PROTECTED");
            grbPopup.Text = Res("POPUP");
            chbDefaultOpen.Text = Res("POPUP_DEFAULT_OPEN");
            chbAllDefaultOpen.Text = Res("POPUP_ALL_DEFAULT_OPEN");
            lblPopupPosition.Text = Res("POSITION");
            lblPopupSize.Text = Res("ITEM_SIZE");
            grbLink.Text = Res("LINK");
            lblKind.Text = Res("LINK_KIND");
            lblTarget.Text = Res("LINK_TARGET");
            lblPage.Text = Res("LINK_PAGE");
            btnOk.Text = Res("BTN_OK");
            btnCancel.Text = Res("BTN_CANCEL");
            // Text places 0 to 4 are added in order, so a list index equals the stored text place;
            // Apply relies on this when it saves SelectedIndex directly.
            for (int i = 0; i <= 4; i++)
                cmbTextLoc.Items.Add(new CmbObject(i, Res("TEXT_LOCATION_" + i)));
            // The kind list follows LINK_ACTIONS entry for entry, so a list index picks the
            // matching action. Each label's key ends in the action's number, e.g. LINK_KIND_0 for
            // the first entry.
            for (int i = 0; i < LINK_ACTIONS.Length; i++)
                cmbKind.Items.Add(new CmbObject(LINK_ACTIONS[i], Res("LINK_KIND_" + LINK_ACTIONS[i])));
        }

        private void LoadItem()
        {
            GuiButton b = mButton;
            txtFunction.Text = GetFunctionText();
            txtText.Text = b.ButtonText;
            // A text place outside 0 to 4 shows as the first one.
            cmbTextLoc.SelectedIndex = b.mTextLoc >= 0 && b.mTextLoc <= 4 ? b.mTextLoc : 0;
            chbShowImage.Checked = b.mShowImage;
            chbScaleImage.Checked = b.mScaleImage;
            // The floor of 1 keeps every maximum at or above the minimum of 1 that the width and
            // height fields have, even for a GUI description of size 0.
            int width = Math.Max(mGuiTable.mGuiDescription.mWidth, 1);
            int height = Math.Max(mGuiTable.mGuiDescription.mHeight, 1);
            // The maxima are set before any value, because a NumericUpDown rejects a value outside
            // its range with an exception; Clamp then keeps each value inside the new range.
            nudX.Maximum = width;
            nudY.Maximum = height;
            nudWidth.Maximum = width;
            nudHeight.Maximum = height;
            nudPopupX.Maximum = width;
            nudPopupY.Maximum = height;
            nudPopupWidth.Maximum = width;
            nudPopupHeight.Maximum = height;
            nudX.Value = Clamp(nudX, b.Left);
            nudY.Value = Clamp(nudY, b.Top);
            nudWidth.Value = Clamp(nudWidth, b.Width);
            nudHeight.Value = Clamp(nudHeight, b.Height);
            // Radians become rounded whole degrees below 360. An angle of 2π gives 360.0, rounds
            // to 360 and wraps to 0. A negative angle such as -π/2 gives -90, which Clamp raises
            // to 0, the field's default minimum.
            nudAngle.Value = Clamp(nudAngle, (int)Math.Round(b.mAngle * 180.0 / Math.PI) % 360);
            chbReadOnly.Checked = b.mReadOnly;
            chbProtected.Checked = b.GetProtectionID();
            chbDefaultOpen.Checked = b.mDefaultOpen;
            chbAllDefaultOpen.Checked = b.mAllDefaultOpen;
            Rectangle popup = b.GetDisplayRect();
            nudPopupX.Value = Clamp(nudPopupX, popup.X);
            nudPopupY.Value = Clamp(nudPopupY, popup.Y);
            nudPopupWidth.Value = Clamp(nudPopupWidth, popup.Width);
            nudPopupHeight.Value = Clamp(nudPopupHeight, popup.Height);

            grbLink.Enabled = mLink;
            // Each page's list index equals its index in mPages, and Apply uses that index to pick
            // the target page. An unnamed page shows as the PAGE text plus its number counted from
            // 1. If the item's target page is not in the list, nothing is selected.
            for (int i = 0; i < mGuiTable.mPages.Count; i++)
            {
                GuiPage page = mGuiTable.mPages[i];
                cmbPage.Items.Add(new CmbObject(i, string.IsNullOrEmpty(page.mName) ? Res("PAGE") + " " + (i + 1) : page.mName));
                if (page == b.mPageTarget)
                    cmbPage.SelectedIndex = i;
            }
            if (mLink)
            {
                // An action not found in LINK_ACTIONS shows as the first kind.
                int kind = Array.IndexOf(LINK_ACTIONS, b.mFncSet.Act);
                cmbKind.SelectedIndex = kind < 0 ? 0 : kind;
                txtTarget.Text = b.mTarget ?? "";
            }
            UpdateEnabled();
        }

        private static decimal Clamp(NumericUpDown nud, int value)
        {
            // Example: an item 2000 wide in a GUI 800 wide shows a width of 800.
            return Math.Max(nud.Minimum, Math.Min(nud.Maximum, value));
        }

        /// <summary>What the item runs: the kind of link, the door phone, or the device's name and address.</summary>
        private string GetFunctionText()
        {
            TTFncSet set = mButton.mFncSet;
            if (set == null)
                return "";
            if (mLink)
                return Res("LINK");
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (set.mFnc == (byte)FunctionType.FloorPlan)
            {
                // For a floor plan the load picks a video door phone; a load with no door phone
                // shows the link text.
                if (table.videoDoorPhones.ContainsKey(set.Load))
                    return table.videoDoorPhones[set.Load].Name;
                return Res("LINK");
            }
            string name = table.GetName(set.GetTTAdres());
            string address = table.MakeString(set.mFnc, set.Load, set.mCentrale);
            // A device without a name shows only its address; otherwise the address follows the
            // name in brackets.
            return string.IsNullOrEmpty(name) ? address : name + " (" + address + ")";
        }

        private byte SelectedLinkAction
        {
            // With no kind selected, the first action, 0, is used.
            get { return cmbKind.SelectedIndex < 0 ? (byte)0 : LINK_ACTIONS[cmbKind.SelectedIndex]; }
        }

        private void UpdateEnabled()
        {
            // Go-to-page links pick a page, and every other link kind takes a typed target. The
            // popup rectangle can be edited only for non-link items, the only ones whose popup
            // rectangle Apply writes.
            bool goTo = mLink && SelectedLinkAction == (byte)FunctionAction.NextPage;
            cmbPage.Enabled = goTo;
            txtTarget.Enabled = mLink && !goTo;
            nudPopupX.Enabled = !mLink;
            nudPopupY.Enabled = !mLink;
            nudPopupWidth.Enabled = !mLink;
            nudPopupHeight.Enabled = !mLink;
        }

        private void cmbKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The checks return without closing, so the dialog stays open until the user fills in
            // the missing page or target.
            if (mLink)
            {
                if (SelectedLinkAction == (byte)FunctionAction.NextPage && cmbPage.SelectedIndex < 0)
                {
                    MessageBox.Show(Res("LINK_PAGE_REQUIRED"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (SelectedLinkAction != (byte)FunctionAction.NextPage && txtTarget.Text.Trim().Length == 0)
                {
                    MessageBox.Show(Res("LINK_TARGET_REQUIRED"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Apply runs only on this path; Cancel leaves the item unchanged.
            Apply();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Apply()
        {
            GuiButton b = mButton;
            b.ButtonText = txtText.Text;
            b.mTextLoc = cmbTextLoc.SelectedIndex < 0 ? 0 : cmbTextLoc.SelectedIndex;
            b.mShowImage = chbShowImage.Checked;
            b.mScaleImage = chbScaleImage.Checked;
            // Width and height never go below 1.
            b.Bounds = new Rectangle((int)nudX.Value, (int)nudY.Value, Math.Max((int)nudWidth.Value, 1), Math.Max((int)nudHeight.Value, 1));
            // Degrees back to radians: 90 gives π/2.
            b.mAngle = (double)nudAngle.Value * Math.PI / 180.0;
            b.mReadOnly = chbReadOnly.Checked;
            b.SetProtectionID(chbProtected.Checked);
            b.mDefaultOpen = chbDefaultOpen.Checked;
            b.mAllDefaultOpen = chbAllDefaultOpen.Checked;
            if (!mLink)
                b.SetDisplayRect(new Rectangle((int)nudPopupX.Value, (int)nudPopupY.Value, (int)nudPopupWidth.Value, (int)nudPopupHeight.Value));
            else
            {
                b.mFncSet.Act = SelectedLinkAction;
                if (SelectedLinkAction == (byte)FunctionAction.NextPage)
                {
                    // The index is valid here, because OK refuses a go-to-page link with no page
                    // selected.
                    b.mPageTarget = mGuiTable.mPages[cmbPage.SelectedIndex];
                    // A link keeps either a page or a text target, and the other one is cleared.
                    b.mTarget = "";
                }
                else
                {
                    b.mPageTarget = null;
                    b.mTarget = txtTarget.Text.Trim();
                }
            }
        }
    }
}
