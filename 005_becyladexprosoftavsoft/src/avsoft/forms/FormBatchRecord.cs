using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.constants;
using be.cyladex.prosoft.avsoft.avsoft.classes;
using be.cyladex.prosoft.avsoft.avsoft.communication;
using be.cyladex.prosoft.avsoft.avsoft.userControls;

namespace be.cyladex.prosoft.avsoft.avsoft.forms
{
    /// <summary>
    /// Records codes with a remote control through a tester's channel: the code at codeIndex of
    /// the collection, or (batch) that code and every one after it, one after the other. For each
    /// code the channel is asked to record; the recording pop-up (FrmMessage) asks to press the key
    /// once the interface is ready, and the next code follows as soon as a code came in. After OK,
    /// RecordedCodes holds the codes in order; it is null when the dialog was cancelled.
    /// </summary>
    public partial class FormBatchRecord : Form
    {
        /// <summary>
        /// How long one code may take, from the request until the code came in.
        /// </summary>
        private const int RECORD_TIMEOUT_MS = 20000;

        private readonly SerialCommunicator mCommunicator;
        private readonly CarrierType mCarrierType;
        private readonly bool mBatch;
        private readonly List<byte[]> mRecorded = new List<byte[]>();
        private int mNext;
        private bool mRecording;
        private FrmMessage mMessage;

        public FormBatchRecord(SerialCommunicator communicator, CodeCollection codeCollection, int codeIndex, bool batch, CarrierType carrierType)
        {
            InitializeComponent();
            mCommunicator = communicator;
            mCarrierType = carrierType;
            mBatch = batch;

            Text = batch ? "Record codes" : "Record code";
            for (int i = codeIndex; i < codeCollection.CodeDescriptions.Count; i++)
            {
                ListViewItem item = new ListViewItem(codeCollection.CodeDescriptions[i].Name);
                item.SubItems.Add("");
                lsvCodes.Items.Add(item);
                if (!batch)
                    break;
            }
            lblInfo.Text = batch
                ? "Start, then press the key of the remote control for each code when you are asked to. The codes go to the selected row and the rows after it."
                : "Start, then press the key of the remote control when you are asked to.";

            mCommunicator.CodeRecorded += Communicator_CodeRecorded;
            mCommunicator.InterfaceReplyReceived += Communicator_InterfaceReplyReceived;
            UpdateButtons();
        }

        /// <summary>
        /// The recorded codes in order (after OK); null when the dialog was cancelled.
        /// </summary>
        public List<byte[]> RecordedCodes { get; private set; }

        private void btnStart_Click(object sender, EventArgs e)
        {
            RecordNext();
        }

        private void RecordNext()
        {
            if (mNext >= lsvCodes.Items.Count)
            {
                Finish();
                return;
            }
            mRecording = true;
            UpdateButtons();
            ListViewItem item = lsvCodes.Items[mNext];
            item.SubItems[1].Text = "Recording...";
            item.EnsureVisible();
            lblStatus.Text = "";

            CloseMessage();
            mMessage = new FrmMessage();
            mMessage.CancelCommunicationEvent += Message_CancelCommunicationEvent;
            mMessage.StartPosition = FormStartPosition.CenterParent;
            mMessage.Owner = this;
            mMessage.ShowConnectingToInterface();

            tmrTimeout.Stop();
            tmrTimeout.Interval = RECORD_TIMEOUT_MS;
            tmrTimeout.Start();

            // The flasher channel blocks until the code came; the others answer through events.
            CarrierType carrier = mCarrierType;
            Task.Run(() => mCommunicator.RecordCode(carrier));
        }

        private void Communicator_CodeRecorded(object sender, byte[] code)
        {
            RunOnForm(() =>
            {
                if (!mRecording)
                    return;
                tmrTimeout.Stop();
                mRecorded.Add(code);
                lsvCodes.Items[mNext].SubItems[1].Text = "Recorded (" + code.Length + " bytes)";
                if (mMessage != null)
                    mMessage.ShowCodeReceived();
                mNext++;
                mRecording = false;
                CloseMessage();
                if (mBatch && mNext < lsvCodes.Items.Count)
                    RecordNext();
                else
                    Finish();
            });
        }

        private void Communicator_InterfaceReplyReceived(object sender, InterfaceResultEventArgs e)
        {
            RunOnForm(() =>
            {
                if (!mRecording)
                    return;
                if (e.Message == null && e.Result == IRCommandResults.NoCommandExecuted)
                {
                    // The interface waits for the key of the remote control.
                    if (mMessage != null)
                        mMessage.ShowReadyToRecord();
                    return;
                }
                if (e.Message == null && (e.Result == IRCommandResults.IrCookieIsAlreadyCommunicating || e.Result == IRCommandResults.Success))
                {
                    lblStatus.Text = ucTest.DescribeResult(e);
                    return;
                }
                Fail(ucTest.DescribeResult(e));
            });
        }

        private void tmrTimeout_Tick(object sender, EventArgs e)
        {
            tmrTimeout.Stop();
            if (mRecording)
                Fail("No code was received in time.");
        }

        private void Fail(string reason)
        {
            tmrTimeout.Stop();
            mRecording = false;
            CloseMessage();
            lsvCodes.Items[mNext].SubItems[1].Text = "Not recorded";
            lblStatus.Text = reason;
            UpdateButtons();
        }

        /// <summary>
        /// All codes asked for are in: a single code closes the dialog at once.
        /// </summary>
        private void Finish()
        {
            mRecording = false;
            UpdateButtons();
            if (!mBatch && mRecorded.Count > 0)
            {
                RecordedCodes = mRecorded;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            lblStatus.Text = mRecorded.Count + " codes recorded.";
        }

        private void Message_CancelCommunicationEvent(object sender, EventArgs e)
        {
            StopRecording();
        }

        private void StopRecording()
        {
            if (!mRecording)
                return;
            tmrTimeout.Stop();
            mRecording = false;
            mCommunicator.Close();
            CloseMessage();
            lsvCodes.Items[mNext].SubItems[1].Text = "Stopped";
            UpdateButtons();
        }

        private void CloseMessage()
        {
            if (mMessage == null)
                return;
            mMessage.CancelCommunicationEvent -= Message_CancelCommunicationEvent;
            mMessage.Close();
            mMessage.Dispose();
            mMessage = null;
        }

        private void UpdateButtons()
        {
            btnStart.Enabled = !mRecording && mNext < lsvCodes.Items.Count;
            btnStart.Text = mNext == 0 ? "Start" : "Continue";
            btnStop.Enabled = mRecording;
            btnOK.Enabled = !mRecording && mRecorded.Count > 0;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopRecording();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RecordedCodes = mRecorded;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormBatchRecord_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopRecording();
            if (DialogResult != DialogResult.OK)
                RecordedCodes = null;
            mCommunicator.CodeRecorded -= Communicator_CodeRecorded;
            mCommunicator.InterfaceReplyReceived -= Communicator_InterfaceReplyReceived;
        }

        /// <summary>
        /// The channels answer on their own threads.
        /// </summary>
        private void RunOnForm(Action action)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
    }
}
