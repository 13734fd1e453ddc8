/*
 * Edits the open project's global settings in a dialog and writes them back only when OK is
 * pressed. The constructor takes the workspace's current DoipTable, fills the heating and cooling
 * lists with translated types, and binds the start and alarm function selectors to that table.
 * ShowSettings then copies GlbVar into the controls, with numbers clamped to each box's range. On
 * OK a password may be asked for first, and then StoreSettings copies every control back into the
 * same GlbVar object, so leaving any other way changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The global settings of the open project (DoipTable.GlbVar, the "G" line of local.ini):
    /// customer and installer, heating and cooling, temperature and sensor hysteresis, delays and
    /// fades, the work days, clock and time zone, e-mail, the start function (run when the outputs
    /// start) and the alarm function with its no-action delay, and the password protection of the
    /// project. OK writes the fields to the table.
    /// </summary>
    public partial class FormOption : Form
    {
        /// <summary>
        /// Function number of the global functions (start and alarm) in the function selectors and
        /// the hierarchic list (ShortNames.FncShort[53]).
        /// </summary>
        private const int FNC_GLOBAL = 53;

        /// <summary>
        /// Read once at construction; the function selectors get this same table, and OK writes
        /// into its GlbVar.
        /// </summary>
        private readonly DoipTable mTable;
        /// <summary>
        /// Index 0 is Monday through 6 Sunday, matching the indices of settings.workdays in both
        /// copy loops.
        /// </summary>
        private readonly CheckBox[] mWorkdays;
        private readonly FormMain mFrmMain;

        public FormOption(FormMain frmMain)
        {
            mFrmMain = frmMain;
            mTable = WorkspaceContext.Current.DoipTableManager.DoipTable;
            InitializeComponent();
            // Must follow InitializeComponent, which creates the check boxes; earlier the array
            // would hold nulls.
            mWorkdays = new[] { chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday, chkSunday };

            DoipTableManager manager = WorkspaceContext.Current.DoipTableManager;
            // Lists are ordered by each type's Order, and the combo shows ResourceItem.ToString,
            // which is the translated text.
            foreach (HeatingSystemType type in manager.HeatingSystemTypeService.GetHeatingSystemTypes().OrderBy(t => t.Order))
                cmbHeating.Items.Add(new ResourceItem<HeatingSystemType>(type, Translate(type, type.Alias)));
            foreach (CoolingSystemType type in manager.CoolingSystemTypeService.GetCoolingSystemTypes().OrderBy(t => t.Order))
                cmbCooling.Items.Add(new ResourceItem<CoolingSystemType>(type, Translate(type, type.Alias)));

            // Both selectors share the global function number, and the parent index (0 start, 1
            // alarm) tells the two apart.
            fncStart.setParentFnc(FNC_GLOBAL);
            fncStart.setParentIndex(0);
            fncStart.setTables(mTable);
            fncAlarm.setParentFnc(FNC_GLOBAL);
            fncAlarm.setParentIndex(1);
            fncAlarm.setTables(mTable);

            // Runs last because it selects combo items and hands function sets to selectors that
            // must already be filled and bound.
            ShowSettings(mTable.GlbVar);
        }

        /// <summary>
        /// Falls back to the alias when the location or id is empty, no resource manager is found,
        /// or the lookup gives an empty string; for example, a type with a TranslationId but no
        /// ResourceLocation shows its Alias.
        /// </summary>
        private static string Translate(IResourceItem item, string fallback)
        {
            if (string.IsNullOrEmpty(item.ResourceLocation) || string.IsNullOrEmpty(item.TranslationId))
                return fallback;
            ResourceManager rm = WorkspaceContext.Current.TranslationResourceService.GetResourceManager(item.ResourceLocation);
            string text = rm == null ? null : rm.GetString(item.TranslationId);
            return string.IsNullOrEmpty(text) ? fallback : text;
        }

        /// <summary>
        /// NumericUpDown throws on an out-of-range Value, so the value is clamped first: with range
        /// 0..100, 250 shows as 100. A clamped value is what OK later stores.
        /// </summary>
        private static void SetValue(NumericUpDown box, decimal value)
        {
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        private void ShowSettings(TTGlobalVar settings)
        {
            txtNameKl.Text = settings.nameKl;
            txtAdres1Kl.Text = settings.adres1Kl;
            txtAdres2Kl.Text = settings.adres2Kl;
            txtNameIns.Text = settings.nameIns;
            txtAdres1Ins.Text = settings.adres1Ins;
            txtAdres2Ins.Text = settings.adres2Ins;

            // Matches by Value; a null or unknown stored type leaves nothing selected, and
            // StoreSettings then keeps the old value.
            cmbHeating.SelectedItem = cmbHeating.Items.Cast<ResourceItem<HeatingSystemType>>()
                .FirstOrDefault(i => settings.verwarming != null && i.Item.Value == settings.verwarming.Value);
            cmbCooling.SelectedItem = cmbCooling.Items.Cast<ResourceItem<CoolingSystemType>>()
                .FirstOrDefault(i => settings.koeling != null && i.Item.Value == settings.koeling.Value);
            SetValue(nudDeltaTemp, (decimal)settings.getDeltaTempVal());
            // The frost temperature is kept as its TDS value: 2 x degrees + 80.
            SetValue(nudFrostTemp, (settings.getVriesTempTDS() - 80) / 2m);
            SetValue(nudAnalogDelta, (decimal)settings.getAnalogDeltaVal());
            SetValue(nudHysHum, settings.hysHum);
            SetValue(nudHysLux, settings.hysLux);
            chkAutoTempZone.Checked = settings.AutoTempZoneON;

            SetValue(nudOutpWait, settings.outpWait);
            SetValue(nudDlaLong, settings.dlaLong);
            SetValue(nudFadeIn, settings.fadeIn);
            SetValue(nudFadeOut, settings.fadeOut);
            // Any nonzero entry counts as a work day.
            for (int day = 0; day < mWorkdays.Length; day++)
                mWorkdays[day].Checked = settings.workdays[day] != 0;
            chkSummerTime.Checked = settings.autoZomertijd != 0;
            chkPcTime.Checked = settings.PcTime;
            txtTimeZone.Text = settings.getTimeZone();
            // Only the time of day matters; today's date is added to make a DateTime, and
            // StoreSettings reads back TimeOfDay.
            dtpCtcStart.Value = DateTime.Today.Add(settings.CtcStartTime);
            dtpCtcStop.Value = DateTime.Today.Add(settings.CtcStopTime);

            // A missing function set is replaced by an empty one, so the selector always gets an
            // object.
            fncStart.setFncSet(settings.outpStart ?? new TTFncSet());
            fncAlarm.setFncSet(settings.service.mAlarm ?? new TTFncSet());
            SetValue(nudNoActionDelay, settings.service.mNoactiondla);
            chkBlinkOnError.Checked = settings.BlinkOnError;
            chkEnableLogging.Checked = settings.EnableLogging;
            chkSunOverrule.Checked = settings.EnableSunFunctionOverrule;
            chkPwdProtect.Checked = settings.mPwdProtect;
            chkEnablePwdReset.Checked = settings.mEnablePwdReset;

            txtSmtpServer.Text = settings.SmtpServer;
            SetValue(nudSmtpPort, settings.SmtpPort);
            txtSenderAdres.Text = settings.EmailSenderAdres;
            txtSenderName.Text = settings.EmailSenderName;
            // Each stored digit is turned to text and joined; for example, 1, 2, 3 becomes "123".
            txtPhone.Text = string.Concat(settings.TeltoNummer.Select(d => d.ToString()));
        }

        private void StoreSettings(TTGlobalVar settings)
        {
            settings.nameKl = txtNameKl.Text;
            settings.adres1Kl = txtAdres1Kl.Text;
            settings.adres2Kl = txtAdres2Kl.Text;
            settings.nameIns = txtNameIns.Text;
            settings.adres1Ins = txtAdres1Ins.Text;
            settings.adres2Ins = txtAdres2Ins.Text;

            // Null when nothing is selected, in which case the stored type stays as it was.
            ResourceItem<HeatingSystemType> heating = cmbHeating.SelectedItem as ResourceItem<HeatingSystemType>;
            if (heating != null)
                settings.verwarming = heating.Item;
            ResourceItem<CoolingSystemType> cooling = cmbCooling.SelectedItem as ResourceItem<CoolingSystemType>;
            if (cooling != null)
                settings.koeling = cooling.Item;
            settings.SetDeltaTemp((float)nudDeltaTemp.Value);
            settings.SetVriesTemp((float)nudFrostTemp.Value);
            settings.SetAnalogDelta((float)nudAnalogDelta.Value);
            settings.hysHum = (int)nudHysHum.Value;
            settings.hysLux = (int)nudHysLux.Value;
            settings.AutoTempZoneON = chkAutoTempZone.Checked;

            settings.outpWait = (int)nudOutpWait.Value;
            settings.dlaLong = (int)nudDlaLong.Value;
            settings.fadeIn = (int)nudFadeIn.Value;
            settings.fadeOut = (int)nudFadeOut.Value;
            for (int day = 0; day < mWorkdays.Length; day++)
                settings.workdays[day] = mWorkdays[day].Checked ? 1 : 0;
            settings.autoZomertijd = chkSummerTime.Checked ? 1 : 0;
            settings.PcTime = chkPcTime.Checked;
            settings.setTimeZone(txtTimeZone.Text.Trim());
            settings.CtcStartTime = dtpCtcStart.Value.TimeOfDay;
            settings.CtcStopTime = dtpCtcStop.Value.TimeOfDay;

            settings.outpStart = fncStart.GetTTFncSet();
            // A new TTService replaces the old one, built from the alarm set and the no-action
            // delay together.
            settings.service = new TTService(fncAlarm.GetTTFncSet(), (int)nudNoActionDelay.Value);
            settings.BlinkOnError = chkBlinkOnError.Checked;
            settings.EnableLogging = chkEnableLogging.Checked;
            settings.EnableSunFunctionOverrule = chkSunOverrule.Checked;
            settings.mPwdProtect = chkPwdProtect.Checked;
            settings.mEnablePwdReset = chkEnablePwdReset.Checked;

            settings.SmtpServer = txtSmtpServer.Text.Trim();
            settings.SmtpPort = (int)nudSmtpPort.Value;
            settings.EmailSenderAdres = txtSenderAdres.Text.Trim();
            settings.EmailSenderName = txtSenderName.Text.Trim();
            string phone = txtPhone.Text.Trim();
            // Every slot of TeltoNummer is filled: short input is padded with 0, characters past
            // the array length are dropped, and a non-digit becomes 0. With six slots, "12a4"
            // gives 1, 2, 0, 4, 0, 0.
            for (int i = 0; i < settings.TeltoNummer.Length; i++)
                settings.TeltoNummer[i] = i < phone.Length && char.IsDigit(phone[i]) ? phone[i] - '0' : 0;
        }

        /// <summary>
        /// The phone number is six digits.
        /// </summary>
        private void txtPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace pass; any other non-digit is swallowed by setting
            // Handled.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// A new password for the project (the project file and the central unit's root user).
        /// </summary>
        private void btnPassword_Click(object sender, EventArgs e)
        {
            // Only ticks the box after a successful change; the protection flag itself is stored
            // only on OK.
            if (mFrmMain.ChangePassword())
                chkPwdProtect.Checked = true;
        }

        /// <summary>
        /// A protected project needs a password: without one it is asked for first, and the
        /// settings stay open when the user gives none.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Short-circuiting means the password dialog opens only for a protected project that
            // has no password yet.
            if (chkPwdProtect.Checked && !mFrmMain.HasPassword && !mFrmMain.ChangePassword())
                return;
            // Writes into the live GlbVar; closing without OK never reaches this, so the table
            // stays unchanged.
            StoreSettings(mTable.GlbVar);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A heating or cooling type shown by its translated name.
        /// </summary>
        private class ResourceItem<T>
        {
            public ResourceItem(T item, string text)
            {
                Item = item;
                Text = text;
            }

            public T Item { get; private set; }
            public string Text { get; private set; }

            /// <summary>
            /// The combo boxes display this text for each item.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
