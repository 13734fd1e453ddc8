using System.Windows.Forms;

namespace be.cyladex.prosoft.usercontrols
{
    /// <summary>
    /// The description block of one input of an input interface: its comment, the engraving of
    /// the top and bottom line of the key, and the input options (button enabled, remote control,
    /// edge triggered, inverted, pulse counter, coupling with the neighbour key). The check boxes
    /// and text boxes are public: the form that hosts the control reads and writes them and
    /// handles their events. The *Visible properties show or hide an option; hidden options take
    /// no room. Of the two coupling boxes only the one of the panel's orientation is shown:
    /// coupling with the key to the right on an upright panel, with the key below on a rotated one.
    /// </summary>
    public partial class InputDescription : UserControl
    {
        private bool mRotated = false;
        private bool mCoupleVisible = false;

        public InputDescription()
        {
            InitializeComponent();
            ShowCoupleBoxes();
        }

        /// <summary>
        /// The panel is turned a quarter: the keys pair up vertically instead of horizontally.
        /// </summary>
        public bool Rotated
        {
            get { return mRotated; }
            set
            {
                mRotated = value;
                ShowCoupleBoxes();
            }
        }

        /// <summary>
        /// Shows the coupling option of the orientation (see Rotated).
        /// </summary>
        public bool CoupeVisible
        {
            get { return mCoupleVisible; }
            set
            {
                mCoupleVisible = value;
                ShowCoupleBoxes();
            }
        }

        public bool ButtonVisible
        {
            get { return chbButtonEnable.Visible; }
            set { chbButtonEnable.Visible = value; }
        }

        public bool EdgeTriggeredVisible
        {
            get { return chbEdgeTriggered.Visible; }
            set { chbEdgeTriggered.Visible = value; }
        }

        public bool InvertVisible
        {
            get { return chbInvertInput.Visible; }
            set { chbInvertInput.Visible = value; }
        }

        public bool PulseCounterVisible
        {
            get { return chbPulse.Visible; }
            set { chbPulse.Visible = value; }
        }

        public bool RemoteVisible
        {
            get { return chbRemoteControl.Visible; }
            set { chbRemoteControl.Visible = value; }
        }

        private void ShowCoupleBoxes()
        {
            chbCoupleHorizontal.Visible = mCoupleVisible && !mRotated;
            chbCoupleVertical.Visible = mCoupleVisible && mRotated;
        }
    }
}
