/*
 * Starts and wires up the main window and holds a few of its commands. The constructor gives every
 * field its starting value, follows the current workspace and its cloud service, loads the
 * resource managers, builds and sizes the controls, starts one thread that runs GuiInit and one
 * that runs an OLED library initialiser, and chooses between the offline control and the login
 * form. ShowForm then creates the central unit connector, opens either the start screen or the
 * file named on the command line, and runs the message loop. The login panel and the cloud open
 * command follow the cloud state through property change events, which are moved onto the UI
 * thread when they arrive on another one. FillHList rebuilds the function tree of the active
 * central unit and walks the other units too, so that its not used and no outputs nodes cover
 * every unit of the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Prosoft;
using be.cyladex.communication;
using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guilibrary;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.screentables;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.oledtable.oledtable;
using be.cyladex.prosoft.avsoft;
using be.cyladex.prosoft.Classes;
using be.cyladex.prosoft.Classes.cloud;
using be.cyladex.prosoft.Classes.ToolstripBuilder;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.EventArg;
using be.cyladex.prosoft.Extensions;
using be.cyladex.prosoft.forms.gui;
using be.cyladex.prosoft.usercontrols;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms
{
    public partial class FormMain
    {
        /// <summary>
        /// Asks for a card file and replaces the cards of the open table with the file's cards,
        /// each converted by ConvertToTTCard. A wrong header or format byte, a read error, or
        /// content that is not a ClsCards shows a message, and the cards are then taken from a
        /// newly constructed ClsCards instead.
        /// </summary>
        private void importCardsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Put into filename in place of the chosen path whenever the file is rejected.
            const string workbench =
                "Cards.crt";

            ClsCards cards = null;
            DlgOpen.Filter = @"CARDSOFT " + RsmPro.GetString("files") + @" (*.crt)|*.crt|"
                             +
                             RsmPro.GetString("All_files") + @" (*.*)|*.*";

            if (DlgOpen.ShowDialog() == DialogResult.OK)
            {
                String filename = DlgOpen.FileName;

                try
                {
                    System.IO.Stream streamread = System.IO.File.Open(filename, System.IO.FileMode.Open,
                                                                      System.IO.FileAccess.Read);

                    // The binder maps stored type names onto current types during deserialization;
                    // every accepted format version ends up with this same binder.
                    System.Runtime.Serialization.IFormatter formatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new Vers0ToVers1Bind() };

                    // Header: three bytes that must read C, R and T, a fourth that must be 1, and
                    // a fifth format byte that decides how many extra header bytes come before the
                    // serialized object.
                    var b1 = (byte)streamread.ReadByte();
                    var b2 = (byte)streamread.ReadByte();
                    var b3 = (byte)streamread.ReadByte();
                    var b4 = (byte)streamread.ReadByte();
                    var bVersion = (byte)streamread.ReadByte();

                    if ((b1 != 'C') || (b2 != 'R') || (b3 != 'T'))
                    {
                        MessageBox.Show(RsmText.GetString("NO_CARD_FILE"),
                                        "CYLADEX " + RsmPro.GetString("Domotic_System"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cards = new ClsCards();
                        filename = workbench;
                    }
                    else if (b4 != 1)
                    {
                        MessageBox.Show(RsmText.GetString("WRONG_VERSION"),
                                        "CYLADEX " + RsmPro.GetString("Domotic_System"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cards = new ClsCards();
                        filename = workbench;
                    }
                    else
                    {
                        // Format 16 has no extra header bytes, so deserialization starts right
                        // after the fifth byte, as it does for any format not listed here.
                        if (bVersion == 16)
                        {
                            formatter.Binder = new Vers0ToVers1Bind();
                        }
                        // Formats 17 and 27 carry four more header bytes, read here so that
                        // deserialization starts after them. The last two form a little-endian
                        // value in k: bytes 0x34 then 0x12 give 0x34 + 0x12 * 0x100 = 0x1234.
                        if (bVersion == 17)
                        {
                            var i = streamread.ReadByte();
                            var j = streamread.ReadByte();
                            var k = 0;
                            k += streamread.ReadByte();
                            k += streamread.ReadByte() * 0x100;
                            formatter.Binder = new Vers0ToVers1Bind();
                        }
                        if (bVersion == 27)
                        {
                            var i = streamread.ReadByte();
                            var j = streamread.ReadByte();
                            var k = 0;
                            k += streamread.ReadByte();
                            k += streamread.ReadByte() * 0x100;
                            formatter.Binder = new Vers0ToVers1Bind();
                        }

                        // The as cast gives null when the stream holds another type, which leads
                        // to the FILE_ERROR message below.
                        cards = formatter.Deserialize(streamread) as ClsCards;
                    }

                    streamread.Close();
                }
                catch (Exception ee)
                {
                    // A failure while opening, reading or deserializing shows only its own message
                    // here; cards is still null, so the FILE_ERROR message follows as well.
                    MessageBox.Show(this, ee.Message);
                }

                // Null here means either an exception or an object of another type.
                if (cards == null)
                {
                    MessageBox.Show(RsmText.GetString("FILE_ERROR"),
                                    "CYLADEX " + RsmPro.GetString("Domotic_System"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cards = new ClsCards();
                    filename = workbench;
                }
                try
                {
                    // The cards are cleared before the import loop. A NullReferenceException
                    // anywhere in this block, such as no table being loaded, ends the import
                    // quietly, and the cards stay as far as the loop got.
                    WorkspaceContext.Current.DoipTableManager.DoipTable.cards.Clear();
                    foreach (NBTTABLE.Card card in cards.mCards)
                        WorkspaceContext.Current.DoipTableManager.DoipTable.cards.Add(card.ConvertToTTCard());
                }
                catch (NullReferenceException)
                {
                }
            }
        }
        private void tsbUsers_Click(object sender, EventArgs e)
        {
            ShowFormUsers();
        }

        /// <summary>
        /// Created once in the constructor from the product name; only this class sets it.
        /// </summary>
        public WorkFolderService WorkFolderService { get; private set; }

        /// <summary>
        /// Setting the unit that is already active does nothing. A new unit refreshes the
        /// diagnostics status before PropertyChanged fires, so listeners see the status of the new
        /// unit.
        /// </summary>
        public CentralUnit ActiveCentrale
        {
            get { return _activeCentral; }
            set
            {
                if (_activeCentral == value) return;
                _activeCentral = value;
                AfterActiveCentralChanged();
                FirePropertyChanged("ActiveCentrale");
            }
        }

        private void AfterActiveCentralChanged()
        {
            // Takes the first connection whose Central is the active unit, or null when no
            // connection matches. Needs mConnector, which ShowForm creates, so the active unit
            // must not change before that.
            UpdateDiagnosticsStatusForConnection(mConnector.GetConnections().FirstOrDefault(x => x.Central == ActiveCentrale));
        }

        /// <summary>
        /// Raised through FirePropertyChanged, for instance when ActiveCentrale changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Captured from the calling thread in ShowForm, and only the first time ShowForm runs.
        /// </summary>
        public SynchronizationContext UISynchronisationContext { get; private set; }

        /// <summary>
        /// Order matters below: the fields are set first, then the workspace is followed and the
        /// resource managers are created, because the status labels and the texts set after
        /// InitializeComponent read from them, and every step that touches a control comes after
        /// InitializeComponent.
        /// </summary>
        public FormMain()
        {
            mStatusList = new SortedList<BusAdres, InterfaceStatus>();
            mToUpdate = new List<TTAdres>();
            InterfaceStatusDetails = null;
            SearchedBus = -1;
            SearchedTypeIO = -1;
            mGeneratingPreview = false;
            mLastPreviewAdr = null;
            mDtgvrList = new SortedList<BusAdres, DataGridViewRow>();
            xCor = 0;
            yCor = 0;
            SelectedIcon = 0;
            mSelectedPageNr = -1;
            imgDefaultIcons = new GuiIcon[10];
            mGuiIcons = new SortedList<string, GuiIcon>();
            mDuplicateGuiIcons = new DuplicateGuiImageList();
            mActiveButton = null;
            mPageButtons = new List<RadioButton>();
            mForcedJumpToFirstPage = false;
            ANGLE_SNAP = 0.2617993877991494;
            mSensor = null;
            mViewMode = 0;
            ShowTabel = new bool[] { true, true, true, true, true };
            DrawingClockTree = false;
            DrawingNode = false;
            mNewClockPoint = null;
            mClockPen = new Pen(Brushes.Black, 1f);
            _centralUnitToolstripMapping = new Dictionary<CentraleConnection, StatusStripFactory>();
            mResizeBusy = false;
            mLastVersionConflicts = null;
            mFilename = "";
            mOldFileName = "";
            mPassWord = "";
            mOldPassWord = "";
            mSaved = true;
            mNew = true;
            HList = false;
            mDayPanels = new TIMESOFT_Day_Panel[7];
            SelectedClocks = new List<int>();
            mMovingClock = false;
            mInitTimeSoft = false;
            mOldFile = false;
            mHalfOldFile = false;
            mReceivedFile = false;
            mUpdateList = true;
            mOverFlowError = false;
            ReadingFiles = false;
            mSaveAfterPwdEvent = false;
            mOptionForm = null;
            mSelectedClock = -1;
            SelectedList = -1;
            mZoekFuncties = new SortedList<int, int[]>();
            mSearchError = false;
            mMainNodeText = "";
            // Starts true, so the first transmit offers a save even when the project counts as
            // saved.
            ForceSaveOnTransmit = true;
            diagnosticIsDisabled = true;
            components = null;

            // The handler is called once by hand with no old value and the current workspace, so
            // the starting workspace's cloud service is followed the same way a later workspace
            // would be.
            DoipEventBroadCast.PreviewPropertyChanged += DoipEventBroadCast_PreviewPropertyChanged;
            DoipEventBroadCast_PreviewPropertyChanged(this, new PreviewPropertyChangedEventArgs("WorkspaceContext", null, WorkspaceContext.Current));

            // All resource managers read from the assembly that holds ProsoftNames; RsmText has to
            // exist before FillConnectionStatusLabels looks up the state texts.
            RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(ProsoftNames).Assembly);
            RsmText = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(ProsoftNames).Assembly);
            RsmPro = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);
            RsmGui = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(ProsoftNames).Assembly);
            RsmSsh = new ResourceManager("be.cyladex.resources.Resources.SshComForm", typeof(ProsoftNames).Assembly);
            RsmPS = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            RmIR = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(ProsoftNames).Assembly);
            RsmList = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly);

            WorkFolderService = new WorkFolderService(Application.ProductName);

            // When ClsGlb cannot be created, the message is shown and startup goes on without Glb.
            try
            {
                Glb = new ClsGlb();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR Creating Global parameters; please check security settings");
            }
            GlbVar = new ShortNames();

            InitializeComponent();

            logOutControl.LoggedOut += LogOutControl_LoggedOut;
            DoubleBuffered = true;
            FillConnectionStatusLabels();
            // The handler is run directly for HasValidCloudCredentials, so the controls that
            // depend on the credentials match the state at start without waiting for a change.
            CloudService_PropertyChanged(WorkspaceContext.Current.CloudService, new PropertyChangedEventArgs("HasValidCloudCredentials"));

            FncSelector.DoipTableManager = WorkspaceContext.Current.DoipTableManager;
            pnlAVsoft.DoipTableManager = WorkspaceContext.Current.DoipTableManager;
            // Keeps the function selector and the AV panel on the table manager of whichever
            // workspace becomes current.
            DoipEventBroadCast.PropertyChanged += DoipEventBroadCast_PropertyChanged;

            technicalGUIToolStripMenuItem.Image = (Image)RsmPic.GetObject("diagnostics v07");
            tsbDiagnostics1.Image = (Image)RsmPic.GetObject("diagnostics v07");
            tstCentralUnit.AutoSize = false;
            ListCentralUnits.AutoSize = false;
            // The list is kept 16 pixels narrower than its tool strip item, since both have
            // automatic sizing switched off.
            ListCentralUnits.Width = tstCentralUnit.Width - 16;

            pnlCardSoft.Dock = DockStyle.Fill;
            spcGuisoft.Dock = DockStyle.Fill;
            spcTimesoft.Dock = DockStyle.Fill;
            trvList.Dock = DockStyle.Fill;
            picLogo.Dock = DockStyle.Fill;
            pnlDiagnostics.Dock = DockStyle.Fill;
            ucDaliAddressing1.Dock = DockStyle.Fill;

            // Shrinks the bold font of the module button by 0.25 point at a time until at least 5
            // pixels are left beside its image and its text. For example, a 100 pixel button with
            // a 32 pixel image and 66 pixel text leaves 2, so the font shrinks and the text is
            // measured again.
            Graphics graphics = CreateGraphics();
            SizeF textSize = graphics.MeasureString("CARDSOFT", tsbCardsoft.Font);
            int buttonWidth = tsbCardsoft.Width;
            int imageWidth = tsbCardsoft.Image.Width;
            float spare = buttonWidth - imageWidth - textSize.Width;
            while (spare < 5f)
            {
                tsbCardsoft.Font = new Font(tsbCardsoft.Font.FontFamily, tsbCardsoft.Font.Size - 0.25f, FontStyle.Bold);
                textSize = graphics.MeasureString("CARDSOFT", tsbCardsoft.Font);
                buttonWidth = tsbCardsoft.Width;
                imageWidth = tsbCardsoft.Image.Width;
                spare = buttonWidth - imageWidth - textSize.Width;
            }
            // Four other module buttons take the same font so their texts match.
            tsbTimesoft.Font = tsbCardsoft.Font;
            tsbProsoft.Font = tsbCardsoft.Font;
            tsbGuisoft.Font = tsbCardsoft.Font;
            tsbAVsoft.Font = tsbCardsoft.Font;

            picLogo.Image = (Image)RsmPic.GetObject("Background-3.7");

            // Ten images go in with keys set by index below; positions 0 and 1 hold the same
            // image, so each later icon keeps its position.
            GuiItems16.Images.Add((Image)RsmPic.GetObject("SpotLight001-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("SpotLight001-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("WallSocket001-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Mood001-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("SunShade001-L-opening"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Thermostat008-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Speaker007-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Camera001-L-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Motor001-S-on"));
            GuiItems16.Images.Add((Image)RsmPic.GetObject("Camera002-L-on"));
            GuiItems16.Images.SetKeyName(0, "SpotLight001-S-on.gif");
            GuiItems16.Images.SetKeyName(1, "SpotLight001-S-on.gif");
            GuiItems16.Images.SetKeyName(2, "WallSocket001-L-on.gif");
            GuiItems16.Images.SetKeyName(3, "Mood001-L-on.gif");
            GuiItems16.Images.SetKeyName(4, "SunShade001-L-opening.gif");
            GuiItems16.Images.SetKeyName(5, "Thermostat008-S-on.gif");
            GuiItems16.Images.SetKeyName(6, "Speaker007-L-on.gif");
            GuiItems16.Images.SetKeyName(7, "Camera001-L-on.gif");
            GuiItems16.Images.SetKeyName(8, "Motor001-S-on.gif");
            GuiItems16.Images.SetKeyName(9, "Camera002-L-on.gif");

            // The clock menu items copy the tooltips of the matching tool strip buttons, so both
            // show the same text.
            showAllClocksToolStripMenuItem.Text = tsbAllClocks.ToolTipText;
            showAllnoneThermostatClocksToolStripMenuItem.Text = tsbNonThermostat.ToolTipText;
            showThermostatClocksToolStripMenuItem.Text = tsbThermostat.ToolTipText;
            showContiniousClocksToolStripMenuItem.Text = tsbShowCont.ToolTipText;
            showWorkdayClocksToolStripMenuItem.Text = tsbShowWorkday.ToolTipText;
            showWeekendClocksToolStripMenuItem.Text = tsbShowWeekend.ToolTipText;
            showSpecialClockTableToolStripMenuItem.Text = tsbShowSpecial.ToolTipText;
            showPrescenceSimulationTableToolStripMenuItem.Text = tsbShowPresence.ToolTipText;

            // System 3 sets the New button tooltip and, when a table is loaded, its system byte;
            // the ProSoft module is then opened as if its button had been clicked.
            TDSSystem = 3;
            tsbProsoft_Click(this, new EventArgs());
            cloudToolStripMenuItem.Enabled = WorkspaceContext.Current.CloudService.HasValidCloudCredentials;
            Text = Application.ProductName;

            // Index 0 is Monday and 6 is Sunday; each panel is given a reference back to this
            // form.
            mDayPanels[0] = pnlMonday;
            mDayPanels[1] = pnlTuesDay;
            mDayPanels[2] = pnlWednesDay;
            mDayPanels[3] = pnlThursDay;
            mDayPanels[4] = pnlFriDay;
            mDayPanels[5] = pnlSaturDay;
            mDayPanels[6] = pnlSunday;
            foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels)
                dayPanel.setFormMain(this);

            // The clock tree paints every node itself through trvClocks_DrawNode.
            trvClocks.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            trvClocks.DrawNode += trvClocks_DrawNode;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            ToolTip nextWeekTip = new ToolTip();
            nextWeekTip.SetToolTip(btnNextWeek, RsmText.GetString("NEXT_WEEK"));
            ToolTip prevWeekTip = new ToolTip();
            prevWeekTip.SetToolTip(btnPrevWeek, RsmText.GetString("PREV_WEEK"));

            // DayOfWeek counts Sunday as 0, so a Sunday goes back 6 days and any other day goes
            // back DayOfWeek - 1: a Wednesday (3) goes back 2 days. The picker's lowest date is
            // then the first day of that Monday's month, for example Monday the 15th goes back 14
            // days, so the whole current week can be chosen even when its Monday falls in the
            // previous month.
            DateTime monday = DateTime.Now.Date;
            if (monday.DayOfWeek == DayOfWeek.Sunday)
                monday = monday.AddDays(-6);
            else
                monday = monday.AddDays(-1 * (int)monday.DayOfWeek + 1);
            dateTimePicker1.MinDate = monday.AddDays(-1 * (monday.Day - 1));
            dateTimePicker1.MaxDate = new DateTime(2099, 12, 31, 23, 59, 59);

            // The drag button is created with zero size, shown once and hidden again.
            FrmDrag = new GuiDragButton(this, pnlGUI);
            FrmDrag.Visible = false;
            FrmDrag.Size = new Size(0, 0);
            FrmDrag.Show();
            FrmDrag.Visible = false;

            // GuiInit runs beside the rest of startup. A failure to set the thread name is
            // ignored, so the thread still starts.
            GuiThread = new Thread(GuiInit);
            try
            {
                GuiThread.Name = "GUI Init";
            }
            catch (Exception)
            {
            }
            GuiThread.Start();

            // The OLED initialiser receives the application start folder as its thread parameter.
            OLEDThread = new Thread(new OLEDLibrary().OLEDInit);
            OLEDThread.Start(Application.StartupPath);

            pnlAVsoft.InitIRsoft();
            pnlAVsoft.SaveNeeded += pnlAVsoft_SaveNeeded;
            pnlAVsoft.SelectedInterfaceChanged += pnlAVsoft_SelectedInterfaceChanged;

            // Without a cloud backend the login panel shows the offline control with the
            // translated reason; with a backend but no stored device credentials the login form
            // opens; otherwise nothing extra is shown.
            if (!WorkspaceContext.Current.IsCloudBackendAvailable)
            {
                ShowOfflineControl();
                offlineControl.SetReason(EnumEx.GetResourceString<CloudAvailabilityReasons>(WorkspaceContext.Current.CloudAvailabilityReason));
            }
            else if (!WorkspaceContext.Current.CredentialStore.HasDeviceCredentialsStored())
            {
                ShowLoginForm(true);
            }

            // OpenFromCloud only clicks this item while it is enabled, so it follows cloud
            // availability from here on.
            openLocationToolstrip.Enabled = WorkspaceContext.Current.CloudAvailabilityService.IsAvailable;
            WorkspaceContext.Current.CloudAvailabilityService.PropertyChanged += CloudAvailabilityService_PropertyChanged;
        }

        /// <summary>
        /// Only a logout made while remotely connected to an installation drops the workspace;
        /// logging out in any other connection mode leaves the workspace open.
        /// </summary>
        private void LogOutControl_LoggedOut(object sender, LogOutEventArg e)
        {
            if (e.WorkspaceConnectionModeOnLogOut == ConnectionMode.Remote && e.Installation != null)
                DisconnectFromWorkspace();
        }

        /// <summary>
        /// Only IsAvailable matters. The event may arrive on another thread, so the change is
        /// posted to the UI thread with BeginInvoke.
        /// </summary>
        private void CloudAvailabilityService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsAvailable") return;
            if (InvokeRequired)
                BeginInvoke(new Action(() => openLocationToolstrip.Enabled = WorkspaceContext.Current.CloudAvailabilityService.IsAvailable));
            else
                openLocationToolstrip.Enabled = WorkspaceContext.Current.CloudAvailabilityService.IsAvailable;
        }

        /// <summary>
        /// Valid credentials win and show the logout control; otherwise an available backend shows
        /// the login control, and anything else shows the offline control. Each choice is posted to
        /// the panel's thread when called from another thread.
        /// </summary>
        private void SyncLoginControls()
        {
            if (WorkspaceContext.Current.CloudService.HasValidCloudCredentials)
            {
                if (pnlLogin.InvokeRequired) pnlLogin.BeginInvoke(new Action(ShowLogOutControl));
                else ShowLogOutControl();
            }
            else if (WorkspaceContext.Current.IsCloudBackendAvailable)
            {
                if (pnlLogin.InvokeRequired) pnlLogin.BeginInvoke(new Action(ShowLogInControl));
                else ShowLogInControl();
            }
            else
            {
                if (pnlLogin.InvokeRequired) pnlLogin.BeginInvoke(new Action(ShowOfflineControl));
                else ShowOfflineControl();
            }
        }

        /// <summary>
        /// Clearing first leaves the panel with exactly one of the three controls; Controls.Clear
        /// does not dispose them, so they can be added again later.
        /// </summary>
        private void ShowLogOutControl()
        {
            pnlLogin.Controls.Clear();
            pnlLogin.Controls.Add(logOutControl);
        }

        private void ShowLogInControl()
        {
            pnlLogin.Controls.Clear();
            pnlLogin.Controls.Add(logInControl);
        }

        private void ShowOfflineControl()
        {
            pnlLogin.Controls.Clear();
            pnlLogin.Controls.Add(offlineControl);
        }

        /// <summary>
        /// A missing workspace detaches both controls from any table manager instead of leaving
        /// them on the old one.
        /// </summary>
        private void DoipEventBroadCast_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "WorkspaceContext") return;
            if (WorkspaceContext.Current == null)
            {
                FncSelector.DoipTableManager = null;
                pnlAVsoft.DoipTableManager = null;
            }
            else
            {
                FncSelector.DoipTableManager = WorkspaceContext.Current.DoipTableManager;
                pnlAVsoft.DoipTableManager = WorkspaceContext.Current.DoipTableManager;
            }
        }

        /// <summary>
        /// Runs on GuiThread: the icons are read first, the image lists are filled from them, and
        /// only then is mImg32 given to the icon list view.
        /// </summary>
        private void GuiInit()
        {
            ReadGuiIcons();
            fillGuiIconImageLists();
            lsvGuiIcons.View = View.Tile;
            lsvGuiIcons.LargeImageList = mImg32;
            lsvGuiIcons.SmallImageList = mImg32;
            btnLeft.Click += btnLeft_Click;
            btnRight.Click += btnRight_Click;
        }

        /// <summary>
        /// The main window is shown first, then the start screen blocks as a modal dialog until it
        /// closes.
        /// </summary>
        public void ShowStartScreen()
        {
            FormOpen formOpen = new FormOpen(this);
            base.Show();
            formOpen.ShowDialog();
        }

        /// <summary>
        /// Startup after construction: the ProSoft module opens, a candidate version is announced,
        /// the connector is created, and then either the start screen or the file given as the
        /// first argument opens before the message loop runs.
        /// </summary>
        public void ShowForm(string[] args)
        {
            if (UISynchronisationContext == null)
                UISynchronisationContext = SynchronizationContext.Current;

            tsbProsoft_Click(this, new EventArgs());

            // An odd third version number marks a candidate build: x.y.3.z warns, x.y.4.z does
            // not.
            if (ProsoftClass.Version[2] % 2 != 0)
                TTMessageBox.Show("Attention: This is a Candidate version of PROSOFT SUITE "
                                  + ProsoftClass.Version[0] + "." + ProsoftClass.Version[1] + "."
                                  + ProsoftClass.Version[2] + "." + ProsoftClass.Version[3],
                                  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            try
            {
                // A corrupt install folder stops startup here: Application.Exit is called before
                // Application.Run, so the main window never runs.
                mConnector = new CentraleConnector(this);
                ucDaliAddressing1.ConnectionsMananger = mConnector;
            }
            catch (BinDirectoryCorruptException)
            {
                TTMessageBox.Show("This PROSOFT SUITE installation is corrupt. Uninstall PROSOFT, check that the folder "
                                  + Application.StartupPath + " is empty and reinstall PROSOFT Suite");
                Application.Exit();
                return;
            }

            if (args.Length == 0)
            {
                ShowStartScreen();
            }
            else
            {
                mFilename = args[0];
                OpenFile(mFilename, true);
                base.Show();
            }
            // Blocks until the main window closes.
            Application.Run(this);
        }

        /// <summary>
        /// Values 3, 5 and 6 each choose a New button tooltip; any other value keeps the previous
        /// tooltip. The value goes into the loaded table cast to byte, so only its low 8 bits are
        /// kept, for example 300 becomes 44.
        /// </summary>
        public int TDSSystem
        {
            get { return mSystem; }
            set
            {
                mSystem = value;
                switch (mSystem)
                {
                    case 3:
                        newToolStripButton.ToolTipText = RsmText.GetString("New_MICROS");
                        break;
                    case 5:
                        newToolStripButton.ToolTipText = RsmText.GetString("New_NANOS");
                        break;
                    case 6:
                        newToolStripButton.ToolTipText = RsmText.GetString("New_PICOS");
                        break;
                }
                if (WorkspaceContext.Current.DoipTableManager.DoipTable != null)
                    WorkspaceContext.Current.DoipTableManager.DoipTable.mSystem = (byte)value;
            }
        }

        /// <summary>
        /// Needs a loaded table and a non-null ActiveCentrale. notUsed and noOutputs gather entries
        /// across every central unit before the two summary nodes are built.
        /// </summary>
        public void FillHList()
        {
            var notUsed = new SortedList<int, List<int>>();
            var noOutputs = new SortedList<int, List<int>>();
            FillNoOutpustList(noOutputs);

            trvList.SuspendLayout();
            trvList.Nodes.Clear();

            var doipTable = WorkspaceContext.Current.DoipTableManager.DoipTable;

            // Every input interface of the three SERVUS kinds gets a servus entry: a new entry is
            // checked with true, an existing one with false.
            foreach (KeyValuePair<int, InputInterface> pair in doipTable.InputInterfaces)
            {
                var kind = pair.Value.Kind;
                if (kind == Interfaces.SERVUS_LCD || kind == Interfaces.SERVUS_OLED || kind == Interfaces.SERVUS_TFT)
                {
                    if (!doipTable.servussen.ContainsKey(pair.Key))
                    {
                        doipTable.servussen.Add(pair.Key, new NBTTABLE.Servus());
                        doipTable.servussen[pair.Key].CheckServusList(true, doipTable, pair.Value.GetKind());
                    }
                    else
                    {
                        doipTable.servussen[pair.Key].CheckServusList(false, doipTable, pair.Value.GetKind());
                    }
                }
            }

            // The exact type comparison skips classes derived from AURUS_TFT_Interface.
            foreach (InputInterface inputInterface in doipTable.InputInterfaces.Values)
            {
                if (inputInterface.GetType() == typeof(AURUS_TFT_Interface))
                    ((AURUS_TFT_Interface)inputInterface).GetScreenTable(WorkspaceContext.Current.DoipTableManager);
            }

            // Only automatically generated GUIs of TDS 15101 have their screen table checked
            // again.
            foreach (DoipGuiTable gui in doipTable.guis.Values)
            {
                if (gui.TDS == 15101 && gui.AutoGenerated)
                {
                    var screenBuilder = new ScreenBuilder(WorkspaceContext.Current.DoipTableManager);
                    screenBuilder.CheckScreenTable(gui);
                }
            }

            // Cleared before the fills, which can set it; it is read at the end to show the depth
            // warning.
            mOverFlowError = false;
            FillHList(ActiveCentrale.Nr, trvList, notUsed, noOutputs);

            foreach (CentralUnit central in doipTable.Centrales.Values)
            {
                if (central == ActiveCentrale) continue;

                // The other units are filled into a throwaway tree, primed with seven placeholder
                // top nodes, only to add their entries to notUsed and noOutputs; that tree is
                // never shown.
                var hiddenTree = new TreeView();
                for (int n = 0; n <= 6; n++)
                    hiddenTree.Nodes.Add("node " + n);
                FillHList(central.Nr, hiddenTree, notUsed, noOutputs);
            }

            if (notUsed.Count > 0)
            {
                // A license of type TDS15132 switches the header of the not used node to its other
                // text.
                bool hasDoipLicense = false;
                foreach (TTLicense license in doipTable.licenties)
                {
                    if (license.getType() == "TDS15132")
                    {
                        hasDoipLicense = true;
                        break;
                    }
                }

                if (hasDoipLicense)
                    nodeNotUsed = new TreeNode(RsmText.GetString("HLIST_NOT_USED_EXCEPT_DOIP"));
                else
                    nodeNotUsed = new TreeNode(RsmText.GetString("HLIST_NOT_USED"));

                foreach (KeyValuePair<int, List<int>> entry in notUsed)
                    AddFncToNotUsedNode(entry.Key, entry.Value, nodeNotUsed, false);

                trvList.Nodes.Add(nodeNotUsed);
            }

            // A unit with an empty list adds nothing; when every list is empty no node is created
            // and nodeNoOutputs stays null.
            if (noOutputs.Count > 0)
            {
                nodeNoOutputs = null;
                foreach (KeyValuePair<int, List<int>> entry in noOutputs)
                {
                    if (entry.Value.Count > 0)
                    {
                        if (nodeNoOutputs == null)
                            nodeNoOutputs = new TreeNode(RsmText.GetString("HLIST_NO_OUTPUTS"));
                        AddFncToNotUsedNode(entry.Key, entry.Value, nodeNoOutputs, true);
                    }
                }
                if (nodeNoOutputs != null)
                    trvList.Nodes.Add(nodeNoOutputs);
            }

            // The unused rooms node is added while layout is still suspended, then the tree lays
            // out once.
            BuildUnsuedRoomsNode();
            trvList.ResumeLayout();

            // The warning comes after the tree is complete, so the functions it mentions in red
            // are already visible.
            if (mOverFlowError)
                MessageBox.Show("Some Functions are programmed to deep, this may cause problems for the central unit.\n If you are having problems with these functions, please change your programming.\n The functions that may cause problems are shown in red.",
                                "CYLADEX " + RsmPro.GetString("Domotic_System"),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
