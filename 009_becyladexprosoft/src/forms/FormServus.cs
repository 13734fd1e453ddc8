/*
 * Lets the user edit a working copy of one Servus entry through two linked checked lists.
 * Selecting a room line refills the device list for that room. Ticking, unticking or moving a
 * device writes the whole device list straight back into the room's category lists. Room ticks and
 * moves change the copy's room list in place. mInit must be true when the form loads; otherwise
 * mServus stays null and every handler does nothing. OK is the only step that replaces the table
 * entry and marks the workspace unsaved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using NBTTABLE;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Edits what a Servus panel (the servus table of the interface with key mKey) shows: which
    /// rooms, in which order, and per room which devices in which order. A device goes in the list
    /// of its category as FormMain's servus search reads them: 0 lights (icon 2), 1 motors (icons 6
    /// and 8), 2 the sensor zones of the room, 4 devices (icon 1), 5 moods (icon 7), 7 the audio
    /// zone of the room. An unticked room or device stays in its list with option bit 0 set
    /// (hidden); a device of the room that is not listed yet is offered unticked and joins the
    /// list when ticked. Set mInit before showing: the form then brings the panel's lists in line
    /// with the rooms of the table (Servus.CheckServusList) and fills itself; handlers ignore the
    /// changes that filling makes. The form works on a copy; OK puts it in the table.
    /// </summary>
    public partial class FormServus : Form
    {
        /// <summary>
        /// A room line counts as a room only when its fnc equals this; its load is then the room
        /// number.
        /// </summary>
        private const int FNC_ROOM = 101;
        private const int FNC_SENSOR = 20;
        private const int FNC_AUDIO_ZONE = 31;
        /// <summary>
        /// Only option bit 0 is set or cleared here; the other option bits are kept as they are.
        /// </summary>
        private const int HIDDEN = 1;
        /// <summary>
        /// First index of mServus.icons; FillItems reads these lists and StoreItems clears and
        /// rewrites them, so category lists 3 and 6 are never touched.
        /// </summary>
        private static readonly int[] CATEGORIES = new int[] { 0, 1, 2, 4, 5, 7 };

        /// <summary>
        /// Set while the form fills its controls.
        /// </summary>
        public bool mInit = false;

        private readonly int mKey;
        private readonly FormList mFrmList;
        private readonly int mKind;
        /// <summary>
        /// The working copy; null until FormServus_Load runs with mInit set.
        /// </summary>
        private Servus mServus;
        /// <summary>
        /// The room line the device list was last filled for; -1 makes the next selection refill
        /// the device list even at the same index.
        /// </summary>
        private int mRoomIndex = -1;

        /// <summary>
        /// One line of the device list: the item and the category list it is in or goes to.
        /// </summary>
        private class ServusItem
        {
            public int Category;
            public int Fnc;
            public int Load;
            public int Cen;
            public int Options;
            /// <summary>
            /// False for a device that is only offered; StoreItems skips such lines until a tick
            /// sets this.
            /// </summary>
            public bool Listed;
            public string Text;

            /// <summary>
            /// CheckedListBox shows each object through ToString, so Text is the visible line.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// mInit is not set here, so the caller must set it between construction and showing.
        /// </summary>
        public FormServus(int key, FormList frmList, int kind, string title)
        {
            InitializeComponent();
            mKey = key;
            mFrmList = frmList;
            mKind = kind;
            Text = title;
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);
        }

        private DoipTable Table
        {
            // Read on every access, so the form always works against the current workspace's
            // table.
            get { return WorkspaceContext.Current.DoipTableManager.DoipTable; }
        }

        private void FormServus_Load(object sender, EventArgs e)
        {
            if (!mInit)
                return;
            bool newServus = !Table.servussen.ContainsKey(mKey);
            // A copy keeps Cancel free of side effects, because only btnOK_Click puts mServus into
            // the table.
            mServus = newServus ? new Servus() : Copy(Table.servussen[mKey]);
            // Runs before FillRooms because the room list it produces is what FillRooms shows.
            mServus.CheckServusList(newServus, Table, mKind);
            FillRooms(0);
            // Cleared last, so ItemCheck events raised while filling do not change any options.
            mInit = false;
        }

        #region rooms

        private void FillRooms(int select)
        {
            // The flag is saved and restored rather than reset, so a call made during Load keeps
            // it set until Load clears it.
            bool init = mInit;
            mInit = true;
            clbRooms.Items.Clear();
            for (int r = 0; r < mServus.rooms.count; r++)
            {
                string text = Table.MakeString(mServus.rooms.fnc[r], mServus.rooms.load[r]);
                // A room is ticked exactly when its hidden bit is clear; line r is room entry r,
                // which ItemCheck relies on.
                clbRooms.Items.Add(text, (mServus.rooms.options[r] & HIDDEN) == 0);
            }
            mInit = init;
            // Reset so that the SelectedIndex assignment below always refills the device list.
            mRoomIndex = -1;
            if (clbRooms.Items.Count > 0)
                clbRooms.SelectedIndex = Math.Min(Math.Max(select, 0), clbRooms.Items.Count - 1);
            else
                FillItems();
            UpdateButtons();
        }

        private void clbRooms_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (mInit || mServus == null)
                return;
            // ItemCheck fires before the box changes, so e.NewValue, not the current check state,
            // decides the bit.
            if (e.NewValue == CheckState.Checked)
                mServus.rooms.options[e.Index] &= ~HIDDEN;
            else
                mServus.rooms.options[e.Index] |= HIDDEN;
        }

        private void clbRooms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mServus == null)
                return;
            // Clicking a checkbox on the already selected room raises this event too; the
            // comparison stops it from rebuilding the device list.
            if (clbRooms.SelectedIndex != mRoomIndex)
            {
                mRoomIndex = clbRooms.SelectedIndex;
                FillItems();
            }
            UpdateButtons();
        }

        private void btnRoomUp_Click(object sender, EventArgs e)
        {
            MoveRoom(-1);
        }

        private void btnRoomDown_Click(object sender, EventArgs e)
        {
            MoveRoom(1);
        }

        private void MoveRoom(int step)
        {
            int index = clbRooms.SelectedIndex;
            int other = index + step;
            if (index < 0 || other < 0 || other >= mServus.rooms.count)
                return;
            Swap(mServus.rooms, index, other);
            FillRooms(other);
        }

        #endregion rooms

        #region devices of the room

        /// <summary>
        /// The room (its number) of the selected line; 0 for none.
        /// </summary>
        private int SelectedRoom
        {
            get
            {
                if (mRoomIndex < 0 || mRoomIndex >= mServus.rooms.count || mServus.rooms.fnc[mRoomIndex] != FNC_ROOM)
                    return 0;
                int room = mServus.rooms.load[mRoomIndex];
                // Room numbers count from 1 and select the column room - 1 of icons; a number
                // outside the columns gives 0, which leaves the device list empty and makes
                // StoreItems do nothing.
                if (room < 1 || room > mServus.icons.GetLength(1))
                    return 0;
                return room;
            }
        }

        private void FillItems()
        {
            FillItems(-1);
        }

        private void FillItems(int select)
        {
            bool init = mInit;
            mInit = true;
            clbItems.Items.Clear();
            int room = SelectedRoom;
            if (room != 0)
            {
                // Listed entries come first, grouped in CATEGORIES order and kept in their list
                // order within each group.
                List<ServusItem> items = new List<ServusItem>();
                foreach (int category in CATEGORIES)
                {
                    ItemList list = mServus.icons[category, room - 1];
                    for (int i = 0; i < list.count; i++)
                        items.Add(MakeItem(category, list.fnc[i], list.load[i], list.mCen[i], list.options[i], true));
                }
                foreach (ServusItem candidate in GetDevicesOfRoom(room))
                {
                    // Offered devices match on category, fnc, load and cen. items grows as
                    // candidates are added, so a device found twice is also shown only once.
                    if (!items.Exists(x => x.Category == candidate.Category && x.Fnc == candidate.Fnc && x.Load == candidate.Load && x.Cen == candidate.Cen))
                        items.Add(candidate);
                }
                foreach (ServusItem item in items)
                    clbItems.Items.Add(item, item.Listed && (item.Options & HIDDEN) == 0);
            }
            mInit = init;
            if (select >= 0 && select < clbItems.Items.Count)
                clbItems.SelectedIndex = select;
            UpdateButtons();
        }

        private ServusItem MakeItem(int category, int fnc, int load, int cen, int options, bool listed)
        {
            ServusItem item = new ServusItem();
            item.Category = category;
            item.Fnc = fnc;
            item.Load = load;
            item.Cen = cen;
            item.Options = options;
            item.Listed = listed;
            // Unlike room lines, device lines are labelled through the overload that also takes
            // cen.
            item.Text = Table.MakeString(fnc, load, true, cen);
            return item;
        }

        /// <summary>
        /// The devices of the table a Servus panel shows in the room, each with its category.
        /// </summary>
        private List<ServusItem> GetDevicesOfRoom(int room)
        {
            List<ServusItem> result = new List<ServusItem>();
            IEnumerable<TTScreenDevice> devices = Table.getBusOutputs()
                .Concat(Table.localmoods.Values.Cast<TTScreenDevice>())
                .Concat(Table.generalmoods.Values.Cast<TTScreenDevice>())
                .Concat(Table.timedlmoods.Values.Cast<TTScreenDevice>())
                .Concat(Table.stepfuncties.Values.Cast<TTScreenDevice>())
                .Concat(Table.motorfncs.Values.Cast<TTScreenDevice>())
                .Concat(Table.flags.Values.Cast<TTScreenDevice>())
                .Concat(Table.rgbDimmers.Values.Cast<TTScreenDevice>())
                .Concat(Table.tcDimmers.Values.Cast<TTScreenDevice>())
                .Concat(Table.timedfncs.Values.Cast<TTScreenDevice>())
                .Concat(Table.dimmerGroups.Values.Cast<TTScreenDevice>());
            foreach (TTScreenDevice device in devices)
            {
                int category = GetCategory(device.Icon);
                if (category < 0 || !IsInRoom(device, room))
                    continue;
                // Offered devices start with options 0 and Listed false, so they enter a list only
                // when ticked.
                result.Add(MakeItem(category, device.Fnc, device.Load, device.Centrale, 0, false));
            }
            Room tableRoom = Table.rooms.ContainsKey(room) ? Table.rooms[room] : null;
            if (tableRoom != null)
            {
                foreach (int zone in tableRoom.GetSensorZones())
                {
                    // Zone 0 and zones that have no entry in Table.Sensors are skipped; sensor
                    // zones always go to category 2, and the audio zone to category 7.
                    if (zone != 0 && Table.Sensors.ContainsKey(zone))
                        result.Add(MakeItem(2, FNC_SENSOR, zone, Table.Sensors[zone].Centrale, 0, false));
                }
                int audioZone = tableRoom.GetAudioZone();
                if (audioZone != 0 && Table.audiozones.ContainsKey(audioZone))
                    result.Add(MakeItem(7, FNC_AUDIO_ZONE, audioZone, Table.audiozones[audioZone].Centrale, 0, false));
            }
            return result;
        }

        /// <summary>
        /// The category of a device icon; -1 for an icon a Servus panel does not show.
        /// </summary>
        private static int GetCategory(int icon)
        {
            switch (icon)
            {
                case 2: return 0;
                case 6:
                case 8: return 1;
                case 1: return 4;
                case 7: return 5;
                default: return -1;
            }
        }

        private static bool IsInRoom(TTScreenDevice device, int room)
        {
            // A multi-room device matches any room in its Room collection; other devices need an
            // exact match.
            if (device is TTMultiRoomScreenDevice)
                return ((TTMultiRoomScreenDevice)device).Room.Contains(room);
            return device.Room == room;
        }

        private void clbItems_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (mInit || mServus == null)
                return;
            ServusItem item = (ServusItem)clbItems.Items[e.Index];
            if (e.NewValue == CheckState.Checked)
            {
                item.Options &= ~HIDDEN;
                item.Listed = true;
            }
            else
                item.Options |= HIDDEN;
            // StoreItems reads the item objects, not the check states, so it sees the change even
            // though the box has not updated yet.
            StoreItems();
        }

        private void clbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void btnItemUp_Click(object sender, EventArgs e)
        {
            MoveItem(-1);
        }

        private void btnItemDown_Click(object sender, EventArgs e)
        {
            MoveItem(1);
        }

        private void MoveItem(int step)
        {
            int index = clbItems.SelectedIndex;
            int other = index + step;
            if (index < 0 || other < 0 || other >= clbItems.Items.Count)
                return;
            bool init = mInit;
            // The guard keeps SetItemChecked from running clbItems_ItemCheck while the line is
            // re-inserted with its old tick.
            mInit = true;
            object item = clbItems.Items[index];
            bool check = clbItems.GetItemChecked(index);
            clbItems.Items.RemoveAt(index);
            clbItems.Items.Insert(other, item);
            clbItems.SetItemChecked(other, check);
            mInit = init;
            // Only the order within a category is stored, so moving a device past a line of
            // another category changes nothing stored, and the next refill groups the lines by
            // category again.
            StoreItems();
            clbItems.SelectedIndex = other;
        }

        /// <summary>
        /// Writes the lines of the device list into the category lists of the room, in the order
        /// of the list. Devices never listed and not ticked stay out.
        /// </summary>
        private void StoreItems()
        {
            int room = SelectedRoom;
            if (room == 0)
                return;
            foreach (int category in CATEGORIES)
            {
                ItemList list = mServus.icons[category, room - 1];
                // Every slot is cleared, not just the first count, so no leftovers stay behind
                // when fewer lines are written back.
                for (int i = 0; i < list.fnc.Length; i++)
                {
                    list.fnc[i] = 0;
                    list.load[i] = 0;
                    list.mCen[i] = 0;
                    list.options[i] = 0;
                }
                list.count = 0;
            }
            foreach (object line in clbItems.Items)
            {
                ServusItem item = (ServusItem)line;
                if (!item.Listed)
                    continue;
                ItemList list = mServus.icons[item.Category, room - 1];
                // When a category list is full, further lines of that category are not stored.
                if (list.count >= list.fnc.Length)
                    continue;
                list.fnc[list.count] = item.Fnc;
                list.load[list.count] = item.Load;
                list.mCen[list.count] = item.Cen;
                list.options[list.count] = item.Options;
                list.count++;
            }
        }

        #endregion devices of the room

        /// <summary>
        /// Each Up button needs a selection above the first line, and each Down button a selection
        /// above the last line.
        /// </summary>
        private void UpdateButtons()
        {
            btnRoomUp.Enabled = clbRooms.SelectedIndex > 0;
            btnRoomDown.Enabled = clbRooms.SelectedIndex >= 0 && clbRooms.SelectedIndex < clbRooms.Items.Count - 1;
            btnItemUp.Enabled = clbItems.SelectedIndex > 0;
            btnItemDown.Enabled = clbItems.SelectedIndex >= 0 && clbItems.SelectedIndex < clbItems.Items.Count - 1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If the form was shown without mInit, mServus is null and the table stays unchanged,
            // but the dialog still returns OK.
            if (mServus != null)
            {
                Table.servussen[mKey] = mServus;
                mFrmList.FrmMain.SetSaved(false);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region copy

        private static Servus Copy(Servus servus)
        {
            // Every category-room list is cloned, so edits to the copy never reach the arrays in
            // the table.
            ItemList[,] icons = new ItemList[servus.icons.GetLength(0), servus.icons.GetLength(1)];
            for (int c = 0; c < icons.GetLength(0); c++)
                for (int r = 0; r < icons.GetLength(1); r++)
                    icons[c, r] = Copy(servus.icons[c, r]);
            Servus copy = new Servus(Copy(servus.rooms), icons);
            if (servus.mSettings != null)
                copy.mSettings = new SortedList<int, int>(servus.mSettings);
            return copy;
        }

        private static ItemList Copy(ItemList list)
        {
            return new ItemList((int[])list.options.Clone(), (int[])list.fnc.Clone(), (int[])list.load.Clone(), list.count, (int[])list.mCen.Clone());
        }

        /// <summary>
        /// Swaps the two slots across all four arrays; count stays the same.
        /// </summary>
        private static void Swap(ItemList list, int a, int b)
        {
            int t = list.fnc[a]; list.fnc[a] = list.fnc[b]; list.fnc[b] = t;
            t = list.load[a]; list.load[a] = list.load[b]; list.load[b] = t;
            t = list.mCen[a]; list.mCen[a] = list.mCen[b]; list.mCen[b] = t;
            t = list.options[a]; list.options[a] = list.options[b]; list.options[b] = t;
        }

        #endregion copy
    }
}
