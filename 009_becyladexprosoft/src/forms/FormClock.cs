using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Edits one TIMESOFT clock line (function 69) of the table, or makes a new one: its name, its
    /// clock list, its time, the days it runs on (the date for a special clock), the function set
    /// it runs, its repeats and whether the user may change it. OK writes the line into
    /// DoipTable.clocks (keyed by its address) and marks the project unsaved; ClockKey then holds
    /// its key.
    /// </summary>
    public partial class FormClock : Form
    {
        // The five clock lists, in the order of the TIMESOFT list buttons and of ShowTabel.
        public const int LIST_CONTINUOUS = 0;
        public const int LIST_WORKDAY = 1;
        public const int LIST_WEEKEND = 2;
        public const int LIST_PRESENCE = 3;
        public const int LIST_SPECIAL = 4;
        public const int LIST_COUNT = 5;

        /// <summary>
        /// Every day of the week in the day mask: bit d for day d, Monday = 0 to Sunday = 6.
        /// </summary>
        public const int ALL_DAYS = 0x7F;
        private const int WORKDAYS_MONDAY_TO_FRIDAY = 0x1F;

        private const int CLOCK_FUNCTION = 69;

        private static readonly string[] LIST_KEYS =
        {
            "TIMESOFT_LIST_CONT", "TIMESOFT_LIST_WORK", "TIMESOFT_LIST_WKND", "TIMESOFT_LIST_PRES", "TIMESOFT_LIST_SPEC"
        };

        private static readonly Color[] LIST_COLORS =
        {
            Color.RoyalBlue, Color.ForestGreen, Color.DarkOrange, Color.MediumOrchid, Color.Firebrick
        };

        private static readonly ResourceManager RsmText = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(ProsoftNames).Assembly);

        private readonly FormMain mFrmMain;
        private readonly DoipTable mTable;
        private readonly CheckBox[] mDayBoxes;
        private TTClockLine mClock;

        /// <summary>
        /// The key of the clock in DoipTable.clocks; -1 until a new clock is stored.
        /// </summary>
        public int ClockKey { get; private set; }

        /// <summary>
        /// clockKey is the key of the clock in DoipTable.clocks; a key the table does not hold
        /// makes a new clock in list clockList, starting now (on the hour).
        /// </summary>
        public FormClock(int clockKey, int clockList, FormMain frmMain)
            : this(clockKey, clockList, frmMain, DateTime.Today.AddHours(DateTime.Now.Hour), false)
        {
        }

        /// <summary>
        /// As above; a new clock starts at start (its date and time of day) and runs on the
        /// default days of its list, and with onStartDay (a clock picked on a day of the week
        /// view) on the weekday of start as well.
        /// </summary>
        public FormClock(int clockKey, int clockList, FormMain frmMain, DateTime start, bool onStartDay)
        {
            InitializeComponent();
            mFrmMain = frmMain;
            mTable = WorkspaceContext.Current.DoipTableManager.DoipTable;
            mDayBoxes = new CheckBox[] { chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday, chkSunday };
            ClockKey = -1;

            ApplyTexts();
            for (int list = 0; list < LIST_COUNT; list++)
                cmbList.Items.Add(new CmbObject(list, GetListName(list)));

            fncSelector.setParentFnc(CLOCK_FUNCTION);
            fncSelector.setTables(mTable);

            if (mTable.clocks != null && mTable.clocks.ContainsKey(clockKey))
            {
                mClock = mTable.clocks[clockKey];
                ClockKey = clockKey;
                txtName.Text = mClock.Name;
                SelectList(mClock.ClockList);
                dtpDate.Value = ClampDate(mClock.Date.Date);
                dtpTime.Value = DateTime.Today.Add(new TimeSpan(mClock.Date.Hour, mClock.Date.Minute, 0));
                SetDays(mClock.GetDays());
                nudRepeatCount.Value = Math.Max(nudRepeatCount.Minimum, Math.Min(nudRepeatCount.Maximum, mClock.repCount));
                nudRepeatInterval.Value = Math.Max(nudRepeatInterval.Minimum, Math.Min(nudRepeatInterval.Maximum, mClock.repInterval));
                chkAllowUserChanges.Checked = mClock.AllowUserChanges;
                fncSelector.setFncSet(mClock.mOutput ?? new TTFncSet());
            }
            else
            {
                mClock = null;
                txtName.Text = "";
                SelectList(clockList);
                dtpDate.Value = ClampDate(start.Date);
                dtpTime.Value = DateTime.Today.Add(new TimeSpan(start.Hour, start.Minute, 0));
                SetDays(GetDefaultDays(GetSelectedList()) | (onStartDay ? 1 << GetDayIndex(start) : 0));
                fncSelector.setFncSet(new TTFncSet());
            }
            UpdateDayControls();
        }

        #region Lists

        /// <summary>
        /// The name of clock list list; the number itself for a list outside the five.
        /// </summary>
        public static string GetListName(int list)
        {
            if (list < 0 || list >= LIST_COUNT)
                return list.ToString();
            return RsmText.GetString(LIST_KEYS[list]) ?? LIST_KEYS[list];
        }

        /// <summary>
        /// The colour clock list list is drawn in; grey for a list outside the five.
        /// </summary>
        public static Color GetListColor(int list)
        {
            if (list < 0 || list >= LIST_COUNT)
                return Color.Gray;
            return LIST_COLORS[list];
        }

        /// <summary>
        /// Day index of the day mask: Monday 0 to Sunday 6.
        /// </summary>
        public static int GetDayIndex(DateTime date)
        {
            return ((int)date.DayOfWeek + 6) % 7;
        }

        /// <summary>
        /// The days a new clock of the list runs on: the workdays of the installation for the
        /// workday list (Monday to Friday when none are set), the other days for the weekend
        /// list, every day for the others.
        /// </summary>
        private int GetDefaultDays(int list)
        {
            int workdays = mTable.GlbVar.GetWorkWeekendDays() & ALL_DAYS;
            if (workdays == 0)
                workdays = WORKDAYS_MONDAY_TO_FRIDAY;
            switch (list)
            {
                case LIST_WORKDAY:
                    return workdays;
                case LIST_WEEKEND:
                    return ~workdays & ALL_DAYS;
                default:
                    return ALL_DAYS;
            }
        }

        private void SelectList(int list)
        {
            for (int i = 0; i < cmbList.Items.Count; i++)
            {
                if (((CmbObject)cmbList.Items[i]).Index == list)
                {
                    cmbList.SelectedIndex = i;
                    return;
                }
            }
            // A list the program does not know (an old file) is kept as it is.
            cmbList.Items.Add(new CmbObject(list, GetListName(list)));
            cmbList.SelectedIndex = cmbList.Items.Count - 1;
        }

        private int GetSelectedList()
        {
            CmbObject item = cmbList.SelectedItem as CmbObject;
            return item == null ? LIST_CONTINUOUS : item.Index;
        }

        #endregion

        /// <summary>
        /// A date the picker can show: an old clock line may carry no real date.
        /// </summary>
        private DateTime ClampDate(DateTime date)
        {
            if (date < dtpDate.MinDate || date > dtpDate.MaxDate)
                return DateTime.Today;
            return date;
        }

        #region Days

        private void SetDays(int days)
        {
            for (int d = 0; d < mDayBoxes.Length; d++)
                mDayBoxes[d].Checked = (days & (1 << d)) != 0;
        }

        private int GetDays()
        {
            int days = 0;
            for (int d = 0; d < mDayBoxes.Length; d++)
            {
                if (mDayBoxes[d].Checked)
                    days |= 1 << d;
            }
            return days;
        }

        /// <summary>
        /// A special clock runs on its date, the others on their days.
        /// </summary>
        private void UpdateDayControls()
        {
            bool special = GetSelectedList() == LIST_SPECIAL;
            grbDays.Enabled = !special;
            dtpDate.Enabled = special;
        }

        #endregion

        private void ApplyTexts()
        {
            Text = RsmText.GetString("CLOCK_TITLE") ?? Text;
            lblName.Text = RsmText.GetString("CLOCK_NAME") ?? lblName.Text;
            lblList.Text = RsmText.GetString("CLOCK_LIST") ?? lblList.Text;
            lblTime.Text = RsmText.GetString("CLOCK_TIME") ?? lblTime.Text;
            lblDate.Text = RsmText.GetString("CLOCK_DATE") ?? lblDate.Text;
            grbDays.Text = RsmText.GetString("CLOCK_DAYS") ?? grbDays.Text;
            lblFunction.Text = RsmText.GetString("CLOCK_FUNCTION") ?? lblFunction.Text;
            lblRepeatCount.Text = RsmText.GetString("CLOCK_REPEAT_COUNT") ?? lblRepeatCount.Text;
            lblRepeatInterval.Text = RsmText.GetString("CLOCK_REPEAT_INTERVAL") ?? lblRepeatInterval.Text;
            chkAllowUserChanges.Text = RsmText.GetString("CLOCK_ALLOW_USER") ?? chkAllowUserChanges.Text;
            btnCancel.Text = RsmText.GetString("CANCEL") ?? btnCancel.Text;

            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            DateTime monday = new DateTime(2001, 1, 1);
            for (int d = 0; d < mDayBoxes.Length; d++)
                mDayBoxes[d].Text = format.GetAbbreviatedDayName(monday.AddDays(d).DayOfWeek);
        }

        private void cmbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDayControls();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TTFncSet output = fncSelector.GetTTFncSet();
            if (output == null || output.mFnc == 0)
            {
                MessageBox.Show(this, RsmText.GetString("TIMESOFT_NO_FUNCTION"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int list = GetSelectedList();
            int days = GetDays();
            if (list != LIST_SPECIAL && days == 0)
            {
                MessageBox.Show(this, RsmText.GetString("TIMESOFT_NO_DAYS"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DateTime date = dtpDate.Value.Date.Add(new TimeSpan(dtpTime.Value.Hour, dtpTime.Value.Minute, 0));

            if (mClock == null)
            {
                int cen = mFrmMain.ActiveCentrale != null ? mFrmMain.ActiveCentrale.Nr : FncSelector.mCentrale;
                short nr = mTable.GetNextFunctionAdress(CLOCK_FUNCTION, cen);
                if (nr < 0)
                {
                    MessageBox.Show(this, RsmText.GetString("TIMESOFT_CLOCKS_FULL"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                mClock = new TTClockLine(date, output.Clone(), list, (int)nudRepeatCount.Value, (int)nudRepeatInterval.Value,
                    days, cen, nr, chkAllowUserChanges.Checked, txtName.Text.Trim());
                if (mTable.clocks == null)
                    mTable.clocks = new System.Collections.Generic.SortedList<int, TTClockLine>();
                ClockKey = mClock.mAdres.GetHashCode();
                mTable.clocks.Add(ClockKey, mClock);
            }
            else
            {
                mClock.Name = txtName.Text.Trim();
                mClock.ClockList = list;
                mClock.Date = date;
                mClock.SetDays(days);
                mClock.repCount = (int)nudRepeatCount.Value;
                mClock.repInterval = (int)nudRepeatInterval.Value;
                mClock.AllowUserChanges = chkAllowUserChanges.Checked;
                mClock.mOutput = output.Clone();
            }

            mFrmMain.SetSaved(false);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
