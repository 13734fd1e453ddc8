using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.avsoft.avsoft.communication;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Records and tests IR codes through an IR interface (TDS 14065) on the bus of a connected
    /// central unit (IrCommunicator). The IR interfaces that answer are listed; the chosen one
    /// records and sends the codes.
    /// </summary>
    public partial class ucTestIR : ucTest
    {
        private SortedList<int, TdsPortWrapper> mConnections;
        private readonly List<BusAdres> mAddresses = new List<BusAdres>();

        public ucTestIR()
        {
            InitializeComponent();
            IrCommunicator communicator = new IrCommunicator();
            communicator.IrCookieStatusReceived += Communicator_IrCookieStatusReceived;
            Communicator = communicator;
            lblState.Text = "No IR interface (TDS14065) found.";
        }

        /// <summary>
        /// The connections to the central units (keyed by central unit number) whose buses are
        /// searched for IR interfaces.
        /// </summary>
        public void SetConnectionsInfo(SortedList<int, TdsPortWrapper> connections)
        {
            mConnections = connections ?? new SortedList<int, TdsPortWrapper>();
            mAddresses.Clear();
            cmbInterfaces.Items.Clear();
            ((IrCommunicator)Communicator).CurrentAddress = null;
            ((IrCommunicator)Communicator).SetConnectionsInfo(mConnections);
        }

        /// <summary>
        /// Arrives on a task thread, once for every IR interface that answered.
        /// </summary>
        private void Communicator_IrCookieStatusReceived(object sender, InterfaceStatus status)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action(() => AddInterface(status.mAdres)));
        }

        private void AddInterface(BusAdres address)
        {
            // A status asked with central unit 0 (the unit at the other end of the link) carries
            // 0; the interface then belongs to the connected unit.
            int centralUnit = address.CentralUnit;
            if (mConnections != null && !mConnections.ContainsKey(centralUnit) && mConnections.Count > 0)
                centralUnit = mConnections.Keys.First();
            BusAdres interfaceAddress = new BusAdres(centralUnit, address.Autobus, address.AutobusAddress);
            if (mAddresses.Contains(interfaceAddress))
                return;
            mAddresses.Add(interfaceAddress);
            cmbInterfaces.Items.Add("TDS14065 " + interfaceAddress.ToString(true));
            lblState.Text = "";
            if (cmbInterfaces.SelectedIndex < 0)
                cmbInterfaces.SelectedIndex = 0;
        }

        private void cmbInterfaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmbInterfaces.SelectedIndex;
            ((IrCommunicator)Communicator).CurrentAddress = index < 0 ? null : mAddresses[index];
        }
    }
}
