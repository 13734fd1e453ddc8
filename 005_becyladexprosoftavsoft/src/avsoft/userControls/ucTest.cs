using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.prosoft.avsoft.avsoft.classes;
using be.cyladex.prosoft.avsoft.avsoft.communication;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// The record/test buttons of FrmRecord for one way of reaching a device: record one code,
    /// record a batch of codes, test (send) the selected code and delete the selected code part.
    /// The buttons only raise their events; FrmRecord does the work with Communicator, the
    /// channel of this tester. The last answer of the channel is shown beside the buttons.
    /// </summary>
    public partial class ucTest : UserControl
    {
        private SerialCommunicator mCommunicator;

        public event SerialTesterClickEventHandler ButtonRecord_Clicked;
        public event SerialTesterClickEventHandler ButtonTest_Clicked;
        public event SerialTesterClickEventHandler ButtonDelete_Clicked;
        public event SerialTesterClickEventHandler ButtonBatchRecord_Clicked;

        public ucTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The channel that records and tests the codes; its answers are shown on the tester.
        /// </summary>
        public SerialCommunicator Communicator
        {
            get { return mCommunicator; }
            set
            {
                if (ReferenceEquals(mCommunicator, value))
                    return;
                if (mCommunicator != null)
                {
                    mCommunicator.InterfaceReplyReceived -= Communicator_InterfaceReplyReceived;
                    mCommunicator.ActionStarting -= Communicator_ActionStarting;
                    mCommunicator.ActionFinished -= Communicator_ActionFinished;
                }
                mCommunicator = value;
                if (mCommunicator != null)
                {
                    mCommunicator.InterfaceReplyReceived += Communicator_InterfaceReplyReceived;
                    mCommunicator.ActionStarting += Communicator_ActionStarting;
                    mCommunicator.ActionFinished += Communicator_ActionFinished;
                }
                OnCommunicatorChanged();
            }
        }

        /// <summary>
        /// Record and batch record go together: a channel that records can record a batch.
        /// </summary>
        public void SetButtonsEnabled(bool record, bool test, bool delete)
        {
            btnRecord.Enabled = record;
            btnBatchRecord.Enabled = record;
            btnTest.Enabled = test;
            btnDelete.Enabled = delete;
        }

        /// <summary>
        /// A tester that configures its channel (port, flasher, address) does so here, also when
        /// the channel is set after construction (as FrmRecord's designer does).
        /// </summary>
        protected virtual void OnCommunicatorChanged()
        {
        }

        /// <summary>
        /// Shows text in the result line, from any thread.
        /// </summary>
        protected void ShowResult(string text)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new Action<string>(ShowResult), text);
                return;
            }
            lblResult.Text = text;
        }

        /// <summary>
        /// The text for an answer of a channel: the device's own answer, or the meaning of the
        /// result code.
        /// </summary>
        internal static string DescribeResult(InterfaceResultEventArgs e)
        {
            if (e.Message != null)
                return e.Message;
            switch (e.Result)
            {
                case IRCommandResults.Success:
                    return "OK";
                case IRCommandResults.PortNotOk:
                    return "The port cannot be opened.";
                case IRCommandResults.AVInterfaceNotFound:
                    return "No AV interface answers.";
                case IRCommandResults.UnknownErrorServerReturned:
                    return "The interface answered with an unknown error.";
                case IRCommandResults.CodeTooLong:
                    return "The code is too long.";
                case IRCommandResults.InterfaceTimeOut:
                    return "The interface did not answer in time.";
                case IRCommandResults.UnknownError:
                    return "Communication error.";
                case IRCommandResults.UnknownApplicationError:
                    return "Error in the program while communicating.";
                case IRCommandResults.NoCodeTrasmitted:
                    return "No code was received.";
                case IRCommandResults.IrCookieIsAlreadyCommunicating:
                    return "The interface is busy.";
                case IRCommandResults.NoCommandExecuted:
                    return "Ready: press the key of the remote control.";
            }
            return e.Result.ToString();
        }

        private void Communicator_InterfaceReplyReceived(object sender, InterfaceResultEventArgs e)
        {
            ShowResult(DescribeResult(e));
        }

        private void Communicator_ActionStarting(object sender)
        {
            ShowResult("Busy...");
        }

        private void Communicator_ActionFinished(object sender)
        {
            // An answer shown during the action stays; only the busy text goes.
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new Action(() => Communicator_ActionFinished(sender)));
                return;
            }
            if (lblResult.Text == "Busy...")
                lblResult.Text = "";
        }

        /// <summary>
        /// Keeps the button row on top of what a tester adds: the row docks first.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (pnlButtons != null && e.Control != pnlButtons)
                pnlButtons.SendToBack();
        }

        private void btnRecord_Click(object sender, EventArgs e)
        {
            if (ButtonRecord_Clicked != null)
                ButtonRecord_Clicked(this);
        }

        private void btnBatchRecord_Click(object sender, EventArgs e)
        {
            if (ButtonBatchRecord_Clicked != null)
                ButtonBatchRecord_Clicked(this);
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            lblResult.Text = "";
            if (ButtonTest_Clicked != null)
                ButtonTest_Clicked(this);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (ButtonDelete_Clicked != null)
                ButtonDelete_Clicked(this);
        }
    }
}
