using System;
using System.IO.Ports;
using be.cyladex.prosoft.avsoft.avsoft.communication;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Tests RS232 codes on a serial port of this PC (Rs232Communicator): the user picks the port,
    /// FrmRecord gives the baud rate of the device type.
    /// </summary>
    public partial class ucTestRS232 : ucTest
    {
        private int mBaudRate = 9600;

        public ucTestRS232()
        {
            InitializeComponent();
            FillPorts();
        }

        // Set by FrmRecord's designer; an RS232 device's codes hold their CR and LF themselves.
        public bool AddCarriageReturn { get; set; }

        public bool AddLineFeed { get; set; }

        /// <summary>
        /// The baud rate the codes are sent at (the device type's rate).
        /// </summary>
        public void SetBaudRate(int baudRate)
        {
            mBaudRate = baudRate;
            Rs232Communicator communicator = Communicator as Rs232Communicator;
            if (communicator != null)
                communicator.SetBaudRate(baudRate);
            lblBaudRate.Text = baudRate + " baud";
        }

        protected override void OnCommunicatorChanged()
        {
            Rs232Communicator communicator = Communicator as Rs232Communicator;
            if (communicator == null)
                return;
            communicator.SetBaudRate(mBaudRate);
            communicator.ComPortName = cmbPort.SelectedItem as string;
        }

        private void FillPorts()
        {
            cmbPort.Items.Clear();
            string[] ports;
            try
            {
                ports = SerialPort.GetPortNames();
            }
            catch (Exception)
            {
                ports = new string[0];
            }
            Array.Sort(ports);
            foreach (string port in ports)
                cmbPort.Items.Add(port);
            if (cmbPort.Items.Count > 0)
                cmbPort.SelectedIndex = 0;
        }

        private void cmbPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            Rs232Communicator communicator = Communicator as Rs232Communicator;
            if (communicator != null)
                communicator.ComPortName = cmbPort.SelectedItem as string;
        }

        /// <summary>
        /// Ports plugged in after the form opened show up when the list opens.
        /// </summary>
        private void cmbPort_DropDown(object sender, EventArgs e)
        {
            string selected = cmbPort.SelectedItem as string;
            FillPorts();
            if (selected != null && cmbPort.Items.Contains(selected))
                cmbPort.SelectedItem = selected;
        }
    }
}
