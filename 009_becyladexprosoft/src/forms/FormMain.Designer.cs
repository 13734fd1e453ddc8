using be.cyladex.communication;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.commtable;
using be.cyladex.nbtfile.conversion;
using be.cyladex.guitable.guiclasses;
using be.cyladex.guitable.guilibrary;
using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guiutil;
using be.cyladex.logging;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.guiclasses;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.converting;
using be.cyladex.nbtfile.devices;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.screentables;
using be.cyladex.prosoft.avsoft;
using be.cyladex.prosoft.cardsoft;
using be.cyladex.prosoft.communication;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.Enums;
using be.cyladex.prosoft.Exceptions;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.forms.gui;
using be.cyladex.prosoft.gui;
using be.cyladex.prosoft.diagnostics;
using be.cyladex.prosoft.Localization;
using be.cyladex.prosoft.Models;
using be.cyladex.prosoft.Utils;
using be.cyladex.prosoft.timesoft;
using be.cyladex.prosoft.Classes.ToolstripBuilder;
using be.cyladex.prosoft.usercontrols;
using be.cyladex.prosoft.clouds;
using be.cyladex.nbtbase.Enums;
using be.cyladex.prosoft.runningoperations.CachedWindowsOperations;
using be.cyladex.prosoft.runningoperations.MultithreadedOperations;
using be.cyladex.prosoft.runningoperations.Operations;
using be.cyladex.prosoft.runningoperations.RunningProsoftOperations;
using be.cyladex.prosoft.forms.FormOptionsExpandable;
using be.cyladex.prosoft.ir;

