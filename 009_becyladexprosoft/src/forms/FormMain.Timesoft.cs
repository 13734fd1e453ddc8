using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.users;
using be.cyladex.prosoft.usercontrols;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The hierarchic list helpers, the TIMESOFT week view with its clock handlers, and CARDSOFT.
    /// </summary>
    public partial class FormMain
    {
        #region Hierarchic list

        /// <summary>
        /// Everything that drives (fnc, ld) on central cen: the functions, inputs and servus
        /// panels (ZoekFunctieInFunctions, which recurses) and the touch screens and GUIs that
        /// show it in room room.
        /// </summary>
        public void ZoekFunctie(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            ZoekFunctieInFunctions(fnc, ld, steps, icon, room, trnode, cen, notUsed, noOutputs);
            ZoekFunctieInTouchScreens(fnc, ld, steps, icon, new List<int> { room }, trnode, cen, notUsed, noOutputs);
        }

        /// <summary>
        /// As above for a device shown in several rooms (sensor and audio zones, video door
        /// phones): the servus panels are searched for its first room, the touch screens and GUIs
        /// for all of them.
        /// </summary>
        public void ZoekFunctie(int fnc, int ld, int steps, int icon, List<int> rooms, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            List<int> roomList = rooms ?? new List<int>();
            ZoekFunctieInFunctions(fnc, ld, steps, icon, roomList.Count > 0 ? roomList[0] : 0, trnode, cen, notUsed, noOutputs);
            ZoekFunctieInTouchScreens(fnc, ld, steps, icon, roomList, trnode, cen, notUsed, noOutputs);
        }

        /// <summary>
        /// As above for a function without an icon or a room.
        /// </summary>
        public void ZoekFunctie(int fnc, int ld, int steps, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            ZoekFunctie(fnc, ld, steps, 0, 0, trnode, cen, notUsed, noOutputs);
        }

        /// <summary>
        /// The end of the text of an input node: for a button (code below 252) its name or number
        /// on input interface index; for the zone codes the kind of link: 252 the RGB zone of the
        /// interface, 253 its sensor zone, 254 a sensor or audio zone in its list, 255 its audio
        /// zone.
        /// </summary>
        private string GetText(int index, int code)
        {
            switch (code)
            {
                case 252:
                    return " (" + RsmText.GetString("HLIST_RGB_ZONE") + ")";
                case 253:
                    return " (" + RsmText.GetString("HLIST_SENSOR_ZONE") + ")";
                case 254:
                    return " (" + RsmText.GetString("HLIST_ZONE_LIST") + ")";
                case 255:
                    return " (" + RsmText.GetString("HLIST_AUDIO_ZONE") + ")";
            }
            TTSortedList<int, InputInterface> inputs = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
            if (index < 0 || index >= inputs.Count)
                return "";
            InputInterface inputInterface = inputs.Values[index];
            if (code < 0 || code >= inputInterface.GetButtonCount())
                return "";
            TTButton button = inputInterface.GetButtonAtIndex(code);
            if (button == null)
                return " - " + (inputInterface.mInpStart + code);
            return " - " + button.GetInfo(inputInterface.mInpStart + code);
        }

        /// <summary>
        /// Takes away the children of node that have no children of their own.
        /// </summary>
        private void RemoveEmptyNodes(TreeNode node)
        {
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
            {
                if (node.Nodes[i].Nodes.Count == 0)
                    node.Nodes.RemoveAt(i);
            }
        }

        /// <summary>
        /// One node per multi-speed fan (ventilation or fan coil) of central cen under node,
        /// tagged {function, key}, with everything that drives it below it; a fan nothing drives
        /// is recorded as not used.
        /// </summary>
        private void FillMultiSpeedFansHList<T>(TTDeviceList<int, T> fans, Functions fnc, int cen, TreeNode node, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
            where T : TTMultiSpeedFanBase
        {
            if (fans == null)
                return;
            foreach (KeyValuePair<int, T> fan in fans)
            {
                if (fan.Value.Centrale != cen)
                    continue;
                TreeNode itm = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(fan.Value, true, true), 0, 0);
                itm.Tag = new int[] { (int)fnc, fan.Key };
                node.Nodes.Add(itm);
                ZoekFunctie((int)fnc, fan.Key, 0, fan.Value.Icon, fan.Value.Room, itm, cen, notUsed, noOutputs);
                if (itm.Nodes.Count == 0)
                    AddToNotUsed((int)fnc, fan.Key, notUsed);
            }
        }

        /// <summary>
        /// Adds nodeRoomNotUsed to the list: the rooms (not the placeholder room 0) that no
        /// output, zone or function is in, each tagged {101, room}. Left out when every room is
        /// used.
        /// </summary>
        private void BuildUnsuedRoomsNode()
        {
            nodeRoomNotUsed = null;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (table == null || table.rooms == null)
                return;
            List<TTScreenDevice> devices = GetDevicesWithRoom(table);
            foreach (var room in table.rooms)
            {
                if (room.Key == 0 || room.Value.IsDummyRoom)
                    continue;
                if (devices.Any(device => device.CheckRoom(room.Key)))
                    continue;
                if (nodeRoomNotUsed == null)
                    nodeRoomNotUsed = new TreeNode(RsmText.GetString("HLIST_ROOMS_NOT_USED"));
                TreeNode tn = new TreeNode(GlbVar.FncShort[101] + " " + table.MakeString(101, room.Key), 1, 1);
                tn.Tag = new int[] { 101, room.Key };
                nodeRoomNotUsed.Nodes.Add(tn);
            }
            if (nodeRoomNotUsed != null)
                trvList.Nodes.Add(nodeRoomNotUsed);
        }

        /// <summary>
        /// The devices of the table that are put in a room: the named outputs of the interfaces,
        /// the zones, sources and functions.
        /// </summary>
        private static List<TTScreenDevice> GetDevicesWithRoom(DoipTable table)
        {
            IEnumerable<TTDevice> devices = table.getBusOutputs().Cast<TTDevice>()
                .Concat(table.Sensors.Values.Cast<TTDevice>())
                .Concat(table.audiozones.Values.Cast<TTDevice>())
                .Concat(table.Audsources.Values.Cast<TTDevice>())
                .Concat(table.otherdevices.Values.Cast<TTDevice>())
                .Concat(table.videoDoorPhones.Values.Cast<TTDevice>())
                .Concat(table.localmoods.Values.Cast<TTDevice>())
                .Concat(table.timedlmoods.Values.Cast<TTDevice>())
                .Concat(table.generalmoods.Values.Cast<TTDevice>())
                .Concat(table.stepfuncties.Values.Cast<TTDevice>())
                .Concat(table.rgbDimmers.Values.Cast<TTDevice>())
                .Concat(table.tcDimmers.Values.Cast<TTDevice>())
                .Concat(table.clcFunctions.Values.Cast<TTDevice>())
                .Concat(table.daylightCurves.Values.Cast<TTDevice>())
                .Concat(table.flags.Values.Cast<TTDevice>())
                .Concat(table.motorfncs.Values.Cast<TTDevice>())
                .Concat(table.fanfncs.Values.Cast<TTDevice>())
                .Concat(table.ventfncs.Values.Cast<TTDevice>())
                .Concat(table.fanCoilFunctions.Values.Cast<TTDevice>())
                .Concat(table.timedfncs.Values.Cast<TTDevice>())
                .Concat(table.transfncs.Values.Cast<TTDevice>())
                .Concat(table.motionDetectors.Values.Cast<TTDevice>())
                .Concat(table.calculations.Values.Cast<TTDevice>());
            return devices.OfType<TTScreenDevice>().ToList();
        }

        /// <summary>
        /// Shows or hides the hierarchic list (trvList instead of the logo) and fills it when it
        /// is shown.
        /// </summary>
        private void HierarchicList_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            HList = !HList;
            HierarchicList.Checked = HList;
            hierarchiclistToolStripMenuItem.Checked = HList;
            trvList.Visible = HList;
            picLogo.Visible = !HList;
            if (HList && WorkspaceContext.Current.DoipTableManager.DoipTable != null && ActiveCentrale != null)
            {
                trvList.BringToFront();
                Cursor = Cursors.WaitCursor;
                mUpdateList = false;
                FillHList();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the editor of the node: the tag holds {function, number[, central]}.
        /// </summary>
        private void trvList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.Node == null)
                return;
            int[] tag = e.Node.Tag as int[];
            if (tag == null || tag.Length < 2)
                return;
            HandleTrvList_DoubleClick(tag[0], tag[1], tag.Length > 2 ? tag[2] : -1);
        }

        #endregion

        #region TIMESOFT

        // Function numbers a thermostat clock runs: the regimes (14), and the sensor (20 to 26)
        // and climate (65) functions whose load is the key of a thermostat sensor.
        private const int FNC_REGIME = 14;
        private static readonly int[] THERMOSTAT_FUNCTIONS = { 20, 21, 22, 23, 24, 25, 26, 65 };

        private const int VIEW_ALL = 0;
        private const int VIEW_THERMOSTAT = 1;
        private const int VIEW_NON_THERMOSTAT = 2;

        private bool mFillingThermostatZones;
        private Font mClockListFont;

        private DoipTable TimeSoftTable
        {
            get
            {
                if (WorkspaceContext.Current == null || WorkspaceContext.Current.DoipTableManager == null)
                    return null;
                return WorkspaceContext.Current.DoipTableManager.DoipTable;
            }
        }

        /// <summary>
        /// The pen the day panels draw a clock being moved with.
        /// </summary>
        internal Pen ClockPen
        {
            get { return mClockPen; }
        }

        /// <summary>
        /// Set while a clock is dragged in a day panel.
        /// </summary>
        internal bool MovingClock
        {
            get { return mMovingClock; }
            set { mMovingClock = value; }
        }

        /// <summary>
        /// The Monday of the week dateTimePicker1 is in.
        /// </summary>
        private DateTime GetShownMonday()
        {
            DateTime date = dateTimePicker1.Value.Date;
            return date.AddDays(-FormClock.GetDayIndex(date));
        }

        /// <summary>
        /// Shows the week of dateTimePicker1: the day labels and the days of the panels.
        /// </summary>
        private void WeekChanged()
        {
            DateTime monday = GetShownMonday();
            Label[] labels = { lblMonday, lblTuesday, lblWednesday, lblThursday, lblFriday, lblSaturday, lblSunday };
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            for (int d = 0; d < 7; d++)
            {
                DateTime day = monday.AddDays(d);
                if (labels[d] != null)
                {
                    labels[d].Text = format.GetDayName(day.DayOfWeek) + " " + day.ToString("d", CultureInfo.CurrentCulture);
                    labels[d].Font = new Font(labels[d].Font, day == DateTime.Today ? FontStyle.Bold : FontStyle.Regular);
                }
                if (mDayPanels[d] != null)
                    mDayPanels[d].SetDay(d, day);
            }
            btnPrevWeek.Enabled = monday.AddDays(-1) >= dateTimePicker1.MinDate;
            btnNextWeek.Enabled = monday.AddDays(7) <= dateTimePicker1.MaxDate;
        }

        /// <summary>
        /// Puts the TIMESOFT controls in line with the open table: no clock selected, the list
        /// buttons as ShowTabel says, the thermostat zones of the active central unit. The week
        /// view is redrawn when TIMESOFT is shown.
        /// </summary>
        private void SetTimeSoftOptions()
        {
            SelectedClocks.Clear();
            mSelectedClock = -1;
            SelectedList = -1;
            mNewClockPoint = null;
            SyncClockListButtons();
            FillThermostatViewMenu();
            if (!mInitTimeSoft && tsbTimesoft.Checked)
                UpdateAll();
        }

        private void SyncClockListButtons()
        {
            ToolStripButton[] buttons = { tsbShowCont, tsbShowWorkday, tsbShowWeekend, tsbShowPresence, tsbShowSpecial };
            ToolStripMenuItem[] items =
            {
                showContiniousClocksToolStripMenuItem, showWorkdayClocksToolStripMenuItem, showWeekendClocksToolStripMenuItem,
                showPrescenceSimulationTableToolStripMenuItem, showSpecialClockTableToolStripMenuItem
            };
            for (int list = 0; list < FormClock.LIST_COUNT; list++)
            {
                buttons[list].Checked = ShowTabel[list];
                items[list].Checked = ShowTabel[list];
            }
        }

        /// <summary>
        /// 0 shows every clock, 1 the clocks of the chosen thermostat zone, 2 the clocks that
        /// drive no thermostat. The week view is redrawn.
        /// </summary>
        private void SetViewMode(int mode)
        {
            if (mode == VIEW_THERMOSTAT && cmbThermostatZone.Items.Count == 0)
                mode = VIEW_ALL;
            mViewMode = mode;
            tsbAllClocks.Checked = mode == VIEW_ALL;
            tsbThermostat.Checked = mode == VIEW_THERMOSTAT;
            tsbNonThermostat.Checked = mode == VIEW_NON_THERMOSTAT;
            showAllClocksToolStripMenuItem.Checked = mode == VIEW_ALL;
            showThermostatClocksToolStripMenuItem.Checked = mode == VIEW_THERMOSTAT;
            showAllnoneThermostatClocksToolStripMenuItem.Checked = mode == VIEW_NON_THERMOSTAT;
            tlpThermostatZone.Visible = mode == VIEW_THERMOSTAT;
            if (mode == VIEW_THERMOSTAT && cmbThermostatZone.SelectedIndex < 0)
            {
                mFillingThermostatZones = true;
                cmbThermostatZone.SelectedIndex = 0;
                mFillingThermostatZones = false;
            }
            UpdateAll();
        }

        /// <summary>
        /// Redraws the clock tree and the week from the table; a selected clock that is no longer
        /// shown is deselected.
        /// </summary>
        private void UpdateAll()
        {
            DoipTable table = TimeSoftTable;
            if (table == null)
                return;
            if (table.clocks == null)
                table.clocks = new SortedList<int, TTClockLine>();
            List<int> shown = GetVisibleClocks().Select(c => c.Key).ToList();
            SelectedClocks.RemoveAll(key => !shown.Contains(key));
            if (!SelectedClocks.Contains(mSelectedClock))
                mSelectedClock = SelectedClocks.Count > 0 ? SelectedClocks[SelectedClocks.Count - 1] : -1;
            FillClockTree();
            RedrawDayPanels();
            SetClockButtons();
        }

        private void RedrawDayPanels()
        {
            foreach (TIMESOFT_Day_Panel panel in mDayPanels)
            {
                if (panel != null)
                    panel.Invalidate();
            }
        }

        private void SetClockButtons()
        {
            bool one = mSelectedClock != -1;
            bool any = SelectedClocks.Count > 0;
            EditClockToolStripButton.Enabled = one;
            editClockToolStripMenuItem.Enabled = one;
            DeleteClockToolStripButton.Enabled = any;
            deleteClockToolStripMenuItem.Enabled = any;
        }

        /// <summary>
        /// The clock lists that are shown, each with its clocks in the order of the day.
        /// </summary>
        private void FillClockTree()
        {
            DoipTable table = TimeSoftTable;
            DrawingClockTree = true;
            trvClocks.BeginUpdate();
            try
            {
                trvClocks.Nodes.Clear();
                List<KeyValuePair<int, TTClockLine>> clocks = GetVisibleClocks();
                for (int list = 0; list < FormClock.LIST_COUNT; list++)
                {
                    if (!ShowTabel[list])
                        continue;
                    TreeNode listNode = new TreeNode(FormClock.GetListName(list));
                    listNode.Tag = list;
                    foreach (KeyValuePair<int, TTClockLine> clock in clocks)
                    {
                        if (GetListIndex(clock.Value) != list)
                            continue;
                        TreeNode clockNode = new TreeNode(clock.Value.MakeNodeText(table));
                        clockNode.Tag = clock.Key;
                        listNode.Nodes.Add(clockNode);
                    }
                    trvClocks.Nodes.Add(listNode);
                }
                trvClocks.ExpandAll();
            }
            finally
            {
                trvClocks.EndUpdate();
                DrawingClockTree = false;
            }
        }

        /// <summary>
        /// The list a clock is shown under: a list number the program does not know counts as
        /// continuous.
        /// </summary>
        private static int GetListIndex(TTClockLine clock)
        {
            if (clock.ClockList < 0 || clock.ClockList >= FormClock.LIST_COUNT)
                return FormClock.LIST_CONTINUOUS;
            return clock.ClockList;
        }

        /// <summary>
        /// The clocks of the active central unit whose list is shown and that fit the view mode,
        /// in the order of the day.
        /// </summary>
        internal List<KeyValuePair<int, TTClockLine>> GetVisibleClocks()
        {
            List<KeyValuePair<int, TTClockLine>> result = new List<KeyValuePair<int, TTClockLine>>();
            DoipTable table = TimeSoftTable;
            if (table == null || table.clocks == null)
                return result;
            foreach (KeyValuePair<int, TTClockLine> clock in table.clocks)
            {
                if (ActiveCentrale != null && clock.Value.Centrale != ActiveCentrale.Nr)
                    continue;
                if (!ShowTabel[GetListIndex(clock.Value)])
                    continue;
                if (!FitsViewMode(table, clock.Value))
                    continue;
                result.Add(clock);
            }
            result.Sort((a, b) =>
            {
                int c = a.Value.Date.TimeOfDay.CompareTo(b.Value.Date.TimeOfDay);
                return c != 0 ? c : a.Key.CompareTo(b.Key);
            });
            return result;
        }

        private bool FitsViewMode(DoipTable table, TTClockLine clock)
        {
            switch (mViewMode)
            {
                case VIEW_THERMOSTAT:
                    if (clock.mOutput == null)
                        return false;
                    if (clock.mOutput.mFnc == FNC_REGIME)
                        return true;
                    return GetThermostatZone(table, clock) == cmbThermostatZone.SelectedKey;
                case VIEW_NON_THERMOSTAT:
                    return !IsThermostatClock(table, clock);
                default:
                    return true;
            }
        }

        /// <summary>
        /// The key of the thermostat sensor the clock drives; -1 when it drives none.
        /// </summary>
        private static int GetThermostatZone(DoipTable table, TTClockLine clock)
        {
            if (clock.mOutput == null || !THERMOSTAT_FUNCTIONS.Contains(clock.mOutput.mFnc))
                return -1;
            int key = clock.mOutput.Load;
            if (!table.Sensors.ContainsKey(key))
                return -1;
            TTSensor sensor = table.Sensors[key];
            return sensor.IsTemperatureSensor() && sensor.IsControlled() ? key : -1;
        }

        private static bool IsThermostatClock(DoipTable table, TTClockLine clock)
        {
            return clock.mOutput != null && (clock.mOutput.mFnc == FNC_REGIME || GetThermostatZone(table, clock) != -1);
        }

        /// <summary>
        /// A special clock runs on its date, the others on the days of their day mask.
        /// </summary>
        internal bool ClockRunsOn(TTClockLine clock, DateTime day)
        {
            if (clock.ClockList == FormClock.LIST_SPECIAL)
                return clock.Date.Date == day.Date;
            return (clock.GetDays() & (1 << FormClock.GetDayIndex(day))) != 0;
        }

        internal bool IsClockSelected(int key)
        {
            return SelectedClocks.Contains(key);
        }

        /// <summary>
        /// The tool tip of a clock: its time, name and function, and its list.
        /// </summary>
        internal string GetClockText(int key)
        {
            DoipTable table = TimeSoftTable;
            if (table == null || table.clocks == null || !table.clocks.ContainsKey(key))
                return null;
            TTClockLine clock = table.clocks[key];
            return clock.MakeNodeText(table) + " (" + FormClock.GetListName(clock.ClockList) + ")";
        }

        /// <summary>
        /// Selects the clock; with add it is added to (or taken out of) the selection.
        /// </summary>
        internal void SelectClock(int key, bool add)
        {
            if (add)
            {
                if (!SelectedClocks.Remove(key))
                    SelectedClocks.Add(key);
            }
            else
            {
                SelectedClocks.Clear();
                SelectedClocks.Add(key);
            }
            mSelectedClock = SelectedClocks.Count > 0 ? SelectedClocks[SelectedClocks.Count - 1] : -1;
            DoipTable table = TimeSoftTable;
            if (mSelectedClock != -1 && table != null && table.clocks != null && table.clocks.ContainsKey(mSelectedClock))
                SelectedList = GetListIndex(table.clocks[mSelectedClock]);
            trvClocks.Invalidate();
            RedrawDayPanels();
            SetClockButtons();
        }

        internal void EditClock(int key)
        {
            DoipTable table = TimeSoftTable;
            if (table == null || table.clocks == null || !table.clocks.ContainsKey(key))
                return;
            FormClock form = new FormClock(key, table.clocks[key].ClockList, this);
            if (form.ShowDialog(this) == DialogResult.OK)
                UpdateAll();
        }

        /// <summary>
        /// Opens the editor for a new clock in list; a new clock picked from a day panel starts at
        /// the day and time of mNewClockPoint (X the day of the week, Y the minute of the day).
        /// </summary>
        private void NewClock(int list, object sender)
        {
            DoipTable table = TimeSoftTable;
            if (table == null)
                return;
            ToolStripItem item = sender as ToolStripItem;
            DateTime start;
            bool onDay = mNewClockPoint.HasValue && item != null && item.Owner == cmsSelectClock;
            if (onDay)
                start = GetShownMonday().AddDays(mNewClockPoint.Value.X).AddMinutes(mNewClockPoint.Value.Y);
            else
                start = dateTimePicker1.Value.Date.AddHours(DateTime.Now.Hour);
            mNewClockPoint = null;

            FormClock form = new FormClock(-1, list, this, start, onDay);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                if (!ShowTabel[GetListIndex(table.clocks[form.ClockKey])])
                {
                    ShowTabel[GetListIndex(table.clocks[form.ClockKey])] = true;
                    SyncClockListButtons();
                }
                SelectedClocks.Clear();
                SelectedClocks.Add(form.ClockKey);
                mSelectedClock = form.ClockKey;
                UpdateAll();
            }
        }

        /// <summary>
        /// Offers the new clocks of the week view (cmsSelectClock) at location on control, for
        /// day dayIndex of the shown week at minutes past midnight.
        /// </summary>
        internal void ShowNewClockMenu(Control control, Point location, int dayIndex, int minutes)
        {
            mNewClockPoint = new Point(dayIndex, minutes);
            cmsSelectClock.Show(control, location);
        }

        /// <summary>
        /// Moves the clock to minutes past midnight on its own date.
        /// </summary>
        internal void MoveClock(int key, int minutes)
        {
            DoipTable table = TimeSoftTable;
            if (table == null || table.clocks == null || !table.clocks.ContainsKey(key))
                return;
            TTClockLine clock = table.clocks[key];
            DateTime moved = clock.Date.Date.AddMinutes(minutes);
            if (moved == clock.Date)
            {
                RedrawDayPanels();
                return;
            }
            clock.Date = moved;
            Saved = false;
            UpdateAll();
        }

        /// <summary>
        /// Fills the thermostat zones of the active central unit: the zone box and its menu
        /// (cmsThermostatClocks, the drop-down of View ▸ thermostat clocks). Without zones the
        /// thermostat view cannot be chosen.
        /// </summary>
        private void FillThermostatViewMenu()
        {
            DoipTable table = TimeSoftTable;
            int selected = cmbThermostatZone.SelectedKey;
            mFillingThermostatZones = true;
            try
            {
                cmbThermostatZone.Items.Clear();
                cmbThermostatZone.Enabled = true;
                cmsThermostatClocks.Items.Clear();
                if (table != null && ActiveCentrale != null)
                {
                    foreach (KeyValuePair<int, TTSensor> sensor in table.Sensors)
                    {
                        if (!sensor.Value.IsThermostatOnCentralUnit(ActiveCentrale.Nr))
                            continue;
                        string name = table.GetDisplayString(sensor.Value, false, true);
                        cmbThermostatZone.Items.Add(new CmbObject(sensor.Key, name));
                        ToolStripMenuItem item = new ToolStripMenuItem(name);
                        item.Tag = sensor.Key;
                        item.Click += ThermostatZoneMenuItem_Click;
                        cmsThermostatClocks.Items.Add(item);
                    }
                }
                if (cmbThermostatZone.Items.Count > 0)
                {
                    cmbThermostatZone.SelectKey(selected);
                    if (cmbThermostatZone.SelectedIndex < 0)
                        cmbThermostatZone.SelectedIndex = 0;
                }
            }
            finally
            {
                mFillingThermostatZones = false;
            }

            bool hasZones = cmbThermostatZone.Items.Count > 0;
            tsbThermostat.Enabled = hasZones;
            showThermostatClocksToolStripMenuItem.Enabled = hasZones;
            if (showThermostatClocksToolStripMenuItem.DropDown != cmsThermostatClocks)
                showThermostatClocksToolStripMenuItem.DropDown = cmsThermostatClocks;
            btnPreviousZone.Enabled = cmbThermostatZone.Items.Count > 1;
            btnNextZone.Enabled = cmbThermostatZone.Items.Count > 1;
            if (!hasZones && mViewMode == VIEW_THERMOSTAT)
            {
                mViewMode = VIEW_ALL;
                tsbAllClocks.Checked = true;
                tsbThermostat.Checked = false;
                showAllClocksToolStripMenuItem.Checked = true;
                showThermostatClocksToolStripMenuItem.Checked = false;
                tlpThermostatZone.Visible = false;
            }
        }

        private void ThermostatZoneMenuItem_Click(object sender, EventArgs e)
        {
            mFillingThermostatZones = true;
            cmbThermostatZone.SelectedKey = (int)((ToolStripItem)sender).Tag;
            mFillingThermostatZones = false;
            SetViewMode(VIEW_THERMOSTAT);
        }

        /// <summary>
        /// Owner-draws the clock tree: a list in bold with a square of its colour, a clock with a
        /// dot of the colour of its list; the selected clocks (or the selected list) highlighted.
        /// </summary>
        private void trvClocks_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (DrawingNode || e.Node == null || e.Bounds.IsEmpty)
                return;
            DrawingNode = true;
            try
            {
                DoipTable table = TimeSoftTable;
                bool isList = e.Node.Level == 0;
                int list;
                bool selected;
                if (isList)
                {
                    list = (int)e.Node.Tag;
                    selected = SelectedClocks.Count == 0 && SelectedList == list;
                }
                else
                {
                    int key = (int)e.Node.Tag;
                    list = table != null && table.clocks != null && table.clocks.ContainsKey(key) ? table.clocks[key].ClockList : -1;
                    selected = SelectedClocks.Contains(key);
                }

                Rectangle row = new Rectangle(0, e.Bounds.Y, Math.Max(trvClocks.ClientSize.Width, e.Bounds.Right), e.Bounds.Height);
                using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : trvClocks.BackColor))
                    e.Graphics.FillRectangle(back, row);

                int x = 4 + e.Node.Level * trvClocks.Indent;
                int size = Math.Max(e.Bounds.Height - 8, 4);
                Rectangle swatch = new Rectangle(x, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
                using (Brush brush = new SolidBrush(FormClock.GetListColor(list)))
                {
                    if (isList)
                        e.Graphics.FillRectangle(brush, swatch);
                    else
                        e.Graphics.FillEllipse(brush, swatch);
                }

                if (mClockListFont == null)
                    mClockListFont = new Font(trvClocks.Font, FontStyle.Bold);
                Font font = isList ? mClockListFont : trvClocks.Font;
                Color foreColor = selected ? SystemColors.HighlightText : trvClocks.ForeColor;
                TextRenderer.DrawText(e.Graphics, e.Node.Text, font, new Rectangle(swatch.Right + 4, e.Bounds.Y, Math.Max(row.Width - swatch.Right - 4, 1), e.Bounds.Height),
                    foreColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            finally
            {
                DrawingNode = false;
            }
        }

        private void trvClocks_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null || DrawingClockTree)
                return;
            trvClocks.SelectedNode = e.Node;
            if (e.Node.Level == 0)
            {
                SelectedList = (int)e.Node.Tag;
                SelectedClocks.Clear();
                mSelectedClock = -1;
                trvClocks.Invalidate();
                RedrawDayPanels();
                SetClockButtons();
            }
            else
            {
                SelectClock((int)e.Node.Tag, e.Button == MouseButtons.Left && (ModifierKeys & Keys.Control) == Keys.Control);
            }
        }

        private void trvClocks_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null || e.Button != MouseButtons.Left)
                return;
            if (e.Node.Level == 0)
                NewClock((int)e.Node.Tag, sender);
            else
                EditClock((int)e.Node.Tag);
        }

        /// <summary>
        /// Only the day panels need drawing again; they follow the size of the week table
        /// themselves. Skipped while the form is being resized (mResizeBusy).
        /// </summary>
        private void tlpWeek_Resize(object sender, EventArgs e)
        {
            if (mResizeBusy || mDayPanels == null)
                return;
            RedrawDayPanels();
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            WeekChanged();
        }

        private void btnPrevWeek_Click(object sender, EventArgs e)
        {
            DateTime date = dateTimePicker1.Value.AddDays(-7);
            dateTimePicker1.Value = date < dateTimePicker1.MinDate ? dateTimePicker1.MinDate : date;
        }

        private void btnNextWeek_Click(object sender, EventArgs e)
        {
            DateTime date = dateTimePicker1.Value.AddDays(7);
            dateTimePicker1.Value = date > dateTimePicker1.MaxDate ? dateTimePicker1.MaxDate : date;
        }

        private void btnPreviousZone_Click(object sender, EventArgs e)
        {
            int count = cmbThermostatZone.Items.Count;
            if (count == 0)
                return;
            cmbThermostatZone.SelectedIndex = (Math.Max(cmbThermostatZone.SelectedIndex, 0) + count - 1) % count;
        }

        private void btnNextZone_Click(object sender, EventArgs e)
        {
            int count = cmbThermostatZone.Items.Count;
            if (count == 0)
                return;
            cmbThermostatZone.SelectedIndex = (cmbThermostatZone.SelectedIndex + 1) % count;
        }

        private void cmbThermostatZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mFillingThermostatZones)
                return;
            if (mViewMode == VIEW_THERMOSTAT)
                UpdateAll();
        }

        private void tsbAllClocks_Click(object sender, EventArgs e)
        {
            SetViewMode(VIEW_ALL);
        }

        private void tsbThermostat_Click(object sender, EventArgs e)
        {
            SetViewMode(VIEW_THERMOSTAT);
        }

        private void tsbNonThermostat_Click(object sender, EventArgs e)
        {
            SetViewMode(VIEW_NON_THERMOSTAT);
        }

        private void ToggleClockList(int list)
        {
            ShowTabel[list] = !ShowTabel[list];
            SyncClockListButtons();
            UpdateAll();
        }

        private void tsbShowCont_Click(object sender, EventArgs e)
        {
            ToggleClockList(FormClock.LIST_CONTINUOUS);
        }

        private void tsbShowWorkday_Click(object sender, EventArgs e)
        {
            ToggleClockList(FormClock.LIST_WORKDAY);
        }

        private void tsbShowWeekend_Click(object sender, EventArgs e)
        {
            ToggleClockList(FormClock.LIST_WEEKEND);
        }

        private void tsbShowPresence_Click(object sender, EventArgs e)
        {
            ToggleClockList(FormClock.LIST_PRESENCE);
        }

        private void tsbShowSpecial_Click(object sender, EventArgs e)
        {
            ToggleClockList(FormClock.LIST_SPECIAL);
        }

        private void newContClocktoolStripButton_Click(object sender, EventArgs e)
        {
            NewClock(FormClock.LIST_CONTINUOUS, sender);
        }

        private void newWorkClocktoolStripButton_Click(object sender, EventArgs e)
        {
            NewClock(FormClock.LIST_WORKDAY, sender);
        }

        private void newWkndClocktoolStripButton_Click(object sender, EventArgs e)
        {
            NewClock(FormClock.LIST_WEEKEND, sender);
        }

        private void newPresClocktoolStripButton_Click(object sender, EventArgs e)
        {
            NewClock(FormClock.LIST_PRESENCE, sender);
        }

        private void newSpecClocktoolStripButton_Click(object sender, EventArgs e)
        {
            NewClock(FormClock.LIST_SPECIAL, sender);
        }

        private void EditClockToolStripButton_Click(object sender, EventArgs e)
        {
            if (mSelectedClock == -1)
            {
                MessageBox.Show(this, RsmText.GetString("TIMESOFT_SELECT_CLOCK"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            EditClock(mSelectedClock);
        }

        private void DeleteClockToolStripButton_Click(object sender, EventArgs e)
        {
            DoipTable table = TimeSoftTable;
            if (table == null || table.clocks == null)
                return;
            if (SelectedClocks.Count == 0)
            {
                MessageBox.Show(this, RsmText.GetString("TIMESOFT_SELECT_CLOCK"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(this, RsmText.GetString("TIMESOFT_DELETE_CLOCKS"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            foreach (int key in SelectedClocks)
                table.clocks.Remove(key);
            SelectedClocks.Clear();
            mSelectedClock = -1;
            Saved = false;
            UpdateAll();
        }

        /// <summary>
        /// Adds the clock lines of an old TIMESOFT clock file (TDS1/TDS2, nbtLezer.ReadKlokken)
        /// to the table, each under the next free clock number of its central unit; a line
        /// without days runs every day.
        /// </summary>
        private void importClocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoipTable table = TimeSoftTable;
            if (table == null)
                return;
            DlgOpen.Filter = "TIMESOFT " + RsmPro.GetString("files") + " (*.clk)|*.clk|" + RsmPro.GetString("All_files") + " (*.*)|*.*";
            if (DlgOpen.ShowDialog(this) != DialogResult.OK)
                return;
            SortedList<int, TTClockLine> read;
            using (NBTTABLE.nbtLezer loader = new NBTTABLE.nbtLezer(WorkFolderService.WorkFolderPath))
                read = loader.ReadKlokken(DlgOpen.FileName, table);
            if (read.Count == 0)
            {
                MessageBox.Show(this, RsmText.GetString("TIMESOFT_NO_CLOCKS"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (table.clocks == null)
                table.clocks = new SortedList<int, TTClockLine>();
            int imported = 0;
            foreach (TTClockLine clock in read.Values)
            {
                short nr = table.GetNextFunctionAdress(69, clock.Centrale);
                if (nr < 0)
                    break;
                clock.Load = nr;
                // The old files know no days: the days come from the workdays of the table, and
                // a table without workdays would leave the clock running on no day at all.
                if (clock.GetDays() == 0)
                    clock.SetDays(FormClock.ALL_DAYS);
                table.clocks.Add(clock.mAdres.GetHashCode(), clock);
                imported++;
            }
            Saved = false;
            MessageBox.Show(this, string.Format(RsmText.GetString("TIMESOFT_IMPORTED"), imported), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (tsbTimesoft.Checked)
                UpdateAll();
        }

        #endregion

        #region CARDSOFT

        /// <summary>
        /// Shows the users, groups and cards of the table in the CARDSOFT overview.
        /// </summary>
        private void InitCardSoft()
        {
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            if (table == null)
                return;
            if (table.cards == null)
                table.cards = new List<TTCard>();
            usersOverviewVisual1.ShowOverview(table);
        }

        /// <summary>
        /// Cards are given to users in the user editor.
        /// </summary>
        private void newCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormUsers();
            if (tsbCardsoft.Checked)
                InitCardSoft();
        }

        /// <summary>
        /// Deletes the card chosen in the overview: a card of the table, or the card of a user.
        /// </summary>
        private void deleteCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            object entry = usersOverviewVisual1.SelectedEntry;
            TTCard card = entry as TTCard;
            User user = entry as User;
            if (table == null || (card == null && (user == null || user.ProximityCard == 0)))
            {
                MessageBox.Show(this, RsmText.GetString("CARDSOFT_SELECT_CARD"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(this, RsmText.GetString("CARDSOFT_DELETE_CARD"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            if (card != null)
                table.cards.Remove(card);
            else
                user.ProximityCard = 0;
            Saved = false;
            InitCardSoft();
        }

        #endregion
    }
}
