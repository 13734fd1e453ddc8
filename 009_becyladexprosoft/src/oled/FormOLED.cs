/*
 * Copies the panel's OLED table and then lets page and key selections load text boxes and combo
 * boxes that write straight into that copy. A shared mInit flag is raised whenever the code itself
 * sets a control, so the change handlers skip writing back values that were just loaded. Every
 * edit invalidates pnlPage, whose Paint handler redraws the page from the copy. Clicks on the
 * panel map back to a key through the same KeyBounds geometry. Only btnOK_Click hands the copy and
 * the ticked display rows to the interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.oledtable.oledtable;
using be.cyladex.prosoft.forms;

namespace be.cyladex.prosoft.oled
{
    /// <summary>
    /// Edits the display side of an AURUS OLED panel: the names of its four pages and, per key of
    /// a page, the icon, the two text lines (8 characters each, as the panel shows them) and the
    /// arrow; and the sensor zones and audio zones its sensor and audio pages go through (the
    /// interface's display lists). A picture of the page shows the keys as the panel lays them out
    /// (two columns of four upright, four columns of two rotated), coupled keys as one; a click
    /// selects a key. The form works on copies; OK puts them in the interface, Cancel drops them.
    /// The main window is the one the panel's project is open in; the editor needs nothing of it.
    /// </summary>
    public partial class FormOLED : Form
    {
        /// <summary>
        /// Buttons in the interface are numbered across pages as page * KEYS_PER_PAGE + key.
        /// </summary>
        private const int KEYS_PER_PAGE = 8;
        /// <summary>
        /// Applied as MaxLength to the page name and to both text lines.
        /// </summary>
        private const int MAX_TEXT = 8;

        /// <summary>
        /// Read for its display lists and buttons; written only in btnOK_Click.
        /// </summary>
        private readonly AURUS_OLED_Interface mInterface;
        /// <summary>
        /// Working copy that every page and key edit goes into.
        /// </summary>
        private readonly OLEDTable mTable;
        /// <summary>
        /// Their keys fill the display lists, and ZoneText looks up audio zones by key.
        /// </summary>
        private readonly TTDeviceList<int, TTSensor> mSensors;
        private readonly TTDeviceList<int, TTAudioZone> mAudioZones;
        /// <summary>
        /// Index of the shown page in mTable.mPages. mKey never rests on the second half of a
        /// coupled pair while SelectKey finds its first half.
        /// </summary>
        private int mPage = 0;
        private int mKey = 0;
        /// <summary>
        /// Set while code fills controls, so their change handlers leave the copy alone.
        /// </summary>
        private bool mInit = false;

        public FormOLED(FormMain frmMain, AURUS_OLED_Interface oledInterface, TTDeviceList<int, TTSensor> sensors, TTDeviceList<int, TTAudioZone> audiozones, int page)
        {
            InitializeComponent();
            mInterface = oledInterface;
            // The clone keeps edits off the interface's table until OK. With no table, the copy
            // starts from a new OLEDTable.
            mTable = (OLEDTable)(oledInterface.mOledTable ?? new OLEDTable()).Clone();
            mSensors = sensors;
            mAudioZones = audiozones;
            Text = oledInterface.Name;
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);
            txbPageName.MaxLength = MAX_TEXT;
            txbText1.MaxLength = MAX_TEXT;
            txbText2.MaxLength = MAX_TEXT;

            // mInit stays set while the lists are filled, so any change events they raise are
            // ignored.
            mInit = true;
            FillIcons();
            FillArrows();
            FillDisplayLists();
            for (int i = 0; i < mTable.mPages.Length; i++)
                cmbPage.Items.Add(PageText(i));
            mInit = false;
            // Setting SelectedIndex after mInit is cleared loads the first page and key through
            // cmbPage_SelectedIndexChanged. The requested page is clamped: with four pages, -1
            // gives page 0 and 7 gives page 3.
            cmbPage.SelectedIndex = Math.Min(Math.Max(page, 0), mTable.mPages.Length - 1);
        }

        /// <summary>
        /// Read fresh on each use, so these follow mPage and mKey.
        /// </summary>
        private OLEDPage Page
        {
            get { return mTable.mPages[mPage]; }
        }

        private OLEDButton SelectedButton
        {
            get { return Page.mButtons[mKey]; }
        }

        /// <summary>
        /// One-based number and name, e.g. index 0 named Hall gives "1: Hall".
        /// </summary>
        private string PageText(int index)
        {
            return (index + 1) + ": " + mTable.mPages[index].mName;
        }

        #region lists

        /// <summary>
        /// The empty first entry stands for no icon. SelectKey falls back to it when a key's image
        /// name is not listed.
        /// </summary>
        private void FillIcons()
        {
            cmbIcon.Items.Clear();
            cmbIcon.Items.Add("");
            foreach (string name in OLEDLibrary.mOledIcons.Keys)
                cmbIcon.Items.Add(name);
        }

        /// <summary>
        /// Arrows come from the pairs for the table's orientation. A name returned more than once
        /// is added once.
        /// </summary>
        private void FillArrows()
        {
            cmbArrow.Items.Clear();
            cmbArrow.Items.Add("");
            foreach (OLEDArrow arrow in OLEDLibrary.GetPairedArrows(mTable.getVertical()))
            {
                if (!cmbArrow.Items.Contains(arrow.mName))
                    cmbArrow.Items.Add(arrow.mName);
            }
        }

        /// <summary>
        /// The display lists: first the zones listed, in their order, then the other zones of the
        /// working copies, unticked.
        /// </summary>
        private void FillDisplayLists()
        {
            // 20 takes the sensor branch in ZoneText; any other code is treated as an audio zone.
            FillDisplayList(clbSensors, mInterface.mSensorDisplayInfo, mSensors.Keys, 20);
            FillDisplayList(clbAudio, mInterface.mAudioDisplayInfo, mAudioZones.Keys, 31);
        }

        /// <summary>
        /// Info entries whose key is not in keys, or that repeat an earlier entry, are dropped.
        /// With info [3 ticked, 9, 3] and keys [1, 3, 5], the list reads 3 ticked, then 1 and 5
        /// unticked.
        /// </summary>
        private void FillDisplayList(CheckedListBox list, List<LcdInfo> info, IList<int> keys, int fnc)
        {
            list.Items.Clear();
            List<int> listed = new List<int>();
            if (info != null)
            {
                foreach (LcdInfo entry in info)
                {
                    if (!keys.Contains(entry.mKey) || listed.Contains(entry.mKey))
                        continue;
                    listed.Add(entry.mKey);
                    list.Items.Add(new CmbObject(entry.mKey, ZoneText(fnc, entry.mKey)), entry.mVisible);
                }
            }
            foreach (int key in keys)
            {
                if (!listed.Contains(key))
                    list.Items.Add(new CmbObject(key, ZoneText(fnc, key)), false);
            }
        }

        /// <summary>
        /// Sensors are labelled from their key alone, and audio zones from their Load and Centrale.
        /// An audio key must therefore be in mAudioZones, which holds for keys taken from it.
        /// </summary>
        private string ZoneText(int fnc, int key)
        {
            if (fnc == 20)
                return WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(fnc, key);
            TTAudioZone zone = mAudioZones[key];
            return WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(fnc, zone.Load, zone.Centrale);
        }

        /// <summary>
        /// Only ticked rows are kept, in list order and marked visible. Unticked zones leave the
        /// saved list and come back unticked through FillDisplayList.
        /// </summary>
        private static List<LcdInfo> ReadDisplayList(CheckedListBox list)
        {
            List<LcdInfo> result = new List<LcdInfo>();
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (list.GetItemChecked(i))
                    result.Add(new LcdInfo(((CmbObject)list.Items[i]).Index, true));
            }
            return result;
        }

        #endregion lists

        #region page and key

        /// <summary>
        /// A page change resets the key to 0. The name is loaded under mInit so
        /// txbPageName_TextChanged does not rewrite the page and its combo item.
        /// </summary>
        private void cmbPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit || cmbPage.SelectedIndex < 0)
                return;
            mPage = cmbPage.SelectedIndex;
            mInit = true;
            txbPageName.Text = Page.mName;
            mInit = false;
            SelectKey(0);
        }

        /// <summary>
        /// mInit is set around the item replacement, so any selection event it raises is ignored.
        /// </summary>
        private void txbPageName_TextChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            Page.mName = txbPageName.Text;
            mInit = true;
            cmbPage.Items[mPage] = PageText(mPage);
            mInit = false;
        }

        /// <summary>
        /// Selects the key; the second half of a coupled pair selects the pair's first half.
        /// </summary>
        private void SelectKey(int key)
        {
            // Each key's coupled button is compared with this slave, and the matching key becomes
            // the selection. If none matches, the slave itself stays selected.
            if (Page.mButtons[key].mCoupled == OLEDButton.COUPLE_SLAVE)
            {
                for (int i = 0; i < KEYS_PER_PAGE; i++)
                {
                    if (mTable.getCoupledButton(mPage, i) == Page.mButtons[key])
                        key = i;
                }
            }
            mKey = key;
            mInit = true;
            // mText holds zero, one or two lines; a missing line shows as empty.
            txbText1.Text = SelectedButton.mText.Count > 0 ? SelectedButton.mText[0] : "";
            txbText2.Text = SelectedButton.mText.Count > 1 ? SelectedButton.mText[1] : "";
            // IndexOf gives -1 for a name not in the list, and Math.Max turns that into the empty
            // entry.
            cmbIcon.SelectedIndex = Math.Max(0, cmbIcon.Items.IndexOf(SelectedButton.mImageName ?? ""));
            cmbArrow.SelectedIndex = Math.Max(0, cmbArrow.Items.IndexOf(SelectedButton.mArrowName ?? ""));
            mInit = false;
            grbKey.Text = "Key " + (mKey + 1);
            // Page index 1, key index 3 is interface button 1 * 8 + 3 = 11.
            lblFunction.Text = GetFunctionText(mPage * KEYS_PER_PAGE + mKey);
            pnlPage.Invalidate();
        }

        /// <summary>
        /// What the key does: the names of its short and long press functions.
        /// </summary>
        private string GetFunctionText(int key)
        {
            // The short press set comes first, then the long one. Sets missing or with mFnc 0 are
            // skipped, and an unnamed set is described by MakeString. Two sets named A and B give
            // "A / B"; none gives "".
            TTButton button = mInterface.GetButtonAtIndex(key);
            if (button == null)
                return "";
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            List<string> texts = new List<string>();
            foreach (TTFncSet set in new TTFncSet[] { button.getSFncSet(), button.getLFncSet() })
            {
                if (set == null || set.mFnc == 0)
                    continue;
                string name = table.GetName(set);
                texts.Add(string.IsNullOrEmpty(name) ? table.MakeString(set.mFnc, set.Load, true, set.mCentrale) : name);
            }
            return string.Join(" / ", texts.ToArray());
        }

        private void txbText_TextChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            // Lines are rebuilt from both boxes. An empty first box with a filled second keeps an
            // empty first line, so the second text stays second: "" and "ON" give ["", "ON"], and
            // "A" and "" give ["A"].
            SelectedButton.mText.Clear();
            if (txbText1.Text != "" || txbText2.Text != "")
                SelectedButton.mText.Add(txbText1.Text);
            if (txbText2.Text != "")
                SelectedButton.mText.Add(txbText2.Text);
            pnlPage.Invalidate();
        }

        private void cmbIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            SelectedButton.setImage((string)cmbIcon.SelectedItem);
            pnlPage.Invalidate();
        }

        private void cmbArrow_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            SelectedButton.mArrowName = (string)cmbArrow.SelectedItem;
            pnlPage.Invalidate();
        }

        /// <summary>
        /// A black square of the row height minus 2 holds the icon's on image, and the name
        /// follows. Rows without an image skip the square but keep the gap, so names line up.
        /// </summary>
        private void cmbIcon_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                string name = (string)cmbIcon.Items[e.Index];
                int x = e.Bounds.X + 2;
                if (name != "" && OLEDLibrary.mOledIcons.ContainsKey(name) && OLEDLibrary.mOledIcons[name].mOnImage != null)
                {
                    e.Graphics.FillRectangle(Brushes.Black, x, e.Bounds.Y + 1, e.Bounds.Height - 2, e.Bounds.Height - 2);
                    e.Graphics.DrawImage(OLEDLibrary.mOledIcons[name].mOnImage, x, e.Bounds.Y + 1, e.Bounds.Height - 2, e.Bounds.Height - 2);
                }
                x += e.Bounds.Height + 2;
                TextRenderer.DrawText(e.Graphics, name, e.Font, new Point(x, e.Bounds.Y + 2), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        #endregion page and key

        #region picture of the page

        /// <summary>
        /// Column and row of key i: two columns upright, four rotated.
        /// </summary>
        private Point Cell(int i)
        {
            // Row-major: key 5 is column 1, row 2 with two columns, and column 1, row 1 with four.
            int columns = Page.getVertical() ? 2 : 4;
            return new Point(i % columns, i / columns);
        }

        private Rectangle KeyBounds(int i)
        {
            int columns = Page.getVertical() ? 2 : 4;
            int rows = KEYS_PER_PAGE / columns;
            // A 5-pixel margin surrounds the grid. An upright 410 by 210 panel gives cells 200 by
            // 50.
            int width = (pnlPage.ClientSize.Width - 10) / columns;
            int height = (pnlPage.ClientSize.Height - 10) / rows;
            Point cell = Cell(i);
            Rectangle bounds = new Rectangle(5 + cell.X * width, 5 + cell.Y * height, width, height);
            OLEDButton button = Page.mButtons[i];
            // A coupled first half also spans its partner's cell, to the right or below. The slave
            // partner is neither drawn nor hit-tested.
            if (button.mCoupled == OLEDButton.COUPLE_RIGHT)
                bounds.Width *= 2;
            else if (button.mCoupled == OLEDButton.COUPLE_BELOW)
                bounds.Height *= 2;
            return bounds;
        }

        private void pnlPage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Keys are drawn 3 pixels inside their cell. The selected key gets a 2-pixel yellow
            // frame and the others a thin grey one.
            g.Clear(Color.Black);
            for (int i = 0; i < KEYS_PER_PAGE; i++)
            {
                OLEDButton button = Page.mButtons[i];
                if (button.mCoupled == OLEDButton.COUPLE_SLAVE)
                    continue;
                Rectangle bounds = KeyBounds(i);
                bounds.Inflate(-3, -3);
                using (Pen pen = new Pen(i == mKey ? Color.Yellow : Color.DimGray, i == mKey ? 2 : 1))
                    g.DrawRectangle(pen, bounds);
                DrawKey(g, bounds, button);
            }
        }

        private void DrawKey(Graphics g, Rectangle bounds, OLEDButton button)
        {
            Image[] arrows = button.getArrows();
            if (arrows != null)
            {
                // The key's own arrow on its first half, the counterpart on the other.
                DrawCentered(g, arrows[0], new Rectangle(bounds.X, bounds.Y, bounds.Width / 4, bounds.Height));
                DrawCentered(g, arrows[1], new Rectangle(bounds.Right - bounds.Width / 4, bounds.Y, bounds.Width / 4, bounds.Height));
            }
            // The icon is centred at the top at its own height, capped at half the key height.
            // Text follows below it, or starts 4 pixels down when there is no icon.
            Image image = button.getImage();
            int textTop = bounds.Y + 4;
            if (image != null)
            {
                int size = Math.Min(image.Height, bounds.Height / 2);
                Rectangle imageBounds = new Rectangle(bounds.X + (bounds.Width - size) / 2, bounds.Y + 4, size, size);
                g.DrawImage(image, imageBounds);
                textTop = imageBounds.Bottom + 2;
            }
            // One line of the form's font per text line, centred and cut with an ellipsis when too
            // wide.
            foreach (string line in button.mText)
            {
                Rectangle textBounds = new Rectangle(bounds.X, textTop, bounds.Width, Font.Height);
                TextRenderer.DrawText(g, line, Font, textBounds, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                textTop += Font.Height;
            }
        }

        private static void DrawCentered(Graphics g, Image image, Rectangle area)
        {
            if (image == null)
                return;
            // An image larger than the area is squeezed to fit, each axis on its own. A smaller
            // one keeps its size and is centred.
            int width = Math.Min(image.Width, area.Width);
            int height = Math.Min(image.Height, area.Height);
            g.DrawImage(image, area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
        }

        private void pnlPage_MouseClick(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < KEYS_PER_PAGE; i++)
            {
                // The first non-slave key whose full cell holds the point wins, inset included.
                // Clicks in the outer margin select nothing.
                if (Page.mButtons[i].mCoupled != OLEDButton.COUPLE_SLAVE && KeyBounds(i).Contains(e.Location))
                {
                    SelectKey(i);
                    return;
                }
            }
        }

        private void pnlPage_Resize(object sender, EventArgs e)
        {
            // Cell sizes follow the panel size, so a resize needs a full redraw.
            pnlPage.Invalidate();
        }

        #endregion picture of the page

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The working copy itself is handed over. The display lists are rebuilt from ticked
            // rows only.
            mInterface.mOledTable = mTable;
            mInterface.mSensorDisplayInfo = ReadDisplayList(clbSensors);
            mInterface.mAudioDisplayInfo = ReadDisplayList(clbAudio);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
