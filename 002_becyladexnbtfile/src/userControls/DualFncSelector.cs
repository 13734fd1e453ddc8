using System;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.userControls
{
    /// <summary>
    /// The two function sets of one input of an interface: the short press (or the closing edge of
    /// an edge-triggered input) and the long press (the opening edge), each in a FncSelector. The
    /// short selector has the parent index of the input (input * 2), the long one the next index,
    /// which is what gives it the continuous motor actions. A change the user makes raises
    /// ShortFncSetChangedEvent or LongFncSetChangedEvent while DataChangedByUser is set; the New
    /// and Edit buttons pass on, or raise InterfaceNeedsToBeAddedEvent while the interface is not
    /// in the table yet.
    /// </summary>
    public partial class DualFncSelector : UserControl
    {
        private static readonly ResourceManager RsmPS = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);

        private const int CAPTION_HEIGHT = 16;

        private DoipTable mTable;
        private TTFncSet mShortFncSet = new TTFncSet();
        private TTFncSet mLongFncSet = new TTFncSet();
        private int mParentIndex;
        private int mParentOption;
        private Functions mParentFnc = Functions.DEFAULT_FROM_INTERFACE;
        private BusAdres mParentBusAddress;
        private bool mShowShort = true;
        private bool mShowLong = true;

        public event FncSetChangedHandler ShortFncSetChangedEvent;
        public event FncSetChangedHandler LongFncSetChangedEvent;
        public event FncSelectorHandler Edit_Button_Clicked;
        public event FncSelectorHandler New_Button_Clicked;
        public event FncSelectorHandler TableChanged;
        public event FncSelectorHandler InterfaceNeedsToBeAddedEvent;

        public DualFncSelector()
        {
            InitializeComponent();
            fncSelShort.LayOut = FncSelector.LAYOUT_DUAL_LINE_CONDITION;
            fncSelLong.LayOut = FncSelector.LAYOUT_DUAL_LINE_CONDITION;
            fncSelShort.Changed += new FncSelectorHandler(fncSelShort_Changed);
            fncSelLong.Changed += new FncSelectorHandler(fncSelLong_Changed);
            fncSelShort.New_Button_Clicked += new FncSelectorHandler(fncSel_New_Button_Clicked);
            fncSelLong.New_Button_Clicked += new FncSelectorHandler(fncSel_New_Button_Clicked);
            fncSelShort.Edit_Button_Clicked += new FncSelectorHandler(fncSel_Edit_Button_Clicked);
            fncSelLong.Edit_Button_Clicked += new FncSelectorHandler(fncSel_Edit_Button_Clicked);
            fncSelShort.TableChanged += new FncSelectorHandler(fncSel_TableChanged);
            fncSelLong.TableChanged += new FncSelectorHandler(fncSel_TableChanged);
            SetCaptions(false);
            PlaceSelectors();
        }

        #region properties

        /// <summary>
        /// The table the selectors list from; the sets are loaded into them once it is set.
        /// </summary>
        public DoipTable Table
        {
            get { return mTable; }
            set
            {
                mTable = value;
                fncSelShort.setTables(value);
                fncSelLong.setTables(value);
                LoadSets();
            }
        }

        public TTFncSet ShortTTFncSet
        {
            get { return mTable != null ? fncSelShort.GetTTFncSet() : mShortFncSet; }
            set
            {
                mShortFncSet = value ?? new TTFncSet();
                if (mTable != null)
                    fncSelShort.setFncSet(mShortFncSet, -1);
            }
        }

        public TTFncSet LongTTFncSet
        {
            get { return mTable != null ? fncSelLong.GetTTFncSet() : mLongFncSet; }
            set
            {
                mLongFncSet = value ?? new TTFncSet();
                if (mTable != null)
                    fncSelLong.setFncSet(mLongFncSet, -1);
            }
        }

        /// <summary>
        /// Index of the input's short press (input * 2); the long press is the next index.
        /// </summary>
        public int ParentIndex
        {
            get { return mParentIndex; }
            set
            {
                mParentIndex = value;
                fncSelShort.setParentIndex(value);
                fncSelLong.setParentIndex(value + 1);
            }
        }

        /// <summary>
        /// The kind of the interface.
        /// </summary>
        public int ParentOption
        {
            get { return mParentOption; }
            set
            {
                mParentOption = value;
                fncSelShort.setParentOpt(value);
                fncSelLong.setParentOpt(value);
            }
        }

        public Functions ParentFnc
        {
            get { return mParentFnc; }
            set
            {
                mParentFnc = value;
                fncSelShort.setParentFnc((int)value);
                fncSelLong.setParentFnc((int)value);
            }
        }

        public BusAdres ParentBusAddress
        {
            get { return mParentBusAddress; }
            set
            {
                mParentBusAddress = value;
                fncSelShort.setParentBusAdres(value);
                fncSelLong.setParentBusAdres(value);
            }
        }

        /// <summary>
        /// The sensor zones the form edits; the selectors list these.
        /// </summary>
        public TTDeviceList<int, TTSensor> SensorZones
        {
            set
            {
                fncSelShort.setSensorZones(value);
                fncSelLong.setSensorZones(value);
            }
        }

        public bool EnableShortFncSelector
        {
            get { return fncSelShort.Enabled; }
            set { fncSelShort.Enabled = value; }
        }

        /// <summary>
        /// Whether a change in the selectors is passed on as a user change (the Fnc set changed
        /// events); the form clears it while it loads the sets.
        /// </summary>
        public bool DataChangedByUser { get; set; }

        public bool ShowShort
        {
            get { return mShowShort; }
            set
            {
                mShowShort = value;
                PlaceSelectors();
            }
        }

        public bool ShowLong
        {
            get { return mShowLong; }
            set
            {
                mShowLong = value;
                PlaceSelectors();
            }
        }

        #endregion

        /// <summary>
        /// Lays the selectors out for the input: an edge-triggered input's sets follow the contact
        /// (closing and opening edge) instead of a short and a long press.
        /// </summary>
        public void SetLayout(InputInterface inputInterface, bool edgeTriggered)
        {
            if (inputInterface != null)
                ParentBusAddress = inputInterface.Address;
            fncSelShort.EdgeTriggered = edgeTriggered;
            fncSelLong.EdgeTriggered = edgeTriggered;
            SetCaptions(edgeTriggered);
            LoadSets();
        }

        /// <summary>
        /// A set with a function but no load is reduced to no function.
        /// </summary>
        public void CheckFunctionSets()
        {
            mShortFncSet = CheckFunctionSet(fncSelShort, ShortTTFncSet);
            mLongFncSet = CheckFunctionSet(fncSelLong, LongTTFncSet);
        }

        private TTFncSet CheckFunctionSet(FncSelector selector, TTFncSet functionSet)
        {
            if (functionSet.mFnc == 0 || functionSet.Load != ProgrammingConstants.FILTEREMPTYNUMBERS)
                return functionSet;
            functionSet.mFnc = 0;
            if (mTable != null)
                selector.setFncSet(functionSet, -1);
            return functionSet;
        }

        /// <summary>
        /// Whether the short or the long set addresses a device.
        /// </summary>
        public bool HasDevice()
        {
            return ShortTTFncSet.HasDevice() || LongTTFncSet.HasDevice();
        }

        private void LoadSets()
        {
            if (mTable == null)
                return;
            fncSelShort.setFncSet(mShortFncSet, -1);
            fncSelLong.setFncSet(mLongFncSet, -1);
        }

        private void SetCaptions(bool edgeTriggered)
        {
            lblShort.Text = RsmPS.GetString(edgeTriggered ? "EDGE_CLOSE" : "Short");
            lblLong.Text = RsmPS.GetString(edgeTriggered ? "EDGE_OPEN" : "Long");
        }

        /// <summary>
        /// Stacks the shown selectors under their captions.
        /// </summary>
        private void PlaceSelectors()
        {
            int y = 0;
            int width = ClientSize.Width;
            lblShort.Visible = mShowShort;
            fncSelShort.Visible = mShowShort;
            if (mShowShort)
            {
                lblShort.SetBounds(3, y, width - 6, CAPTION_HEIGHT);
                fncSelShort.SetBounds(0, y + CAPTION_HEIGHT, width, fncSelShort.Height);
                y += CAPTION_HEIGHT + fncSelShort.Height;
            }
            lblLong.Visible = mShowLong;
            fncSelLong.Visible = mShowLong;
            if (mShowLong)
            {
                lblLong.SetBounds(3, y, width - 6, CAPTION_HEIGHT);
                fncSelLong.SetBounds(0, y + CAPTION_HEIGHT, width, fncSelLong.Height);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (fncSelLong != null)
                PlaceSelectors();
        }

        #region selector events

        private void fncSelShort_Changed(FncSelector sender)
        {
            mShortFncSet = sender.GetTTFncSet();
            bool fsNew = sender.GetNewFncSet();
            if (DataChangedByUser && ShortFncSetChangedEvent != null)
                ShortFncSetChangedEvent(mShortFncSet, null, fsNew);
        }

        private void fncSelLong_Changed(FncSelector sender)
        {
            mLongFncSet = sender.GetTTFncSet();
            bool fsNew = sender.GetNewFncSet();
            if (DataChangedByUser && LongFncSetChangedEvent != null)
                LongFncSetChangedEvent(ShortTTFncSet, mLongFncSet, fsNew);
        }

        /// <summary>
        /// Whether the interface of the input is in the table; a new interface must be added first
        /// before another editor can use it.
        /// </summary>
        private bool InterfaceInTable()
        {
            return mTable == null || mParentBusAddress == null || mTable.GetInputInterface(mParentBusAddress) != null;
        }

        private void fncSel_New_Button_Clicked(FncSelector sender)
        {
            if (!InterfaceInTable())
            {
                if (InterfaceNeedsToBeAddedEvent != null)
                    InterfaceNeedsToBeAddedEvent(sender);
                return;
            }
            if (New_Button_Clicked != null)
                New_Button_Clicked(sender);
        }

        private void fncSel_Edit_Button_Clicked(FncSelector sender)
        {
            if (!InterfaceInTable())
            {
                if (InterfaceNeedsToBeAddedEvent != null)
                    InterfaceNeedsToBeAddedEvent(sender);
                return;
            }
            if (Edit_Button_Clicked != null)
                Edit_Button_Clicked(sender);
        }

        private void fncSel_TableChanged(FncSelector sender)
        {
            if (TableChanged != null)
                TableChanged(sender);
        }

        #endregion
    }
}