namespace be.cyladex.prosoft.forms
{
    partial class FormMain
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.DlgSave = new System.Windows.Forms.SaveFileDialog();
            this.DocPrint = new System.Drawing.Printing.PrintDocument();
            this.tstMode = new System.Windows.Forms.ToolStrip();
            this.tsbProsoft = new System.Windows.Forms.ToolStripButton();
            this.tsbTimesoft = new System.Windows.Forms.ToolStripButton();
            this.tsbCardsoft = new System.Windows.Forms.ToolStripButton();
            this.tsbAVsoft = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.spcTimesoft = new System.Windows.Forms.SplitContainer();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.trvList = new System.Windows.Forms.TreeView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mICROSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.roomsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inputsOtherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEditIrdb = new System.Windows.Forms.ToolStripMenuItem();
            this.functionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hUGEPROJECTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hierarchiclistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tstProsoft = new System.Windows.Forms.ToolStrip();
            this.Rooms = new System.Windows.Forms.ToolStripButton();
            this.Outputs = new System.Windows.Forms.ToolStripButton();
            this.Inputs = new System.Windows.Forms.ToolStripButton();
            this.tsbFunctions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.Options = new System.Windows.Forms.ToolStripButton();
            this.tsbDiagnostics1 = new System.Windows.Forms.ToolStripButton();
            this.HierarchicList = new System.Windows.Forms.ToolStripButton();
            this.tstTimesoft = new System.Windows.Forms.ToolStrip();
            this.EditClockToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.trvClocks = new System.Windows.Forms.TreeView();
            this.newContClocktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newWorkClocktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newWkndClocktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newPresClocktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newSpecClocktoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteClockToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pnlCardSoft = new System.Windows.Forms.Panel();
            this.tstCardSoft = new System.Windows.Forms.ToolStrip();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTuesDay = new TIMESOFT_Day_Panel();
            this.pnlWednesDay = new TIMESOFT_Day_Panel();
            this.pnlThursDay = new TIMESOFT_Day_Panel();
            this.pnlFriDay = new TIMESOFT_Day_Panel();
            this.pnlSaturDay = new TIMESOFT_Day_Panel();
            this.pnlSunday = new TIMESOFT_Day_Panel();
            this.ClokListtoolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.RegimesToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbShowCont = new System.Windows.Forms.ToolStripButton();
            this.tsbShowWorkday = new System.Windows.Forms.ToolStripButton();
            this.tsbShowWeekend = new System.Windows.Forms.ToolStripButton();
            this.tsbShowPresence = new System.Windows.Forms.ToolStripButton();
            this.tsbShowSpecial = new System.Windows.Forms.ToolStripButton();
            this.pnlMonday = new TIMESOFT_Day_Panel();
            this.tlpWeek = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cmsSelectClock = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.btnNextWeek = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tstGeneral = new System.Windows.Forms.ToolStrip();
            this.tstCentralUnit = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.Transmit = new System.Windows.Forms.ToolStripButton();
            this.editClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addContiniousClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addWorkdayClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addWeekendClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPresSimulationClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSpecialClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addContiniousClockToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addWorkdayClockToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addWeekendClockToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addPresSimulationClockToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addSpecialClockToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.editClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCardsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newCardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteCardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importCardsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importIrdbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrevWeek = new System.Windows.Forms.Button();
            this.tlpTimeSoftDate = new System.Windows.Forms.TableLayoutPanel();
            this.lblMonday = new System.Windows.Forms.Label();
            this.lblTuesday = new System.Windows.Forms.Label();
            this.lblWednesday = new System.Windows.Forms.Label();
            this.lblSunday = new System.Windows.Forms.Label();
            this.lblSaturday = new System.Windows.Forms.Label();
            this.lblFriday = new System.Windows.Forms.Label();
            this.lblThursday = new System.Windows.Forms.Label();
            this.spcGuisoft = new System.Windows.Forms.SplitContainer();
            this.tsbGuisoft = new System.Windows.Forms.ToolStripButton();
            this.editGuiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteGuiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tstGuisoft = new System.Windows.Forms.ToolStrip();
            this.GuiPropertiestoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.spcGuiRooms = new System.Windows.Forms.SplitContainer();
            this.cmbRooms = new System.Windows.Forms.ComboBox();
            this.rdbLight = new System.Windows.Forms.RadioButton();
            this.rdbAll = new System.Windows.Forms.RadioButton();
            this.rdbCamera = new System.Windows.Forms.RadioButton();
            this.rdbAudio = new System.Windows.Forms.RadioButton();
            this.rdbSensors = new System.Windows.Forms.RadioButton();
            this.rdbMood = new System.Windows.Forms.RadioButton();
            this.rdbMotor = new System.Windows.Forms.RadioButton();
            this.rdbDevice = new System.Windows.Forms.RadioButton();
            this.NewGuitoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ListGuitoolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.ListCentralUnits = new System.Windows.Forms.ToolStripComboBox();
            this.DeleteGuitoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.lsvGuiRoomItems = new System.Windows.Forms.ListView();
            this.GuiItems16 = new System.Windows.Forms.ImageList(this.components);
            this.tbcGUIItemTabs = new System.Windows.Forms.TabControl();
            this.tabFunctions = new System.Windows.Forms.TabPage();
            this.tabControls = new System.Windows.Forms.TabPage();
            this.lsvGuiIcons = new System.Windows.Forms.ListView();
            this.cmsGuiItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmEditGuiItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDeleteGuiItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.EditGuiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlGuiScreen = new System.Windows.Forms.Panel();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.selectActiveGUIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newGUIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.LicensestoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.copyGuiItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.cmbIcons = new System.Windows.Forms.ComboBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.cmbIconsLib = new System.Windows.Forms.ComboBox();
            this.lblSelectRoom = new System.Windows.Forms.Label();
            this.lblSelectIcon = new System.Windows.Forms.Label();
            this.lblIconLib = new System.Windows.Forms.Label();
            this.changeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopytoolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.tsmCentralUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.dOIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlDiagnostics = new System.Windows.Forms.Panel();
            this.technicalGUIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.technicalHandbookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataSheetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportLibrariestoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportLibrariestoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlGuiWithIconsRooms = new System.Windows.Forms.Panel();
            this.pnlGuiIcons = new System.Windows.Forms.Panel();
            this.tstGuiRaster = new System.Windows.Forms.ToolStrip();
            this.tsbShowRaster = new System.Windows.Forms.ToolStripButton();
            this.tsnInterval = new ToolStripNumericUpDown();
            this.tslInterval = new System.Windows.Forms.ToolStripLabel();
            this.tslOffsetX = new System.Windows.Forms.ToolStripLabel();
            this.tslOffsetY = new System.Windows.Forms.ToolStripLabel();
            this.tsnOffsetX = new ToolStripNumericUpDown();
            this.tsnOffsetY = new ToolStripNumericUpDown();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.releaseNotesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbMonitor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importGUIImagesgifToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.devicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.motorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sensorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.audioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iPCamerasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAllClocks = new ImageToolStripButton();
            this.tsbThermostat = new ImageToolStripButton();
            this.tsbNonThermostat = new ImageToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tlpViewTimesoft = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAVsoft = new FrmAVSOFT();
            this.grbViewTimesoft = new System.Windows.Forms.GroupBox();
            this.grbClockList = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showThermostatClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllnoneThermostatClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.showContiniousClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showWorkdayClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showWeekendClocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showPrescenceSimulationTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSpecialClockTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsThermostatClocks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlpThermostatZone = new System.Windows.Forms.TableLayoutPanel();
            this.btnPreviousZone = new System.Windows.Forms.Button();
            this.btnNextZone = new System.Windows.Forms.Button();
            this.cmbThermostatZone = new TTComboBox();
            this.usersOverviewVisual1 = new UsersOverviewVisual();
            this.tsbUsers = new System.Windows.Forms.ToolStripButton();
            this.pICOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsDeleteUnusedFunction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.communicationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.transmitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.receiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createGUIFilesforActiveGUIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.cloudToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbDaliSoft = new System.Windows.Forms.ToolStripButton();
            this.ucDaliAddressing1 = new UcDaliAddressing();
            this.openLocationToolstrip = new System.Windows.Forms.ToolStripMenuItem();
            this.tblMainPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tblTopToolStripPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flpModuleToolStripContainer = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.logOutControl = new LogoutControl();
            this.logInControl = new LoginControl();
            this.offlineControl = new OfflineControl();
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.openAsTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.DlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.tstMode.SuspendLayout();
            this.toolStripContainer2.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer2.RightToolStripPanel.SuspendLayout();
            this.toolStripContainer2.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer1.RightToolStripPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcTimesoft)).BeginInit();
            this.spcTimesoft.Panel1.SuspendLayout();
            this.spcTimesoft.Panel2.SuspendLayout();
            this.spcTimesoft.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tstProsoft.SuspendLayout();
            this.tstTimesoft.SuspendLayout();
            this.pnlCardSoft.SuspendLayout();
            this.tstCardSoft.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.ClokListtoolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.ClokListtoolStripContainer.ContentPanel.SuspendLayout();
            this.ClokListtoolStripContainer.LeftToolStripPanel.SuspendLayout();
            this.ClokListtoolStripContainer.RightToolStripPanel.SuspendLayout();
            this.ClokListtoolStripContainer.TopToolStripPanel.SuspendLayout();
            this.ClokListtoolStripContainer.SuspendLayout();
            this.RegimesToolStrip.SuspendLayout();
            this.tlpWeek.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.cmsSelectClock.SuspendLayout();
            this.tstGeneral.SuspendLayout();
            this.tstCentralUnit.SuspendLayout();
            this.tlpTimeSoftDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcGuisoft)).BeginInit();
            this.spcGuisoft.Panel1.SuspendLayout();
            this.spcGuisoft.Panel2.SuspendLayout();
            this.spcGuisoft.SuspendLayout();
            this.tstGuisoft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcGuiRooms)).BeginInit();
            this.spcGuiRooms.Panel1.SuspendLayout();
            this.spcGuiRooms.Panel2.SuspendLayout();
            this.spcGuiRooms.SuspendLayout();
            this.tbcGUIItemTabs.SuspendLayout();
            this.tabFunctions.SuspendLayout();
            this.tabControls.SuspendLayout();
            this.cmsGuiItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlGuiScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.pnlDiagnostics.SuspendLayout();
            this.pnlGuiWithIconsRooms.SuspendLayout();
            this.pnlGuiIcons.SuspendLayout();
            this.tstGuiRaster.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlpViewTimesoft.SuspendLayout();
            this.grbViewTimesoft.SuspendLayout();
            this.grbClockList.SuspendLayout();
            this.panel2.SuspendLayout();
            this.cmsThermostatClocks.SuspendLayout();
            this.tlpThermostatZone.SuspendLayout();
            this.cmsDeleteUnusedFunction.SuspendLayout();
            this.tblMainPanel.SuspendLayout();
            this.tblTopToolStripPanel.SuspendLayout();
            this.flpModuleToolStripContainer.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.editToolStripMenuItem,
                this.editClocksToolStripMenuItem,
                this.editCardsToolStripMenuItem,
                this.editGuiToolStripMenuItem1,
                this.viewToolStripMenuItem,
                this.communicationToolStripMenuItem1,
                this.extraToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1264, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newToolStripMenuItem,
                this.openToolStripMenuItem,
                this.openAsTemplate,
                this.openLocationToolstrip,
                this.toolStripSeparator,
                this.saveToolStripMenuItem,
                this.saveAsToolStripMenuItem,
                this.toolStripSeparator1,
                this.importClocksToolStripMenuItem,
                this.importCardsToolStripMenuItem,
                this.importIrdbToolStripMenuItem,
                this.importGUIImagesgifToolStripMenuItem,
                this.printToolStripMenuItem,
                this.toolStripSeparator2,
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mICROSToolStripMenuItem,
                this.dOIPToolStripMenuItem,
                this.pICOSToolStripMenuItem});
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Text = "&New";
            // 
            // mICROSToolStripMenuItem
            // 
            this.mICROSToolStripMenuItem.Name = "mICROSToolStripMenuItem";
            this.mICROSToolStripMenuItem.Text = "MICROS";
            this.mICROSToolStripMenuItem.Click += new System.EventHandler(this.mICROSToolStripMenuItem_Click);
            // 
            // dOIPToolStripMenuItem
            // 
            this.dOIPToolStripMenuItem.Name = "dOIPToolStripMenuItem";
            this.dOIPToolStripMenuItem.Text = "NANOS";
            this.dOIPToolStripMenuItem.Click += new System.EventHandler(this.dOIPToolStripMenuItem_Click);
            // 
            // pICOSToolStripMenuItem
            // 
            this.pICOSToolStripMenuItem.Name = "pICOSToolStripMenuItem";
            this.pICOSToolStripMenuItem.Text = "PICOS";
            this.pICOSToolStripMenuItem.Click += new System.EventHandler(this.PicosToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // openAsTemplate
            // 
            this.openAsTemplate.Name = "openAsTemplate";
            this.openAsTemplate.Text = "Open as &template...";
            this.openAsTemplate.Click += new System.EventHandler(this.openAsTemplate_Click);
            // 
            // openLocationToolstrip
            // 
            this.openLocationToolstrip.Name = "openLocationToolstrip";
            this.openLocationToolstrip.Text = "Open &location from the cloud...";
            this.openLocationToolstrip.Click += new System.EventHandler(this.openLocationToolstrip_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &as...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // importClocksToolStripMenuItem
            // 
            this.importClocksToolStripMenuItem.Name = "importClocksToolStripMenuItem";
            this.importClocksToolStripMenuItem.Text = "Import &clocks...";
            this.importClocksToolStripMenuItem.Click += new System.EventHandler(this.importClocksToolStripMenuItem_Click);
            // 
            // importCardsToolStripMenuItem
            // 
            this.importCardsToolStripMenuItem.Name = "importCardsToolStripMenuItem";
            this.importCardsToolStripMenuItem.Text = "Import c&ards...";
            this.importCardsToolStripMenuItem.Click += new System.EventHandler(this.importCardsToolStripMenuItem_Click);
            // 
            // importIrdbToolStripMenuItem
            // 
            this.importIrdbToolStripMenuItem.Name = "importIrdbToolStripMenuItem";
            this.importIrdbToolStripMenuItem.Text = "Import &IR database...";
            this.importIrdbToolStripMenuItem.Click += new System.EventHandler(this.importIrdbToolStripMenuItem_Click);
            // 
            // importGUIImagesgifToolStripMenuItem
            // 
            this.importGUIImagesgifToolStripMenuItem.Name = "importGUIImagesgifToolStripMenuItem";
            this.importGUIImagesgifToolStripMenuItem.Text = "Import &GUI images (gif)...";
            this.importGUIImagesgifToolStripMenuItem.Click += new System.EventHandler(this.importGUIImagesgifToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.roomsToolStripMenuItem,
                this.outputsToolStripMenuItem,
                this.inputsOtherToolStripMenuItem,
                this.functionsToolStripMenuItem,
                this.tsmEditIrdb});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // roomsToolStripMenuItem
            // 
            this.roomsToolStripMenuItem.Name = "roomsToolStripMenuItem";
            this.roomsToolStripMenuItem.Text = "&Rooms...";
            this.roomsToolStripMenuItem.Click += new System.EventHandler(this.Rooms_Click);
            // 
            // outputsToolStripMenuItem
            // 
            this.outputsToolStripMenuItem.Name = "outputsToolStripMenuItem";
            this.outputsToolStripMenuItem.Text = "&Outputs...";
            this.outputsToolStripMenuItem.Click += new System.EventHandler(this.Outputs_Click);
            // 
            // inputsOtherToolStripMenuItem
            // 
            this.inputsOtherToolStripMenuItem.Name = "inputsOtherToolStripMenuItem";
            this.inputsOtherToolStripMenuItem.Text = "&Inputs && other interfaces...";
            this.inputsOtherToolStripMenuItem.Click += new System.EventHandler(this.Inputs_Click);
            // 
            // functionsToolStripMenuItem
            // 
            this.functionsToolStripMenuItem.Name = "functionsToolStripMenuItem";
            this.functionsToolStripMenuItem.Text = "&Functions...";
            this.functionsToolStripMenuItem.Click += new System.EventHandler(this.tsbFunctions_Click);
            // 
            // tsmEditIrdb
            // 
            this.tsmEditIrdb.Name = "tsmEditIrdb";
            this.tsmEditIrdb.Text = "Edit IR &database...";
            this.tsmEditIrdb.Click += new System.EventHandler(this.tsmEditIrdb_Click);
            // 
            // editClocksToolStripMenuItem
            // 
            this.editClocksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addContiniousClockToolStripMenuItem,
                this.addWorkdayClockToolStripMenuItem,
                this.addWeekendClockToolStripMenuItem,
                this.addPresSimulationClockToolStripMenuItem,
                this.addSpecialClockToolStripMenuItem,
                this.toolStripSeparator3,
                this.editClockToolStripMenuItem,
                this.deleteClockToolStripMenuItem});
            this.editClocksToolStripMenuItem.Name = "editClocksToolStripMenuItem";
            this.editClocksToolStripMenuItem.Text = "&Clocks";
            // 
            // addContiniousClockToolStripMenuItem
            // 
            this.addContiniousClockToolStripMenuItem.Name = "addContiniousClockToolStripMenuItem";
            this.addContiniousClockToolStripMenuItem.Text = "Add continuous clock";
            this.addContiniousClockToolStripMenuItem.Click += new System.EventHandler(this.newContClocktoolStripButton_Click);
            // 
            // addWorkdayClockToolStripMenuItem
            // 
            this.addWorkdayClockToolStripMenuItem.Name = "addWorkdayClockToolStripMenuItem";
            this.addWorkdayClockToolStripMenuItem.Text = "Add workday clock";
            this.addWorkdayClockToolStripMenuItem.Click += new System.EventHandler(this.newWorkClocktoolStripButton_Click);
            // 
            // addWeekendClockToolStripMenuItem
            // 
            this.addWeekendClockToolStripMenuItem.Name = "addWeekendClockToolStripMenuItem";
            this.addWeekendClockToolStripMenuItem.Text = "Add weekend clock";
            this.addWeekendClockToolStripMenuItem.Click += new System.EventHandler(this.newWkndClocktoolStripButton_Click);
            // 
            // addPresSimulationClockToolStripMenuItem
            // 
            this.addPresSimulationClockToolStripMenuItem.Name = "addPresSimulationClockToolStripMenuItem";
            this.addPresSimulationClockToolStripMenuItem.Text = "Add presence simulation clock";
            this.addPresSimulationClockToolStripMenuItem.Click += new System.EventHandler(this.newPresClocktoolStripButton_Click);
            // 
            // addSpecialClockToolStripMenuItem
            // 
            this.addSpecialClockToolStripMenuItem.Name = "addSpecialClockToolStripMenuItem";
            this.addSpecialClockToolStripMenuItem.Text = "Add special clock";
            this.addSpecialClockToolStripMenuItem.Click += new System.EventHandler(this.newSpecClocktoolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // editClockToolStripMenuItem
            // 
            this.editClockToolStripMenuItem.Name = "editClockToolStripMenuItem";
            this.editClockToolStripMenuItem.Text = "&Edit clock...";
            this.editClockToolStripMenuItem.Click += new System.EventHandler(this.EditClockToolStripButton_Click);
            // 
            // deleteClockToolStripMenuItem
            // 
            this.deleteClockToolStripMenuItem.Name = "deleteClockToolStripMenuItem";
            this.deleteClockToolStripMenuItem.Text = "&Delete clock";
            this.deleteClockToolStripMenuItem.Click += new System.EventHandler(this.DeleteClockToolStripButton_Click);
            // 
            // editCardsToolStripMenuItem
            // 
            this.editCardsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newCardToolStripMenuItem,
                this.deleteCardToolStripMenuItem});
            this.editCardsToolStripMenuItem.Name = "editCardsToolStripMenuItem";
            this.editCardsToolStripMenuItem.Text = "C&ards";
            // 
            // newCardToolStripMenuItem
            // 
            this.newCardToolStripMenuItem.Name = "newCardToolStripMenuItem";
            this.newCardToolStripMenuItem.Text = "&New card...";
            this.newCardToolStripMenuItem.Click += new System.EventHandler(this.newCardToolStripMenuItem_Click);
            // 
            // deleteCardToolStripMenuItem
            // 
            this.deleteCardToolStripMenuItem.Name = "deleteCardToolStripMenuItem";
            this.deleteCardToolStripMenuItem.Text = "&Delete card";
            this.deleteCardToolStripMenuItem.Click += new System.EventHandler(this.deleteCardToolStripMenuItem_Click);
            // 
            // editGuiToolStripMenuItem1
            // 
            this.editGuiToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newGUIToolStripMenuItem,
                this.selectActiveGUIToolStripMenuItem,
                this.toolStripSeparator4,
                this.EditGuiToolStripMenuItem,
                this.DeleteGuiToolStripMenuItem,
                this.toolStripSeparator6,
                this.createGUIFilesforActiveGUIToolStripMenuItem});
            this.editGuiToolStripMenuItem1.Name = "editGuiToolStripMenuItem1";
            this.editGuiToolStripMenuItem1.Text = "&GUI";
            // 
            // newGUIToolStripMenuItem
            // 
            this.newGUIToolStripMenuItem.Name = "newGUIToolStripMenuItem";
            this.newGUIToolStripMenuItem.Text = "&New GUI...";
            this.newGUIToolStripMenuItem.Click += new System.EventHandler(this.NewGuitoolStripButton_Click);
            // 
            // selectActiveGUIToolStripMenuItem
            // 
            this.selectActiveGUIToolStripMenuItem.Name = "selectActiveGUIToolStripMenuItem";
            this.selectActiveGUIToolStripMenuItem.Text = "&Select active GUI...";
            this.selectActiveGUIToolStripMenuItem.Click += new System.EventHandler(this.selectActiveGUIToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // EditGuiToolStripMenuItem
            // 
            this.EditGuiToolStripMenuItem.Name = "EditGuiToolStripMenuItem";
            this.EditGuiToolStripMenuItem.Text = "&Edit GUI properties...";
            this.EditGuiToolStripMenuItem.Click += new System.EventHandler(this.GuiPropertiestoolStripButton_Click);
            // 
            // DeleteGuiToolStripMenuItem
            // 
            this.DeleteGuiToolStripMenuItem.Name = "DeleteGuiToolStripMenuItem";
            this.DeleteGuiToolStripMenuItem.Text = "&Delete GUI";
            this.DeleteGuiToolStripMenuItem.Click += new System.EventHandler(this.DeleteGuitoolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // createGUIFilesforActiveGUIToolStripMenuItem
            // 
            this.createGUIFilesforActiveGUIToolStripMenuItem.Name = "createGUIFilesforActiveGUIToolStripMenuItem";
            this.createGUIFilesforActiveGUIToolStripMenuItem.Text = "&Create GUI files for the active GUI...";
            this.createGUIFilesforActiveGUIToolStripMenuItem.Click += new System.EventHandler(this.createGUIFilesforActiveGUIToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.showAllClocksToolStripMenuItem,
                this.showThermostatClocksToolStripMenuItem,
                this.showAllnoneThermostatClocksToolStripMenuItem,
                this.toolStripSeparator14,
                this.showContiniousClocksToolStripMenuItem,
                this.showWorkdayClocksToolStripMenuItem,
                this.showWeekendClocksToolStripMenuItem,
                this.showPrescenceSimulationTableToolStripMenuItem,
                this.showSpecialClockTableToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // showAllClocksToolStripMenuItem
            // 
            this.showAllClocksToolStripMenuItem.Name = "showAllClocksToolStripMenuItem";
            this.showAllClocksToolStripMenuItem.Text = "Show all clocks";
            this.showAllClocksToolStripMenuItem.Click += new System.EventHandler(this.tsbAllClocks_Click);
            // 
            // showThermostatClocksToolStripMenuItem
            // 
            this.showThermostatClocksToolStripMenuItem.Name = "showThermostatClocksToolStripMenuItem";
            this.showThermostatClocksToolStripMenuItem.Text = "Show thermostat clocks";
            this.showThermostatClocksToolStripMenuItem.Click += new System.EventHandler(this.tsbThermostat_Click);
            // 
            // showAllnoneThermostatClocksToolStripMenuItem
            // 
            this.showAllnoneThermostatClocksToolStripMenuItem.Name = "showAllnoneThermostatClocksToolStripMenuItem";
            this.showAllnoneThermostatClocksToolStripMenuItem.Text = "Show all non-thermostat clocks";
            this.showAllnoneThermostatClocksToolStripMenuItem.Click += new System.EventHandler(this.tsbNonThermostat_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // showContiniousClocksToolStripMenuItem
            // 
            this.showContiniousClocksToolStripMenuItem.Name = "showContiniousClocksToolStripMenuItem";
            this.showContiniousClocksToolStripMenuItem.Text = "Show continuous clocks";
            this.showContiniousClocksToolStripMenuItem.Click += new System.EventHandler(this.tsbShowCont_Click);
            // 
            // showWorkdayClocksToolStripMenuItem
            // 
            this.showWorkdayClocksToolStripMenuItem.Name = "showWorkdayClocksToolStripMenuItem";
            this.showWorkdayClocksToolStripMenuItem.Text = "Show workday clocks";
            this.showWorkdayClocksToolStripMenuItem.Click += new System.EventHandler(this.tsbShowWorkday_Click);
            // 
            // showWeekendClocksToolStripMenuItem
            // 
            this.showWeekendClocksToolStripMenuItem.Name = "showWeekendClocksToolStripMenuItem";
            this.showWeekendClocksToolStripMenuItem.Text = "Show weekend clocks";
            this.showWeekendClocksToolStripMenuItem.Click += new System.EventHandler(this.tsbShowWeekend_Click);
            // 
            // showPrescenceSimulationTableToolStripMenuItem
            // 
            this.showPrescenceSimulationTableToolStripMenuItem.Name = "showPrescenceSimulationTableToolStripMenuItem";
            this.showPrescenceSimulationTableToolStripMenuItem.Text = "Show presence simulation clocks";
            this.showPrescenceSimulationTableToolStripMenuItem.Click += new System.EventHandler(this.tsbShowPresence_Click);
            // 
            // showSpecialClockTableToolStripMenuItem
            // 
            this.showSpecialClockTableToolStripMenuItem.Name = "showSpecialClockTableToolStripMenuItem";
            this.showSpecialClockTableToolStripMenuItem.Text = "Show special clocks";
            this.showSpecialClockTableToolStripMenuItem.Click += new System.EventHandler(this.tsbShowSpecial_Click);
            // 
            // communicationToolStripMenuItem1
            // 
            this.communicationToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.transmitToolStripMenuItem,
                this.receiveToolStripMenuItem});
            this.communicationToolStripMenuItem1.Name = "communicationToolStripMenuItem1";
            this.communicationToolStripMenuItem1.Text = "&Communication";
            // 
            // transmitToolStripMenuItem
            // 
            this.transmitToolStripMenuItem.Name = "transmitToolStripMenuItem";
            this.transmitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.transmitToolStripMenuItem.Text = "&Transmit...";
            this.transmitToolStripMenuItem.Click += new System.EventHandler(this.Transmit_Click);
            // 
            // receiveToolStripMenuItem
            // 
            this.receiveToolStripMenuItem.Name = "receiveToolStripMenuItem";
            this.receiveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.receiveToolStripMenuItem.Text = "&Receive...";
            this.receiveToolStripMenuItem.Click += new System.EventHandler(this.receiveToolStripMenuItem_Click);
            // 
            // extraToolStripMenuItem
            // 
            this.extraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.optionsToolStripMenuItem,
                this.hierarchiclistToolStripMenuItem,
                this.technicalGUIToolStripMenuItem,
                this.monitorToolStripMenuItem,
                this.toolStripSeparator8,
                this.tsmCentralUnits,
                this.usersToolStripMenuItem,
                this.iPCamerasToolStripMenuItem,
                this.LicensestoolStripMenuItem,
                this.toolStripSeparator15,
                this.ImportLibrariestoolStripMenuItem,
                this.ExportLibrariestoolStripMenuItem,
                this.cloudToolStripMenuItem,
                this.productionToolStripMenuItem,
                this.hUGEPROJECTToolStripMenuItem});
            this.extraToolStripMenuItem.Name = "extraToolStripMenuItem";
            this.extraToolStripMenuItem.Text = "E&xtra";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.Options_Click);
            // 
            // hierarchiclistToolStripMenuItem
            // 
            this.hierarchiclistToolStripMenuItem.Name = "hierarchiclistToolStripMenuItem";
            this.hierarchiclistToolStripMenuItem.Text = "&Hierarchic list";
            this.hierarchiclistToolStripMenuItem.Click += new System.EventHandler(this.HierarchicList_Click);
            // 
            // technicalGUIToolStripMenuItem
            // 
            this.technicalGUIToolStripMenuItem.Name = "technicalGUIToolStripMenuItem";
            this.technicalGUIToolStripMenuItem.Text = "&Technical GUI (diagnostics)";
            this.technicalGUIToolStripMenuItem.Click += new System.EventHandler(this.technicalGUIToolStripMenuItem_Click);
            // 
            // monitorToolStripMenuItem
            // 
            this.monitorToolStripMenuItem.Name = "monitorToolStripMenuItem";
            this.monitorToolStripMenuItem.Text = "&Monitor";
            this.monitorToolStripMenuItem.Click += new System.EventHandler(this.monitorToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // tsmCentralUnits
            // 
            this.tsmCentralUnits.Name = "tsmCentralUnits";
            this.tsmCentralUnits.Text = "&Central units and hardware...";
            this.tsmCentralUnits.Click += new System.EventHandler(this.tsmCentralUnits_Click);
            // 
            // usersToolStripMenuItem
            // 
            this.usersToolStripMenuItem.Name = "usersToolStripMenuItem";
            this.usersToolStripMenuItem.Text = "&Users...";
            this.usersToolStripMenuItem.Click += new System.EventHandler(this.usersToolStripMenuItem_Click);
            // 
            // iPCamerasToolStripMenuItem
            // 
            this.iPCamerasToolStripMenuItem.Name = "iPCamerasToolStripMenuItem";
            this.iPCamerasToolStripMenuItem.Text = "&IP cameras...";
            this.iPCamerasToolStripMenuItem.Click += new System.EventHandler(this.iPCamerasToolStripMenuItem_Click);
            // 
            // LicensestoolStripMenuItem
            // 
            this.LicensestoolStripMenuItem.Name = "LicensestoolStripMenuItem";
            this.LicensestoolStripMenuItem.Text = "GUI &licences...";
            this.LicensestoolStripMenuItem.Click += new System.EventHandler(this.GuiLicensestoolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // ImportLibrariestoolStripMenuItem
            // 
            this.ImportLibrariestoolStripMenuItem.Name = "ImportLibrariestoolStripMenuItem";
            this.ImportLibrariestoolStripMenuItem.Text = "I&mport libraries...";
            this.ImportLibrariestoolStripMenuItem.Click += new System.EventHandler(this.ImportLibrariestoolStripMenuItem_Click);
            // 
            // ExportLibrariestoolStripMenuItem
            // 
            this.ExportLibrariestoolStripMenuItem.Name = "ExportLibrariestoolStripMenuItem";
            this.ExportLibrariestoolStripMenuItem.Text = "&Export libraries...";
            this.ExportLibrariestoolStripMenuItem.Click += new System.EventHandler(this.ExportLibrariestoolStripMenuItem_Click);
            // 
            // cloudToolStripMenuItem
            // 
            this.cloudToolStripMenuItem.Name = "cloudToolStripMenuItem";
            this.cloudToolStripMenuItem.Text = "C&loud installations...";
            this.cloudToolStripMenuItem.Click += new System.EventHandler(this.cloudToolStripMenuItem_Click);
            // 
            // productionToolStripMenuItem
            // 
            this.productionToolStripMenuItem.Name = "productionToolStripMenuItem";
            this.productionToolStripMenuItem.Text = "&Production...";
            this.productionToolStripMenuItem.Click += new System.EventHandler(this.productionToolStripMenuItem_Click);
            // 
            // hUGEPROJECTToolStripMenuItem
            // 
            this.hUGEPROJECTToolStripMenuItem.Name = "hUGEPROJECTToolStripMenuItem";
            this.hUGEPROJECTToolStripMenuItem.Text = "HUGE PROJECT";
            this.hUGEPROJECTToolStripMenuItem.Click += new System.EventHandler(this.HugeProjectToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.documentationToolStripMenuItem,
                this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // documentationToolStripMenuItem
            // 
            this.documentationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.technicalHandbookToolStripMenuItem,
                this.dataSheetsToolStripMenuItem,
                this.releaseNotesToolStripMenuItem,
                this.releaseNotesToolStripMenuItem1});
            this.documentationToolStripMenuItem.Name = "documentationToolStripMenuItem";
            this.documentationToolStripMenuItem.Text = "&Documentation";
            // 
            // technicalHandbookToolStripMenuItem
            // 
            this.technicalHandbookToolStripMenuItem.Name = "technicalHandbookToolStripMenuItem";
            this.technicalHandbookToolStripMenuItem.Text = "&Technical handbook";
            this.technicalHandbookToolStripMenuItem.Click += new System.EventHandler(this.technicalHandbookToolStripMenuItem_Click);
            // 
            // dataSheetsToolStripMenuItem
            // 
            this.dataSheetsToolStripMenuItem.Name = "dataSheetsToolStripMenuItem";
            this.dataSheetsToolStripMenuItem.Text = "&Data sheets";
            this.dataSheetsToolStripMenuItem.Click += new System.EventHandler(this.dataSheetsToolStripMenuItem_Click);
            // 
            // releaseNotesToolStripMenuItem
            // 
            this.releaseNotesToolStripMenuItem.Name = "releaseNotesToolStripMenuItem";
            this.releaseNotesToolStripMenuItem.Text = "&Release notes";
            this.releaseNotesToolStripMenuItem.Click += new System.EventHandler(this.releaseNotesToolStripMenuItem_Click);
            // 
            // releaseNotesToolStripMenuItem1
            // 
            this.releaseNotesToolStripMenuItem1.Name = "releaseNotesToolStripMenuItem1";
            this.releaseNotesToolStripMenuItem1.Text = "Release notes (&PDF)";
            this.releaseNotesToolStripMenuItem1.Click += new System.EventHandler(this.releaseNotesToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // cmsDeleteUnusedFunction
            // 
            this.cmsDeleteUnusedFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.deleteFunctionToolStripMenuItem});
            this.cmsDeleteUnusedFunction.Name = "cmsDeleteUnusedFunction";
            this.cmsDeleteUnusedFunction.Size = new System.Drawing.Size(166, 26);
            // 
            // deleteFunctionToolStripMenuItem
            // 
            this.deleteFunctionToolStripMenuItem.Name = "deleteFunctionToolStripMenuItem";
            this.deleteFunctionToolStripMenuItem.Text = "Delete function";
            this.deleteFunctionToolStripMenuItem.Click += new System.EventHandler(this.deleteFunctionToolStripMenuItem_Click);
            // 
            // cmsSelectClock
            // 
            this.cmsSelectClock.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addContiniousClockToolStripMenuItem1,
                this.addWorkdayClockToolStripMenuItem1,
                this.addWeekendClockToolStripMenuItem1,
                this.addPresSimulationClockToolStripMenuItem1,
                this.addSpecialClockToolStripMenuItem1});
            this.cmsSelectClock.Name = "cmsSelectClock";
            this.cmsSelectClock.Size = new System.Drawing.Size(240, 114);
            // 
            // addContiniousClockToolStripMenuItem1
            // 
            this.addContiniousClockToolStripMenuItem1.Name = "addContiniousClockToolStripMenuItem1";
            this.addContiniousClockToolStripMenuItem1.Text = "Add continuous clock";
            this.addContiniousClockToolStripMenuItem1.Click += new System.EventHandler(this.newContClocktoolStripButton_Click);
            // 
            // addWorkdayClockToolStripMenuItem1
            // 
            this.addWorkdayClockToolStripMenuItem1.Name = "addWorkdayClockToolStripMenuItem1";
            this.addWorkdayClockToolStripMenuItem1.Text = "Add workday clock";
            this.addWorkdayClockToolStripMenuItem1.Click += new System.EventHandler(this.newWorkClocktoolStripButton_Click);
            // 
            // addWeekendClockToolStripMenuItem1
            // 
            this.addWeekendClockToolStripMenuItem1.Name = "addWeekendClockToolStripMenuItem1";
            this.addWeekendClockToolStripMenuItem1.Text = "Add weekend clock";
            this.addWeekendClockToolStripMenuItem1.Click += new System.EventHandler(this.newWkndClocktoolStripButton_Click);
            // 
            // addPresSimulationClockToolStripMenuItem1
            // 
            this.addPresSimulationClockToolStripMenuItem1.Name = "addPresSimulationClockToolStripMenuItem1";
            this.addPresSimulationClockToolStripMenuItem1.Text = "Add presence simulation clock";
            this.addPresSimulationClockToolStripMenuItem1.Click += new System.EventHandler(this.newPresClocktoolStripButton_Click);
            // 
            // addSpecialClockToolStripMenuItem1
            // 
            this.addSpecialClockToolStripMenuItem1.Name = "addSpecialClockToolStripMenuItem1";
            this.addSpecialClockToolStripMenuItem1.Text = "Add special clock";
            this.addSpecialClockToolStripMenuItem1.Click += new System.EventHandler(this.newSpecClocktoolStripButton_Click);
            // 
            // cmsThermostatClocks
            // 
            this.cmsThermostatClocks.Name = "cmsThermostatClocks";
            this.cmsThermostatClocks.Size = new System.Drawing.Size(61, 4);
            // 
            // cmsGuiItem
            // 
            this.cmsGuiItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsmEditGuiItem,
                this.tsmDeleteGuiItem,
                this.copyGuiItemToolStripMenuItem,
                this.changeImageToolStripMenuItem,
                this.lightsToolStripMenuItem,
                this.devicesToolStripMenuItem,
                this.moodsToolStripMenuItem,
                this.motorsToolStripMenuItem,
                this.sensorToolStripMenuItem,
                this.audioToolStripMenuItem,
                this.cameraURLToolStripMenuItem});
            this.cmsGuiItem.Name = "cmsGuiItem";
            this.cmsGuiItem.Size = new System.Drawing.Size(170, 246);
            // 
            // tsmEditGuiItem
            // 
            this.tsmEditGuiItem.Name = "tsmEditGuiItem";
            this.tsmEditGuiItem.Text = "Edit item...";
            this.tsmEditGuiItem.Click += new System.EventHandler(this.tsmEditGuiItem_Click);
            // 
            // tsmDeleteGuiItem
            // 
            this.tsmDeleteGuiItem.Name = "tsmDeleteGuiItem";
            this.tsmDeleteGuiItem.Text = "Delete item";
            this.tsmDeleteGuiItem.Click += new System.EventHandler(this.tsmDeleteGuiItem_Click);
            // 
            // copyGuiItemToolStripMenuItem
            // 
            this.copyGuiItemToolStripMenuItem.Name = "copyGuiItemToolStripMenuItem";
            this.copyGuiItemToolStripMenuItem.Text = "Copy item";
            this.copyGuiItemToolStripMenuItem.Click += new System.EventHandler(this.copyGuiItemToolStripMenuItem_Click);
            // 
            // changeImageToolStripMenuItem
            // 
            this.changeImageToolStripMenuItem.Name = "changeImageToolStripMenuItem";
            this.changeImageToolStripMenuItem.Text = "Change image...";
            this.changeImageToolStripMenuItem.Click += new System.EventHandler(this.changeImageToolStripMenuItem_Click);
            // 
            // lightsToolStripMenuItem
            // 
            this.lightsToolStripMenuItem.Name = "lightsToolStripMenuItem";
            this.lightsToolStripMenuItem.Text = "Lights";
            this.lightsToolStripMenuItem.Click += new System.EventHandler(this.lightsToolStripMenuItem_Click);
            // 
            // devicesToolStripMenuItem
            // 
            this.devicesToolStripMenuItem.Name = "devicesToolStripMenuItem";
            this.devicesToolStripMenuItem.Text = "Devices";
            this.devicesToolStripMenuItem.Click += new System.EventHandler(this.devicesToolStripMenuItem_Click);
            // 
            // moodsToolStripMenuItem
            // 
            this.moodsToolStripMenuItem.Name = "moodsToolStripMenuItem";
            this.moodsToolStripMenuItem.Text = "Moods";
            this.moodsToolStripMenuItem.Click += new System.EventHandler(this.moodsToolStripMenuItem_Click);
            // 
            // motorsToolStripMenuItem
            // 
            this.motorsToolStripMenuItem.Name = "motorsToolStripMenuItem";
            this.motorsToolStripMenuItem.Text = "Motors";
            this.motorsToolStripMenuItem.Click += new System.EventHandler(this.motorsToolStripMenuItem_Click);
            // 
            // sensorToolStripMenuItem
            // 
            this.sensorToolStripMenuItem.Name = "sensorToolStripMenuItem";
            this.sensorToolStripMenuItem.Text = "Sensor";
            this.sensorToolStripMenuItem.Click += new System.EventHandler(this.sensorToolStripMenuItem_Click);
            // 
            // audioToolStripMenuItem
            // 
            this.audioToolStripMenuItem.Name = "audioToolStripMenuItem";
            this.audioToolStripMenuItem.Text = "Audio";
            this.audioToolStripMenuItem.Click += new System.EventHandler(this.audioToolStripMenuItem_Click);
            // 
            // cameraURLToolStripMenuItem
            // 
            this.cameraURLToolStripMenuItem.Name = "cameraURLToolStripMenuItem";
            this.cameraURLToolStripMenuItem.Text = "Camera URL...";
            this.cameraURLToolStripMenuItem.Click += new System.EventHandler(this.cameraURLToolStripMenuItem_Click);
            // 
            // tstMode
            // 
            this.tstMode.Dock = System.Windows.Forms.DockStyle.None;
            this.tstMode.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbProsoft,
                this.tsbTimesoft,
                this.tsbCardsoft,
                this.tsbGuisoft,
                this.tsbAVsoft,
                this.tsbDaliSoft});
            this.tstMode.Location = new System.Drawing.Point(0, 0);
            this.tstMode.Name = "tstMode";
            this.tstMode.ImageScalingSize = new System.Drawing.Size(16, 16);
            this.tstMode.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tstMode.Size = new System.Drawing.Size(136, 280);
            this.tstMode.TabIndex = 0;
            this.tstMode.Text = "tstMode";
            // 
            // tsbProsoft
            // 
            this.tsbProsoft.Image = ((System.Drawing.Image)(resources.GetObject("tsbProsoft.Image")));
            this.tsbProsoft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbProsoft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProsoft.Name = "tsbProsoft";
            this.tsbProsoft.Text = "PROSOFT";
            this.tsbProsoft.ToolTipText = resources.GetString("tsbProsoft.ToolTipText");
            this.tsbProsoft.AutoSize = false;
            this.tsbProsoft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbProsoft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.tsbProsoft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbProsoft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProsoft.Size = new System.Drawing.Size(132, 40);
            this.tsbProsoft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbProsoft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbProsoft.Click += new System.EventHandler(this.tsbProsoft_Click);
            // 
            // tsbTimesoft
            // 
            this.tsbTimesoft.Image = ((System.Drawing.Image)(resources.GetObject("tsbTimesoft.Image")));
            this.tsbTimesoft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbTimesoft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTimesoft.Name = "tsbTimesoft";
            this.tsbTimesoft.Text = "TIMESOFT";
            this.tsbTimesoft.ToolTipText = resources.GetString("tsbTimesoft.ToolTipText");
            this.tsbTimesoft.AutoSize = false;
            this.tsbTimesoft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbTimesoft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.tsbTimesoft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbTimesoft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbTimesoft.Size = new System.Drawing.Size(132, 40);
            this.tsbTimesoft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbTimesoft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbTimesoft.Click += new System.EventHandler(this.tsbTimesoft_Click);
            // 
            // tsbCardsoft
            // 
            this.tsbCardsoft.Image = ((System.Drawing.Image)(resources.GetObject("tsbCardsoft.Image")));
            this.tsbCardsoft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbCardsoft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCardsoft.Name = "tsbCardsoft";
            this.tsbCardsoft.Text = "CARDSOFT";
            this.tsbCardsoft.ToolTipText = resources.GetString("tsbCardsoft.ToolTipText");
            this.tsbCardsoft.AutoSize = false;
            this.tsbCardsoft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbCardsoft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.tsbCardsoft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbCardsoft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCardsoft.Size = new System.Drawing.Size(132, 40);
            this.tsbCardsoft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbCardsoft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbCardsoft.Click += new System.EventHandler(this.tsbCardsoft_Click);
            // 
            // tsbGuisoft
            // 
            this.tsbGuisoft.Image = ((System.Drawing.Image)(resources.GetObject("tsbGuisoft.Image")));
            this.tsbGuisoft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbGuisoft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGuisoft.Name = "tsbGuisoft";
            this.tsbGuisoft.Text = "GUISOFT";
            this.tsbGuisoft.ToolTipText = resources.GetString("tsbGuisoft.ToolTipText");
            this.tsbGuisoft.AutoSize = false;
            this.tsbGuisoft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbGuisoft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.tsbGuisoft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbGuisoft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbGuisoft.Size = new System.Drawing.Size(132, 40);
            this.tsbGuisoft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbGuisoft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbGuisoft.Click += new System.EventHandler(this.tsbGuisoft_Click);
            // 
            // tsbAVsoft
            // 
            this.tsbAVsoft.Image = ((System.Drawing.Image)(resources.GetObject("tsbAVsoft.Image")));
            this.tsbAVsoft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbAVsoft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAVsoft.Name = "tsbAVsoft";
            this.tsbAVsoft.Text = "AVSOFT";
            this.tsbAVsoft.ToolTipText = resources.GetString("tsbAVsoft.ToolTipText");
            this.tsbAVsoft.AutoSize = false;
            this.tsbAVsoft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbAVsoft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.tsbAVsoft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbAVsoft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAVsoft.Size = new System.Drawing.Size(132, 40);
            this.tsbAVsoft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbAVsoft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbAVsoft.Click += new System.EventHandler(this.tsbIRsoft_Click);
            // 
            // tsbDaliSoft
            // 
            this.tsbDaliSoft.Image = ((System.Drawing.Image)(resources.GetObject("tsbDaliSoft.Image")));
            this.tsbDaliSoft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbDaliSoft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDaliSoft.Name = "tsbDaliSoft";
            this.tsbDaliSoft.Text = "DALISOFT";
            this.tsbDaliSoft.ToolTipText = resources.GetString("tsbDaliSoft.ToolTipText");
            this.tsbDaliSoft.AutoSize = false;
            this.tsbDaliSoft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbDaliSoft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.tsbDaliSoft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbDaliSoft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDaliSoft.Size = new System.Drawing.Size(132, 40);
            this.tsbDaliSoft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbDaliSoft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbDaliSoft.Click += new System.EventHandler(this.tsbDaliSoft_Click);
            // 
            // tstGeneral
            // 
            this.tstGeneral.Dock = System.Windows.Forms.DockStyle.None;
            this.tstGeneral.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstGeneral.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newToolStripButton,
                this.openToolStripButton,
                this.saveToolStripButton,
                this.printToolStripButton,
                this.toolStripSeparator9,
                this.Transmit});
            this.tstGeneral.Location = new System.Drawing.Point(0, 0);
            this.tstGeneral.Name = "tstGeneral";
            this.tstGeneral.TabIndex = 0;
            this.tstGeneral.Text = "tstGeneral";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Text = "New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Text = "Open";
            this.openToolStripButton.ToolTipText = resources.GetString("openToolStripButton.ToolTipText");
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.ToolTipText = resources.GetString("saveToolStripButton.ToolTipText");
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Text = "Print";
            this.printToolStripButton.ToolTipText = resources.GetString("printToolStripButton.ToolTipText");
            this.printToolStripButton.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // Transmit
            // 
            this.Transmit.Image = ((System.Drawing.Image)(resources.GetObject("Transmit.Image")));
            this.Transmit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.Transmit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Transmit.Name = "Transmit";
            this.Transmit.Text = "Transmit";
            this.Transmit.ToolTipText = resources.GetString("Transmit.ToolTipText");
            this.Transmit.Click += new System.EventHandler(this.Transmit_Click);
            // 
            // tstCentralUnit
            // 
            this.tstCentralUnit.Dock = System.Windows.Forms.DockStyle.None;
            this.tstCentralUnit.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstCentralUnit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.ListCentralUnits});
            this.tstCentralUnit.Location = new System.Drawing.Point(0, 0);
            this.tstCentralUnit.Name = "tstCentralUnit";
            this.tstCentralUnit.AutoSize = false;
            this.tstCentralUnit.Size = new System.Drawing.Size(236, 25);
            this.tstCentralUnit.TabIndex = 2;
            this.tstCentralUnit.Text = "tstCentralUnit";
            // 
            // ListCentralUnits
            // 
            this.ListCentralUnits.AutoSize = false;
            this.ListCentralUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ListCentralUnits.Name = "ListCentralUnits";
            this.ListCentralUnits.Size = new System.Drawing.Size(220, 25);
            this.ListCentralUnits.ToolTipText = resources.GetString("ListCentralUnits.ToolTipText");
            this.ListCentralUnits.SelectedIndexChanged += new System.EventHandler(this.ListCentralUnits_SelectedIndexChanged);
            // 
            // tstProsoft
            // 
            this.tstProsoft.Dock = System.Windows.Forms.DockStyle.None;
            this.tstProsoft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstProsoft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.Rooms,
                this.Outputs,
                this.Inputs,
                this.tsbFunctions,
                this.toolStripSeparator7,
                this.Options,
                this.tsbDiagnostics1,
                this.HierarchicList,
                this.toolStripSeparator13,
                this.tsbMonitor});
            this.tstProsoft.Location = new System.Drawing.Point(0, 0);
            this.tstProsoft.Name = "tstProsoft";
            this.tstProsoft.TabIndex = 1;
            this.tstProsoft.Text = "tstProsoft";
            // 
            // Rooms
            // 
            this.Rooms.Image = ((System.Drawing.Image)(resources.GetObject("Rooms.Image")));
            this.Rooms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.Rooms.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Rooms.Name = "Rooms";
            this.Rooms.Text = "Rooms";
            this.Rooms.ToolTipText = resources.GetString("Rooms.ToolTipText");
            this.Rooms.Click += new System.EventHandler(this.Rooms_Click);
            // 
            // Outputs
            // 
            this.Outputs.Image = ((System.Drawing.Image)(resources.GetObject("Outputs.Image")));
            this.Outputs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.Outputs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Outputs.Name = "Outputs";
            this.Outputs.Text = "Outputs";
            this.Outputs.ToolTipText = resources.GetString("Outputs.ToolTipText");
            this.Outputs.Click += new System.EventHandler(this.Outputs_Click);
            // 
            // Inputs
            // 
            this.Inputs.Image = ((System.Drawing.Image)(resources.GetObject("Inputs.Image")));
            this.Inputs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.Inputs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Inputs.Name = "Inputs";
            this.Inputs.Text = "Inputs";
            this.Inputs.ToolTipText = resources.GetString("Inputs.ToolTipText");
            this.Inputs.Click += new System.EventHandler(this.Inputs_Click);
            // 
            // tsbFunctions
            // 
            this.tsbFunctions.Image = ((System.Drawing.Image)(resources.GetObject("tsbFunctions.Image")));
            this.tsbFunctions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbFunctions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFunctions.Name = "tsbFunctions";
            this.tsbFunctions.Text = "Functions";
            this.tsbFunctions.ToolTipText = resources.GetString("tsbFunctions.ToolTipText");
            this.tsbFunctions.Click += new System.EventHandler(this.tsbFunctions_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // Options
            // 
            this.Options.Image = ((System.Drawing.Image)(resources.GetObject("Options.Image")));
            this.Options.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.Options.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Options.Name = "Options";
            this.Options.Text = "Options";
            this.Options.ToolTipText = resources.GetString("Options.ToolTipText");
            this.Options.Click += new System.EventHandler(this.Options_Click);
            // 
            // tsbDiagnostics1
            // 
            this.tsbDiagnostics1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbDiagnostics1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDiagnostics1.Name = "tsbDiagnostics1";
            this.tsbDiagnostics1.Text = "Diagnostics";
            this.tsbDiagnostics1.ToolTipText = resources.GetString("tsbDiagnostics1.ToolTipText");
            this.tsbDiagnostics1.Click += new System.EventHandler(this.technicalGUIToolStripMenuItem_Click);
            // 
            // HierarchicList
            // 
            this.HierarchicList.Image = ((System.Drawing.Image)(resources.GetObject("HierarchicList.Image")));
            this.HierarchicList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.HierarchicList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HierarchicList.Name = "HierarchicList";
            this.HierarchicList.Text = "Hierarchic list";
            this.HierarchicList.ToolTipText = resources.GetString("HierarchicList.ToolTipText");
            this.HierarchicList.Click += new System.EventHandler(this.HierarchicList_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // tsbMonitor
            // 
            this.tsbMonitor.Image = ((System.Drawing.Image)(resources.GetObject("tsbMonitor.Image")));
            this.tsbMonitor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbMonitor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMonitor.Name = "tsbMonitor";
            this.tsbMonitor.Text = "Monitor";
            this.tsbMonitor.ToolTipText = resources.GetString("tsbMonitor.ToolTipText");
            this.tsbMonitor.Click += new System.EventHandler(this.tsbMonitor_Click);
            // 
            // tstTimesoft
            // 
            this.tstTimesoft.Dock = System.Windows.Forms.DockStyle.None;
            this.tstTimesoft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstTimesoft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newContClocktoolStripButton,
                this.newWorkClocktoolStripButton,
                this.newWkndClocktoolStripButton,
                this.newPresClocktoolStripButton,
                this.newSpecClocktoolStripButton,
                this.toolStripSeparator5,
                this.EditClockToolStripButton,
                this.DeleteClockToolStripButton,
                this.toolStripButton1});
            this.tstTimesoft.Location = new System.Drawing.Point(0, 0);
            this.tstTimesoft.Name = "tstTimesoft";
            this.tstTimesoft.TabIndex = 1;
            this.tstTimesoft.Text = "tstTimesoft";
            // 
            // newContClocktoolStripButton
            // 
            this.newContClocktoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newContClocktoolStripButton.Image")));
            this.newContClocktoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.newContClocktoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newContClocktoolStripButton.Name = "newContClocktoolStripButton";
            this.newContClocktoolStripButton.Text = "Continuous";
            this.newContClocktoolStripButton.ToolTipText = resources.GetString("newContClocktoolStripButton.ToolTipText");
            this.newContClocktoolStripButton.Click += new System.EventHandler(this.newContClocktoolStripButton_Click);
            // 
            // newWorkClocktoolStripButton
            // 
            this.newWorkClocktoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newWorkClocktoolStripButton.Image")));
            this.newWorkClocktoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.newWorkClocktoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newWorkClocktoolStripButton.Name = "newWorkClocktoolStripButton";
            this.newWorkClocktoolStripButton.Text = "Workday";
            this.newWorkClocktoolStripButton.ToolTipText = resources.GetString("newWorkClocktoolStripButton.ToolTipText");
            this.newWorkClocktoolStripButton.Click += new System.EventHandler(this.newWorkClocktoolStripButton_Click);
            // 
            // newWkndClocktoolStripButton
            // 
            this.newWkndClocktoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newWkndClocktoolStripButton.Image")));
            this.newWkndClocktoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.newWkndClocktoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newWkndClocktoolStripButton.Name = "newWkndClocktoolStripButton";
            this.newWkndClocktoolStripButton.Text = "Weekend";
            this.newWkndClocktoolStripButton.ToolTipText = resources.GetString("newWkndClocktoolStripButton.ToolTipText");
            this.newWkndClocktoolStripButton.Click += new System.EventHandler(this.newWkndClocktoolStripButton_Click);
            // 
            // newPresClocktoolStripButton
            // 
            this.newPresClocktoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newPresClocktoolStripButton.Image")));
            this.newPresClocktoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.newPresClocktoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newPresClocktoolStripButton.Name = "newPresClocktoolStripButton";
            this.newPresClocktoolStripButton.Text = "Presence";
            this.newPresClocktoolStripButton.ToolTipText = resources.GetString("newPresClocktoolStripButton.ToolTipText");
            this.newPresClocktoolStripButton.Click += new System.EventHandler(this.newPresClocktoolStripButton_Click);
            // 
            // newSpecClocktoolStripButton
            // 
            this.newSpecClocktoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newSpecClocktoolStripButton.Image")));
            this.newSpecClocktoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.newSpecClocktoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newSpecClocktoolStripButton.Name = "newSpecClocktoolStripButton";
            this.newSpecClocktoolStripButton.Text = "Special";
            this.newSpecClocktoolStripButton.ToolTipText = resources.GetString("newSpecClocktoolStripButton.ToolTipText");
            this.newSpecClocktoolStripButton.Click += new System.EventHandler(this.newSpecClocktoolStripButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // EditClockToolStripButton
            // 
            this.EditClockToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("EditClockToolStripButton.Image")));
            this.EditClockToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.EditClockToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditClockToolStripButton.Name = "EditClockToolStripButton";
            this.EditClockToolStripButton.Text = "Edit";
            this.EditClockToolStripButton.ToolTipText = resources.GetString("EditClockToolStripButton.ToolTipText");
            this.EditClockToolStripButton.Click += new System.EventHandler(this.EditClockToolStripButton_Click);
            // 
            // DeleteClockToolStripButton
            // 
            this.DeleteClockToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DeleteClockToolStripButton.Image")));
            this.DeleteClockToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.DeleteClockToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteClockToolStripButton.Name = "DeleteClockToolStripButton";
            this.DeleteClockToolStripButton.Text = "Delete";
            this.DeleteClockToolStripButton.ToolTipText = resources.GetString("DeleteClockToolStripButton.ToolTipText");
            this.DeleteClockToolStripButton.Click += new System.EventHandler(this.DeleteClockToolStripButton_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "Import";
            this.toolStripButton1.ToolTipText = resources.GetString("toolStripButton1.ToolTipText");
            this.toolStripButton1.Click += new System.EventHandler(this.importClocksToolStripMenuItem_Click);
            // 
            // tstCardSoft
            // 
            this.tstCardSoft.Dock = System.Windows.Forms.DockStyle.None;
            this.tstCardSoft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstCardSoft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbUsers});
            this.tstCardSoft.Location = new System.Drawing.Point(0, 0);
            this.tstCardSoft.Name = "tstCardSoft";
            this.tstCardSoft.TabIndex = 1;
            this.tstCardSoft.Text = "tstCardSoft";
            // 
            // tsbUsers
            // 
            this.tsbUsers.Image = ((System.Drawing.Image)(resources.GetObject("tsbUsers.Image")));
            this.tsbUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbUsers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUsers.Name = "tsbUsers";
            this.tsbUsers.Text = "Users";
            this.tsbUsers.ToolTipText = resources.GetString("tsbUsers.ToolTipText");
            this.tsbUsers.Click += new System.EventHandler(this.tsbUsers_Click);
            // 
            // tstGuisoft
            // 
            this.tstGuisoft.Dock = System.Windows.Forms.DockStyle.None;
            this.tstGuisoft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstGuisoft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.NewGuitoolStripButton,
                this.DeleteGuitoolStripButton,
                this.GuiPropertiestoolStripButton,
                this.CopytoolStripButton2,
                this.ListGuitoolStripComboBox});
            this.tstGuisoft.Location = new System.Drawing.Point(0, 0);
            this.tstGuisoft.Name = "tstGuisoft";
            this.tstGuisoft.TabIndex = 1;
            this.tstGuisoft.Text = "tstGuisoft";
            // 
            // NewGuitoolStripButton
            // 
            this.NewGuitoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("NewGuitoolStripButton.Image")));
            this.NewGuitoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.NewGuitoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewGuitoolStripButton.Name = "NewGuitoolStripButton";
            this.NewGuitoolStripButton.Text = "New";
            this.NewGuitoolStripButton.ToolTipText = resources.GetString("NewGuitoolStripButton.ToolTipText");
            this.NewGuitoolStripButton.Click += new System.EventHandler(this.NewGuitoolStripButton_Click);
            // 
            // DeleteGuitoolStripButton
            // 
            this.DeleteGuitoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("DeleteGuitoolStripButton.Image")));
            this.DeleteGuitoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.DeleteGuitoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteGuitoolStripButton.Name = "DeleteGuitoolStripButton";
            this.DeleteGuitoolStripButton.Text = "Delete";
            this.DeleteGuitoolStripButton.ToolTipText = resources.GetString("DeleteGuitoolStripButton.ToolTipText");
            this.DeleteGuitoolStripButton.Click += new System.EventHandler(this.DeleteGuitoolStripButton_Click);
            // 
            // GuiPropertiestoolStripButton
            // 
            this.GuiPropertiestoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("GuiPropertiestoolStripButton.Image")));
            this.GuiPropertiestoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.GuiPropertiestoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GuiPropertiestoolStripButton.Name = "GuiPropertiestoolStripButton";
            this.GuiPropertiestoolStripButton.Text = "Properties";
            this.GuiPropertiestoolStripButton.ToolTipText = resources.GetString("GuiPropertiestoolStripButton.ToolTipText");
            this.GuiPropertiestoolStripButton.Click += new System.EventHandler(this.GuiPropertiestoolStripButton_Click);
            // 
            // CopytoolStripButton2
            // 
            this.CopytoolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("CopytoolStripButton2.Image")));
            this.CopytoolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.CopytoolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CopytoolStripButton2.Name = "CopytoolStripButton2";
            this.CopytoolStripButton2.Text = "Copy";
            this.CopytoolStripButton2.ToolTipText = resources.GetString("CopytoolStripButton2.ToolTipText");
            this.CopytoolStripButton2.Click += new System.EventHandler(this.CopytoolStripButton2_Click);
            // 
            // ListGuitoolStripComboBox
            // 
            this.ListGuitoolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ListGuitoolStripComboBox.Name = "ListGuitoolStripComboBox";
            this.ListGuitoolStripComboBox.Size = new System.Drawing.Size(200, 25);
            this.ListGuitoolStripComboBox.ToolTipText = resources.GetString("ListGuitoolStripComboBox.ToolTipText");
            this.ListGuitoolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.ListGuitoolStripComboBox_SelectedIndexChanged);
            // 
            // tstGuiRaster
            // 
            this.tstGuiRaster.Dock = System.Windows.Forms.DockStyle.None;
            this.tstGuiRaster.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstGuiRaster.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbShowRaster,
                this.toolStripSeparator10,
                this.tslInterval,
                this.tsnInterval,
                this.toolStripSeparator11,
                this.tslOffsetX,
                this.tsnOffsetX,
                this.toolStripSeparator12,
                this.tslOffsetY,
                this.tsnOffsetY});
            this.tstGuiRaster.Location = new System.Drawing.Point(0, 0);
            this.tstGuiRaster.Name = "tstGuiRaster";
            this.tstGuiRaster.TabIndex = 2;
            this.tstGuiRaster.Text = "tstGuiRaster";
            // 
            // tsbShowRaster
            // 
            this.tsbShowRaster.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowRaster.Image")));
            this.tsbShowRaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbShowRaster.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowRaster.Name = "tsbShowRaster";
            this.tsbShowRaster.Text = "Raster";
            this.tsbShowRaster.ToolTipText = resources.GetString("tsbShowRaster.ToolTipText");
            this.tsbShowRaster.CheckOnClick = true;
            this.tsbShowRaster.Click += new System.EventHandler(this.tsbShowRaster_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // tslInterval
            // 
            this.tslInterval.Name = "tslInterval";
            this.tslInterval.Text = "Interval";
            // 
            // tslOffsetX
            // 
            this.tslOffsetX.Name = "tslOffsetX";
            this.tslOffsetX.Text = "Offset X";
            // 
            // tslOffsetY
            // 
            this.tslOffsetY.Name = "tslOffsetY";
            this.tslOffsetY.Text = "Offset Y";
            // 
            // tsnInterval
            // 
            this.tsnInterval.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.tsnInterval.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.tsnInterval.Name = "tsnInterval";
            this.tsnInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.tsnInterval.ValueChanged += new System.EventHandler(this.tsnInterval_ValueChanged);
            // 
            // tsnOffsetX
            // 
            this.tsnOffsetX.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.tsnOffsetX.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.tsnOffsetX.Name = "tsnOffsetX";
            this.tsnOffsetX.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.tsnOffsetX.ValueChanged += new System.EventHandler(this.tsnOffsetX_ValueChanged);
            // 
            // tsnOffsetY
            // 
            this.tsnOffsetY.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.tsnOffsetY.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.tsnOffsetY.Name = "tsnOffsetY";
            this.tsnOffsetY.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.tsnOffsetY.ValueChanged += new System.EventHandler(this.tsnOffsetY_ValueChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbAllClocks,
                this.tsbThermostat,
                this.tsbNonThermostat});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAllClocks
            // 
            this.tsbAllClocks.Image = ((System.Drawing.Image)(resources.GetObject("tsbAllClocks.Image")));
            this.tsbAllClocks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbAllClocks.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAllClocks.Name = "tsbAllClocks";
            this.tsbAllClocks.Text = "All";
            this.tsbAllClocks.ToolTipText = resources.GetString("tsbAllClocks.ToolTipText");
            this.tsbAllClocks.Click += new System.EventHandler(this.tsbAllClocks_Click);
            // 
            // tsbThermostat
            // 
            this.tsbThermostat.Image = ((System.Drawing.Image)(resources.GetObject("tsbThermostat.Image")));
            this.tsbThermostat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbThermostat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbThermostat.Name = "tsbThermostat";
            this.tsbThermostat.Text = "Thermostat";
            this.tsbThermostat.ToolTipText = resources.GetString("tsbThermostat.ToolTipText");
            this.tsbThermostat.Click += new System.EventHandler(this.tsbThermostat_Click);
            // 
            // tsbNonThermostat
            // 
            this.tsbNonThermostat.Image = ((System.Drawing.Image)(resources.GetObject("tsbNonThermostat.Image")));
            this.tsbNonThermostat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbNonThermostat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNonThermostat.Name = "tsbNonThermostat";
            this.tsbNonThermostat.Text = "Other";
            this.tsbNonThermostat.ToolTipText = resources.GetString("tsbNonThermostat.ToolTipText");
            this.tsbNonThermostat.Click += new System.EventHandler(this.tsbNonThermostat_Click);
            // 
            // RegimesToolStrip
            // 
            this.RegimesToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.RegimesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.RegimesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbShowCont,
                this.tsbShowWorkday,
                this.tsbShowWeekend,
                this.tsbShowPresence,
                this.tsbShowSpecial});
            this.RegimesToolStrip.Location = new System.Drawing.Point(0, 25);
            this.RegimesToolStrip.Name = "RegimesToolStrip";
            this.RegimesToolStrip.TabIndex = 1;
            this.RegimesToolStrip.Text = "RegimesToolStrip";
            // 
            // tsbShowCont
            // 
            this.tsbShowCont.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowCont.Image")));
            this.tsbShowCont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbShowCont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowCont.Name = "tsbShowCont";
            this.tsbShowCont.Text = "Cont.";
            this.tsbShowCont.ToolTipText = resources.GetString("tsbShowCont.ToolTipText");
            this.tsbShowCont.Checked = true;
            this.tsbShowCont.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbShowCont.Click += new System.EventHandler(this.tsbShowCont_Click);
            // 
            // tsbShowWorkday
            // 
            this.tsbShowWorkday.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowWorkday.Image")));
            this.tsbShowWorkday.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbShowWorkday.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowWorkday.Name = "tsbShowWorkday";
            this.tsbShowWorkday.Text = "Workday";
            this.tsbShowWorkday.ToolTipText = resources.GetString("tsbShowWorkday.ToolTipText");
            this.tsbShowWorkday.Checked = true;
            this.tsbShowWorkday.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbShowWorkday.Click += new System.EventHandler(this.tsbShowWorkday_Click);
            // 
            // tsbShowWeekend
            // 
            this.tsbShowWeekend.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowWeekend.Image")));
            this.tsbShowWeekend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbShowWeekend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowWeekend.Name = "tsbShowWeekend";
            this.tsbShowWeekend.Text = "Weekend";
            this.tsbShowWeekend.ToolTipText = resources.GetString("tsbShowWeekend.ToolTipText");
            this.tsbShowWeekend.Checked = true;
            this.tsbShowWeekend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbShowWeekend.Click += new System.EventHandler(this.tsbShowWeekend_Click);
            // 
            // tsbShowPresence
            // 
            this.tsbShowPresence.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowPresence.Image")));
            this.tsbShowPresence.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbShowPresence.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowPresence.Name = "tsbShowPresence";
            this.tsbShowPresence.Text = "Presence";
            this.tsbShowPresence.ToolTipText = resources.GetString("tsbShowPresence.ToolTipText");
            this.tsbShowPresence.Checked = true;
            this.tsbShowPresence.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbShowPresence.Click += new System.EventHandler(this.tsbShowPresence_Click);
            // 
            // tsbShowSpecial
            // 
            this.tsbShowSpecial.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowSpecial.Image")));
            this.tsbShowSpecial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tsbShowSpecial.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowSpecial.Name = "tsbShowSpecial";
            this.tsbShowSpecial.Text = "Special";
            this.tsbShowSpecial.ToolTipText = resources.GetString("tsbShowSpecial.ToolTipText");
            this.tsbShowSpecial.Checked = true;
            this.tsbShowSpecial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbShowSpecial.Click += new System.EventHandler(this.tsbShowSpecial_Click);
            // 
            // tblMainPanel
            // 
            this.tblMainPanel.ColumnCount = 1;
            this.tblMainPanel.RowCount = 2;
            this.tblMainPanel.Controls.Add(this.tblTopToolStripPanel, 0, 0);
            this.tblMainPanel.Controls.Add(this.toolStripContainer1, 0, 1);
            this.tblMainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblMainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMainPanel.Location = new System.Drawing.Point(0, 24);
            this.tblMainPanel.Name = "tblMainPanel";
            this.tblMainPanel.Size = new System.Drawing.Size(1264, 737);
            this.tblMainPanel.TabIndex = 1;
            // 
            // tblTopToolStripPanel
            // 
            this.tblTopToolStripPanel.ColumnCount = 2;
            this.tblTopToolStripPanel.RowCount = 1;
            this.tblTopToolStripPanel.Controls.Add(this.flpModuleToolStripContainer, 0, 0);
            this.tblTopToolStripPanel.Controls.Add(this.pnlLogin, 1, 0);
            this.tblTopToolStripPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblTopToolStripPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.tblTopToolStripPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblTopToolStripPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblTopToolStripPanel.AutoSize = true;
            this.tblTopToolStripPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblTopToolStripPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tblTopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.tblTopToolStripPanel.Name = "tblTopToolStripPanel";
            this.tblTopToolStripPanel.Size = new System.Drawing.Size(1264, 52);
            this.tblTopToolStripPanel.TabIndex = 0;
            // 
            // flpModuleToolStripContainer
            // 
            this.flpModuleToolStripContainer.Controls.Add(this.tstGeneral);
            this.flpModuleToolStripContainer.Controls.Add(this.tstProsoft);
            this.flpModuleToolStripContainer.Controls.Add(this.tstCentralUnit);
            this.flpModuleToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpModuleToolStripContainer.AutoSize = true;
            this.flpModuleToolStripContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpModuleToolStripContainer.Margin = new System.Windows.Forms.Padding(0);
            this.flpModuleToolStripContainer.MinimumSize = new System.Drawing.Size(0, 52);
            this.flpModuleToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.flpModuleToolStripContainer.Name = "flpModuleToolStripContainer";
            this.flpModuleToolStripContainer.Size = new System.Drawing.Size(1004, 52);
            this.flpModuleToolStripContainer.TabIndex = 0;
            // 
            // pnlLogin
            // 
            this.pnlLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLogin.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLogin.MinimumSize = new System.Drawing.Size(260, 52);
            this.pnlLogin.Location = new System.Drawing.Point(1004, 0);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(260, 52);
            this.pnlLogin.TabIndex = 1;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pnlMain);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1128, 685);
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.tstMode);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 52);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1264, 685);
            this.toolStripContainer1.TabIndex = 1;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.picLogo);
            this.pnlMain.Controls.Add(this.trvList);
            this.pnlMain.Controls.Add(this.pnlDiagnostics);
            this.pnlMain.Controls.Add(this.spcTimesoft);
            this.pnlMain.Controls.Add(this.pnlCardSoft);
            this.pnlMain.Controls.Add(this.spcGuisoft);
            this.pnlMain.Controls.Add(this.pnlAVsoft);
            this.pnlMain.Controls.Add(this.ucDaliAddressing1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1128, 685);
            this.pnlMain.TabIndex = 0;
            // 
            // picLogo
            // 
            this.picLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLogo.BackColor = System.Drawing.Color.White;
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLogo.TabStop = false;
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(1128, 685);
            this.picLogo.TabIndex = 0;
            // 
            // trvList
            // 
            this.trvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvList.HideSelection = false;
            this.trvList.Visible = false;
            this.trvList.Location = new System.Drawing.Point(0, 0);
            this.trvList.Name = "trvList";
            this.trvList.Size = new System.Drawing.Size(1128, 685);
            this.trvList.TabIndex = 1;
            this.trvList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvList_NodeMouseClick);
            this.trvList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvList_NodeMouseDoubleClick);
            // 
            // pnlDiagnostics
            // 
            this.pnlDiagnostics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDiagnostics.BackColor = System.Drawing.Color.White;
            this.pnlDiagnostics.Visible = false;
            this.pnlDiagnostics.Location = new System.Drawing.Point(0, 0);
            this.pnlDiagnostics.Name = "pnlDiagnostics";
            this.pnlDiagnostics.Size = new System.Drawing.Size(1128, 685);
            this.pnlDiagnostics.TabIndex = 2;
            // 
            // spcTimesoft
            // 
            this.spcTimesoft.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spcTimesoft.Panel1.Controls.Add(this.grbClockList);
            this.spcTimesoft.Panel2.Controls.Add(this.grbViewTimesoft);
            this.spcTimesoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcTimesoft.Visible = false;
            this.spcTimesoft.Location = new System.Drawing.Point(0, 0);
            this.spcTimesoft.Name = "spcTimesoft";
            this.spcTimesoft.Size = new System.Drawing.Size(1128, 685);
            this.spcTimesoft.SplitterDistance = 320;
            this.spcTimesoft.TabIndex = 3;
            // 
            // grbClockList
            // 
            this.grbClockList.Controls.Add(this.ClokListtoolStripContainer);
            this.grbClockList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbClockList.Location = new System.Drawing.Point(0, 0);
            this.grbClockList.Name = "grbClockList";
            this.grbClockList.Size = new System.Drawing.Size(320, 685);
            this.grbClockList.TabIndex = 0;
            this.grbClockList.Text = "Clocks";
            // 
            // ClokListtoolStripContainer
            // 
            this.ClokListtoolStripContainer.ContentPanel.Controls.Add(this.trvClocks);
            this.ClokListtoolStripContainer.ContentPanel.Size = new System.Drawing.Size(314, 616);
            this.ClokListtoolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.ClokListtoolStripContainer.TopToolStripPanel.Controls.Add(this.RegimesToolStrip);
            this.ClokListtoolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClokListtoolStripContainer.Location = new System.Drawing.Point(3, 16);
            this.ClokListtoolStripContainer.Name = "ClokListtoolStripContainer";
            this.ClokListtoolStripContainer.Size = new System.Drawing.Size(314, 666);
            this.ClokListtoolStripContainer.TabIndex = 0;
            // 
            // trvClocks
            // 
            this.trvClocks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvClocks.FullRowSelect = true;
            this.trvClocks.HideSelection = false;
            this.trvClocks.ItemHeight = 18;
            this.trvClocks.Location = new System.Drawing.Point(0, 0);
            this.trvClocks.Name = "trvClocks";
            this.trvClocks.Size = new System.Drawing.Size(314, 616);
            this.trvClocks.TabIndex = 0;
            this.trvClocks.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvClocks_NodeMouseClick);
            this.trvClocks.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvClocks_NodeMouseDoubleClick);
            // 
            // grbViewTimesoft
            // 
            this.grbViewTimesoft.Controls.Add(this.tlpViewTimesoft);
            this.grbViewTimesoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbViewTimesoft.Location = new System.Drawing.Point(0, 0);
            this.grbViewTimesoft.Name = "grbViewTimesoft";
            this.grbViewTimesoft.Size = new System.Drawing.Size(804, 685);
            this.grbViewTimesoft.TabIndex = 0;
            this.grbViewTimesoft.Text = "Week";
            // 
            // tlpViewTimesoft
            // 
            this.tlpViewTimesoft.ColumnCount = 2;
            this.tlpViewTimesoft.RowCount = 2;
            this.tlpViewTimesoft.Controls.Add(this.tlpTimeSoftDate, 0, 0);
            this.tlpViewTimesoft.Controls.Add(this.tlpThermostatZone, 1, 0);
            this.tlpViewTimesoft.Controls.Add(this.panel1, 0, 1);
            this.tlpViewTimesoft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpViewTimesoft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpViewTimesoft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpViewTimesoft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpViewTimesoft.SetColumnSpan(this.panel1, 2);
            this.tlpViewTimesoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpViewTimesoft.Location = new System.Drawing.Point(3, 16);
            this.tlpViewTimesoft.Name = "tlpViewTimesoft";
            this.tlpViewTimesoft.Size = new System.Drawing.Size(798, 666);
            this.tlpViewTimesoft.TabIndex = 0;
            // 
            // tlpTimeSoftDate
            // 
            this.tlpTimeSoftDate.ColumnCount = 3;
            this.tlpTimeSoftDate.RowCount = 1;
            this.tlpTimeSoftDate.Controls.Add(this.btnPrevWeek, 0, 0);
            this.tlpTimeSoftDate.Controls.Add(this.dateTimePicker1, 1, 0);
            this.tlpTimeSoftDate.Controls.Add(this.btnNextWeek, 2, 0);
            this.tlpTimeSoftDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTimeSoftDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTimeSoftDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTimeSoftDate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTimeSoftDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTimeSoftDate.Location = new System.Drawing.Point(3, 3);
            this.tlpTimeSoftDate.Name = "tlpTimeSoftDate";
            this.tlpTimeSoftDate.Size = new System.Drawing.Size(393, 28);
            this.tlpTimeSoftDate.TabIndex = 0;
            // 
            // btnPrevWeek
            // 
            this.btnPrevWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPrevWeek.Location = new System.Drawing.Point(0, 0);
            this.btnPrevWeek.Name = "btnPrevWeek";
            this.btnPrevWeek.Size = new System.Drawing.Size(30, 26);
            this.btnPrevWeek.TabIndex = 0;
            this.btnPrevWeek.Text = "<";
            this.btnPrevWeek.Click += new System.EventHandler(this.btnPrevWeek_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Long;
            this.dateTimePicker1.Location = new System.Drawing.Point(37, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(319, 20);
            this.dateTimePicker1.TabIndex = 1;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // btnNextWeek
            // 
            this.btnNextWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNextWeek.Location = new System.Drawing.Point(359, 0);
            this.btnNextWeek.Name = "btnNextWeek";
            this.btnNextWeek.Size = new System.Drawing.Size(30, 26);
            this.btnNextWeek.TabIndex = 2;
            this.btnNextWeek.Text = ">";
            this.btnNextWeek.Click += new System.EventHandler(this.btnNextWeek_Click);
            // 
            // tlpThermostatZone
            // 
            this.tlpThermostatZone.ColumnCount = 3;
            this.tlpThermostatZone.RowCount = 1;
            this.tlpThermostatZone.Controls.Add(this.btnPreviousZone, 0, 0);
            this.tlpThermostatZone.Controls.Add(this.cmbThermostatZone, 1, 0);
            this.tlpThermostatZone.Controls.Add(this.btnNextZone, 2, 0);
            this.tlpThermostatZone.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpThermostatZone.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpThermostatZone.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpThermostatZone.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpThermostatZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpThermostatZone.Location = new System.Drawing.Point(402, 3);
            this.tlpThermostatZone.Name = "tlpThermostatZone";
            this.tlpThermostatZone.Size = new System.Drawing.Size(393, 28);
            this.tlpThermostatZone.TabIndex = 1;
            // 
            // btnPreviousZone
            // 
            this.btnPreviousZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPreviousZone.Location = new System.Drawing.Point(0, 0);
            this.btnPreviousZone.Name = "btnPreviousZone";
            this.btnPreviousZone.Size = new System.Drawing.Size(30, 26);
            this.btnPreviousZone.TabIndex = 0;
            this.btnPreviousZone.Text = "<";
            this.btnPreviousZone.Click += new System.EventHandler(this.btnPreviousZone_Click);
            // 
            // cmbThermostatZone
            // 
            this.cmbThermostatZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbThermostatZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbThermostatZone.FormattingEnabled = true;
            this.cmbThermostatZone.Location = new System.Drawing.Point(37, 3);
            this.cmbThermostatZone.Name = "cmbThermostatZone";
            this.cmbThermostatZone.Size = new System.Drawing.Size(319, 21);
            this.cmbThermostatZone.TabIndex = 1;
            this.cmbThermostatZone.SelectedIndexChanged += new System.EventHandler(this.cmbThermostatZone_SelectedIndexChanged);
            // 
            // btnNextZone
            // 
            this.btnNextZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNextZone.Location = new System.Drawing.Point(359, 0);
            this.btnNextZone.Name = "btnNextZone";
            this.btnNextZone.Size = new System.Drawing.Size(30, 26);
            this.btnNextZone.TabIndex = 2;
            this.btnNextZone.Text = ">";
            this.btnNextZone.Click += new System.EventHandler(this.btnNextZone_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 37);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 626);
            this.panel1.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpWeek, 0, 1);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(792, 626);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.Controls.Add(this.lblMonday, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblTuesday, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblWednesday, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblThursday, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFriday, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSaturday, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSunday, 6, 0);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Size = new System.Drawing.Size(792, 24);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblMonday
            // 
            this.lblMonday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMonday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMonday.Location = new System.Drawing.Point(0, 0);
            this.lblMonday.Name = "lblMonday";
            this.lblMonday.Size = new System.Drawing.Size(107, 24);
            this.lblMonday.TabIndex = 0;
            this.lblMonday.Text = "Monday";
            // 
            // lblTuesday
            // 
            this.lblTuesday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTuesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTuesday.Location = new System.Drawing.Point(113, 0);
            this.lblTuesday.Name = "lblTuesday";
            this.lblTuesday.Size = new System.Drawing.Size(107, 24);
            this.lblTuesday.TabIndex = 1;
            this.lblTuesday.Text = "Tuesday";
            // 
            // lblWednesday
            // 
            this.lblWednesday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWednesday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWednesday.Location = new System.Drawing.Point(226, 0);
            this.lblWednesday.Name = "lblWednesday";
            this.lblWednesday.Size = new System.Drawing.Size(107, 24);
            this.lblWednesday.TabIndex = 2;
            this.lblWednesday.Text = "Wednesday";
            // 
            // lblThursday
            // 
            this.lblThursday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblThursday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblThursday.Location = new System.Drawing.Point(339, 0);
            this.lblThursday.Name = "lblThursday";
            this.lblThursday.Size = new System.Drawing.Size(107, 24);
            this.lblThursday.TabIndex = 3;
            this.lblThursday.Text = "Thursday";
            // 
            // lblFriday
            // 
            this.lblFriday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFriday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFriday.Location = new System.Drawing.Point(452, 0);
            this.lblFriday.Name = "lblFriday";
            this.lblFriday.Size = new System.Drawing.Size(107, 24);
            this.lblFriday.TabIndex = 4;
            this.lblFriday.Text = "Friday";
            // 
            // lblSaturday
            // 
            this.lblSaturday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSaturday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSaturday.Location = new System.Drawing.Point(565, 0);
            this.lblSaturday.Name = "lblSaturday";
            this.lblSaturday.Size = new System.Drawing.Size(107, 24);
            this.lblSaturday.TabIndex = 5;
            this.lblSaturday.Text = "Saturday";
            // 
            // lblSunday
            // 
            this.lblSunday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSunday.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSunday.Location = new System.Drawing.Point(678, 0);
            this.lblSunday.Name = "lblSunday";
            this.lblSunday.Size = new System.Drawing.Size(107, 24);
            this.lblSunday.TabIndex = 6;
            this.lblSunday.Text = "Sunday";
            // 
            // tlpWeek
            // 
            this.tlpWeek.ColumnCount = 7;
            this.tlpWeek.RowCount = 1;
            this.tlpWeek.Controls.Add(this.pnlMonday, 0, 0);
            this.tlpWeek.Controls.Add(this.pnlTuesDay, 1, 0);
            this.tlpWeek.Controls.Add(this.pnlWednesDay, 2, 0);
            this.tlpWeek.Controls.Add(this.pnlThursDay, 3, 0);
            this.tlpWeek.Controls.Add(this.pnlFriDay, 4, 0);
            this.tlpWeek.Controls.Add(this.pnlSaturDay, 5, 0);
            this.tlpWeek.Controls.Add(this.pnlSunday, 6, 0);
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpWeek.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpWeek.Margin = new System.Windows.Forms.Padding(0);
            this.tlpWeek.Location = new System.Drawing.Point(0, 24);
            this.tlpWeek.Name = "tlpWeek";
            this.tlpWeek.Size = new System.Drawing.Size(792, 602);
            this.tlpWeek.TabIndex = 1;
            this.tlpWeek.Resize += new System.EventHandler(this.tlpWeek_Resize);
            // 
            // pnlMonday
            // 
            this.pnlMonday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMonday.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMonday.Location = new System.Drawing.Point(0, 0);
            this.pnlMonday.Name = "pnlMonday";
            this.pnlMonday.Size = new System.Drawing.Size(113, 602);
            this.pnlMonday.TabIndex = 0;
            // 
            // pnlTuesDay
            // 
            this.pnlTuesDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTuesDay.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTuesDay.Location = new System.Drawing.Point(113, 0);
            this.pnlTuesDay.Name = "pnlTuesDay";
            this.pnlTuesDay.Size = new System.Drawing.Size(113, 602);
            this.pnlTuesDay.TabIndex = 1;
            // 
            // pnlWednesDay
            // 
            this.pnlWednesDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWednesDay.Margin = new System.Windows.Forms.Padding(0);
            this.pnlWednesDay.Location = new System.Drawing.Point(226, 0);
            this.pnlWednesDay.Name = "pnlWednesDay";
            this.pnlWednesDay.Size = new System.Drawing.Size(113, 602);
            this.pnlWednesDay.TabIndex = 2;
            // 
            // pnlThursDay
            // 
            this.pnlThursDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlThursDay.Margin = new System.Windows.Forms.Padding(0);
            this.pnlThursDay.Location = new System.Drawing.Point(339, 0);
            this.pnlThursDay.Name = "pnlThursDay";
            this.pnlThursDay.Size = new System.Drawing.Size(113, 602);
            this.pnlThursDay.TabIndex = 3;
            // 
            // pnlFriDay
            // 
            this.pnlFriDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFriDay.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFriDay.Location = new System.Drawing.Point(452, 0);
            this.pnlFriDay.Name = "pnlFriDay";
            this.pnlFriDay.Size = new System.Drawing.Size(113, 602);
            this.pnlFriDay.TabIndex = 4;
            // 
            // pnlSaturDay
            // 
            this.pnlSaturDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSaturDay.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSaturDay.Location = new System.Drawing.Point(565, 0);
            this.pnlSaturDay.Name = "pnlSaturDay";
            this.pnlSaturDay.Size = new System.Drawing.Size(113, 602);
            this.pnlSaturDay.TabIndex = 5;
            // 
            // pnlSunday
            // 
            this.pnlSunday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSunday.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSunday.Location = new System.Drawing.Point(678, 0);
            this.pnlSunday.Name = "pnlSunday";
            this.pnlSunday.Size = new System.Drawing.Size(113, 602);
            this.pnlSunday.TabIndex = 6;
            // 
            // pnlCardSoft
            // 
            this.pnlCardSoft.Controls.Add(this.toolStripContainer2);
            this.pnlCardSoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCardSoft.Visible = false;
            this.pnlCardSoft.Location = new System.Drawing.Point(0, 0);
            this.pnlCardSoft.Name = "pnlCardSoft";
            this.pnlCardSoft.Size = new System.Drawing.Size(1128, 685);
            this.pnlCardSoft.TabIndex = 4;
            // 
            // toolStripContainer2
            // 
            this.toolStripContainer2.ContentPanel.Controls.Add(this.usersOverviewVisual1);
            this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(1128, 660);
            this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer2.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer2.Name = "toolStripContainer2";
            this.toolStripContainer2.Size = new System.Drawing.Size(1128, 685);
            this.toolStripContainer2.TabIndex = 0;
            // 
            // usersOverviewVisual1
            // 
            this.usersOverviewVisual1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usersOverviewVisual1.Location = new System.Drawing.Point(0, 0);
            this.usersOverviewVisual1.Name = "usersOverviewVisual1";
            this.usersOverviewVisual1.Size = new System.Drawing.Size(1128, 660);
            this.usersOverviewVisual1.TabIndex = 0;
            // 
            // spcGuisoft
            // 
            this.spcGuisoft.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spcGuisoft.Panel1.Controls.Add(this.tbcGUIItemTabs);
            this.spcGuisoft.Panel2.Controls.Add(this.splitContainer1);
            this.spcGuisoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcGuisoft.Visible = false;
            this.spcGuisoft.Location = new System.Drawing.Point(0, 0);
            this.spcGuisoft.Name = "spcGuisoft";
            this.spcGuisoft.Size = new System.Drawing.Size(1128, 685);
            this.spcGuisoft.SplitterDistance = 260;
            this.spcGuisoft.TabIndex = 5;
            // 
            // tbcGUIItemTabs
            // 
            this.tbcGUIItemTabs.Controls.Add(this.tabFunctions);
            this.tbcGUIItemTabs.Controls.Add(this.tabControls);
            this.tbcGUIItemTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcGUIItemTabs.SelectedIndex = 0;
            this.tbcGUIItemTabs.Location = new System.Drawing.Point(0, 0);
            this.tbcGUIItemTabs.Name = "tbcGUIItemTabs";
            this.tbcGUIItemTabs.Size = new System.Drawing.Size(260, 685);
            this.tbcGUIItemTabs.TabIndex = 0;
            this.tbcGUIItemTabs.SelectedIndexChanged += new System.EventHandler(this.tbcGUIItemTabs_SelectedIndexChanged);
            // 
            // tabFunctions
            // 
            this.tabFunctions.Controls.Add(this.spcGuiRooms);
            this.tabFunctions.Padding = new System.Windows.Forms.Padding(3);
            this.tabFunctions.UseVisualStyleBackColor = true;
            this.tabFunctions.Location = new System.Drawing.Point(4, 22);
            this.tabFunctions.Name = "tabFunctions";
            this.tabFunctions.Size = new System.Drawing.Size(252, 659);
            this.tabFunctions.TabIndex = 0;
            this.tabFunctions.Text = "Functions";
            // 
            // tabControls
            // 
            this.tabControls.Controls.Add(this.pnlGuiIcons);
            this.tabControls.Padding = new System.Windows.Forms.Padding(3);
            this.tabControls.UseVisualStyleBackColor = true;
            this.tabControls.Location = new System.Drawing.Point(4, 22);
            this.tabControls.Name = "tabControls";
            this.tabControls.Size = new System.Drawing.Size(252, 659);
            this.tabControls.TabIndex = 1;
            this.tabControls.Text = "Icons";
            // 
            // spcGuiRooms
            // 
            this.spcGuiRooms.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.spcGuiRooms.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.spcGuiRooms.Panel1.Controls.Add(this.lblSelectRoom);
            this.spcGuiRooms.Panel1.Controls.Add(this.cmbRooms);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbAll);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbLight);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbMood);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbMotor);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbDevice);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbSensors);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbAudio);
            this.spcGuiRooms.Panel1.Controls.Add(this.rdbCamera);
            this.spcGuiRooms.Panel2.Controls.Add(this.lsvGuiRoomItems);
            this.spcGuiRooms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcGuiRooms.Location = new System.Drawing.Point(3, 3);
            this.spcGuiRooms.Name = "spcGuiRooms";
            this.spcGuiRooms.Size = new System.Drawing.Size(246, 653);
            this.spcGuiRooms.SplitterDistance = 116;
            this.spcGuiRooms.TabIndex = 0;
            // 
            // lblSelectRoom
            // 
            this.lblSelectRoom.AutoSize = true;
            this.lblSelectRoom.Location = new System.Drawing.Point(3, 7);
            this.lblSelectRoom.Name = "lblSelectRoom";
            this.lblSelectRoom.Size = new System.Drawing.Size(40, 13);
            this.lblSelectRoom.TabIndex = 0;
            this.lblSelectRoom.Text = "Room";
            // 
            // cmbRooms
            // 
            this.cmbRooms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRooms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRooms.FormattingEnabled = true;
            this.cmbRooms.Location = new System.Drawing.Point(50, 4);
            this.cmbRooms.Name = "cmbRooms";
            this.cmbRooms.Size = new System.Drawing.Size(192, 21);
            this.cmbRooms.TabIndex = 1;
            this.cmbRooms.SelectedIndexChanged += new System.EventHandler(this.cmbRooms_SelectedIndexChanged);
            // 
            // rdbAll
            // 
            this.rdbAll.Checked = true;
            this.rdbAll.AutoSize = true;
            this.rdbAll.UseVisualStyleBackColor = true;
            this.rdbAll.Location = new System.Drawing.Point(6, 32);
            this.rdbAll.Name = "rdbAll";
            this.rdbAll.Size = new System.Drawing.Size(110, 17);
            this.rdbAll.TabIndex = 2;
            this.rdbAll.Text = "All";
            this.rdbAll.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbLight
            // 
            this.rdbLight.AutoSize = true;
            this.rdbLight.UseVisualStyleBackColor = true;
            this.rdbLight.Location = new System.Drawing.Point(126, 32);
            this.rdbLight.Name = "rdbLight";
            this.rdbLight.Size = new System.Drawing.Size(110, 17);
            this.rdbLight.TabIndex = 3;
            this.rdbLight.Text = "Lights";
            this.rdbLight.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbMood
            // 
            this.rdbMood.AutoSize = true;
            this.rdbMood.UseVisualStyleBackColor = true;
            this.rdbMood.Location = new System.Drawing.Point(6, 52);
            this.rdbMood.Name = "rdbMood";
            this.rdbMood.Size = new System.Drawing.Size(110, 17);
            this.rdbMood.TabIndex = 4;
            this.rdbMood.Text = "Moods";
            this.rdbMood.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbMotor
            // 
            this.rdbMotor.AutoSize = true;
            this.rdbMotor.UseVisualStyleBackColor = true;
            this.rdbMotor.Location = new System.Drawing.Point(126, 52);
            this.rdbMotor.Name = "rdbMotor";
            this.rdbMotor.Size = new System.Drawing.Size(110, 17);
            this.rdbMotor.TabIndex = 5;
            this.rdbMotor.Text = "Motors";
            this.rdbMotor.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbDevice
            // 
            this.rdbDevice.AutoSize = true;
            this.rdbDevice.UseVisualStyleBackColor = true;
            this.rdbDevice.Location = new System.Drawing.Point(6, 72);
            this.rdbDevice.Name = "rdbDevice";
            this.rdbDevice.Size = new System.Drawing.Size(110, 17);
            this.rdbDevice.TabIndex = 6;
            this.rdbDevice.Text = "Devices";
            this.rdbDevice.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbSensors
            // 
            this.rdbSensors.AutoSize = true;
            this.rdbSensors.UseVisualStyleBackColor = true;
            this.rdbSensors.Location = new System.Drawing.Point(126, 72);
            this.rdbSensors.Name = "rdbSensors";
            this.rdbSensors.Size = new System.Drawing.Size(110, 17);
            this.rdbSensors.TabIndex = 7;
            this.rdbSensors.Text = "Sensors";
            this.rdbSensors.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbAudio
            // 
            this.rdbAudio.AutoSize = true;
            this.rdbAudio.UseVisualStyleBackColor = true;
            this.rdbAudio.Location = new System.Drawing.Point(6, 92);
            this.rdbAudio.Name = "rdbAudio";
            this.rdbAudio.Size = new System.Drawing.Size(110, 17);
            this.rdbAudio.TabIndex = 8;
            this.rdbAudio.Text = "Audio";
            this.rdbAudio.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // rdbCamera
            // 
            this.rdbCamera.AutoSize = true;
            this.rdbCamera.UseVisualStyleBackColor = true;
            this.rdbCamera.Location = new System.Drawing.Point(126, 92);
            this.rdbCamera.Name = "rdbCamera";
            this.rdbCamera.Size = new System.Drawing.Size(110, 17);
            this.rdbCamera.TabIndex = 9;
            this.rdbCamera.Text = "Cameras";
            this.rdbCamera.CheckedChanged += new System.EventHandler(this.rdbAll_CheckedChanged);
            // 
            // lsvGuiRoomItems
            // 
            this.lsvGuiRoomItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsvGuiRoomItems.HideSelection = false;
            this.lsvGuiRoomItems.MultiSelect = false;
            this.lsvGuiRoomItems.SmallImageList = this.GuiItems16;
            this.lsvGuiRoomItems.UseCompatibleStateImageBehavior = false;
            this.lsvGuiRoomItems.View = System.Windows.Forms.View.List;
            this.lsvGuiRoomItems.Location = new System.Drawing.Point(0, 0);
            this.lsvGuiRoomItems.Name = "lsvGuiRoomItems";
            this.lsvGuiRoomItems.Size = new System.Drawing.Size(246, 533);
            this.lsvGuiRoomItems.TabIndex = 0;
            this.lsvGuiRoomItems.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lsvGuiRoomItems_ItemDrag);
            // 
            // pnlGuiIcons
            // 
            this.pnlGuiIcons.Controls.Add(this.splitContainer2);
            this.pnlGuiIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGuiIcons.Location = new System.Drawing.Point(3, 3);
            this.pnlGuiIcons.Name = "pnlGuiIcons";
            this.pnlGuiIcons.Size = new System.Drawing.Size(246, 653);
            this.pnlGuiIcons.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.lblSelectIcon);
            this.splitContainer2.Panel1.Controls.Add(this.cmbIcons);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Size = new System.Drawing.Size(246, 653);
            this.splitContainer2.SplitterDistance = 30;
            this.splitContainer2.TabIndex = 0;
            // 
            // lblSelectIcon
            // 
            this.lblSelectIcon.AutoSize = true;
            this.lblSelectIcon.Location = new System.Drawing.Point(3, 7);
            this.lblSelectIcon.Name = "lblSelectIcon";
            this.lblSelectIcon.Size = new System.Drawing.Size(40, 13);
            this.lblSelectIcon.TabIndex = 0;
            this.lblSelectIcon.Text = "Icon";
            // 
            // cmbIcons
            // 
            this.cmbIcons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbIcons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIcons.FormattingEnabled = true;
            this.cmbIcons.Location = new System.Drawing.Point(50, 4);
            this.cmbIcons.Name = "cmbIcons";
            this.cmbIcons.Size = new System.Drawing.Size(192, 21);
            this.cmbIcons.TabIndex = 1;
            this.cmbIcons.SelectedIndexChanged += new System.EventHandler(this.cmbIcons_SelectedIndexChanged);
            // 
            // splitContainer3
            // 
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.lblIconLib);
            this.splitContainer3.Panel1.Controls.Add(this.cmbIconsLib);
            this.splitContainer3.Panel2.Controls.Add(this.lsvGuiIcons);
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Size = new System.Drawing.Size(246, 619);
            this.splitContainer3.SplitterDistance = 30;
            this.splitContainer3.TabIndex = 0;
            // 
            // lblIconLib
            // 
            this.lblIconLib.AutoSize = true;
            this.lblIconLib.Location = new System.Drawing.Point(3, 7);
            this.lblIconLib.Name = "lblIconLib";
            this.lblIconLib.Size = new System.Drawing.Size(44, 13);
            this.lblIconLib.TabIndex = 0;
            this.lblIconLib.Text = "Library";
            // 
            // cmbIconsLib
            // 
            this.cmbIconsLib.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbIconsLib.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIconsLib.FormattingEnabled = true;
            this.cmbIconsLib.Location = new System.Drawing.Point(50, 4);
            this.cmbIconsLib.Name = "cmbIconsLib";
            this.cmbIconsLib.Size = new System.Drawing.Size(192, 21);
            this.cmbIconsLib.TabIndex = 1;
            this.cmbIconsLib.SelectedIndexChanged += new System.EventHandler(this.cmbIconsLib_SelectedIndexChanged);
            // 
            // lsvGuiIcons
            // 
            this.lsvGuiIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsvGuiIcons.HideSelection = false;
            this.lsvGuiIcons.MultiSelect = false;
            this.lsvGuiIcons.UseCompatibleStateImageBehavior = false;
            this.lsvGuiIcons.Location = new System.Drawing.Point(0, 0);
            this.lsvGuiIcons.Name = "lsvGuiIcons";
            this.lsvGuiIcons.Size = new System.Drawing.Size(246, 585);
            this.lsvGuiIcons.TabIndex = 0;
            this.lsvGuiIcons.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lsvGuiIcons_ItemDrag);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlGuiWithIconsRooms);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(864, 685);
            this.splitContainer1.TabIndex = 0;
            // 
            // pnlGuiWithIconsRooms
            // 
            this.pnlGuiWithIconsRooms.Controls.Add(this.pnlGuiScreen);
            this.pnlGuiWithIconsRooms.Controls.Add(this.panel2);
            this.pnlGuiWithIconsRooms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGuiWithIconsRooms.Location = new System.Drawing.Point(0, 0);
            this.pnlGuiWithIconsRooms.Name = "pnlGuiWithIconsRooms";
            this.pnlGuiWithIconsRooms.Size = new System.Drawing.Size(864, 685);
            this.pnlGuiWithIconsRooms.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnLeft);
            this.panel2.Controls.Add(this.btnRight);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(864, 30);
            this.panel2.TabIndex = 1;
            // 
            // btnLeft
            // 
            this.btnLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnLeft.Location = new System.Drawing.Point(0, 0);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(30, 30);
            this.btnLeft.TabIndex = 0;
            this.btnLeft.Text = "<";
            // 
            // btnRight
            // 
            this.btnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRight.Location = new System.Drawing.Point(834, 0);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(30, 30);
            this.btnRight.TabIndex = 1;
            this.btnRight.Text = ">";
            // 
            // pnlGuiScreen
            // 
            this.pnlGuiScreen.Controls.Add(this.vScrollBar1);
            this.pnlGuiScreen.Controls.Add(this.hScrollBar1);
            this.pnlGuiScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGuiScreen.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlGuiScreen.Location = new System.Drawing.Point(0, 30);
            this.pnlGuiScreen.Name = "pnlGuiScreen";
            this.pnlGuiScreen.Size = new System.Drawing.Size(864, 655);
            this.pnlGuiScreen.TabIndex = 0;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(847, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 638);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 638);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(864, 17);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // pnlAVsoft
            // 
            this.pnlAVsoft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAVsoft.Visible = false;
            this.pnlAVsoft.Location = new System.Drawing.Point(0, 0);
            this.pnlAVsoft.Name = "pnlAVsoft";
            this.pnlAVsoft.Size = new System.Drawing.Size(1128, 685);
            this.pnlAVsoft.TabIndex = 6;
            // 
            // ucDaliAddressing1
            // 
            this.ucDaliAddressing1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucDaliAddressing1.Visible = false;
            this.ucDaliAddressing1.Location = new System.Drawing.Point(0, 0);
            this.ucDaliAddressing1.Name = "ucDaliAddressing1";
            this.ucDaliAddressing1.Size = new System.Drawing.Size(1128, 685);
            this.ucDaliAddressing1.TabIndex = 7;
            // 
            // logOutControl
            // 
            this.logOutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logOutControl.Location = new System.Drawing.Point(0, 0);
            this.logOutControl.Name = "logOutControl";
            this.logOutControl.Size = new System.Drawing.Size(260, 52);
            this.logOutControl.TabIndex = 0;
            // 
            // logInControl
            // 
            this.logInControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logInControl.Location = new System.Drawing.Point(0, 0);
            this.logInControl.Name = "logInControl";
            this.logInControl.Size = new System.Drawing.Size(260, 52);
            this.logInControl.TabIndex = 1;
            // 
            // offlineControl
            // 
            this.offlineControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.offlineControl.Location = new System.Drawing.Point(0, 0);
            this.offlineControl.Name = "offlineControl";
            this.offlineControl.Size = new System.Drawing.Size(260, 52);
            this.offlineControl.TabIndex = 2;
            // 
            // DlgOpen
            // 
            this.DlgOpen.DefaultExt = "nbt";
            this.DlgOpen.RestoreDirectory = true;
            // 
            // DlgSave
            // 
            this.DlgSave.DefaultExt = "nbt";
            this.DlgSave.RestoreDirectory = true;
            // 
            // DocPrint
            // 
            this.DocPrint.DocumentName = "PROSOFT SUITE";
            // 
            // GuiItems16
            // 
            this.GuiItems16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.GuiItems16.ImageSize = new System.Drawing.Size(16, 16);
            this.GuiItems16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 761);
            this.Controls.Add(this.tblMainPanel);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(1024, 640);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PROSOFT SUITE";
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.ResizeBegin += new System.EventHandler(this.FormMain_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.FormMain_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.pnlLogin.ResumeLayout(false);
            this.pnlLogin.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.flpModuleToolStripContainer.ResumeLayout(false);
            this.flpModuleToolStripContainer.PerformLayout();
            this.tblTopToolStripPanel.ResumeLayout(false);
            this.tblTopToolStripPanel.PerformLayout();
            this.tblMainPanel.ResumeLayout(false);
            this.tblMainPanel.PerformLayout();
            this.cmsDeleteUnusedFunction.ResumeLayout(false);
            this.cmsDeleteUnusedFunction.PerformLayout();
            this.tlpThermostatZone.ResumeLayout(false);
            this.tlpThermostatZone.PerformLayout();
            this.cmsThermostatClocks.ResumeLayout(false);
            this.cmsThermostatClocks.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.grbClockList.ResumeLayout(false);
            this.grbClockList.PerformLayout();
            this.grbViewTimesoft.ResumeLayout(false);
            this.grbViewTimesoft.PerformLayout();
            this.tlpViewTimesoft.ResumeLayout(false);
            this.tlpViewTimesoft.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tstGuiRaster.ResumeLayout(false);
            this.tstGuiRaster.PerformLayout();
            this.pnlGuiIcons.ResumeLayout(false);
            this.pnlGuiIcons.PerformLayout();
            this.pnlGuiWithIconsRooms.ResumeLayout(false);
            this.pnlGuiWithIconsRooms.PerformLayout();
            this.pnlDiagnostics.ResumeLayout(false);
            this.pnlDiagnostics.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlGuiScreen.ResumeLayout(false);
            this.pnlGuiScreen.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.cmsGuiItem.ResumeLayout(false);
            this.cmsGuiItem.PerformLayout();
            this.tabControls.ResumeLayout(false);
            this.tabControls.PerformLayout();
            this.tabFunctions.ResumeLayout(false);
            this.tabFunctions.PerformLayout();
            this.tbcGUIItemTabs.ResumeLayout(false);
            this.tbcGUIItemTabs.PerformLayout();
            this.spcGuiRooms.Panel1.ResumeLayout(false);
            this.spcGuiRooms.Panel1.PerformLayout();
            this.spcGuiRooms.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcGuiRooms)).EndInit();
            this.spcGuiRooms.ResumeLayout(false);
            this.tstGuisoft.ResumeLayout(false);
            this.tstGuisoft.PerformLayout();
            this.spcGuisoft.Panel1.ResumeLayout(false);
            this.spcGuisoft.Panel1.PerformLayout();
            this.spcGuisoft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcGuisoft)).EndInit();
            this.spcGuisoft.ResumeLayout(false);
            this.tlpTimeSoftDate.ResumeLayout(false);
            this.tlpTimeSoftDate.PerformLayout();
            this.tstCentralUnit.ResumeLayout(false);
            this.tstCentralUnit.PerformLayout();
            this.tstGeneral.ResumeLayout(false);
            this.tstGeneral.PerformLayout();
            this.cmsSelectClock.ResumeLayout(false);
            this.cmsSelectClock.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tlpWeek.ResumeLayout(false);
            this.tlpWeek.PerformLayout();
            this.RegimesToolStrip.ResumeLayout(false);
            this.RegimesToolStrip.PerformLayout();
            this.ClokListtoolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.ClokListtoolStripContainer.ContentPanel.ResumeLayout(false);
            this.ClokListtoolStripContainer.LeftToolStripPanel.ResumeLayout(false);
            this.ClokListtoolStripContainer.LeftToolStripPanel.PerformLayout();
            this.ClokListtoolStripContainer.RightToolStripPanel.ResumeLayout(false);
            this.ClokListtoolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.ClokListtoolStripContainer.TopToolStripPanel.PerformLayout();
            this.ClokListtoolStripContainer.ResumeLayout(false);
            this.ClokListtoolStripContainer.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tstCardSoft.ResumeLayout(false);
            this.tstCardSoft.PerformLayout();
            this.pnlCardSoft.ResumeLayout(false);
            this.pnlCardSoft.PerformLayout();
            this.tstTimesoft.ResumeLayout(false);
            this.tstTimesoft.PerformLayout();
            this.tstProsoft.ResumeLayout(false);
            this.tstProsoft.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.spcTimesoft.Panel1.ResumeLayout(false);
            this.spcTimesoft.Panel1.PerformLayout();
            this.spcTimesoft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcTimesoft)).EndInit();
            this.spcTimesoft.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer1.RightToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStripContainer2.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer2.RightToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.TopToolStripPanel.PerformLayout();
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            this.tstMode.ResumeLayout(false);
            this.tstMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
