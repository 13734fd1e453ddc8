/*
 * Fills a list box with the given installations and exposes the chosen one as
 * SelectedInstallation; OK and a double click share one path, which closes the dialog with
 * DialogResult.OK only when an item is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft.forms.cloud
{
    /// <summary>
    /// Lets the user pick one of the cloud installations of the signed-in user; OK (or a double
    /// click) gives SelectedInstallation.
    /// </summary>
    public partial class FormSelectInstallation : Form
    {
        public FormSelectInstallation(IEnumerable<InstallationInfo> installations)
        {
            InitializeComponent();
            foreach (InstallationInfo installation in installations)
                lsbInstallations.Items.Add(installation);
            // Preselecting the first item lets Enter, the accept button, open it at once; an empty
            // list leaves OK disabled.
            if (lsbInstallations.Items.Count > 0)
                lsbInstallations.SelectedIndex = 0;
            btnOK.Enabled = lsbInstallations.Items.Count > 0;
        }

        public InstallationInfo SelectedInstallation
        {
            get { return lsbInstallations.SelectedItem as InstallationInfo; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Guards the double-click path, which calls this handler even while OK is disabled.
            if (SelectedInstallation == null)
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void lsbInstallations_DoubleClick(object sender, EventArgs e)
        {
            btnOK_Click(sender, e);
        }
    }
}
