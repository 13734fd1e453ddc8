using System;
using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Firmware upgrade of one interface of the diagnostics grid: its version and the version of
    /// the upgrade files, the parts the files hold (those that differ are selected), and the
    /// progress of each part and of the whole upgrade as the update reports come in. Upgrade
    /// starts it for the selected parts (InterfaceStatus.DoUpgrade raises the status's
    /// UpgradeStartEvent, which sends the request to the central unit).
    /// </summary>
    public partial class FormUpgrade : Form
    {
        private InterfaceStatus mStatus;

        public FormUpgrade(InterfaceStatus status)
        {
            InitializeComponent();
            dgvParts.AutoGenerateColumns = false;
            SetInterfaceStatus(status);
        }

        /// <summary>
        /// The interface shown.
        /// </summary>
        public InterfaceStatus InterfaceStatus
        {
            get { return mStatus; }
        }

        /// <summary>
        /// Shows another status of the interface (a newer status packet of the same address).
        /// </summary>
        public void SetInterfaceStatus(InterfaceStatus status)
        {
            if (mStatus != null)
                mStatus.PropertyChanged -= new PropertyChangedEventHandler(mStatus_PropertyChanged);
            mStatus = status;
            mStatus.PropertyChanged += new PropertyChangedEventHandler(mStatus_PropertyChanged);

            lblInterfaceValue.Text = mStatus.GetName() + " (" + mStatus.mAdres.GetAdresString() + ")";
            lblVersionValue.Text = "V" + mStatus.GetVersion(0);
            byte available = mStatus.GetAvailableVersion();
            lblAvailableVersionValue.Text = available == 0 ? "-" : "V" + available;
            dgvParts.DataSource = new BindingList<InterfaceUpgradePartInfo>(mStatus.UpgradeParts);
            pgbTotal.Value = Math.Max(0, Math.Min(100, mStatus.TotalUpgradeProgress));
            // An upgrade in progress (its mask came with the packet) cannot be started again.
            bool upgrading = mStatus.mUpgrading != 0;
            btnUpgrade.Enabled = !upgrading && mStatus.UpgradeParts.Count > 0;
            clmInclude.ReadOnly = upgrading;
        }

        private void mStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == InterfaceStatus.TotalProgressPropertyName)
                pgbTotal.Value = Math.Max(0, Math.Min(100, mStatus.TotalUpgradeProgress));
        }

        private void dgvParts_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box takes effect at once, not only when the cell is left.
            if (dgvParts.IsCurrentCellDirty)
                dgvParts.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            dgvParts.EndEdit();
            if (!mStatus.HasPartMarkedForUpgrade())
            {
                MessageBox.Show(this, "Select the parts to upgrade.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            btnUpgrade.Enabled = false;
            clmInclude.ReadOnly = true;
            mStatus.DoUpgrade();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (mStatus != null)
                mStatus.PropertyChanged -= new PropertyChangedEventHandler(mStatus_PropertyChanged);
            base.OnFormClosed(e);
        }
    }
}
