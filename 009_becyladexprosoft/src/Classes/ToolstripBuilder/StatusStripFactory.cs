using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication;
using be.cyladex.prosoft.connections;

namespace be.cyladex.prosoft.Classes.ToolstripBuilder
{
    /// <summary>
    /// Builds the status strip of one central unit connection for the bottom of the main window:
    /// the unit ("A: name"), how it is reached (local or through the cloud relay) and the state of
    /// its connection, in the words of the main window's status table and coloured by state, with
    /// the connection's own status text as tool tip. The strip follows the connection's
    /// PropertyChanged (raised on any thread) until the factory is disposed or the connection
    /// drops its listeners.
    /// </summary>
    public class StatusStripFactory : IDisposable
    {
        private readonly CentraleConnection mConnection;
        private readonly IDictionary<ConnectionStatus, string> mStatusLabels;
        private readonly ToolStripLabel mUnitLabel;
        private readonly ToolStripLabel mModeLabel;
        private readonly ToolStripLabel mStatusLabel;
        private readonly SynchronizationContext mUiContext;

        public StatusStripFactory(CentraleConnection connection, IDictionary<ConnectionStatus, string> statusLabels, ConnectionMode mode)
        {
            mConnection = connection;
            mStatusLabels = statusLabels;

            mUnitLabel = new ToolStripLabel(connection.Central.ToLongString());
            mUnitLabel.Font = new Font(mUnitLabel.Font, FontStyle.Bold);
            mModeLabel = new ToolStripLabel(GetModeText(mode));
            mStatusLabel = new ToolStripLabel();

            ToolStrip = new ToolStrip();
            ToolStrip.Dock = DockStyle.None;
            ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            ToolStrip.Items.Add(mUnitLabel);
            ToolStrip.Items.Add(new ToolStripSeparator());
            ToolStrip.Items.Add(mModeLabel);
            ToolStrip.Items.Add(new ToolStripSeparator());
            ToolStrip.Items.Add(mStatusLabel);
            UpdateStatus();

            // Made on the UI thread; the connection reports from its own threads.
            mUiContext = SynchronizationContext.Current;
            mConnection.PropertyChanged += Connection_PropertyChanged;
        }

        /// <summary>
        /// The strip of this connection; the main window puts it in its bottom panel.
        /// </summary>
        public ToolStrip ToolStrip { get; private set; }

        public CentraleConnection Connection
        {
            get { return mConnection; }
        }

        /// <summary>
        /// Shows the current state of the connection and its status text.
        /// </summary>
        public void UpdateStatus()
        {
            if (ToolStrip.IsDisposed)
                return;
            ConnectionStatus status = mConnection.ConnectionStatus;
            string text;
            if (!mStatusLabels.TryGetValue(status, out text))
                text = status.ToString();
            mStatusLabel.Text = text;
            mStatusLabel.ForeColor = GetStatusColor(status);
            mStatusLabel.ToolTipText = mConnection.getStatusText();
        }

        public void Dispose()
        {
            mConnection.PropertyChanged -= Connection_PropertyChanged;
            ToolStrip.Dispose();
        }

        private void Connection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ConnectionStatus" && e.PropertyName != "StatusText")
                return;
            if (mUiContext != null)
                mUiContext.Post(state => UpdateStatus(), null);
            else
                UpdateStatus();
        }

        private static string GetModeText(ConnectionMode mode)
        {
            switch (mode)
            {
                case ConnectionMode.Remote:
                    return "Cloud relay";
                case ConnectionMode.RemoteDeploy:
                    return "Cloud deploy";
                default:
                    return "Local";
            }
        }

        private static Color GetStatusColor(ConnectionStatus status)
        {
            switch (status)
            {
                case ConnectionStatus.Connected:
                case ConnectionStatus.RestoredConnected:
                    return Color.DarkGreen;
                case ConnectionStatus.SEARCHING:
                case ConnectionStatus.Connecting:
                case ConnectionStatus.Authenticating:
                case ConnectionStatus.Promiscuous:
                    return Color.DarkOrange;
                case ConnectionStatus.Error:
                case ConnectionStatus.AuthenticationError:
                    return Color.Red;
                default:
                    return SystemColors.GrayText;
            }
        }
    }
}
