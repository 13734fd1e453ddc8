/*
 * Modal editor for one serial device's code table, covering IR flasher outputs (TDS14042 and
 * TDS14065), RS232 devices and IP devices. The constructor clones the device as a backup, shows
 * the settings and tester control that fit its carrier type, and builds one tab per code
 * collection, each holding a DataGridView with a row per code part. Grid edits, pastes, recordings
 * and context-menu actions write straight into the live SerialType. While controls are set from
 * code, mCodeEvent mutes their handlers, and mCodesChanged records that an edit happened. When the
 * form closes, OK saves; Cancel compares the device with the backup and asks whether to keep the
 * changes, discard them (restoring or removing the library entry) or stay open.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;

using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.Exceptions;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.iochannel.types;
using be.cyladex.communication.socket;
using be.cyladex.prosoft.avsoft.avsoft.classes;
using be.cyladex.prosoft.avsoft.avsoft.communication;
using be.cyladex.prosoft.avsoft.avsoft.forms;
using be.cyladex.prosoft.avsoft.avsoft.interfaces;
using be.cyladex.prosoft.avsoft.avsoft.userControls;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.prosoft.avsoft
{
    /// <summary>
    /// Each grid row stands for one SerialCodePart. row.Tag holds its SerialCode, HeaderCell.Tag
    /// holds its 1-based part number, HeaderCell.Value holds the code name (on part 1 only), and
    /// Cells[1].Tag holds the part direction ("SND", "WAIT" or whatever
    /// GetDirectionForSerialCodePart returns). Column 0 is the painted chain button, column 1 the
    /// display name, and columns 2 onward the code data. Most handlers read these tags, not the
    /// model, to learn what a row is.
    /// </summary>
    public class FrmRecord : Form
    {
        #region Form Variables
        /// <summary>
        /// Row targeted by the last context menu or Test click; AddCodeOrWait and
        /// DeleteCodeOnRow_Click act on this row, so the menu must have been opened first.
        /// </summary>
        private DataGridViewRow mRightClickedRow;
        private System.Resources.ResourceManager RmTxt;
        /// <summary>
        /// The device being edited; it is changed in place, and GetResult hands back this same
        /// reference.
        /// </summary>
        private SerialType mSerialDevice;
        /// <summary>
        /// Clone taken before any edit. OnClosing compares it with mSerialDevice to detect changes,
        /// and on "No" writes it back into the library for an existing device.
        /// </summary>
        private SerialType mDeviceBackUP;
        /// <summary>
        /// Brand whose mName keys the SerialLibrary entry that OnClosing removes or restores.
        /// </summary>
        private SerialBrand mBrand;
        /// <summary>
        /// True when the device was created just for this dialog; discarding then removes it from
        /// its brand instead of restoring the backup.
        /// </summary>
        private bool mNewDev;
        public string input;
        public string bestand;
        public ResourceManager RsmPic;
        /// <summary>
        /// Port information handed to ucTestIR1 for TDS14065 outputs only.
        /// </summary>
        private SortedList<int, TdsPortWrapper> mTdsPortInfo;
        private IContainer components;
        private Label LblD;
        private Label LblC;
        private Label LblB;
        private Label LblA;
        public GroupBox grbDevice;
        public Label LblBrand;
        public Label LblType;
        public GroupBox FrmList;
        private TabControl tbcCodes;
        private TextBox txbType;
        private TextBox txbBrand;
        private TabPage tabPage1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private TabPage tabPage2;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn CodeName;
        private DataGridViewTextBoxColumn text1;
        private DataGridViewTextBoxColumn Column2;
        private Panel pnlList;
        private Panel pnlBottom;
        private CommentTextBox txbComment;
        private Label lblComment;
        private RadioButton Rdb36;
        private RadioButton Rdb455;
        private ToolTip toolTip1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panelRSR232TestBtns;
        private ucTelnetDisplay ucTelnetDisplay1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ucTestIR ucTestIR1;
        private OKCancelPanel okCancelPanel1;
        private TabControl tbcSettings;
        private TabPage tabIRProperties;
        private Panel panel2;
        private TabPage tabProtocol;
        private TextBox txbPortNr;
        private Label lblPortNr;
        private CheckBox chbFeedback;
        public Button btnReceiveCodes;
        private CheckBox chbAddLF;
        private CheckBox chbAddCR;
        private RadioButton rdbAscii;
        private RadioButton rdbHex;
        private TabPage tabDeviceSummary;
        private ComboBox cmbBaudrate;
        private Label lblBaudRate;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel9;
        private Panel panel8;
        private Panel panel7;
        private Panel panel6;
        private Panel panel5;
        private Panel panel4;
        private Panel panel3;
        private Label lblDeviceType;
        private Panel panel1;
        private SerialTypePropertiesTextBox txbSerialTypeProperties;
        private Panel panel10;
        private TextBox txbDeviceType;
        private ucTestTDS14042 ucTestTDS14042;
        private ucIRCodePreview ucIRCodePreview1;
        private ucTestRS232 ucTestRS232;
        #endregion

        #region Events
        /// <summary>
        /// Raised from SaveCodesAndExit only when mCodesChanged is true, which the OK path forces,
        /// so the owner can write the database.
        /// </summary>
        public event EventHandler SaveIRDBNeeded;
        /// <summary>
        /// Raised on save only when the device is a SerialTypeAmplifier.
        /// </summary>
        public event EventHandler RefreshOutputsNeeded;
        #endregion
        //=========================================================================
        #region Constructor
        public FrmRecord(SerialType at, SerialBrand ab, bool newDev, SerialOutput output, SortedList<int, TdsPortWrapper> connectionInfo)
            : this(at, ab, newDev, output, connectionInfo, null)
        {
        }

        /// <summary>
        /// Marks that codes or settings were edited. OnClosing overwrites it: true on OK, false on
        /// Cancel until the user chooses Yes.
        /// </summary>
        private bool mCodesChanged = false;
        /// <summary>
        /// Starts true so that handlers triggered by the constructor setting checkboxes, radio
        /// buttons and the baud combo return early. DataGridViewCellEdited also raises it briefly
        /// while it rewrites a cell from code.
        /// </summary>
        private bool mCodeEvent = true;
        /// <summary>
        /// Length applied by panel1_Click to the selected part, and only when it is positive.
        /// </summary>
        private int CutPointer = 0;
        public int IPportNr = 0;
        /// <summary>
        /// The tester control picked for the carrier type: ucTestRS232, ucTelnetDisplay1,
        /// ucTestTDS14042 or ucTestIR1. Its record, test, delete and batch buttons are routed to
        /// this form, and its communicator is closed when the form closes.
        /// </summary>
        private ucTest mSerialTester = null;

        /// <summary>
        /// The order matters here: controls must exist before anything touches them, the backup
        /// must be cloned before any code path edits the device, and the code list is built last,
        /// before event handling is switched on.
        /// </summary>
        public FrmRecord(SerialType at, SerialBrand ab, bool newDev, SerialOutput output, SortedList<int, TdsPortWrapper> connectionInfo, InputInterface inputInterface)
        {
            InitializeComponent();

            // necessary for dotnet 2005
            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            // workaround DGV ok/cancel button bug
            okCancelPanel1.OKButton.Click += new EventHandler(btnOK_Click);
            // The OK and Cancel click handlers are attached here in code, not in the designer;
            // both end by closing the form, which runs OnClosing.
            okCancelPanel1.CancelButton.Click += new EventHandler(btnCancel_Click);

            DoubleBuffered = true;

            mNewDev = newDev;
            mSerialDevice = at;
            // The clone is taken before FillCodeList, which can add empty codes and parts to the
            // live device. Without it, Cancel could neither detect edits nor undo them.
            mDeviceBackUP = (SerialType)at.Clone();
            mBrand = ab;
            mTdsPortInfo = connectionInfo;

            txbComment.SetComments(at);

            // RmTxt supplies the UI strings; RsmPic supplies the chain images that
            // dtgv_CellPainting draws in column 0.
            RmTxt = new System.Resources.ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);

            okCancelPanel1.OKButton.Focus();
            
            txbBrand.Text = mBrand.mName;
            txbType.Text = mSerialDevice.mName;
            chbFeedback.Checked = false;
            // The feedback checkbox starts unchecked with its button disabled, and both are
            // switched on when the device already has receive codes or queries. SetFeedBackVisual
            // hides both when the device does not support feedback codes.
            btnReceiveCodes.Enabled = false;
            SetFeedBackVisual();
            if(mSerialDevice.mRcvCodes.Count > 0 || mSerialDevice.GetQueryCount() > 0)
            {
                chbFeedback.Checked = true;
                btnReceiveCodes.Enabled = true;
            }

            // RS232 devices get the protocol tab (renamed), the baud combo and ucTestRS232 as
            // tester.
            if(mSerialDevice.CarrierType == CarrierType.RS232)
            {
                SetRS232Controls();
                tabProtocol.Text = RmTxt.GetString("RS232_Properties");
                SetProtocolControlsVisible(true);

                // Each item pairs the byte stored in mBaudRate with the rate shown. For example, a
                // device with mBaudRate 5 selects "19200" at combo index 1, and the tester gets
                // 19200. A stored value outside 4 to 7 leaves the combo without a selection and
                // the tester rate unset.
                cmbBaudrate.Items.Add(new CmbObject(4, "9600"));
                cmbBaudrate.Items.Add(new CmbObject(5, "19200"));
                cmbBaudrate.Items.Add(new CmbObject(6, "38400"));
                cmbBaudrate.Items.Add(new CmbObject(7, "57600"));

                for (int i = 0; i < cmbBaudrate.Items.Count; i++)
                {
                    if ((byte)((CmbObject)cmbBaudrate.Items[i]).Index == mSerialDevice.mBaudRate)
                    {
                        // Setting SelectedIndex fires cmbBaudrate_SelectedIndexChanged, but
                        // mCodeEvent is still true, so it does not mark a change.
                        cmbBaudrate.SelectedIndex = i;
                        ucTestRS232.SetBaudRate(int.Parse(cmbBaudrate.SelectedItem.ToString()));
                        break;
                    }
                }
            }
            else if(mSerialDevice.CarrierType == CarrierType.IP)
            {
                // IP devices hide the IR and RS232 controls and use the telnet display as tester.
                // The port box is data-bound to the device property, so typing in it writes to
                // mSerialDevice directly.
                SetIRControlsInVisible();
                SetRS232ControlsVisible(false);
                SetIPControlsVisible(true);
                tabProtocol.Text = RmTxt.GetString("IP_Properties");
                SetProtocolControlsVisible(true);
                txbPortNr.DataBindings.Add(new Binding("Text", mSerialDevice, SerialType.IPPORTNR_PROPERTY));
                // The CR and LF handlers are attached only in this branch, because they cast
                // mSerialTester to ILineSupportedTester, which is the telnet display set a few
                // lines below.
                chbAddCR.CheckedChanged += new EventHandler(this.ChbAddCR_CheckedChanged);
                chbAddLF.CheckedChanged += new EventHandler(this.ChbAddLF_CheckedChanged);
                string address="";
                // Any failure while reading the interface address is swallowed, so the telnet
                // display starts with an empty address.
                try
                {
                    if( inputInterface != null)
                        address= inputInterface.Address.IpAddress;
                }
                catch (Exception e){}
                ((TelnetCommunicator)ucTelnetDisplay1.Communicator).ConnStatus = AudioIpConnStatus.NOT_CONNECTED;
                ((TelnetCommunicator)ucTelnetDisplay1.Communicator).IpAddress = "";
                // The communicator is reset to not connected with an empty address before
                // Initialize receives the address, the device and the current ASCII/hex choice.
                ucTelnetDisplay1.Initialize(address, mSerialDevice, rdbAscii.Checked);
                mSerialTester = ucTelnetDisplay1;
                AddEventsToSerialTester();
            }
            else // IR
            {
                // IR devices: the output type picks the tester. Any other output type throws, so
                // the dialog cannot be built for it.
                SetRS232ControlsVisible(false);
                SetIPControlsVisible(false);
                SetProtocolControlsVisible(false);

                if(at.SerialOutputType == SerialOutputType.TDS14042)
                    SetIRControlsTDS14042(output);
                else if(at.SerialOutputType == SerialOutputType.TDS14065)
                    SetIRControlsTDS14065();
                else
                {
                    throw new Exception("Error in AV-SOFT");
                }
                // Row 2 of tableLayoutPanel1 holds ucTestTDS14042, so it sizes to its content once
                // the IR controls are chosen.
                tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;
            }

            txbSerialTypeProperties.Initialize(mSerialDevice, false, false, false);

            // After the tab removals in SetIRControlsVisible, index 1 is the protocol tab for
            // RS232 and IP, and the IR properties tab for TDS14042. TDS14065 keeps only the
            // summary tab, so a new device opens on index 0 there.
            if(newDev && tbcSettings.TabPages.Count > 1)
                tbcSettings.SelectedIndex = 1;
            else
                tbcSettings.SelectedIndex = 0;

            // Must run after the tester is chosen: in IP mode, setting the CR and LF boxes here
            // pushes their states into the telnet tester through the handlers attached above.
            CheckRemoveCarriageReturnAndLineFeed();

            // Events raised while the grids are filled are still muted; clearing mCodeEvent
            // afterwards turns on normal edit tracking.
            FillCodeList();
            mCodeEvent = false;
        }

        /// <summary>
        /// Valid only in IP mode, where this handler is attached and mSerialTester is the telnet
        /// display.
        /// </summary>
        private void ChbAddLF_CheckedChanged(object sender, EventArgs e)
        {
            ((ILineSupportedTester)mSerialTester).AddLineFeed = chbAddLF.Checked;
        }

        private void ChbAddCR_CheckedChanged(object sender, EventArgs e)
        {
            ((ILineSupportedTester)mSerialTester).AddCarriageReturn = chbAddCR.Checked;
        }

        private void SetIRControlsInVisible()
        {
            SetIRControlsVisible(false, false);
        }

        /// <summary>
        /// Shows the TDS14042 tester and the IR properties tab. A null output leaves the tester's
        /// flasher index as it was. KHZ_36 checks Rdb36, and every other carrier type checks
        /// Rdb455; both fire Rdb_36_455_CheckedChanged, which returns early during construction.
        /// </summary>
        private void SetIRControlsTDS14042(SerialOutput output)
        {
            SetIRControlsVisible(true, false);
            mSerialTester = ucTestTDS14042;
            AddEventsToSerialTester();
            // give correct flasher to ucTestTDS14042
            if(output != null)
                ucTestTDS14042.SetFlasherIndex(output.mIndex);

            // select correct modulation frequency
            if(mSerialDevice.CarrierType == CarrierType.KHZ_36)
                Rdb36.Checked = true;
            else
                Rdb455.Checked = true;
        }

        /// <summary>
        /// Hides the IR controls (removing the IR properties tab), shows the baud rate controls and
        /// test panel, and hooks up ucTestRS232.
        /// </summary>
        private void SetRS232Controls()
        {
            SetIRControlsInVisible();
            SetRS232ControlsVisible(true);
            SetIPControlsVisible(false);
            mSerialTester = ucTestRS232;
            AddEventsToSerialTester();
        }

        /// <summary>
        /// TDS14065 removes both the protocol and IR properties tabs, shows ucTestIR1 and passes it
        /// the port information given to the constructor.
        /// </summary>
        private void SetIRControlsTDS14065()
        {
            SetIRControlsVisible(false, true);
            mSerialTester = ucTestIR1;
            AddEventsToSerialTester();
            ucTestIR1.SetConnectionsInfo(mTdsPortInfo);
        }

        /// <summary>
        /// Each constructor path calls this once. A second call would subscribe every handler
        /// again, so one click would run twice.
        /// </summary>
        private void AddEventsToSerialTester()
        {
            if(mSerialTester != null)
            {
                mSerialTester.ButtonRecord_Clicked += new SerialTesterClickEventHandler(mSerialTester_ButtonRecord_Clicked);
                mSerialTester.ButtonTest_Clicked += new SerialTesterClickEventHandler(mSerialTester_ButtonTest_Clicked);
                mSerialTester.ButtonDelete_Clicked += new SerialTesterClickEventHandler(mSerialTester_ButtonDelete_Clicked);
                mSerialTester.ButtonBatchRecord_Clicked += new SerialTesterClickEventHandler(mSerialTester_ButtonBatchRecord_Clicked);
            }
        }

        #region SerialTester EventHandlers
        /// <summary>
        /// Recorded codes are written to consecutive rows starting at the selected one. For
        /// example, three codes with row 4 selected fill rows 4, 5 and 6. A row without a
        /// SerialCode, or past the end of the grid (the lookup helpers then return null), is
        /// skipped, but the index still advances, so code i always targets row + i.
        /// </summary>
        void mSerialTester_ButtonBatchRecord_Clicked(ucTest sender)
        {
            List<byte[]> codes = ShowFormBatchRecord(sender, true);
            if(codes == null)
                return;
            // ShowFormBatchRecord returns null when nothing is selected, so a selected row exists
            // by the time this runs.
            int row = getSelectedDataGridViewRow().Index;
            for(int i = 0; i < codes.Count; i++)
            {
                SerialCode sc = GetSerialCodeForRowIndex(row + i);
                if(sc == null)
                    continue;
                int nr = GetCodePartNrForRowIndex(row + i);
                sc.SetCodeBytesForSerialCodePart(nr, codes[i]);
                GetSelectedDataGridView().Rows[row + i].Cells[2].Value = sc.GetTimeForSerialCodePart(nr) + " mS";
            }
        }

        /// <summary>
        /// DeleteCodePart ignores a null row, so pressing Delete with nothing selected does
        /// nothing.
        /// </summary>
        void mSerialTester_ButtonDelete_Clicked(ucTest sender)
        {
            DeleteCodePart(getSelectedDataGridViewRow());
        }

        void mSerialTester_ButtonTest_Clicked(ucTest sender)
        {
            // Rows without a SerialCode tag cannot be tested. The row is remembered as
            // mRightClickedRow so later menu actions target it.
            DataGridViewRow row = getSelectedDataGridViewRow();
            if(row == null || row.Tag == null)
                return;
            mRightClickedRow = row;

            string name = mSerialDevice.mName;
            // The whole form is disabled while the communicator sends the code, and re-enabled
            // once TestCode returns. The complete SerialCode, all its parts included, is sent with
            // the device carrier type.
            DisableUI();

            sender.Communicator.TestCode((SerialCode)row.Tag, mSerialDevice.CarrierType);
            EnableUI();
        }

        void mSerialTester_ButtonRecord_Clicked(ucTest sender)
        {
            try
            {
                SerialCode sc = getSelectedSerialCode();
                if(sc == null)
                    return;
                int nr = getSelectedCodePartNr();
                DataGridViewRow row = getSelectedDataGridViewRow();
                string name = "";

                // Re-recording an existing part asks first, with "No" as the default. Once
                // confirmed, the old part is cleared and the change is marked before the record
                // dialog opens, so if the user then records nothing the part stays empty.
                if(sc.HasCodeForNr(nr))
                {
                    if(TTMessageBox.Show(this,RmTxt.GetString("code_already_exist"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                    sc.ClearCodePart(nr);
                    row.Cells[2].Value = RmTxt.GetString("NOT_RECORDED");
                    name = (string)row.Cells[1].Value;
                    mCodesChanged = true;
                }
                // With batch false, at most one code is expected; only result[0] is used.
                List<byte[]> result = ShowFormBatchRecord(sender, false);
                if(result == null || result.Count == 0)
                    return;
                sc.SetCodeBytesForSerialCodePart(nr, result[0]);
                row.Cells[2].Value = sc.GetTimeForSerialCodePart(nr) + " mS";
                // The preview and tester buttons are refreshed so that Test and Delete become
                // available for the newly recorded part.
                ucIRCodePreview1.SetIRCodePart(sc.GetCodeForNr(nr));
                ucIRCodePreview1.Refresh();
                mSerialTester.SetButtonsEnabled(true, true, true);
                TTMessageBox.Show(this, RmTxt.GetString("code_opgenomen"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
            catch(NoSuchCodePartException)
            {
                TTMessageBox.Show(this, "No part number", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// The dialog receives the code position within the selected tab's collection, not the grid
        /// row index, so multi-part rows are not counted twice. It relies on tab order matching
        /// GetCodeCollectionList order, which FillCodeList guarantees. Returns the dialog's
        /// RecordedCodes after it closes, which callers treat as possibly null or empty.
        /// </summary>
        private List<byte[]> ShowFormBatchRecord(ucTest sender, bool batch)
        {
            int row = getSelectedDataGridViewCodeIndex();
            if(row < 0)
                return null;
            FormBatchRecord vegasFeedback = new FormBatchRecord(sender.Communicator, mSerialDevice.GetCodeCollectionList()[tbcCodes.SelectedIndex], row, batch, mSerialDevice.CarrierType);
            vegasFeedback.ShowDialog();
            return vegasFeedback.RecordedCodes;
        }

        /// <summary>
        /// Raised by the preview after a cut shortens the part; the time cell of the selected row
        /// is recalculated. With nothing selected the thrown exception is swallowed and nothing
        /// changes.
        /// </summary>
        private void ucIRCodePreview1_CodePartCut(object sender, EventArgs e)
        {
            try
            {
                SerialCode sc = getSelectedSerialCode();
                if(sc == null)
                    throw new Exception();
                int nr = getSelectedCodePartNr();
                getSelectedDataGridViewRow().Cells[2].Value = sc.GetTimeForSerialCodePart(nr) + " mS";
            }
            catch(Exception)
            {
            }
        }
        #endregion // SerialTester EventHandlers

        private void EnableUI()
        {
            Cursor = Cursors.Default;
            Enabled = true;
        }

        /// <summary>
        /// DoEvents lets the disabled state paint before the blocking test call; the wait cursor is
        /// set afterwards.
        /// </summary>
        private void DisableUI()
        {
            Enabled = false;
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// TDS14042 keeps the IR properties tab and drops the protocol tab. TDS14065 (newIR) drops
        /// both. Neither flag (RS232 and IP) drops only the IR properties tab and hides the
        /// preview. The cut handler is attached only for the two IR cases, where the preview is
        /// visible.
        /// </summary>
        private void SetIRControlsVisible(bool TDS14042, bool newIR)
        {
            if(TDS14042 || newIR)
            {
                tbcSettings.TabPages.Remove(tabProtocol);
                ucIRCodePreview1.Visible = true;
                ucIRCodePreview1.CodePartCut += new EventHandler(ucIRCodePreview1_CodePartCut);
                if(newIR)
                    tbcSettings.TabPages.Remove(tabIRProperties);
            }
            else
            {
                tbcSettings.TabPages.Remove(tabIRProperties);
                ucIRCodePreview1.Visible = false;
            }
            ucTestTDS14042.Visible = TDS14042;
            ucTestIR1.Visible = newIR;
        }

        private void SetRS232ControlsVisible(bool visible)
        {
            lblBaudRate.Visible = visible;
            cmbBaudrate.Visible = visible;
            panelRSR232TestBtns.Visible = visible;
        }

        private void SetIPControlsVisible(bool visible)
        {
            lblPortNr.Visible = visible;
            txbPortNr.Visible = visible;
            ucTelnetDisplay1.Visible = visible;
        }

        /// <summary>
        /// Reflects the device protocol in the radio buttons. In hex mode the CR and LF boxes are
        /// disabled, since line endings only apply to ASCII text. Checking a radio button here
        /// fires rdbAscii_CheckedChanged, which returns early while mCodeEvent is true.
        /// </summary>
        private void SetProtocolControlsVisible(bool visible)
        {
            rdbHex.Visible = visible;
            rdbAscii.Visible = visible;
            chbAddCR.Visible = visible;
            chbAddLF.Visible = visible;
            if(visible)
            {
                if(mSerialDevice.IsHexProtocol)
                {
                    rdbHex.Checked = true;
                    chbAddCR.Enabled = false;
                    chbAddLF.Enabled = false;
                }
                else
                {
                    rdbAscii.Checked = true;
                    chbAddCR.Enabled = true;
                    chbAddLF.Enabled = true;
                }
            }
        }

        private void SetTestButtonsEnabled(bool record, bool test, bool delete)
        {
            mSerialTester.SetButtonsEnabled(record, test, delete);
        }

        private void ApplicationDoEvents_Handler()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Returns the edited instance itself, not a copy; on Cancel with "No" the library already
        /// holds the backup instead.
        /// </summary>
        public SerialType GetResult()
        {
            return mSerialDevice;
        }
        #endregion // Constructor

        //=========================================================================
        #region Form Event Handlers

        #region Exit
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Focus moves off any grid first, so a cell still being edited ends its edit and
            // reaches the model before the form closes.
            okCancelPanel1.OKButton.Focus();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// OK marks the codes changed and saves unconditionally. On Cancel, empty parts are
        /// stripped and line endings applied before the comparison, so a device that only gained
        /// the placeholder parts FillCodeList adds still equals its backup and closes without a
        /// prompt.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            if(DialogResult == DialogResult.OK)
            {
                mCodesChanged = true;
                SaveCodesAndExit();
            }
            else
            {
                mCodesChanged = false;
                RemoveEmptySerialCodes();
                CheckAddCarriageReturnAndLineFeed();
                if(!mDeviceBackUP.Equals(mSerialDevice))
                {
                    // Yes saves as if OK had been pressed. No undoes the edits in the library.
                    // Cancel keeps the form open.
                    DialogResult dr = TTMessageBox.Show(RmTxt.GetString("SaveChanges"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if(dr == DialogResult.Yes)
                    {
                        DialogResult = DialogResult.OK;
                        mCodesChanged = true;
                        SaveCodesAndExit();
                    }
                    else if(dr == DialogResult.No)
                    {
                        if(mNewDev)
                        {
                            // A new device is removed from its brand by name. An existing one has
                            // its library slot replaced by the untouched backup, which discards
                            // every in-place edit.
                            SerialLibrary.mSerialBrands[mBrand.mName].mTypes.Remove(mSerialDevice.mName);
                            e.Cancel = false;
                            DialogResult = DialogResult.Cancel;
                        }
                        else // not new
                        {
                            SerialLibrary.mSerialBrands[mBrand.mName].mTypes[mSerialDevice.mName] = mDeviceBackUP;
                            e.Cancel = false;
                            DialogResult = DialogResult.Cancel;
                        }
                    }
                    else // wel confirmatie tonen bij annuleren -> e.Cancel==true;
                    {
                        // The grids are rebuilt because RemoveEmptySerialCodes has already removed
                        // parts that the current rows still point to.
                        e.Cancel = true;
                        FillCodeList();
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: the comment is read from the text box, then empty parts are removed
        /// while the CR/LF boxes still decide what counts as empty, and only then are line endings
        /// written into the codes.
        /// </summary>
        private void SaveCodesAndExit()
        {
            SaveComment();
            RemoveEmptySerialCodes();
            if(mSerialDevice is SerialTypeAmplifier)
                if(RefreshOutputsNeeded != null) RefreshOutputsNeeded.Invoke(this, new EventArgs());

            CheckAddCarriageReturnAndLineFeed();

            if(mCodesChanged)
            {
                if(SaveIRDBNeeded != null) SaveIRDBNeeded.Invoke(this, new EventArgs());
            }
        }

        private void SaveComment()
        {
            mSerialDevice.mComments = txbComment.GetComments();
        }

        /// <summary>
        /// For ASCII devices only, both flags start true and are passed by reference through every
        /// code, so the boxes show what the codes report as a whole. If a code throws, the loop
        /// stops and the flags keep whatever state they reached.
        /// </summary>
        private void CheckRemoveCarriageReturnAndLineFeed()
        {
            if(mSerialDevice.IsAsciiProtocol)
            {
                bool carriageReturn = true;
                bool lineFeed = true;

                try
                {
                    foreach(SerialCode sc in mSerialDevice.mSerialCodes)
                    {
                        sc.GetCarriageReturnAndLineFeed(ref carriageReturn, ref lineFeed);
                    }
                }
                catch(Exception) {}

                chbAddCR.Checked = carriageReturn;
                chbAddLF.Checked = lineFeed;
            }
        }

        /// <summary>
        /// Pushes the two checkbox states into every code of an ASCII device; a code that throws
        /// ends the loop for the remaining codes.
        /// </summary>
        private void CheckAddCarriageReturnAndLineFeed()
        {
            if(mSerialDevice.IsAsciiProtocol)
            {
                try
                {
                    foreach(SerialCode sc in mSerialDevice.mSerialCodes)
                    {
                        sc.CheckCarriageReturnAndLineFeed(chbAddCR.Checked, chbAddLF.Checked);
                    }
                }
                catch(Exception) {}
            }
        }
        #endregion

        /// <summary>
        /// Both radio buttons share this handler, so a switch fires it twice (once for the
        /// unchecked button, once for the checked one). Both calls read Rdb36, so the result is the
        /// same: Rdb36 gives KHZ_36 and Rdb455 gives IR_455_TDS14042.
        /// </summary>
        private void Rdb_36_455_CheckedChanged(object sender, EventArgs e)
        {
            if(mCodeEvent)
                return;

            mSerialDevice.CarrierType = Rdb36.Checked ? CarrierType.KHZ_36 : CarrierType.IR_455_TDS14042;
            mCodesChanged = true;
        }

        /// <summary>
        /// Only rdbAscii is wired, but choosing hex unchecks it, so this handler covers both
        /// directions. The protocol string depends on the carrier: RS232 gives "ASCII" or "HEX",
        /// anything else gives "IPASCII" or "IPHEX".
        /// </summary>
        private void rdbAscii_CheckedChanged(object sender, EventArgs e)
        {
            if(mCodeEvent)
                return;

            if(rdbAscii.Checked)
            {
                if(mSerialDevice.CarrierType == CarrierType.RS232)
                    mSerialDevice.mProtocolAsString = "ASCII";
                else
                    mSerialDevice.mProtocolAsString = "IPASCII";
                chbAddCR.Enabled = true;
                chbAddLF.Enabled = true;
                // Switching to ASCII re-reads the CR and LF state from the stored codes instead of
                // keeping the previous box values.
                CheckRemoveCarriageReturnAndLineFeed();
            }
            else
            {
                // This runs before the protocol string changes: CheckAddCarriageReturnAndLineFeed
                // acts only while the device still reports ASCII, so the line endings are applied
                // to the codes first.
                CheckAddCarriageReturnAndLineFeed();
                if(mSerialDevice.CarrierType == CarrierType.RS232)
                    mSerialDevice.mProtocolAsString = "HEX";
                else
                    mSerialDevice.mProtocolAsString = "IPHEX";

                // Unchecking the boxes in IP mode also clears the telnet tester's CR and LF flags
                // through their handlers.
                chbAddCR.Checked = false;
                chbAddCR.Enabled = false;
                chbAddLF.Checked = false;
                chbAddLF.Enabled = false;
            }

            ucTelnetDisplay1.IsAsciiComms = rdbAscii.Checked;

            mCodesChanged = true;

            // The grids are rebuilt because the column layout differs: 145 two-character hex
            // columns against one text column.
            FillCodeList();
        }

        private void cmbBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(mCodeEvent)
                return;

            mCodesChanged = true;
            // Stores the item's index byte, not the rate: choosing "57600" stores 7, and the
            // tester gets 57600.
            mSerialDevice.mBaudRate = (byte)((CmbObject)cmbBaudrate.SelectedItem).Index;
            ucTestRS232.SetBaudRate(int.Parse(cmbBaudrate.SelectedItem.ToString()));
        }

        private void txbComment_TextChanged(object sender, EventArgs e)
        {
            if(mCodeEvent)
                return;

            mCodesChanged = true;
        }

        /// <summary>
        /// Only the grid on the visible tab updates the tester buttons, since rebuilding grids on
        /// other tabs also raises SelectionChanged. For human-editable codes (RS232/IP), record and
        /// delete stay off, and test is on only for part 1 of a code that has a part 1. For IR:
        /// wait rows allow only delete; a part with bytes allows record and delete, plus test on
        /// part 1; an empty part allows record only.
        /// </summary>
        private void dtgv_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dtgv = (DataGridView)sender;
            DataGridViewRow row = getSelectedDataGridViewRow();
            if(row == null)
                return;
            SerialCode sc = (SerialCode)row.Tag;
            if(dtgv.Parent == tbcCodes.SelectedTab)
            {
                if(mSerialDevice.UsesHumanEditableCodes)
                {
                    if(IsRowForFirstCodePart(row) && getSelectedSerialCode().HasCodeForNr(1))
                        SetTestButtonsEnabled(false, true, false);
                    else
                        SetTestButtonsEnabled(false, false, false);
                }
                else
                {
                    if(!IsRowForWaitCode(row))
                    {
                        if(sc != null && sc.GetLengthForSerialCodePart((int)row.HeaderCell.Tag) > 0)
                        {
                            if(IsRowForFirstCodePart(row))
                                SetTestButtonsEnabled(true, true, true);
                            else
                                SetTestButtonsEnabled(true, false, true);
                        }
                        else
                        {
                            SetTestButtonsEnabled(true, false, false);
                        }
                    }
                    else
                    {
                        SetTestButtonsEnabled(false, false, true); //collapse only
                    }
                    // The preview follows the selected IR part, wait parts included.
                    ucIRCodePreview1.SetIRCodePart(sc.GetCodeForNr((int)row.HeaderCell.Tag));
                }
            }
        }

        /// <summary>
        /// Rows without a SerialCode count as neither wait nor first part. The "WAIT" tag is the
        /// one set by AddWaitCellToRow.
        /// </summary>
        private bool IsRowForWaitCode(DataGridViewRow row)
        {
            if(row == null || row.Tag == null)
                return false;
            return "WAIT".Equals(row.Cells[1].Tag.ToString());
        }

        private bool IsRowForFirstCodePart(DataGridViewRow row)
        {
            if(row == null || row.Tag == null)
                return false;
            return (int)row.HeaderCell.Tag == 1;
        }

        /// <summary>
        /// Each keystroke that makes the cell dirty is pushed into the model first and then
        /// committed, so the model follows typing instead of waiting for the edit to end. Edits
        /// made from code are ignored.
        /// </summary>
        private void dtgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if(mCodeEvent)
                return;
            DataGridView dtgv = (DataGridView)sender;
            if(dtgv.IsCurrentCellDirty)
            {
                DataGridViewCell cell = dtgv.CurrentCell;
                DataGridViewCellEdited(cell);
                dtgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Mono raises no CurrentCellDirtyStateChanged while a cell is typed in, so the typed text
        /// reaches the code when the edit ends.
        /// </summary>
        private void dtgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if(mCodeEvent)
                return;
            DataGridViewCellEdited(((DataGridView)sender)[e.ColumnIndex, e.RowIndex]);
        }

        /// <summary>
        /// The grid reuses its combo editing control between cells. Removing the handler before
        /// adding it keeps exactly one subscription however often editing starts; removing a
        /// handler that is not attached does nothing.
        /// </summary>
        private void dtgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                ComboBox cmb = e.Control as ComboBox;
                if(cmb != null)
                {
                    cmb.SelectedIndexChanged -= new EventHandler(cmb_SelectedIndexChanged);
                    cmb.SelectedIndexChanged += new EventHandler(cmb_SelectedIndexChanged);
                    return;
                }
            }
            catch(Exception) {}
        }

        /// <summary>
        /// Maps the dropdown position to a wait byte, for example "Wait 300 ms" at index 2 gives
        /// 0x06, and stores it in the part before showing the chosen text in the cell.
        /// </summary>
        private void cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = getSelectedDataGridViewRow();
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells[1];
            ComboBox cmb = (ComboBox)sender;
            SerialCode sc = (SerialCode)row.Tag;
            int nr = (int)row.HeaderCell.Tag;
            SerialCodePart scp = sc.GetCodeForNr(nr);
            scp.SetWaitByte(GetLoopFromIndex(cmb.SelectedIndex));
            cell.Value = cmb.SelectedItem;
        }

        private void dtgv_KeyDown(object sender, KeyEventArgs e)
        {
            DataGridView dtgv = (DataGridView)sender;
            
            // Ctrl+C or Ctrl+Insert: human-editable grids put the grid object on the clipboard
            // under the "ttSerialCode" format, while IR grids copy the grid's own clipboard
            // content.
            if(e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert))
            {
                if(mSerialDevice.UsesHumanEditableCodes) // RS232 commands
                    Clipboard.SetData("ttSerialCode", dtgv);
                else // IR Codes
                    Clipboard.SetDataObject(dtgv.GetClipboardContent());
            }
            if((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
            {
                string text = "";
                if(Clipboard.ContainsText())
                {
                    text = Clipboard.GetText(TextDataFormat.Text);
                    if(text.Equals(""))
                        text = Clipboard.GetText(TextDataFormat.Text);
                }
                if(mSerialDevice.UsesHumanEditableCodes) // RS232 commands
                {
                    // Pasted text is split into lines and tab-separated fields and laid out from
                    // the top-left selected cell. For example, "01\t02\r\n03" with that cell at
                    // row 2, column 2 fills row 2 columns 2 and 3, then row 3 column 2. Wait rows
                    // and the button column are skipped, and cells past the grid edge throw and
                    // are ignored.
                    string[] codes = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    int row = -1;
                    int col = -1;
                    foreach(DataGridViewCell cell in dtgv.SelectedCells)
                    {
                        if(cell.RowIndex < row || row == -1) row = cell.RowIndex;
                        if(cell.ColumnIndex < col || col == -1) col = cell.ColumnIndex;
                    }
                    for(int i = 0; i < codes.Length; i++)
                    {
                        DataGridViewCell lastEditedCell = null;
                        string[] rows = codes[i].Split(new char[] { '\t' });
                        try
                        {
                            if(!dtgv.Rows[row + i].Cells[1].Tag.ToString().Equals("WAIT"))
                            {
                                for(int j = 0; j < rows.Length; j++)
                                {
                                    try
                                    {
                                        DataGridViewCell cell = dtgv.Rows[row + i].Cells[col + j];
                                        if(cell != null && cell.ColumnIndex != 0)
                                        {
                                            cell.Value = rows[j];
                                            lastEditedCell = cell;
                                        }
                                    }
                                    catch(Exception) {}
                                }
                            }
                            // One call per row is enough: DataGridViewCellEdited rebuilds the part
                            // from the whole row, whichever of its cells it receives.
                            if(lastEditedCell != null)
                                DataGridViewCellEdited(lastEditedCell);
                        }
                        catch(Exception) {}
                    }
                }
                else // Ir Codes
                {
                    DataGridViewRow row = getSelectedDataGridViewRow();
                    if(row == null)
                        return;

                    // extra check : show warning if clipboard empty or code already exists
                    string name = "";
                    SerialCode sc = (SerialCode)row.Tag;
                    int nr = sc.GetLengthForSerialCodePart((int)row.HeaderCell.Tag);
                    if((sc != null) && (nr > 0))
                    {
                        if(TTMessageBox.Show(this,RmTxt.GetString("code_already_exist"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            return;
                        name = (string)row.Cells[1].Value;
                        mCodesChanged = true;
                    }

                    List<byte> codebytes = new List<byte>(); // copy of serialCode (copypaste)
                    // Text starting with the 10-character "TT_IRCODE:" prefix holds decimal bytes
                    // separated by semicolons: "TT_IRCODE:12;34;56" gives 12, 34, 56. Any other
                    // text is passed to the code's hex parser, and a parse failure reported as
                    // invalid clipboard data shows that message.
                    if(text.StartsWith("TT_IRCODE:"))
                    {
                        text = text.Substring(10);
                        string[] codes = text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach(string s in codes)
                            codebytes.Add(byte.Parse(s));
                    }
                    else
                    {
                        try
                        {
                            codebytes = sc.GetIRCodeFromHexString(text);
                        }
                        catch(InvalidClipBoardDataException ibcdex)
                        {
                            TTMessageBox.Show(ibcdex.Message);
                        }
                        catch(Exception) {}
                    }
                    // TDS14042 and VEGAS outputs accept at most 253 bytes. Fewer than 8 bytes, or
                    // a value of 255 in any of the first nine bytes, is reported as no code
                    // recorded and nothing is stored.
                    if((mSerialDevice.SerialOutputType == SerialOutputType.TDS14042 || mSerialDevice.SerialOutputType == SerialOutputType.VEGAS) && codebytes.Count > 253)
                    {
                        MessageBox.Show(this, RmTxt.GetString("code_to_long"));
                    }
                    else if(codebytes.Count < 8)
                        MessageBox.Show(this,RmTxt.GetString("no_code_recorded"));
                    else if(codebytes[0] == 255 || codebytes[1] == 255 || codebytes[2] == 255 || codebytes[3] == 255 ||
                            codebytes[4] == 255 || codebytes[5] == 255 || codebytes[6] == 255 || codebytes[7] == 255 ||
                            codebytes[8] == 255)
                        MessageBox.Show(this,RmTxt.GetString("no_code_recorded"));
                    else
                    {
                        // Only IR parts take the pasted bytes. The tester buttons are then enabled
                        // and the change is marked.
                        if(!mSerialDevice.UsesHumanEditableCodes)
                        {
                            sc.SetCodeBytesForSerialCodePartFromCopy((int)row.HeaderCell.Tag, codebytes.ToArray());
                            if(sc != null)
                                row.Cells[2].Value = sc.GetTimeForSerialCodePart((int)row.HeaderCell.Tag) + " mS";
                            ucIRCodePreview1.SetIRCodePart(sc.GetCodeForNr((int)row.HeaderCell.Tag));
                        }
                        SetTestButtonsEnabled(true, true, true);
                        MessageBox.Show(this,RmTxt.GetString("code_opgenomen"));
                        mCodesChanged = true;
                    }
                }
            }
            else if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Delete or Backspace blanks each selected cell outside wait rows and re-syncs its
                // row, so the part loses the cleared bytes or text.
                foreach(DataGridViewCell cell in dtgv.SelectedCells)
                {
                    if(!cell.DataGridView.Rows[cell.RowIndex].Cells[1].Tag.Equals("WAIT"))
                    {
                        cell.Value = "";
                        DataGridViewCellEdited(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Handling the event without doing anything stops the grid from showing its default error
        /// dialog for values that do not fit a cell.
        /// </summary>
        private void dtgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Any click on the chain button column of a data row opens the add/delete menu.
        /// </summary>
        private void dtgv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if(e.ColumnIndex != 0 || e.RowIndex < 0)
                return;
            ShowAddMenu(sender, e);
        }

        private void dtgv_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                ShowAddMenu(sender, e);
            }
        }

        /// <summary>
        /// Column 0 of each row is drawn by hand as a chain link showing how parts join. For a code
        /// with three parts: row 1 gets "Chain_top", row 2 "Chain_vertical" (3 &gt; 2) and row 3
        /// "Chain_bottom" (3 &gt; 3 fails). A single-part code gets "Chain_horizontal", offset by 2
        /// pixels. Part 10 is always the bottom, matching the 10-part limit in ShowAddMenu.
        /// </summary>
        private void dtgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if(e.ColumnIndex != 0 || e.RowIndex < 0)
                return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.Background);
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);

            DataGridView dgv = sender as DataGridView;

            SerialCode sc = (SerialCode)dgv.Rows[e.RowIndex].Tag;

            DataGridViewButtonCell cell = dgv[0, e.RowIndex] as DataGridViewButtonCell;
            cell.FlatStyle = FlatStyle.Standard;

            Image img;
            int imgOffset = 0;

            int nr = (int)dgv.Rows[e.RowIndex].HeaderCell.Tag;
            if(nr == 1)
            {
                if(sc == null || sc.GetCodePartCount() > 1)
                    img = (Image)RsmPic.GetObject("Chain_top");
                else
                {
                    img = (Image)RsmPic.GetObject("Chain_horizontal");
                    imgOffset = 2;
                }
            }
            else if(nr == 10)
            {
                img = (Image)RsmPic.GetObject("Chain_bottom");
            }
            else
            {
                if(sc.GetCodePartCount() > nr)
                    img = (Image)RsmPic.GetObject("Chain_vertical");
                else
                    img = (Image)RsmPic.GetObject("Chain_bottom");
            }
            e.Graphics.DrawImage(img, e.CellBounds.Left + imgOffset, e.CellBounds.Top + imgOffset);
            // Setting Handled stops the grid from drawing its standard button over the image.
            e.Handled = true;
        }

        private void DeleteCodeOnRow_Click(object sender, EventArgs e)
        {
            DeleteCodePart(mRightClickedRow);
        }

        /// <summary>
        /// After the delete, the selection moves to the row above unless part 1 was removed. For
        /// example, deleting part 3 on row 7 selects row 6, and deleting part 1 on row 7 leaves row
        /// 7 selected, which now holds the former part 2.
        /// </summary>
        private void DeleteCodePart(DataGridViewRow row)
        {
            if(row == null) return;
            mCodesChanged = true;

            DataGridView dtgv = row.DataGridView;

            int partnr = (int)row.HeaderCell.Tag;
            int index = row.Index;
            if(partnr > 1)
                index--;
            SerialCode sc = (SerialCode)row.Tag;
            sc.DeleteCodePart(partnr);
            ReFillDataGridView(dtgv, sc, index);
        }

        private void AddWaitAbove_Click(object sender, EventArgs e)
        {
            AddWait(true);
        }

        private void AddWaitBelow_Click(object sender, EventArgs e)
        {
            AddWait(false);
        }

        private void AddCodeAbove_Click(object sender, EventArgs e)
        {
            AddCode(true);
        }

        private void AddCodeBelow_Click(object sender, EventArgs e)
        {
            AddCode(false);
        }

        /// <summary>
        /// When CutPointer is positive, it becomes the length of the selected part, and the time
        /// cell is recalculated.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e)
        {
            if(CutPointer > 0)
            {
                DataGridViewRow row = getSelectedDataGridViewRow();
                if(row == null) return;
                SerialCode sc = (SerialCode)row.Tag;
                if(sc == null) return;
                int nr = (int)row.HeaderCell.Tag;
                sc.SetLengthForSerialCodePart(nr, CutPointer);
                row.Cells[2].Value = sc.GetTimeForSerialCodePart(nr) + "ms";
                mCodesChanged = true;
            }
        }
        #endregion // Forms EventHandlings

        //=========================================================================
        #region DataGridView
        private void SetFeedBackVisual()
        {
            bool tonen = mSerialDevice.SupportsFeedBackCodes();
            chbFeedback.Visible = tonen;
            btnReceiveCodes.Visible = tonen;
        }

        /// <summary>
        /// Clearing removes every tab, including the designer's placeholder pages. One tab is then
        /// added per collection, in list order, which ShowFormBatchRecord relies on when it indexes
        /// the list by tab.
        /// </summary>
        private void FillCodeList()
        {
            tbcCodes.TabPages.Clear();

            List<CodeCollection> ccl = mSerialDevice.GetCodeCollectionList();

            foreach(CodeCollection cd in ccl)
            {
                DataGridView dtgv = AddTabPageAndDataGridView(cd);
                FillDataGridView(dtgv, cd);
            }
        }

        /// <summary>
        /// Fills a datagridView
        /// </summary>
        /// <param name="dtgv">the datagridView which must be filled</param>
        /// <param name="codeCollection">the codecollection to display</param>
        private void FillDataGridView(DataGridView dtgv, CodeCollection codeCollection)
        {
            // Colours alternate per code description, not per row, so all parts of one code share
            // a background.
            dtgv.SuspendLayout();
            dtgv.Rows.Clear();
            Color kleur = SystemColors.Control;
            foreach(CodeDescription cd in codeCollection.CodeDescriptions)
            {
                AddDataGridRow(cd.Name, dtgv, codeCollection.Index, kleur, cd.DeviceType);
                kleur = (kleur == SystemColors.Control) ? SystemColors.Window : SystemColors.Control;
            }
            dtgv.ResumeLayout();
            // Mono does not size the headers (the code names) by itself.
            dtgv.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
        }

        private DataGridView AddTabPageAndDataGridView(CodeCollection codeCollection)
        {
            TabPage tab = new TabPage(codeCollection.Name);
            // The tab keeps the collection index as a string.
            tab.Tag = "" + codeCollection.Index;

            tbcCodes.TabPages.Add(tab);

            DataGridView dtgv = CreateDataGridView();
            tab.Controls.Add(dtgv);

            if(mSerialDevice.UsesHumanEditableCodes)
                AddRs232Column(dtgv);
            else
                AddIrCodeColumn(dtgv);

            return dtgv;
        }

        /// <summary>
        /// Hex protocol: 145 byte columns of two characters, headed 1 to 145, occupy grid columns 2
        /// to 146. ASCII protocol: a single wide column of up to 143 characters, headed with the
        /// protocol string.
        /// </summary>
        private void AddRs232Column(DataGridView dtgv)
        {
            dtgv.KeyDown += new KeyEventHandler(dtgv_KeyDown);
            dtgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            if(mSerialDevice.IsHexProtocol)
            {
                for(int i = 0; i < 145; i++)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    col.FillWeight = 100F;
                    col.MaxInputLength = 2;
                    col.Width = 30;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    col.HeaderText = "" + (i + 1);
                    dtgv.Columns.Add(col);
                }
            }
            else
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.FillWeight = 100F;
                col.MaxInputLength = 143;
                col.Width = 2000;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.HeaderText = mSerialDevice.mProtocolAsString;
                dtgv.Columns.Add(col);
            }
        }

        /// <summary>
        /// IR grids get one read-only column and single-row selection, so a paste or record always
        /// targets exactly one part.
        /// </summary>
        private void AddIrCodeColumn(DataGridView dtgv)
        {
            dtgv.KeyDown += new KeyEventHandler(dtgv_KeyDown);
            dtgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dtgv.MultiSelect = false;

            DataGridViewIrCodeColumn col = new DataGridViewIrCodeColumn();
            col.FillWeight = 100F;
            col.ReadOnly = true;
            col.Width = 300;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.HeaderText = "Length";
            dtgv.Columns.Add(col);
        }

        /// <summary>
        /// Only the collection that matches the code's zone/source number and the device type of
        /// its first description is refilled into this grid. The scroll position is restored
        /// afterwards. rowindex must be a valid row of the refilled grid, or the indexer throws.
        /// </summary>
        private void ReFillDataGridView(DataGridView dtgv, SerialCode sc, int rowindex)
        {
            int firstindex = dtgv.FirstDisplayedScrollingRowIndex;

            List<CodeCollection> ccl = mSerialDevice.GetCodeCollectionList();

            foreach(CodeCollection cd in ccl)
                if((cd.Index == sc.mZoneSourceNr) && (sc.mDevType == cd.CodeDescriptions[0].DeviceType))
                    FillDataGridView(dtgv, cd);

            dtgv.ClearSelection();
            dtgv.Rows[rowindex].Selected = true;
            dtgv.FirstDisplayedScrollingRowIndex = firstindex;
        }

        private DataGridViewRow CreateRowForDatagrid(DataGridView dtgv, Color kleur)
        {
            DataGridViewRow dgvr = new DataGridViewRow();
            // CreateCells builds one cell per column the grid already has, so the data columns
            // must be added before any row is created.
            dgvr.CreateCells(dtgv);
            DataGridViewCellStyle styl = new DataGridViewCellStyle();
            styl.BackColor = kleur;
            dgvr.DefaultCellStyle = styl;
            return dgvr;
        }

        /// <summary>
        /// GetSerialCode is called with false as its third argument. A code with parts gets one row
        /// per part, and the name appears in the header of part 1 only. A code without parts, or a
        /// null code, goes through AddEmptyDataGridRow instead. Any exception is swallowed, so a
        /// failing code is left out of the grid without a message.
        /// </summary>
        private void AddDataGridRow(string name, DataGridView dtgv, int nr, Color kleur, string device)
        {
            try
            {
                SerialCode sc = mSerialDevice.GetSerialCode(name, nr, false);

                if(sc != null && sc.GetCodePartCount() > 0)
                {
                    for(int row = 1; row <= sc.GetCodePartCount(); row++)
                    {
                        DataGridViewRow dgvr = CreateRowForDatagrid(dtgv, kleur);

                        dgvr.HeaderCell.Tag = row;
                        if(row == 1)
                            dgvr.HeaderCell.Value = name;
                        dgvr.Tag = sc;
                        dgvr.Cells[1].Value = sc.DispName;
                        dgvr.Cells[1].Tag = sc.GetDirectionForSerialCodePart(row);

                        SerialCodePart scp = sc.GetCodeForNr(row);

                        // Wait parts become a combo cell whatever the protocol, so they are
                        // checked before the protocol branches.
                        if(scp.mDirection.Equals("WAIT"))
                        {
                            AddWaitCellToRow(dgvr, scp.GetWaitByte());
                        }
                        else if(mSerialDevice.UsesHumanEditableCodes) // RS232 command
                        {
                            if(mSerialDevice.IsHexProtocol)
                            {
                                // Each byte is shown in hex without padding, so 0x0A appears as
                                // "A" in column 2 + its position.
                                byte[] bytes = sc.GetBytesForSerialCodePart(row);
                                if(bytes != null)
                                    for(int col = 0; col < bytes.Length; col++)
                                        dgvr.Cells[col + 2].Value = bytes[col].ToString("X");
                            }
                            else
                            {
                                string command = "";
                                int nr1 = sc.GetLengthForSerialCodePart(row);
                                if(nr1 > 0)
                                {
                                    byte[] bytes = sc.GetBytesForSerialCodePart(row);
                                    command = System.Text.Encoding.ASCII.GetString(bytes);
                                    dgvr.Cells[2].Value = command;
                                }
                            }
                        }
                        else // IR code
                        {
                            // IR rows show the part duration, or "NOT RECORDED" when the time is
                            // zero or less.
                            int time = sc.GetTimeForSerialCodePart(row);
                            if(time > 0)
                                dgvr.Cells[2].Value = time + "mS";
                            else
                                dgvr.Cells[2].Value = "NOT RECORDED";
                        }
                        dgvr.Cells[1].ReadOnly = CheckDisplayNameDisabled(sc, row);
                        dtgv.Rows.Add(dgvr);
                    }
                }
                else
                {
                    AddEmptyDataGridRow(dtgv, sc, name, kleur, device, "" + nr);
                }
            }
            catch(Exception) {}
        }

        /// <summary>
        /// Wait rows keep their combo editable. For "AMP" codes the display name can be edited only
        /// in zone/source 1, so all zones share the name set there.
        /// </summary>
        private bool CheckDisplayNameDisabled(SerialCode sc, int volgnr)
        {
            if(sc.GetDirectionForSerialCodePart(volgnr).Equals("WAIT"))
                return false;
            else if(sc.mDevType == "AMP" && sc.mZoneSourceNr != 1)
                return true;
            return false;
        }

        private void AddDataGridRow(string name, DataGridView dtgv, Color kleur)
        {
            AddDataGridRow(name, dtgv, 1, kleur, "OTH");
        }

        /// <summary>
        /// Data cells become read-only. Column 1 is replaced by the wait combo, and the "WAIT" tag
        /// is set after the replacement because the new cell carries no tag.
        /// </summary>
        private void AddWaitCellToRow(DataGridViewRow row, int time)
        {
            DataGridViewComboBoxCell waitCelv;
            for(int j = 2; j < row.Cells.Count; j++)
            {
                row.Cells[j].ReadOnly = true;
            }
            waitCelv = CreateWaitCell(time);
            row.Cells[1] = waitCelv;
            row.Cells[1].Tag = "WAIT";
        }

        /// <summary>
        /// A code missing from the device is created here, and every path adds a first "SND" part.
        /// Opening the form can therefore add empty codes and parts to the device;
        /// RemoveEmptySerialCodes strips them again on close.
        /// </summary>
        private void AddEmptyDataGridRow(DataGridView dtgv, SerialCode sc, string name, Color kleur, string device, string zoneNr)
        {
            DataGridViewRow dgvr = CreateRowForDatagrid(dtgv, kleur);

            if(!mSerialDevice.UsesHumanEditableCodes) // if IR code
            {
                dgvr.Cells[2].Value = "NOT RECORDED";
            }
            if(sc != null)
            {
                dgvr.Cells[1].Value = sc.DispName; // to provide user defined name
            }
            else
            {
                sc = mSerialDevice.AddSerialCode(name, device, zoneNr);
            }
            // add the first serialCodePart
            sc.AddSerialCodePart(mSerialDevice.SerialOutputType, "SND", 1, null, true);
            dgvr.Tag = sc;
            dgvr.Cells[1].Tag = "SND";
            dgvr.HeaderCell.Tag = 1;
            dgvr.HeaderCell.Value = name;
            dgvr.Cells[1].ReadOnly = CheckDisplayNameDisabled(sc, 1);
            dtgv.Rows.Add(dgvr);
        }

        /// <summary>
        /// Rebuilds a part's bytes from its whole row after any cell edit and marks the codes
        /// changed. Wait rows are left alone. Every exception is swallowed, so a failed edit leaves
        /// the model as it was at the failure point.
        /// </summary>
        private void DataGridViewCellEdited(DataGridViewCell cell)
        {
            try
            {
                mCodesChanged = true;
                List<byte> byteList = new List<byte>(); // List to contain the new bytes for the SerialCode
                DataGridViewRow row = cell.DataGridView.Rows[cell.RowIndex];
                SerialCode sc = (SerialCode)row.Tag;
                if(row.Cells[1].Tag.ToString().Equals("WAIT"))
                {
                    return;
                }
                if(mSerialDevice.UsesHumanEditableCodes) // RS232 command
                {
                    if(mSerialDevice.IsHexProtocol)
                    {
                        if(cell.ColumnIndex > 1)
                        {
                            if(cell.EditedFormattedValue != null)
                            {
                                // strip trailing characters until the text is a valid hexvalue
                                string edFVStart = cell.EditedFormattedValue.ToString();
                                // Trailing characters are dropped until the text parses as hex:
                                // "1G" becomes "1", and "G" becomes empty. When the text changed,
                                // the corrected value is written back with mCodeEvent raised so
                                // the rewrite does not re-enter this method, and the edit is
                                // restarted on the cell.
                                string edFV = new String(edFVStart.ToCharArray());
                                bool valid = false;
                                while(!valid && edFV.Length > 0)
                                {
                                    try
                                    {
                                        int.Parse(edFV, NumberStyles.HexNumber);
                                        valid = true;
                                    }
                                    catch(Exception)
                                    {
                                        valid = false;
                                        edFV = edFV.Substring(0, edFV.Length - 1);
                                    }
                                }
                                if(!edFV.Equals(edFVStart))
                                {
                                    mCodeEvent = true;
                                    cell.Value = edFV;
                                    cell.DataGridView.RefreshEdit();
                                    cell.DataGridView.EndEdit();
                                    cell.DataGridView.BeginEdit(false);
                                    mCodeEvent = false;
                                }
                            }
                        }
                        // Bytes are read from column 2 onward up to the first empty cell. For
                        // example, cells "01", "A", "", "FF" give 0x01, 0x0A, and the "FF" after
                        // the gap is ignored. Two hex characters at most always fit in a byte.
                        for(int i = 2; i < row.Cells.Count; i++)
                        {
                            if(row.Cells[i].EditedFormattedValue != null && !row.Cells[i].EditedFormattedValue.ToString().Equals(""))
                            {
                                byteList.Add((byte)int.Parse(row.Cells[i].EditedFormattedValue.ToString(), NumberStyles.HexNumber));
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else // not HEX
                    {
                        // ASCII: the text in column 2 is encoded as ASCII bytes. When that cell
                        // has no value, the loop throws and the exception is caught, so the part
                        // is set to no bytes.
                        try
                        {
                            byte[] d = null;
                            if(row.Cells[2].EditedFormattedValue != null)
                                d = System.Text.Encoding.ASCII.GetBytes(row.Cells[2].EditedFormattedValue.ToString());
                            for(int i = 0; i < d.Length; i++) byteList.Add(d[i]);
                        }
                        catch(Exception) {}
                    }
                    int nr = (int)row.HeaderCell.Tag;
                    sc.SetCodeBytesForSerialCodePart(nr, byteList.ToArray());
                }
                // Editing the display name column sets the name directly. For "SELECT SRC" codes,
                // editing a data cell fills in the device's default display name when the code has
                // no name yet or the name cell is empty.
                if(cell.ColumnIndex == 1)
                {
                    string s = row.Cells[1].EditedFormattedValue.ToString();
                    SetDisplayNameForCode(sc, s);
                }
                else if(sc.mName.StartsWith("SELECT SRC")) // SELECT SRC POS
                {
                    // if no user-defined text in other cell copy default text for DISPLAY
                    if(!(sc.DispName != "" && row.Cells[1].Value != null) || row.Cells[1].Value.ToString() == "")
                    {
                        SetDisplayNameForCode(sc, mSerialDevice.GetDefaultDisplayNameForCode(sc));
                    }
                }
            }
            catch(Exception) {}
        }

        /// <summary>
        /// The device decides whether the name is accepted. When it is, column 1 is refreshed in
        /// every grid on every tab, because codes can share display names: non-wait parts with
        /// bytes show the name, and empty parts show nothing. Each tab's first control is taken to
        /// be its grid, as AddTabPageAndDataGridView builds it.
        /// </summary>
        private void SetDisplayNameForCode(SerialCode sc, string dispname)
        {
            if(mSerialDevice.SetDisplayNameForCode(sc, dispname))
            {
                // reset displayNames in other places
                foreach(TabPage tp in tbcCodes.TabPages)
                {
                    DataGridView dgv = (DataGridView)tp.Controls[0];
                    foreach(DataGridViewRow dgvRow in dgv.Rows)
                    {
                        try
                        {
                            if(dgvRow.Tag != null)
                            {
                                SerialCode tempSC = (SerialCode)dgvRow.Tag;
                                int partNr = (int)dgvRow.HeaderCell.Tag;
                                SerialCodePart tempScp = tempSC.GetCodeForNr(partNr);
                                if(tempScp != null && !tempScp.IsWaitCode)
                                {
                                    if(tempScp.GetCodeBytes() != null && tempScp.GetCodeBytes().Length != 0)
                                        dgvRow.Cells[1].Value = tempSC.DispName;
                                    else
                                        dgvRow.Cells[1].Value = "";
                                }
                            }
                        }
                        catch(Exception) {}
                    }
                }
            }
        }

        private void AddCode(bool above)
        {
            AddCodeOrWait(above, "SND", null);
        }

        private void AddWait(bool above)
        {
            // A wait part is created with a fixed two-byte payload; CreateWaitCell later shows it
            // through getIndexFromLoop.
            AddCodeOrWait(above, "WAIT", new byte[] { 0xb4, 0x02 });
        }

        /// <summary>
        /// Inserts relative to mRightClickedRow. "Above" puts the new part at the clicked part's
        /// number and row, shifting the clicked one down. "Below" uses the next number and row. For
        /// example, clicking part 2 on row 5 and choosing Below adds part 3 and selects row 6.
        /// </summary>
        private void AddCodeOrWait(bool above, string direction, byte[] data)
        {
            DataGridView dtgv = mRightClickedRow.DataGridView;

            SerialCode sc = (SerialCode)mRightClickedRow.Tag;
            int partnr = (int)mRightClickedRow.HeaderCell.Tag;
            int index = mRightClickedRow.Index;
            if(!above)
            {
                partnr++;
                index++;
            }
            sc.AddSerialCodePart(mSerialDevice.SerialOutputType, direction, partnr, data, true);
            ReFillDataGridView(dtgv, sc, index);
        }

        private void ShowAddMenu(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Devices without coupled-code support get no menu at all.
            if(!mSerialDevice.SupportsCoupledCodes())
                return;

            DataGridView dtgv = (DataGridView)sender;
            mRightClickedRow = dtgv.Rows[e.RowIndex];
            ContextMenu conmen = new ContextMenu();

            // Walks down over following rows whose part number exceeds 1 to find the code's last
            // part number. For a code with parts 1 to 3, right-clicking part 1 gives key 3. Adding
            // is offered only while key is below 10, which caps a code at 10 parts.
            int partNr = (int)dtgv.Rows[e.RowIndex].HeaderCell.Tag;
            int key = partNr;
            int index1 = e.RowIndex + 1;
            while(dtgv.Rows.Count > index1
                    && (int)dtgv.Rows[index1].HeaderCell.Tag > 1)
            {
                key = (int)dtgv.Rows[index1].HeaderCell.Tag;
                index1++;
            }

            if(key < 10)
            {
                MenuItem mi1 = new MenuItem("Add Code");
                MenuItem mi11 = new MenuItem("Below");
                mi11.Click += new EventHandler(AddCodeBelow_Click);
                MenuItem mi12 = new MenuItem("Above");
                mi12.Click += new EventHandler(AddCodeAbove_Click);
                MenuItem mi2 = new MenuItem("Add Wait");
                MenuItem mi21 = new MenuItem("Below");
                mi21.Click += new EventHandler(AddWaitBelow_Click);
                MenuItem mi22 = new MenuItem("Above");
                mi22.Click += new EventHandler(AddWaitAbove_Click);

                mi1.MenuItems.Add(mi11);
                mi1.MenuItems.Add(mi12);
                mi2.MenuItems.Add(mi21);
                mi2.MenuItems.Add(mi22);

                conmen.MenuItems.Add(mi1);
                conmen.MenuItems.Add(mi2);
            }

            // Delete is offered only when the previous row is part partNr-1 or the next row is
            // part partNr+1, that is, when the code has at least two parts. The only part of a
            // code cannot be deleted.
            int index2 = -1;
            if(dtgv.Rows.Count - 1 > e.RowIndex)
                index2 = (int)dtgv.Rows[e.RowIndex + 1].HeaderCell.Tag;
            int index3 = -1;
            if(e.RowIndex > 0)
                index3 = (int)dtgv.Rows[e.RowIndex - 1].HeaderCell.Tag;

            if((partNr - 1 == index3) || (partNr + 1 == index2))
            {

                if(conmen.MenuItems.Count > 0)
                    conmen.MenuItems.Add(new MenuItem("-"));

                MenuItem mi = new MenuItem("Delete code");
                mi.Click += new EventHandler(DeleteCodeOnRow_Click);
                conmen.MenuItems.Add(mi);
            }

            // The menu position is the row offset from the first visible row, times the height of
            // row 0, plus the column header height. A click on the row header (ColumnIndex -1)
            // uses e.X as given, while a cell click adds the header width because e.X is relative
            // to the cell.
            if(conmen.MenuItems.Count > 0)
            {
                if(e.ColumnIndex == -1)
                    conmen.Show(dtgv, new Point(e.X, e.Y + dtgv.Rows[0].Height * (e.RowIndex - dtgv.FirstDisplayedScrollingRowIndex) + dtgv.ColumnHeadersHeight));
                else
                    conmen.Show(dtgv, new Point(dtgv.Rows[e.RowIndex].HeaderCell.Size.Width + e.X, e.Y + dtgv.Rows[0].Height * (e.RowIndex - dtgv.FirstDisplayedScrollingRowIndex) + dtgv.ColumnHeadersHeight));
            }
        }

        /// <summary>
        /// The six entries pair with the wait bytes used by GetLoopFromIndex, from 0x02 for "Wait
        /// 100 ms" to 0x14 for "Wait 1 s". getIndexFromLoop sends any byte it does not know to the
        /// last entry.
        /// </summary>
        private DataGridViewComboBoxCell CreateWaitCell(int loop)
        {
            DataGridViewComboBoxCell dgvcbc = new DataGridViewComboBoxCell();
            dgvcbc.Items.Add("Wait 100 ms");
            dgvcbc.Items.Add("Wait 200 ms");
            dgvcbc.Items.Add("Wait 300 ms");
            dgvcbc.Items.Add("Wait 400 ms");
            dgvcbc.Items.Add("Wait 500 ms");
            dgvcbc.Items.Add("Wait 1 s");
            dgvcbc.Value = dgvcbc.Items[getIndexFromLoop(loop)];
            return dgvcbc;
        }

        /// <summary>
        /// Creates a grid holding only the chain button column and the display name column;
        /// AddTabPageAndDataGridView then adds the data columns that fit the device. Every grid
        /// event handler is attached here, once per grid, and cells start editing on a keystroke or
        /// F2.
        /// </summary>
        private DataGridView CreateDataGridView()
        {
            DataGridView dtgv = new DataGridView();
            dtgv.Dock = System.Windows.Forms.DockStyle.Fill;
            dtgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dtgv.AllowUserToAddRows = false;
            dtgv.AllowUserToDeleteRows = false;
            dtgv.AllowUserToOrderColumns = false;
            dtgv.AllowUserToResizeColumns = false;
            dtgv.AllowUserToResizeRows = false;
            dtgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dtgv.RowHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dtgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dtgv.CurrentCellDirtyStateChanged += new EventHandler(dtgv_CurrentCellDirtyStateChanged);
            dtgv.CellEndEdit += new DataGridViewCellEventHandler(dtgv_CellEndEdit);
            dtgv.RowHeaderMouseClick += new DataGridViewCellMouseEventHandler(dtgv_RowHeaderMouseClick);
            dtgv.DataError += new DataGridViewDataErrorEventHandler(dtgv_DataError);
            dtgv.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dtgv_EditingControlShowing);
            dtgv.SelectionChanged += new EventHandler(dtgv_SelectionChanged);
            dtgv.CellMouseClick += new DataGridViewCellMouseEventHandler(dtgv_CellMouseClick);
            dtgv.CellPainting += new DataGridViewCellPaintingEventHandler(dtgv_CellPainting);

            DataGridViewButtonColumn col = new DataGridViewButtonColumn();
            col.Width = 22;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.FlatStyle = FlatStyle.Flat;
            dtgv.Columns.Add(col);

            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.SortMode = DataGridViewColumnSortMode.NotSortable;
            col1.Width = 100;
            col1.HeaderText = RmTxt.GetString("DisplayName");
            dtgv.Columns.Add(col1);
            return dtgv;
        }
        #endregion // DataGridView

        //=========================================================================
        #region Utilities
        private int getIndexFromLoop(int loop)
        {
            // Unknown wait values, 0x14 among them, map to index 5 ("Wait 1 s"). So a stored byte
            // outside the table shows as one second and becomes 0x14 if the user picks that entry.
            switch(loop)
            {
            case 0x02: return 0;
            case 0x04: return 1;
            case 0x06: return 2;
            case 0x08: return 3;
            case 0x0A: return 4;
            default: return 5;
            }
        }

        private byte GetLoopFromIndex(int index)
        {
            switch(index)
            {
            case 0: return 0x02;
            case 1: return 0x04;
            case 2: return 0x06;
            case 3: return 0x08;
            case 4: return 0x0A;
            default: return 0x14;
            }
        }

        /// <summary>
        /// Returns the first control of the selected tab, or null when no tab is selected or that
        /// control is not a grid.
        /// </summary>
        private DataGridView GetSelectedDataGridView()
        {
            try
            {
                TabPage tp = tbcCodes.SelectedTab;
                if(tp == null)
                    return null;
                return (DataGridView)tp.Controls[0];
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Whole-row selection wins; otherwise the row of the first selected cell is used. Returns
        /// null when nothing is selected.
        /// </summary>
        private DataGridViewRow getSelectedDataGridViewRow()
        {
            DataGridView dtgv = GetSelectedDataGridView();
            if(dtgv == null)
                return null;
            if(dtgv.SelectedRows.Count == 0)
            {
                if(dtgv.SelectedCells.Count == 0)
                    return null;
                else
                    return dtgv.Rows[dtgv.SelectedCells[0].RowIndex];
            }
            else
                return dtgv.SelectedRows[0];
        }

        // 0 for first, 1 for second, ....
        private int getSelectedDataGridViewCodeIndex()
        {
            TabPage tp = tbcCodes.SelectedTab;
            if(tp == null)
                return -1;
            DataGridView dtgv = (DataGridView)tp.Controls[0];
            int rowindex = 0;
            if(dtgv.SelectedRows.Count == 0)
            {
                if(dtgv.SelectedCells.Count == 0)
                    return -1;
                rowindex = dtgv.SelectedCells[0].RowIndex;
            }
            else
                rowindex = dtgv.SelectedRows[0].Index;
            int count = -1;
            for(int i = 0; i <= rowindex; i++)
            {
                if(GetCodePartNrForRowIndex(i) == 1)
                    count++;
            }
            return count;
        }

        //different of SerialCodePart
        private SerialCode getSelectedSerialCode()
        {
            try
            {
                DataGridViewRow row = getSelectedDataGridViewRow();
                if(row == null || row.Tag == null)
                    return null;
                return (SerialCode)row.Tag;
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns 0 when nothing is selected or the header has no part number; real part numbers
        /// start at 1.
        /// </summary>
        private int getSelectedCodePartNr()
        {
            try
            {
                DataGridViewRow row = getSelectedDataGridViewRow();
                if(row == null || row.HeaderCell.Tag == null)
                    return 0;
                return (int)row.HeaderCell.Tag;
            }
            catch(Exception)
            {
                return 0;
            }
        }

        //for getting selected code from Ir Codes,not for serialCodePart
        private SerialCode GetSerialCodeForRowIndex(int rowIndex)
        {
            try
            {
                return (SerialCode)GetSelectedDataGridView().Rows[rowIndex].Tag;
            }
            catch(Exception)
            {
                return null;
            }
        }

        //for getting selected serial Code Part from Ir Codes
        private int GetCodePartNrForRowIndex(int rowIndex)
        {
            try
            {
                return (int)GetSelectedDataGridView().Rows[rowIndex].HeaderCell.Tag;
            }
            catch(Exception)
            {
                return 0;
            }
        }

        private void btnDefineFeedBackCodes_Click(object sender, EventArgs e)
        {
            // The device is cast to SerialTypeAV. Changes made in the receive-codes dialog only
            // ever set mCodesChanged; they never clear it.
            FrmReceiveCodes frc = new FrmReceiveCodes((SerialTypeAV)mSerialDevice);
            frc.ShowDialog();
            if(frc.mCodesChanged)
                mCodesChanged = true;
        }

        /// <summary>
        /// lscList is the device's own code list, so removing from it and stepping i back keeps the
        /// loop aligned. Wait parts are kept. ASCII devices use CheckSerialCodePartEmpty; hex and
        /// IR devices drop parts whose bytes are null or zero-length. A code left with no parts is
        /// removed. Finally, the survivors are renumbered 1, 2, 3… so no gaps remain in part
        /// numbers.
        /// </summary>
        private void RemoveEmptySerialCodes()
        {
            List<SerialCode> lscList = mSerialDevice.mSerialCodes;
            List<SerialCodePart> lscpList;
            if(mSerialDevice.IsAsciiProtocol) // Ascii protocol
            {
                for(int i = 0; i < lscList.Count; i++)
                {
                    lscpList = lscList[i].GetSerialCodePartList();
                    for(int j = 0; j < lscpList.Count; j++)
                    {
                        SerialCodePart scp = lscpList[j];
                        if(!scp.IsWaitCode) // not a waitcode
                        {
                            if(CheckSerialCodePartEmpty(scp))
                            {
                                lscpList.Remove(scp);
                                j--; // scp removed
                            }
                        }
                    }
                    if(lscpList == null || lscpList.Count == 0)
                    {
                        mSerialDevice.mSerialCodes.Remove(lscList[i]);
                        i--;
                    }
                }
            }
            else // HEX IR code
            {
                for(int i = 0; i < lscList.Count; i++)
                {
                    lscpList = lscList[i].GetSerialCodePartList();
                    for(int j = 0; j < lscpList.Count; j++)
                    {
                        if(!lscpList[j].IsWaitCode)
                        {
                            if(lscpList[j].GetCodeBytes() == null)
                            {
                                lscpList.Remove(lscpList[j]);
                                j--;
                            }
                            else if(lscpList[j].GetCodeBytes().Length == 0)
                            {
                                lscpList.Remove(lscpList[j]);
                                j--;
                            }
                        }
                    }
                    if(lscpList == null || lscpList.Count == 0)
                    {
                        mSerialDevice.mSerialCodes.Remove(lscList[i]);
                        i--;
                    }
                }
            }
            // renumber all code parts
            for(int i = 0; i < lscList.Count; i++)
            {
                List<SerialCodePart> lscpList2 = lscList[i].GetSerialCodePartList();
                for(int j = 0; j < lscpList2.Count; j++)
                {
                    lscpList2[j].mVolgNr = (j + 1);
                }
            }
        }

        /// <summary>
        /// A part with no bytes counts as empty. Otherwise, when the LF box is checked a trailing
        /// '\x10' is ignored, then when the CR box is checked a trailing '\x13' is ignored; the
        /// part is empty if nothing is left. For example, bytes [0x13] with CR checked end at index
        /// -1, so that part is empty.
        /// </summary>
        private bool CheckSerialCodePartEmpty(SerialCodePart scp)
        {
            if((scp.GetCodeBytes() == null) || scp.GetCodeBytes().Length == 0)
                return true;
            byte[] b = scp.GetCodeBytes();
            int nroftrimb = b.Length - 1;
            if(chbAddLF.Checked && (b[nroftrimb] == '\x10'))
                nroftrimb--;
            if(chbAddCR.Checked && (b[nroftrimb] == '\x13'))
                nroftrimb--;
            return (nroftrimb < 0);
        }

        private void chbFeedback_CheckedChanged(object sender, EventArgs e)
        {
            if(chbFeedback.Checked)
                chbFeedback.Checked = true;
            else
                chbFeedback.Checked = false;
            // The feedback button's enabled state follows the checkbox.
            btnReceiveCodes.Enabled = chbFeedback.Checked;
        }
        #endregion

        /// <summary>
        /// Releases the chosen tester's communicator and the telnet display's communicator when the
        /// form has closed.
        /// </summary>
        private void FrmRecord_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(mSerialTester != null)
                mSerialTester.Communicator.Close();
            ucTelnetDisplay1.Communicator.Close();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The placeholder tabs and dataGridView1 in tbcCodes are cleared by
        /// FillCodeList, and the constructor removes the settings tabs that do not apply.
        /// ucTestRS232 gets its own Rs232Communicator here with no port name set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRecord));
            be.cyladex.prosoft.avsoft.avsoft.communication.Rs232Communicator rs232Communicator1 = new be.cyladex.prosoft.avsoft.avsoft.communication.Rs232Communicator();
            this.LblBrand = new System.Windows.Forms.Label();
            this.LblType = new System.Windows.Forms.Label();
            this.grbDevice = new System.Windows.Forms.GroupBox();
            this.tbcSettings = new System.Windows.Forms.TabControl();
            this.tabDeviceSummary = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.txbComment = new be.cyladex.prosoft.avsoft.avsoft.userControls.CommentTextBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblComment = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lblDeviceType = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.txbType = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txbBrand = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txbSerialTypeProperties = new be.cyladex.prosoft.avsoft.avsoft.userControls.SerialTypePropertiesTextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.txbDeviceType = new System.Windows.Forms.TextBox();
            this.tabIRProperties = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Rdb36 = new System.Windows.Forms.RadioButton();
            this.Rdb455 = new System.Windows.Forms.RadioButton();
            this.tabProtocol = new System.Windows.Forms.TabPage();
            this.cmbBaudrate = new System.Windows.Forms.ComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.txbPortNr = new System.Windows.Forms.TextBox();
            this.lblPortNr = new System.Windows.Forms.Label();
            this.chbFeedback = new System.Windows.Forms.CheckBox();
            this.btnReceiveCodes = new System.Windows.Forms.Button();
            this.chbAddLF = new System.Windows.Forms.CheckBox();
            this.chbAddCR = new System.Windows.Forms.CheckBox();
            this.rdbAscii = new System.Windows.Forms.RadioButton();
            this.rdbHex = new System.Windows.Forms.RadioButton();
            this.FrmList = new System.Windows.Forms.GroupBox();
            this.pnlList = new System.Windows.Forms.Panel();
            this.tbcCodes = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.CodeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.text1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelRSR232TestBtns = new System.Windows.Forms.Panel();
            this.ucTestRS232 = new be.cyladex.prosoft.avsoft.avsoft.userControls.ucTestRS232();
            this.ucTelnetDisplay1 = new be.cyladex.prosoft.avsoft.avsoft.userControls.ucTelnetDisplay();
            this.ucTestIR1 = new be.cyladex.prosoft.avsoft.avsoft.userControls.ucTestIR();
            this.ucTestTDS14042 = new be.cyladex.prosoft.avsoft.avsoft.userControls.ucTestTDS14042();
            this.ucIRCodePreview1 = new be.cyladex.prosoft.avsoft.avsoft.userControls.ucIRCodePreview();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grbDevice.SuspendLayout();
            this.tbcSettings.SuspendLayout();
            this.tabDeviceSummary.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel10.SuspendLayout();
            this.tabIRProperties.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabProtocol.SuspendLayout();
            this.FrmList.SuspendLayout();
            this.pnlList.SuspendLayout();
            this.tbcCodes.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelRSR232TestBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // LblBrand
            // 
            resources.ApplyResources(this.LblBrand, "LblBrand");
            this.LblBrand.Name = "LblBrand";
            // 
            // LblType
            // 
            resources.ApplyResources(this.LblType, "LblType");
            this.LblType.Name = "LblType";
            // 
            // grbDevice
            // 
            resources.ApplyResources(this.grbDevice, "grbDevice");
            this.grbDevice.Controls.Add(this.tbcSettings);
            this.grbDevice.Name = "grbDevice";
            this.grbDevice.TabStop = false;
            // 
            // tbcSettings
            // 
            this.tbcSettings.Controls.Add(this.tabDeviceSummary);
            this.tbcSettings.Controls.Add(this.tabIRProperties);
            this.tbcSettings.Controls.Add(this.tabProtocol);
            resources.ApplyResources(this.tbcSettings, "tbcSettings");
            this.tbcSettings.Name = "tbcSettings";
            this.tbcSettings.SelectedIndex = 0;
            // 
            // tabDeviceSummary
            // 
            this.tabDeviceSummary.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.tabDeviceSummary, "tabDeviceSummary");
            this.tabDeviceSummary.Name = "tabDeviceSummary";
            this.tabDeviceSummary.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel9, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel8, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel7, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel6, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel5, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel4, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel10, 5, 0);
            this.tableLayoutPanel2.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.tableLayoutPanel2.SetColumnSpan(this.panel9, 3);
            this.panel9.Controls.Add(this.txbComment);
            this.panel9.Name = "panel9";
            // 
            // txbComment
            // 
            this.txbComment.AcceptsReturn = true;
            resources.ApplyResources(this.txbComment, "txbComment");
            this.txbComment.Name = "txbComment";
            this.txbComment.TextChanged += new System.EventHandler(this.txbComment_TextChanged);
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.lblComment);
            this.panel8.Name = "panel8";
            // 
            // lblComment
            // 
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.lblDeviceType);
            this.panel7.Name = "panel7";
            // 
            // lblDeviceType
            // 
            resources.ApplyResources(this.lblDeviceType, "lblDeviceType");
            this.lblDeviceType.Name = "lblDeviceType";
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Controls.Add(this.txbType);
            this.panel6.Name = "panel6";
            // 
            // txbType
            // 
            resources.ApplyResources(this.txbType, "txbType");
            this.txbType.Name = "txbType";
            this.txbType.ReadOnly = true;
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.LblType);
            this.panel5.Name = "panel5";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.txbBrand);
            this.panel4.Name = "panel4";
            // 
            // txbBrand
            // 
            resources.ApplyResources(this.txbBrand, "txbBrand");
            this.txbBrand.Name = "txbBrand";
            this.txbBrand.ReadOnly = true;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.LblBrand);
            this.panel3.Name = "panel3";
            // 
            // panel1
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.txbSerialTypeProperties);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // txbSerialTypeProperties
            // 
            resources.ApplyResources(this.txbSerialTypeProperties, "txbSerialTypeProperties");
            this.txbSerialTypeProperties.Name = "txbSerialTypeProperties";
            this.txbSerialTypeProperties.ReadOnly = true;
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Controls.Add(this.txbDeviceType);
            this.panel10.Name = "panel10";
            // 
            // txbDeviceType
            // 
            resources.ApplyResources(this.txbDeviceType, "txbDeviceType");
            this.txbDeviceType.Name = "txbDeviceType";
            this.txbDeviceType.ReadOnly = true;
            // 
            // tabIRProperties
            // 
            this.tabIRProperties.Controls.Add(this.panel2);
            resources.ApplyResources(this.tabIRProperties, "tabIRProperties");
            this.tabIRProperties.Name = "tabIRProperties";
            this.tabIRProperties.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Rdb36);
            this.panel2.Controls.Add(this.Rdb455);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // Rdb36
            // 
            this.Rdb36.Checked = true;
            resources.ApplyResources(this.Rdb36, "Rdb36");
            this.Rdb36.Name = "Rdb36";
            this.Rdb36.TabStop = true;
            this.Rdb36.CheckedChanged += new System.EventHandler(this.Rdb_36_455_CheckedChanged);
            // 
            // Rdb455
            // 
            resources.ApplyResources(this.Rdb455, "Rdb455");
            this.Rdb455.Name = "Rdb455";
            this.Rdb455.CheckedChanged += new System.EventHandler(this.Rdb_36_455_CheckedChanged);
            // 
            // tabProtocol
            // 
            this.tabProtocol.Controls.Add(this.cmbBaudrate);
            this.tabProtocol.Controls.Add(this.lblBaudRate);
            this.tabProtocol.Controls.Add(this.txbPortNr);
            this.tabProtocol.Controls.Add(this.lblPortNr);
            this.tabProtocol.Controls.Add(this.chbFeedback);
            this.tabProtocol.Controls.Add(this.btnReceiveCodes);
            this.tabProtocol.Controls.Add(this.chbAddLF);
            this.tabProtocol.Controls.Add(this.chbAddCR);
            this.tabProtocol.Controls.Add(this.rdbAscii);
            this.tabProtocol.Controls.Add(this.rdbHex);
            resources.ApplyResources(this.tabProtocol, "tabProtocol");
            this.tabProtocol.Name = "tabProtocol";
            this.tabProtocol.UseVisualStyleBackColor = true;
            // 
            // cmbBaudrate
            // 
            resources.ApplyResources(this.cmbBaudrate, "cmbBaudrate");
            this.cmbBaudrate.FormattingEnabled = true;
            this.cmbBaudrate.Name = "cmbBaudrate";
            this.cmbBaudrate.SelectedIndexChanged += new System.EventHandler(this.cmbBaudrate_SelectedIndexChanged);
            // 
            // lblBaudRate
            // 
            resources.ApplyResources(this.lblBaudRate, "lblBaudRate");
            this.lblBaudRate.Name = "lblBaudRate";
            // 
            // txbPortNr
            // 
            resources.ApplyResources(this.txbPortNr, "txbPortNr");
            this.txbPortNr.Name = "txbPortNr";
            this.toolTip1.SetToolTip(this.txbPortNr, resources.GetString("txbPortNr.ToolTip"));
            // 
            // lblPortNr
            // 
            resources.ApplyResources(this.lblPortNr, "lblPortNr");
            this.lblPortNr.Name = "lblPortNr";
            // 
            // chbFeedback
            // 
            resources.ApplyResources(this.chbFeedback, "chbFeedback");
            this.chbFeedback.Name = "chbFeedback";
            this.toolTip1.SetToolTip(this.chbFeedback, resources.GetString("chbFeedback.ToolTip"));
            this.chbFeedback.UseVisualStyleBackColor = true;
            this.chbFeedback.CheckedChanged += new System.EventHandler(this.chbFeedback_CheckedChanged);
            // 
            // btnReceiveCodes
            // 
            resources.ApplyResources(this.btnReceiveCodes, "btnReceiveCodes");
            this.btnReceiveCodes.Name = "btnReceiveCodes";
            this.toolTip1.SetToolTip(this.btnReceiveCodes, resources.GetString("btnReceiveCodes.ToolTip"));
            this.btnReceiveCodes.Click += new System.EventHandler(this.btnDefineFeedBackCodes_Click);
            // 
            // chbAddLF
            // 
            resources.ApplyResources(this.chbAddLF, "chbAddLF");
            this.chbAddLF.Name = "chbAddLF";
            this.chbAddLF.UseVisualStyleBackColor = true;
            // 
            // chbAddCR
            // 
            resources.ApplyResources(this.chbAddCR, "chbAddCR");
            this.chbAddCR.Name = "chbAddCR";
            this.chbAddCR.UseVisualStyleBackColor = true;
            // 
            // rdbAscii
            // 
            resources.ApplyResources(this.rdbAscii, "rdbAscii");
            this.rdbAscii.Name = "rdbAscii";
            this.rdbAscii.TabStop = true;
            this.rdbAscii.UseVisualStyleBackColor = true;
            this.rdbAscii.CheckedChanged += new System.EventHandler(this.rdbAscii_CheckedChanged);
            // 
            // rdbHex
            // 
            resources.ApplyResources(this.rdbHex, "rdbHex");
            this.rdbHex.Name = "rdbHex";
            this.rdbHex.TabStop = true;
            this.rdbHex.UseVisualStyleBackColor = true;
            // 
            // FrmList
            // 
            resources.ApplyResources(this.FrmList, "FrmList");
            this.FrmList.Controls.Add(this.pnlList);
            this.FrmList.Name = "FrmList";
            this.FrmList.TabStop = false;
            // 
            // pnlList
            // 
            resources.ApplyResources(this.pnlList, "pnlList");
            this.pnlList.Controls.Add(this.tbcCodes);
            this.pnlList.Name = "pnlList";
            // 
            // tbcCodes
            // 
            this.tbcCodes.Controls.Add(this.tabPage1);
            this.tbcCodes.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tbcCodes, "tbcCodes");
            this.tbcCodes.Name = "tbcCodes";
            this.tbcCodes.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridView1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CodeName,
            this.text1,
            this.Column2});
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Name = "dataGridView1";
            // 
            // CodeName
            // 
            this.CodeName.Frozen = true;
            resources.ApplyResources(this.CodeName, "CodeName");
            this.CodeName.Name = "CodeName";
            this.CodeName.ReadOnly = true;
            this.CodeName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CodeName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // text1
            // 
            resources.ApplyResources(this.text1, "text1");
            this.text1.MaxInputLength = 2;
            this.text1.Name = "text1";
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // pnlBottom
            // 
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Controls.Add(this.tableLayoutPanel1);
            this.pnlBottom.Name = "pnlBottom";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.FrmList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelRSR232TestBtns, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ucTelnetDisplay1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.ucTestIR1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ucTestTDS14042, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.ucIRCodePreview1, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelRSR232TestBtns
            // 
            resources.ApplyResources(this.panelRSR232TestBtns, "panelRSR232TestBtns");
            this.panelRSR232TestBtns.Controls.Add(this.ucTestRS232);
            this.panelRSR232TestBtns.Name = "panelRSR232TestBtns";
            // 
            // ucTestRS232
            // 
            this.ucTestRS232.AddCarriageReturn = false;
            this.ucTestRS232.AddLineFeed = false;
            resources.ApplyResources(this.ucTestRS232, "ucTestRS232");
            rs232Communicator1.ComPortName = null;
            this.ucTestRS232.Communicator = rs232Communicator1;
            this.ucTestRS232.Name = "ucTestRS232";
            // 
            // ucTelnetDisplay1
            // 
            this.ucTelnetDisplay1.AddCarriageReturn = false;
            this.ucTelnetDisplay1.AddLineFeed = false;
            resources.ApplyResources(this.ucTelnetDisplay1, "ucTelnetDisplay1");
            this.ucTelnetDisplay1.IsAsciiComms = true;
            this.ucTelnetDisplay1.Name = "ucTelnetDisplay1";
            // 
            // ucTestIR1
            // 
            resources.ApplyResources(this.ucTestIR1, "ucTestIR1");
            this.ucTestIR1.Name = "ucTestIR1";
            // 
            // ucTestTDS14042
            // 
            resources.ApplyResources(this.ucTestTDS14042, "ucTestTDS14042");
            this.ucTestTDS14042.Name = "ucTestTDS14042";
            // 
            // ucIRCodePreview1
            // 
            resources.ApplyResources(this.ucIRCodePreview1, "ucIRCodePreview1");
            this.ucIRCodePreview1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ucIRCodePreview1.Name = "ucIRCodePreview1";
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            ((System.Windows.Forms.Control)this.okCancelPanel1).Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.MaxInputLength = 2;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // FrmRecord
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.okCancelPanel1);
            this.Controls.Add(this.grbDevice);
            this.MinimizeBox = false;
            this.Name = "FrmRecord";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmRecord_FormClosed);
            this.grbDevice.ResumeLayout(false);
            this.tbcSettings.ResumeLayout(false);
            this.tabDeviceSummary.ResumeLayout(false);
            this.tabDeviceSummary.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.tabIRProperties.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabProtocol.ResumeLayout(false);
            this.tabProtocol.PerformLayout();
            this.FrmList.ResumeLayout(false);
            this.FrmList.PerformLayout();
            this.pnlList.ResumeLayout(false);
            this.tbcCodes.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelRSR232TestBtns.ResumeLayout(false);
            this.panelRSR232TestBtns.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
