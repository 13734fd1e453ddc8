/*
 * Turns per-connection transmit reports into rows of a details list, one or more per central unit,
 * with every caption and result label read from the parent form's resources.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.forms.gui;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The results of a transmit, one central unit after the other: whether it went well, and
    /// each error or note its connection reported.
    /// </summary>
    public partial class FormComError : Form
    {
        public FormComError(SortedList<ConnectionDisplay, ComErrorReport> reports, FormCom parent)
        {
            InitializeComponent();
            Text = parent.SshRes.GetString("TransmitResults");
            colCentral.Text = parent.SshRes.GetString("CentralUnit");
            colResult.Text = parent.SshRes.GetString("Result");
            colDetails.Text = parent.SshRes.GetString("Details");

            foreach (KeyValuePair<ConnectionDisplay, ComErrorReport> entry in reports)
            {
                ComErrorReport report = entry.Value;
                string central = entry.Key.Connection.DisplayName;
                string result = parent.SshRes.GetString(report.hasErrors() ? "ResultFailed" : "ResultOK");
                // Errors are added before messages, so the first Errors.Count rows are the error
                // rows that get colored below.
                List<string> details = new List<string>(report.Errors);
                details.AddRange(report.Messages);
                if (report.UpgradeDriversFailed)
                    details.Add(parent.SshRes.GetString("RestartRequired"));
                // A report with no errors or messages still gets one row, so its central unit and
                // result are still shown.
                if (details.Count == 0)
                    details.Add("");
                for (int i = 0; i < details.Count; i++)
                {
                    // Only a unit's first row names it and its result; two errors and one message
                    // give three rows, the first two dark red.
                    ListViewItem item = new ListViewItem(i == 0 ? central : "");
                    item.SubItems.Add(i == 0 ? result : "");
                    item.SubItems.Add(details[i]);
                    if (report.hasErrors() && i < report.Errors.Count)
                        item.ForeColor = System.Drawing.Color.DarkRed;
                    lsvResults.Items.Add(item);
                }
            }
            // A width of -2 lets the list size this column itself.
            colDetails.Width = -2;
        }
    }
}
