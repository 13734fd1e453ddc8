using be.cyladex.nbtbase.classes;
using be.cyladex.prosoft.avsoft.avsoft.communication;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Records and tests IR codes with the TDS14042 flasher on the serial port of this PC that the
    /// options name (ClsGlb.mIrSoftPort), through the flasher of the output the device is on.
    /// </summary>
    public partial class ucTestTDS14042 : ucTest
    {
        private int mFlasherIndex = 1;

        public ucTestTDS14042()
        {
            InitializeComponent();
            Communicator = new TDS14042Communicator();
        }

        /// <summary>
        /// The flasher (output number of the AV interface) the codes are tested on.
        /// </summary>
        public void SetFlasherIndex(int index)
        {
            mFlasherIndex = index;
            OnCommunicatorChanged();
        }

        protected override void OnCommunicatorChanged()
        {
            TDS14042Communicator communicator = Communicator as TDS14042Communicator;
            if (communicator != null)
                communicator.FlasherNumber = (byte)mFlasherIndex;
            if (lblFlasher != null)
                lblFlasher.Text = "Flasher " + mFlasherIndex + " on COM" + ClsGlb.mIrSoftPort;
        }
    }
}
