using System;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The start screen: make a new project (MICROS, NANOS or PICOS), open a project file, receive
    /// the project of a central unit, or open an installation from the cloud. The choice is carried
    /// out by the main window; closing the screen without a choice leaves the open project, or
    /// makes a new one when none is open yet.
    /// </summary>
    public partial class FormOpen : Form
    {
        private readonly FormMain mFrmMain;

        public FormOpen(FormMain frmMain)
        {
            mFrmMain = frmMain;
            InitializeComponent();
            Text = Application.ProductName;
            lblTitle.Text = Application.ProductName;
            lblVersion.Text = "Version " + Application.ProductVersion;
            btnCloud.Enabled = WorkspaceContext.Current.CloudAvailabilityService.IsAvailable;
        }

        /// <summary>
        /// Closes the start screen, then lets the main window carry out the choice.
        /// </summary>
        private void Choose(Action choice)
        {
            DialogResult = DialogResult.OK;
            Hide();
            choice();
            Close();
        }

        private void btnNewMicros_Click(object sender, EventArgs e)
        {
            Choose(() => mFrmMain.NewNBT(3));
        }

        private void btnNewNanos_Click(object sender, EventArgs e)
        {
            Choose(() => mFrmMain.NewNBT(5));
        }

        private void btnNewPicos_Click(object sender, EventArgs e)
        {
            Choose(() => mFrmMain.NewNBT(6));
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            Choose(mFrmMain.OpenNBT);
        }

        /// <summary>
        /// Receiving needs a project with the central unit to receive from; without one a new
        /// project is made first, whose central unit address is filled in in the transmit dialog.
        /// </summary>
        private void btnReceive_Click(object sender, EventArgs e)
        {
            Choose(() =>
            {
                if (WorkspaceContext.Current.DoipTableManager.DoipTable == null)
                    mFrmMain.NewNBT(mFrmMain.TDSSystem);
                mFrmMain.ReceiveFromCentralUnit();
            });
        }

        private void btnCloud_Click(object sender, EventArgs e)
        {
            Choose(mFrmMain.OpenFromCloud);
        }

        private void FormOpen_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (WorkspaceContext.Current.DoipTableManager.DoipTable == null)
                mFrmMain.NewNBT(mFrmMain.TDSSystem);
        }
    }
}
