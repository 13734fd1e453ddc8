using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The details of an interface's status packet (the "Details" button of the diagnostics
    /// grid): the malfunctions, errors, messages and warnings its status bytes flag, and the
    /// AUTOBUS voltage it measures.
    /// </summary>
    public partial class FormErrorDetail : Form
    {
        public FormErrorDetail(InterfaceStatus status)
        {
            InitializeComponent();
            dgvStatus.AutoGenerateColumns = false;
            lblInterfaceValue.Text = status.GetName() + " (" + status.mAdres.GetAdresString() + ")";
            lblVersionValue.Text = "V" + status.GetVersion(0);
            dgvStatus.DataSource = status.GetRegisterStatusList();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
