using System.Windows.Forms;

namespace be.cyladex.nbtbase.usercontrols
{
    /// <summary>
    /// The OK and Cancel buttons at the bottom right of a dialog. The dialog wires the buttons'
    /// Click events and uses them as its AcceptButton and CancelButton.
    /// </summary>
    public partial class OKCancelPanel : UserControl
    {
        private bool mCancelVisible = true;

        public OKCancelPanel()
        {
            InitializeComponent();
        }

        public Button OKButton
        {
            get { return btnOK; }
        }

        public Button CancelButton
        {
            get { return btnCancel; }
        }

        public string OKButtonText
        {
            get { return btnOK.Text; }
            set { btnOK.Text = value; }
        }

        /// <summary>
        /// Shows or hides the Cancel button; the OK button then moves to the right edge.
        /// </summary>
        public bool CancelVisible
        {
            get { return mCancelVisible; }
            set
            {
                mCancelVisible = value;
                btnCancel.Visible = value;
            }
        }
    }
}
