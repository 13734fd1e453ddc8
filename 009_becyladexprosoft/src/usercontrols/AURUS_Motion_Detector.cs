/*
 * Provides a Windows Forms panel that edits the motion detector of one AURUS_SENSE_Interface: the
 * detector's output function, its delay and an optional light-level condition, or a link to a
 * detector that another sense interface defines. SetData must run first; it stores the table and
 * interface and, on its first call only, binds the radio buttons to the interface and the picker
 * and light counter to MotionTime and MotionLight. Edits go to a cached detector that is either
 * new or cloned from the table. ConfirmData writes that detector back into the table's
 * motionDetectors, removes it, or copies a linked interface's detector address. Enabled states
 * follow MotionHasOutput through PropertyChanged.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.resources.Resources;
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace be.cyladex.prosoft.usercontrols
{

    public class AURUS_Motion_Detector : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// These strings double as data-binding member names and PropertyChanged names, so they
        /// must match the property names exactly.
        /// </summary>
        public static string MOTION_TIME = "MotionTime";
        public static string MOTION_LIGHT = "MotionLight";
        public static string MOTION_HAS_OUTPUT = "MotionHasOutput";


        public event FncSelectorHandler New_Button_Clicked, Edit_Button_Clicked;

        /// <summary>
        /// Assigned only on the first SetData call, because the bindings made there stay attached
        /// to this instance.
        /// </summary>
        private AURUS_SENSE_Interface mInterface;
        private DoipTable mTable;
        /// <summary>
        /// Working detector: a clone of the table's device or a new one, filled lazily by
        /// GetMotionDetector and written to the table only in ConfirmData.
        /// </summary>
        private TTMotionDetector mMotionDetector;
        private TTSensor mLightSensor;

        /// <summary>
        /// True while SetData pushes stored data into fncSelector1, so fncSelector1_Changed does
        /// not write it back.
        /// </summary>
        private bool mInit = false;

        public AURUS_Motion_Detector()
        {
            InitializeComponent();
            // The designer sets MinDate and MaxDate both to midnight; widening MaxDate here lets
            // the picker hold a duration from 0 to 12 hours as a time of day on 2000-01-01.
            this.dateTimePicker1.MaxDate = new DateTime(2000, 1, 1, 12, 0, 0);
            ResourceManager resx = new ResourceManager("be.cyladex.resources.Resources.TwoFunctionForm", typeof(ProsoftNames).Assembly);
            toolTip1.SetToolTip(lblLightLevel, resx.GetString("SmartLightTip"));
            toolTip1.SetToolTip(this.dudLight, resx.GetString("SmartLightTip"));
            // Index i holds level i, so SelectedIndex equals the light level; the extra entry at
            // index 201 is the "None" value that MotionLight uses for no light condition.
            for (int i = 0; i <= 200; i++)
                this.dudLight.Items.Add(new DudObject(i, 4));
            this.dudLight.Items.Add(new CmbObject(201, "None"));
            fncSelector1.Changed += new FncSelectorHandler(fncSelector1_Changed);
            fncSelector1.New_Button_Clicked += new FncSelectorHandler(fncSelector1_New_Button_Clicked);
            fncSelector1.Edit_Button_Clicked += new FncSelectorHandler(fncSelector1_Edit_Button_Clicked);
            this.fncSelector1.DataBindings.Add("Enabled", this.rdbMotionDetector, "Checked");
            // MotionHasOutput has no setter, so these Enabled bindings only refresh when
            // OnPropertyChangend(MOTION_HAS_OUTPUT) is raised.
            pnlLight.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            pnlTime.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            this.dudLight.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            this.dateTimePicker1.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            this.cmbLinkedToInterface.DataBindings.Add("Enabled", this.rdbLinkWithOtherSense, "Checked");
        }
        public void SetData(AURUS_SENSE_Interface interf, DoipTable table)
        {
            this.mTable = table;
            if (this.mInterface == null)
            {
                this.mInterface = interf;
                FillCmbOtherAurusSense();
                this.rdbLinkWithOtherSense.DataBindings.Add("Checked", this.mInterface, "DetectorLinkedWithOther", true, DataSourceUpdateMode.OnPropertyChanged);
                this.rdbMotionDetector.DataBindings.Add("Checked", this.mInterface, "DefineMotionDetector", true, DataSourceUpdateMode.OnPropertyChanged);
                this.dateTimePicker1.DataBindings.Add("Value", this, MOTION_TIME, true, DataSourceUpdateMode.OnPropertyChanged);
                this.dudLight.DataBindings.Add("SelectedIndex", this, MOTION_LIGHT, true, DataSourceUpdateMode.OnPropertyChanged);
            }
            mInit = true;
            // The 12 passed here is also the first argument to GetNextFunctionAdress when
            // GetMotionDetector builds a new detector.
            fncSelector1.setParentIndex(2);
            fncSelector1.setParentFnc(12);
            fncSelector1.setTables(table);
            // Loading the output only when this interface defines its own detector keeps the
            // selector empty for a linked interface.
            if (this.mInterface.DefineMotionDetector)
            {
                TTMotionDetector motionDetector = GetMotionDetector();
                if (motionDetector != null)
                    fncSelector1.setFncSet(GetMotionDetector().Output);
            }
            mInit = false;
        }

        /// <summary>
        /// Lists only other sense interfaces that define a detector with an address, keyed by the
        /// hash of their address; -1 means no preselection.
        /// </summary>
        private void FillCmbOtherAurusSense()
        {
            int key = -1;
            foreach (InputInterface item in this.mTable.InputInterfaces.Values)
            {
                if (item is AURUS_SENSE_Interface && !item.Equals(this.mInterface))
                {
                    AURUS_SENSE_Interface otherInterface = (AURUS_SENSE_Interface)item;
                    if (otherInterface.DefineMotionDetector && otherInterface.MotionDetectorAddress != null)
                    {
                        cmbLinkedToInterface.AddItem(new CmbObject(otherInterface.Address.GetHashCode(), otherInterface.Name));
                        // Preselects the interface whose detector address equals this interface's,
                        // which is how a saved link is shown again.
                        if (this.mInterface.DetectorLinkedWithOther && otherInterface.MotionDetectorAddress.Equals(this.mInterface.MotionDetectorAddress))
                            key = otherInterface.Address.GetHashCode();
                    }
                }
            }
            // Linking is offered only when at least one candidate was added.
            this.rdbLinkWithOtherSense.Enabled = cmbLinkedToInterface.ItemCount > 0;

            if (key != -1)
                cmbLinkedToInterface.SelectedKey = key;

        }
        /// <summary>
        /// Shows the detector delay in seconds as a time of day, for example a Delay of 90 gives
        /// 00:01:30; with no interface or a linked detector it shows 60 seconds.
        /// </summary>
        public DateTime MotionTime
        {
            get
            {
                DateTime date = new DateTime(2000, 1, 1);
                if (this.mInterface == null || this.mInterface.DetectorLinkedWithOther)
                    date = date.AddSeconds(60);
                else
                    date = date.AddSeconds(GetMotionDetector().Delay);
                return date;
            }
            set
            {
                if (this.GetMotionDetector() == null)
                    return;
                else
                {
                    // Turns the picked time back into seconds, for example 00:02:30 gives 150.
                    int nbtDelay = value.Hour * 3600 + value.Minute * 60 + value.Second;
                    // Raising the change only when the delay differs keeps the two-way binding
                    // from looping.
                    if (GetMotionDetector().Delay != nbtDelay)
                    {
                        this.GetMotionDetector().Delay = nbtDelay;
                        OnPropertyChangend(MOTION_TIME);
                    }
                }
            }
        }
        /// <summary>
        /// 201 stands for "None" (no light condition, a linked detector or no interface); otherwise
        /// the value is the condition's level, matching the counter index.
        /// </summary>
        public int MotionLight
        {
            get { return (this.mInterface != null && !mInterface.DetectorLinkedWithOther && this.GetMotionDetector().HasLightCondition()) ? this.GetMotionDetector().LightCondition.Lvl : 201; }
            set
            {
                int lightLvl = this.MotionLight;
                if (lightLvl == value)
                    return;
                // Makes sure a light condition exists before its level is set below.
                CheckMotionDetectorCondition();
                // For -1 the typed counter text is parsed as a number and turned into a level by
                // the light sensor; if that throws, lightLvl keeps the current value.
                if (value == -1)
                {
                    try
                    {
                        float level = (float)NumberHelper.GetDoubleFromText(this.dudLight.Text);
                        lightLvl = this.GetLightSensor().GetTDSValueFromLevel(level, 28);
                    }
                    catch (Exception) { }
                }
                else
                    lightLvl = value;

                // "None" replaces the condition with an empty TTFncSet, discarding the one just
                // created.
                if (lightLvl == 201)
                    this.GetMotionDetector().LightCondition = new TTFncSet();
                else
                    this.GetMotionDetector().LightCondition.Lvl = (byte)lightLvl;
                // Moves the counter to the resolved entry; this setter raises no PropertyChanged.
                this.dudLight.SelectedIndex = lightLvl;
            }
        }
        public bool MotionHasOutput
        {
            get { return this.mInterface != null && this.mInterface.DefineMotionDetector && this.GetMotionDetector().HasOutput(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChangend(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// original is the interface as it was before editing; it is used only on the linked path
        /// to drop the detector it used to define.
        /// </summary>
        public void ConfirmData(AURUS_SENSE_Interface original)
        {
            if (this.mInterface == null || this.mTable == null)
                return;
            if (this.mInterface.DefineMotionDetector)
            {
                if (GetMotionDetector().HasOutput())
                {
                    GetMotionDetector().InterfaceAddress = this.mInterface.Address;
                    this.mInterface.MotionDetectorAddress = GetMotionDetector().mAdres;
                    // motionDetectors is keyed by the detector's address number, so an existing
                    // entry is replaced rather than added twice.
                    if (this.mTable.motionDetectors.ContainsKey(GetMotionDetector().mAdres.mNr))
                        this.mTable.motionDetectors[GetMotionDetector().mAdres.mNr] = GetMotionDetector();
                    else
                        this.mTable.motionDetectors.Add(GetMotionDetector().mAdres.mNr, GetMotionDetector());
                    ResourceManager resx = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
                    // Renames the detector with a localized format that takes the interface name.
                    GetMotionDetector().Name = String.Format(resx.GetString("AURUS_SENSE_DETECTOR_NAME"), this.mInterface.Name);
                }
                else
                {
                    if (this.mTable.motionDetectors.ContainsKey(GetMotionDetector().mAdres.mNr))
                        this.mTable.motionDetectors.Remove(GetMotionDetector().mAdres.mNr);
                    this.mInterface.MotionDetectorAddress = null;
                }
            }
            else
            {
                // When switching to a link, the detector this interface previously defined is
                // removed from the table if the table still knows that device.
                this.CheckDeleteOriginalMotorFunction(original);
                try
                {
                    // Uses the combo's selected key to look up the linked interface in
                    // InputInterfaces; any failure, such as no selection, leaves the address null.
                    this.mInterface.MotionDetectorAddress = ((AURUS_SENSE_Interface)mTable.InputInterfaces[cmbLinkedToInterface.SelectedKey]).MotionDetectorAddress;
                }
                catch (Exception)
                {
                    this.mInterface.MotionDetectorAddress = null;
                }
            }
        }

        private void CheckDeleteOriginalMotorFunction(AURUS_SENSE_Interface original)
        {
            if (original == null || this.mTable == null)
                return;
            if (original.DefineMotionDetector)
                if (this.mTable.GetDevice(original.MotionDetectorAddress) != null)
                    this.mTable.motionDetectors.Remove(original.MotionDetectorAddress.mNr);
        }

        /// <summary>
        /// Returns null when there is no table or interface, when the detector is linked, or when
        /// building it throws; otherwise the cached working detector.
        /// </summary>
        private TTMotionDetector GetMotionDetector()
        {
            if (this.mTable == null || this.mInterface == null)
                return null;
            if (this.mInterface.DetectorLinkedWithOther)
                return null;
            if (this.mMotionDetector != null)
                return this.mMotionDetector;
            try
            {
                // A detector that another interface defines is only shared, so this interface
                // gets its own new detector instead of a copy of that one.
                bool ownedByOther = false;
                if (this.mInterface.MotionDetectorAddress != null)
                    foreach (InputInterface item in this.mTable.InputInterfaces.Values)
                        if (item is AURUS_SENSE_Interface && !item.Address.Equals(this.mInterface.Address) && ((AURUS_SENSE_Interface)item).DefineMotionDetector && this.mInterface.MotionDetectorAddress.Equals(((AURUS_SENSE_Interface)item).MotionDetectorAddress))
                            ownedByOther = true;
                // A new detector gets the table's next function address; an owned one is cloned so
                // edits stay off the table's device until ConfirmData.
                if (this.mInterface.MotionDetectorAddress == null || ownedByOther)
                    this.mMotionDetector = new TTMotionDetector(this.mInterface.Name + ": Motion Detector", this.mTable.GetNextFunctionAdress(12, 0, false));
                else
                    this.mMotionDetector = (TTMotionDetector)this.mTable.GetDevice(this.mInterface.MotionDetectorAddress).Clone();
                return mMotionDetector;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Reuses the table's sensor for index 1 of the interface; otherwise creates one at
        /// SensStart + 1 and raises SensorAdded with index 1, without adding it to the table here.
        /// The result is cached.
        /// </summary>
        private TTSensor GetLightSensor()
        {
            if (this.mTable == null || this.mInterface == null)
                return null;
            if (this.mLightSensor != null)
                return this.mLightSensor;
            int nr = this.mInterface.GetSensNumberForIndex(1);
            if (this.mTable.Sensors.ContainsKey(nr))
                this.mLightSensor = this.mTable.Sensors[nr];
            else
            {
                this.mLightSensor = new TTSensor(this.mInterface.Name + ": Light sensor", this.mInterface.Address.CentralUnit, (short)(this.mInterface.SensStart + 1));
                this.mLightSensor.SetType(4);
                if (SensorAdded != null)
                    SensorAdded(this.mLightSensor, 1);
            }
            return this.mLightSensor;
        }

        /// <summary>
        /// Builds a default condition that points at the light sensor's address, using the same 28
        /// that MotionLight passes to GetTDSValueFromLevel.
        /// </summary>
        private void CheckMotionDetectorCondition()
        {
            if (!GetMotionDetector().HasLightCondition())
            {
                TTSensor sensor = GetLightSensor();
                GetMotionDetector().LightCondition = new TTFncSet(sensor.mAdres, 28, 0, 0, new byte[] { 2 });
            }
        }

        /// <summary>
        /// Stores the selected output on the working detector, then raises MOTION_HAS_OUTPUT so the
        /// bound panels, counter and picker enable or disable.
        /// </summary>
        private void fncSelector1_Changed(FncSelector sender)
        {
            if (mInit)
                return;
            GetMotionDetector().Output = sender.GetTTFncSet();
            OnPropertyChangend(MOTION_HAS_OUTPUT);
        }

        /// <summary>
        /// Forwards the selector's button click to this control's subscribers.
        /// </summary>
        private void fncSelector1_Edit_Button_Clicked(FncSelector sender)
        {
            if (this.Edit_Button_Clicked != null)
                this.Edit_Button_Clicked(sender);
        }

        private void fncSelector1_New_Button_Clicked(FncSelector sender)
        {
            if (this.New_Button_Clicked != null)
                this.New_Button_Clicked(sender);
        }

        //
        // Summary:
        //     Raised when a Setup data is added for a new sensor
        //
        // Parameters:
        //   sensor:
        //     Sensor that has added the setup data
        //
        //   index:
        //     the index for this sensor
        internal event SensorAddedHandler SensorAdded;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: radio buttons span all three columns, while the selector, combo and
        /// panels sit from column 1, with the counter and picker in column 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AURUS_Motion_Detector));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.rdbMotionDetector = new RadioButton();
            this.fncSelector1 = new FncSelector();
            this.pnlTime = new Panel();
            this.lblTime = new Label();
            this.pnlLight = new Panel();
            this.lblLightLevel = new Label();
            this.rdbLinkWithOtherSense = new RadioButton();
            this.cmbLinkedToInterface = new TTComboBox();
            this.dudLight = new GoodDomainUpDownCounter();
            this.dateTimePicker1 = new DateTimePicker();
            this.toolTip1 = new ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlTime.SuspendLayout();
            this.pnlLight.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.rdbMotionDetector, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fncSelector1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlTime, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlLight, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.rdbLinkWithOtherSense, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.cmbLinkedToInterface, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.dudLight, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.dateTimePicker1, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // rdbMotionDetector
            // 
            resources.ApplyResources(this.rdbMotionDetector, "rdbMotionDetector");
            this.tableLayoutPanel1.SetColumnSpan(this.rdbMotionDetector, 3);
            this.rdbMotionDetector.Name = "rdbMotionDetector";
            this.rdbMotionDetector.TabStop = true;
            this.toolTip1.SetToolTip(this.rdbMotionDetector, resources.GetString("rdbMotionDetector.ToolTip"));
            this.rdbMotionDetector.UseVisualStyleBackColor = true;
            // 
            // fncSelector1
            // 
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.ColorVisible = true;
            this.tableLayoutPanel1.SetColumnSpan(this.fncSelector1, 2);
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "Service";
            this.fncSelector1.LevelVisible = false;
            this.fncSelector1.Name = "fncSelector1";
            this.toolTip1.SetToolTip(this.fncSelector1, resources.GetString("fncSelector1.ToolTip"));
            // 
            // pnlTime
            // 
            resources.ApplyResources(this.pnlTime, "pnlTime");
            this.pnlTime.Controls.Add(this.lblTime);
            this.pnlTime.Name = "pnlTime";
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.Name = "lblTime";
            // 
            // pnlLight
            // 
            resources.ApplyResources(this.pnlLight, "pnlLight");
            this.pnlLight.Controls.Add(this.lblLightLevel);
            this.pnlLight.Name = "pnlLight";
            // 
            // lblLightLevel
            // 
            resources.ApplyResources(this.lblLightLevel, "lblLightLevel");
            this.lblLightLevel.Name = "lblLightLevel";
            // 
            // rdbLinkWithOtherSense
            // 
            resources.ApplyResources(this.rdbLinkWithOtherSense, "rdbLinkWithOtherSense");
            this.tableLayoutPanel1.SetColumnSpan(this.rdbLinkWithOtherSense, 3);
            this.rdbLinkWithOtherSense.Name = "rdbLinkWithOtherSense";
            this.rdbLinkWithOtherSense.TabStop = true;
            this.toolTip1.SetToolTip(this.rdbLinkWithOtherSense, resources.GetString("rdbLinkWithOtherSense.ToolTip"));
            this.rdbLinkWithOtherSense.UseVisualStyleBackColor = true;
            // 
            // cmbLinkedToInterface
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbLinkedToInterface, 2);
            resources.ApplyResources(this.cmbLinkedToInterface, "cmbLinkedToInterface");
            this.cmbLinkedToInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLinkedToInterface.FormattingEnabled = true;
            this.cmbLinkedToInterface.Name = "cmbLinkedToInterface";
            this.cmbLinkedToInterface.SelectedItem = null;
            this.cmbLinkedToInterface.SelectedKey = -1;
            this.toolTip1.SetToolTip(this.cmbLinkedToInterface, resources.GetString("cmbLinkedToInterface.ToolTip"));
            // 
            // dudLight
            // 
            resources.ApplyResources(this.dudLight, "dudLight");
            this.dudLight.Name = "dudLight";
            this.toolTip1.SetToolTip(this.dudLight, resources.GetString("dudLight.ToolTip"));
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.MaxDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.toolTip1.SetToolTip(this.dateTimePicker1, resources.GetString("dateTimePicker1.ToolTip"));
            this.dateTimePicker1.Value = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 15000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // AURUS_Motion_Detector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AURUS_Motion_Detector";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlTime.ResumeLayout(false);
            this.pnlTime.PerformLayout();
            this.pnlLight.ResumeLayout(false);
            this.pnlLight.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TableLayoutPanel tableLayoutPanel1;
        private RadioButton rdbMotionDetector;
        private FncSelector fncSelector1;
        private Panel pnlTime;
        private Panel pnlLight;
        private RadioButton rdbLinkWithOtherSense;
        private TTComboBox cmbLinkedToInterface;
        private GoodDomainUpDownCounter dudLight;
        private Label lblTime;
        private Label lblLightLevel;
        private DateTimePicker dateTimePicker1;
        private ToolTip toolTip1;

    }
}
