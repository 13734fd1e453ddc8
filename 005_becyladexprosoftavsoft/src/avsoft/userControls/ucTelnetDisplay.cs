using System;
using System.Text;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.prosoft.avsoft.avsoft.communication;
using be.cyladex.prosoft.avsoft.avsoft.interfaces;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Tests the codes of an IP device type on the device (TelnetCommunicator): the IP address of
    /// the device, a connect button, and the traffic with the device, sent lines marked "&gt;"
    /// and received ones "&lt;", as text (ASCII protocol) or as hex bytes.
    /// </summary>
    public partial class ucTelnetDisplay : ucTest, ILineSupportedTester
    {
        private SerialType mSerialType;
        private bool mAscii = true;

        public ucTelnetDisplay()
        {
            InitializeComponent();
            TelnetCommunicator communicator = new TelnetCommunicator();
            communicator.IsAscii = mAscii;
            communicator.DataTransferred += Communicator_DataTransferred;
            communicator.ConnectionChanged += Communicator_ConnectionChanged;
            Communicator = communicator;
            ShowConnectionState();
        }

        private TelnetCommunicator Telnet
        {
            get { return (TelnetCommunicator)Communicator; }
        }

        public bool AddCarriageReturn
        {
            get { return Telnet.AddCarriageReturn; }
            set { Telnet.AddCarriageReturn = value; }
        }

        public bool AddLineFeed
        {
            get { return Telnet.AddLineFeed; }
            set { Telnet.AddLineFeed = value; }
        }

        /// <summary>
        /// The codes are text (ASCII protocol) rather than hex bytes.
        /// </summary>
        public bool IsAsciiComms
        {
            get { return mAscii; }
            set
            {
                mAscii = value;
                Telnet.IsAscii = value;
            }
        }

        /// <summary>
        /// The device at ipAddress (the address of the AV interface, "" when unknown), on the port
        /// of the device type.
        /// </summary>
        public void Initialize(string ipAddress, SerialType serialType, bool ascii)
        {
            mSerialType = serialType;
            IsAsciiComms = ascii;
            txbIpAddress.Text = ipAddress ?? "";
            Telnet.IpAddress = txbIpAddress.Text;
            txbTraffic.Clear();
            ShowConnectionState();
        }

        /// <summary>
        /// The port comes from the type when a test connects, since it can be edited meanwhile.
        /// </summary>
        private void PrepareConnection()
        {
            Telnet.IpAddress = txbIpAddress.Text.Trim();
            if (mSerialType != null)
                Telnet.Port = mSerialType.IPPortNr;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (Telnet.ConnStatus == AudioIpConnStatus.CONNECTED)
            {
                Telnet.Disconnect();
                return;
            }
            PrepareConnection();
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Telnet.Connect();
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void txbIpAddress_TextChanged(object sender, EventArgs e)
        {
            if (Telnet.ConnStatus != AudioIpConnStatus.CONNECTED)
                PrepareConnection();
        }

        private void Communicator_ConnectionChanged(object sender, EventArgs e)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(new Action(ShowConnectionState));
            else
                ShowConnectionState();
        }

        private void ShowConnectionState()
        {
            bool connected = Telnet.ConnStatus == AudioIpConnStatus.CONNECTED;
            btnConnect.Text = connected ? "Disconnect" : "Connect";
            lblConnection.Text = connected ? "Connected with " + Telnet.IpAddress + ":" + Telnet.Port : "Not connected";
            txbIpAddress.ReadOnly = connected;
        }

        private void Communicator_DataTransferred(bool sent, byte[] data)
        {
            string line = (sent ? "> " : "< ") + Format(data);
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action(() => txbTraffic.AppendText(line + Environment.NewLine)));
        }

        private string Format(byte[] data)
        {
            if (!mAscii)
                return BitConverter.ToString(data).Replace("-", " ");
            StringBuilder text = new StringBuilder();
            foreach (byte b in data)
            {
                if (b == 0x0D)
                    text.Append("<CR>");
                else if (b == 0x0A)
                    text.Append("<LF>");
                else if (b < 0x20 || b > 0x7E)
                    text.Append("<" + b.ToString("X2") + ">");
                else
                    text.Append((char)b);
            }
            return text.ToString();
        }
    }
}
