using System.Windows.Forms;

namespace be.cyladex.prosoft.clouds
{
    /// <summary>
    /// Shown in the main window's login panel while the cloud cannot be reached, with the reason.
    /// </summary>
    public partial class OfflineControl : UserControl
    {
        public OfflineControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows why the cloud cannot be reached (also as the tool tip, for a long text).
        /// </summary>
        public void SetReason(string reason)
        {
            lblReason.Text = reason ?? "";
            toolTip1.SetToolTip(lblReason, reason ?? "");
        }
    }
}
