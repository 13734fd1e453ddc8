using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An interface with inputs: push buttons, touch keys, digital inputs, sensor zones, audio
    /// zones and sources. Each kind is a subclass that sets its counts, creates its buttons and
    /// describes itself (TDS product number, picture, options) through the virtual members.
    /// A new interface sets its kind, its counts (InitializeCounts), creates its buttons
    /// (CreateButtons) and, when asked, fills the default function sets of its kind.
    /// In the project file an input interface is its "I" line, an "o" option line, a "+" line
    /// per input, sensor zone and audio zone with the function set lines ("-") of each input, and
    /// the display lines of interfaces with a display.
    /// </summary>
    public abstract class InputInterface : Interface, IPrintable
    {
        /// <summary>
        /// Bit of the option byte that holds the orientation (set: landscape).
        /// </summary>
        private const int OPTION_ORIENTATION = 0x08;

        // Bits of the option byte: IR receiver on, beep when an IR code is received, beep on a
        // touch (auditive feedback). Bit 7 is kind specific (AURUS SENSE: motion detector
        // feedback on the IR LED): the kind keeps it, not this byte.
        private const int OPTION_IR_ENABLE = 0x01;
        private const int OPTION_BEEP_ON_IR = 0x02;
        private const int OPTION_AUDITIVE_FEEDBACK = 0x04;
        private const int OPTION_KIND_SPECIFIC = 0x80;

        /// <summary>
        /// Resources with the names of the interfaces ("TDS" + product number and the names of
        /// the parts of multi-part modules).
        /// </summary>
        private static readonly ResourceManager RsmInterfaceNames = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);

        private int mOrientation = ORIENTATION.PORTRAIT;
        private byte mOptions;
        private byte mLedSettings;

        // Number of inputs, audio zones, audio sources and other devices (the number of sensor
        // zones is mSensCount).
        public int mInpCount;
        public int mAudZoneCount;
        public int mAudSourceCount;
        public int mOtherCount;

        // Audio zones, audio sources and other devices of the interface: key in the table, value
        // the index on the interface.
        public SortedList<int, int> mAudZones = new SortedList<int, int>();
        public SortedList<int, int> mAudSources = new SortedList<int, int>();
        public SortedList<int, int> mOtherDevs = new SortedList<int, int>();

        /// <summary>
        /// Serial (IR/RS232) devices on the outputs of an audio interface.
        /// </summary>
        public SerialTable mIRtable;

        // The audio zone, sensor zone and RGB dimmer the interface itself controls (table keys, 0
        // for none).
        public int mAudiozone;
        public int mSensorzone;
        public int mRgbZone;

        // Display of the interface: seconds before it dims, feedback LEDs off, and the sensor
        // zones and audio zones it shows.
        public int mDisplayTimeOut;
        public bool mFeedBackLedsOFF;
        public List<LcdInfo> mSensorDisplayInfo;
        public List<LcdInfo> mAudioDisplayInfo;

        protected InputInterface(int kind, bool fillDefaults)
            : base(kind)
        {
            mOptions = OPTION_IR_ENABLE | OPTION_BEEP_ON_IR;
            InitializeCounts();
            CreateButtons();
            if (fillDefaults)
            {
                // A new interface fills its default function sets (the OLED panels their display
                // actions on Address.CentralUnit) before the table gives it a bus address
                // (DoipTable.CreateInterface); until then it stands on no central unit (0).
                if (Address == null)
                    Address = new BusAdres(0, 0, 0);
                FillDefaultFunctionSets();
            }
        }

        /// <summary>
        /// ORIENTATION.PORTRAIT (0) or ORIENTATION.LANDSCAPE (1); only panels that turn use it
        /// (HasRotation).
        /// </summary>
        public virtual int Orientation
        {
            get { return mOrientation; }
            set { mOrientation = value; }
        }

        public virtual int RequiredPages
        {
            get { return 1; }
        }

        public virtual int TotalInputCount
        {
            get { return mInpCount; }
        }

        public virtual int TotalSensorZoneCount
        {
            get { return mSensCount; }
        }

        public virtual int TotalAudioZoneCount
        {
            get { return mAudZoneCount; }
        }


        #region creation

        /// <summary>
        /// The interface of a kind as the "I" line of the project file gives it: name, kind,
        /// address and the first input, sensor zone, audio zone, audio source and other-device
        /// number. Its inputs start without function sets; the lines after the "I" line fill them.
        /// </summary>
        public static InputInterface CreateInputInterface(string name, int kind, BusAdres address, int inpStart, int sensStart, int audZoneStart, int audSourceStart, int otherStart)
        {
            InputInterface inputInterface = CreateInputInterface(kind, false);
            inputInterface.Name = name;
            inputInterface.Address = address;
            inputInterface.SetStartOffsets(new InputStartOffsets(new int[] { inpStart, sensStart, audZoneStart, audSourceStart, otherStart }));
            return inputInterface;
        }

        /// <summary>
        /// A new interface of the kind, with the default function sets of its kind when
        /// fillDefaults; no address, no name. Throws a TTException for a kind that has no
        /// interface class.
        /// </summary>
        internal static InputInterface CreateInputInterface(int kind, bool fillDefaults)
        {
            switch ((Interfaces)kind)
            {
                case Interfaces.AURUS_TP1:
                case Interfaces.AURUS_TP2:
                case Interfaces.AURUS_TP4:
                case Interfaces.AURUS_TP4r:
                    return new AURUSInterface(kind, fillDefaults);
                case Interfaces.AURUS_TFT:
                case Interfaces.WIFI_APP:
                    return new AURUS_TFT_Interface(kind, fillDefaults);
                case Interfaces.AURUS_4_S:
                    return new AURUS_SENSE_Interface(kind, fillDefaults);
                case Interfaces.AURUS_OLED_4_S:
                    return new AURUS_OLED_Interface(kind, fillDefaults);
                case Interfaces.AURUS_OLED_1:
                    return new AURUS_OLED_PLUS_Interface(kind, fillDefaults);
                case Interfaces.AURUS_4_TEMP:
                    return new AURUS_4_TEMP_Interface(kind, fillDefaults);
                case Interfaces.OLED_REV10_AI:
                    // The analog inputs of the TDS10009 (PICOS) number their two sensors the other
                    // way round.
                    return new AnalogPicosInputInterface(fillDefaults);
                case Interfaces.OLED_10_AI:
                case Interfaces.TS_8_AI:
                case Interfaces.OLED_4_SENSOR:
                case Interfaces.OLED_2_SENSOR:
                case Interfaces.OLED_4_MIX:
                case Interfaces.TS_10_MIX:
                    return new AnalogInputInterface(kind, fillDefaults);
                case Interfaces.CARD_6:
                case Interfaces.CARD_IO:
                    return new CardInputInterface(kind, fillDefaults);
                case Interfaces.DIGITAL_INTERFACE:
                case Interfaces.AUDIO_INTERFACE:
                    return new CookieInputInterface(kind, fillDefaults);
                case Interfaces.DIGITALINPUT:
                case Interfaces.PULSE_COUNTER:
                case Interfaces.DIGITAL_INPUT_8I_EXTRA20016:
                case Interfaces.DIGITAL_INPUT_8I2E_EXTRA20016:
                case Interfaces.DIGITAL_AUDIO_INPUT_OLD:
                case Interfaces.AUDIO_INPUT_OLD:
                case Interfaces.SHUTTER_REMOTE:
                case Interfaces.OUTPUT_INTERFACE_8CH:
                case Interfaces.SHUTTER_8I8O_20019:
                case Interfaces.SHUTTER_8I4O_20020:
                case Interfaces.SHUTTER_8IA2O_21026:
                case Interfaces.DIGITAL_AUDIO_INPUT:
                case Interfaces.AUDIO_INPUT:
                case Interfaces.DIGITAL_INPUT_IA:
                case Interfaces.SHUTTER_OUTPUT_O4:
                    return new DigitalInputInterface(kind, fillDefaults);
                case Interfaces.GALAXY_INTERFACE_RJ45:
                    return new GalaxyInputInterface(kind, fillDefaults);
                case Interfaces.HVAC_INTERFACE:
                case Interfaces.HVAC_INTERFACE_2:
                case Interfaces.HVAC_INTERFACE_MODBUS:
                case Interfaces.SHADE_INTERFACE:
                case Interfaces.OUTPUT_INTERFACE_4CH:
                    return new HVACInputInterface(kind, fillDefaults);
                case Interfaces.Cookie_HVAC_2:
                case Interfaces.IR_Cookie_HVAC:
                    return new IR_Cookie_HVAC(kind, fillDefaults);
                case Interfaces.SERVUS_AUDIO:
                case Interfaces.ILLU_TOUCH:
                case Interfaces.SERVUS_TOUCH:
                    return new ServusIllusInterface(kind, fillDefaults);
                case Interfaces.Ip_Interface:
                case Interfaces.Interface15260:
                    return new AVSoftInterface(kind, fillDefaults);
                case Interfaces.Audio_IR_Soft_2_Interface:
                case Interfaces.Audio_IR_Soft_3_Interface:
                case Interfaces.Audio_IR_Soft_5_Interface:
                case Interfaces.Audio_IR_Soft_4_Interface:
                case Interfaces.Audio_IR_Soft_1E_Interface:
                case Interfaces.NBT_Room_Interface:
                case Interfaces.Audio_RS232_1E_MBED:
                case Interfaces.TSU_Audio_Interface:
                case Interfaces.IR_Soft_1A_Interface:
                case Interfaces.Audio_RS232_2E_MBED:
                    return new IRSoftInterface(kind, fillDefaults);
                case KIND_TELETOUCH:
                    return new TeletouchInterface(kind, fillDefaults);
            }
            if (TouchPanelInterface.IsTouchPanelKind(kind))
                return new TouchPanelInterface(kind, fillDefaults);
            throw new TTException("No input interface class for interface kind " + kind);
        }

        /// <summary>
        /// Kind of the Teletouch interface TDS14000 (interface catalogue).
        /// </summary>
        private const Interfaces KIND_TELETOUCH = (Interfaces)13;

        /// <summary>
        /// True when input inputNr of an interface of the kind is a digital input; false for a kind
        /// without that input or without an interface class.
        /// </summary>
        public static bool IsDigitalInput(int kind, int inputNr)
        {
            InputInterface inputInterface;
            try
            {
                inputInterface = CreateInputInterface(kind, false);
            }
            catch (TTException)
            {
                return false;
            }
            TTButton button = inputInterface.GetButtonAtIndex(inputNr);
            return button != null && button.IsDigitalInput;
        }

        /// <summary>
        /// The first address on the central unit where this interface can be put: an autobus of
        /// the central unit, an address up to 99 that the kind accepts (IsValidAddress), free in
        /// the table together with the extra addresses the interface takes after it
        /// (GetMaxExtraCount). Null when the central unit has no such address.
        /// </summary>
        public BusAdres CreateAddress(CentralUnit centralUnit, DoipTable table)
        {
            int extra = GetMaxExtraCount();
            foreach (int autobus in centralUnit.GetAvailableAutobusNumbers())
            {
                for (int address = 1; address + extra <= 99; address++)
                {
                    BusAdres busAdres = new BusAdres(centralUnit.Nr, autobus, address);
                    if (!IsValidAddress(busAdres))
                        continue;
                    bool free = true;
                    for (int i = 0; i <= extra && free; i++)
                        free = table.InterfaceFree(busAdres.GetHashCode() + i, true);
                    if (free)
                        return busAdres;
                }
            }
            return null;
        }

        /// <summary>
        /// Sensor key (central unit &lt;&lt; 12 | number) of the sensor zone on sensor input index:
        /// the zone the interface has there, else the number the interface gives that input
        /// (SensStart + index).
        /// </summary>
        public int GetSensNumberForIndex(int index)
        {
            foreach (KeyValuePair<int, int> kvp in Sensors)
            {
                if (kvp.Value == index)
                    return kvp.Key;
            }
            return Address.CentralUnit << 12 | (SensStart + index);
        }

        #endregion

        #region construction and buttons

        /// <summary>
        /// Eight inputs and nothing else; a kind with other counts sets them after this.
        /// </summary>
        protected virtual void InitializeCounts()
        {
            mInpCount = 8;
        }

        /// <summary>
        /// A button for every input number below mInpCount that has none yet.
        /// </summary>
        protected virtual void CreateButtons()
        {
            for (int i = 0; i < mInpCount; i++)
            {
                if (!mButtons.ContainsKey(i))
                    mButtons.Add(i, CreateButtonForIndex(i));
            }
        }

        /// <summary>
        /// The button of the right type for input i; each kind with inputs gives its own.
        /// </summary>
        internal virtual TTButton CreateButtonForIndex(int i)
        {
            throw new InvalidOperationException("Interface kind " + Kind + " has no input " + i);
        }

        /// <summary>
        /// The button for input i with the given function sets, texts and options, as a "+" line of
        /// a binary input describes it.
        /// </summary>
        internal TTButton CreateButtonForIndex(int i, TTFncSet shortFnc, TTFncSet longFnc, TTFncSet shortExtra, TTFncSet longExtra, string comment, string engravingTop, string engravingBottom, bool enableRemote, bool enableButton, bool invert, bool isBistable)
        {
            TTButton button = CreateButtonForIndex(i);
            button.Initialize(shortFnc, longFnc, shortExtra, longExtra, comment, engravingTop, engravingBottom, enableRemote, enableButton, invert, isBistable);
            return button;
        }

        /// <summary>
        /// The function sets a new interface of this kind starts with: empty sets on every input.
        /// </summary>
        public virtual void FillDefaultFunctionSets()
        {
            foreach (TTButton button in mButtons.Values)
            {
                if (button == null)
                    continue;
                button.SetSFncSet(new TTFncSet());
                button.SetLFncSet(new TTFncSet());
                button.ExtraShort = new TTFncSet();
                button.ExtraLong = new TTFncSet();
            }
        }

        /// <summary>
        /// The button on input index; null when there is none.
        /// </summary>
        public virtual TTButton GetButtonAtIndex(int index)
        {
            TTButton button;
            mButtons.TryGetValue(index, out button);
            return button;
        }

        /// <summary>
        /// The button with this key; null when there is none or the input is a pulse counter.
        /// </summary>
        public TTButton GetButtonForKey(int key)
        {
            TTButton button;
            mButtons.TryGetValue(key, out button);
            return button;
        }

        public int GetButtonCount()
        {
            return mButtons.Count;
        }

        /// <summary>
        /// The short (kort, the default) or long function set of the button with this key; a set
        /// of its own, not kept, for an input without a button.
        /// </summary>
        public TTFncSet GetFncSet(int key, bool kort = true)
        {
            TTButton button = GetButtonForKey(key);
            if (button == null)
                return new TTFncSet();
            return kort ? button.getSFncSet() : button.getLFncSet();
        }

        /// <summary>
        /// Gives the button with this key its short (kort) or long function set. The table is
        /// that of the function set's addresses; kinds whose buttons show the device they address
        /// (OLED panels) take it from there.
        /// </summary>
        public virtual void SetFncSet(int key, bool kort, TTFncSet fs, DoipTable table)
        {
            TTButton button = GetButtonForKey(key);
            if (button == null)
                return;
            if (kort)
                button.SetSFncSet(fs);
            else
                button.SetLFncSet(fs);
        }

        /// <summary>
        /// Gives the button with this key its extra short (kort) or extra long function set.
        /// </summary>
        public void SetExtraFncSet(int key, bool kort, TTFncSet fs)
        {
            TTButton button = GetButtonForKey(key);
            if (button == null)
                return;
            if (kort)
                button.ExtraShort = fs;
            else
                button.ExtraLong = fs;
        }

        /// <summary>
        /// Empties the extra function sets that hold no function (a button keeps both sets).
        /// </summary>
        public void CheckRemoveExtraFunctions()
        {
            foreach (TTButton button in mButtons.Values)
            {
                if (button == null)
                    continue;
                if (button.ExtraShort != null && button.ExtraShort.mFnc == 0)
                    button.ExtraShort = new TTFncSet();
                if (button.ExtraLong != null && button.ExtraLong.mFnc == 0)
                    button.ExtraLong = new TTFncSet();
            }
        }

        /// <summary>
        /// The input with this key is used otherwise (a pulse counter): it keeps its place
        /// without a button.
        /// </summary>
        public void DeleteButtonForKey(int key)
        {
            mButtons[key] = null;
        }

        /// <summary>
        /// The input with this key becomes a button again, without functions.
        /// </summary>
        public void CreateAndAddButtonForKey(int key)
        {
            mButtons[key] = CreateButtonForIndex(key, new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), "", "", "", false, true, false, false);
        }

        public SortedList<int, TTButton> GetButtons()
        {
            return mButtons;
        }

        /// <summary>
        /// Puts the sensor zone on input index of the interface.
        /// </summary>
        internal virtual void AddSensorForIndex(TTSensor sensor, int index)
        {
            Sensors[sensor.GetHashCode()] = index;
        }

        /// <summary>
        /// Takes the start numbers of the devices of the interface; each kind takes the ones it
        /// uses (SetStartOffsets_Internal).
        /// </summary>
        public void SetStartOffsets(InputStartOffsets offsets)
        {
            SetStartOffsets_Internal(offsets);
        }

        /// <summary>
        /// Inputs and sensor zones; kinds with audio zones, sources or other devices take those.
        /// </summary>
        protected virtual void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            mInpStart = offsets.InpStart;
            SensStart = offsets.SensorStart;
        }

        /// <summary>
        /// A copy at another address that takes the first free numbers of its kind on the table
        /// (GetNextILatch), as a new interface does.
        /// </summary>
        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            InputInterface copy = (InputInterface)base.CreateCopy(address, table);
            copy.SetStartOffsets(new InputStartOffsets(table.GetNextILatch(GetKind(), false, null, address.CentralUnit)));
            return copy;
        }

        #endregion

        #region capabilities

        internal virtual bool ButtonHasFeedBack(int i)
        {
            return false;
        }

        internal virtual bool IsBeepTP()
        {
            return false;
        }

        /// <summary>
        /// The interface is a module of its own on the bus, not a part of another module or a
        /// device reached over IP.
        /// </summary>
        internal virtual bool IsPhysicalBusLoad()
        {
            return true;
        }

        public virtual bool HasBeepOnIR()
        {
            return false;
        }

        public virtual bool HasAudSens()
        {
            return false;
        }

        public virtual bool IsLCDTP()
        {
            return false;
        }

        public virtual bool IsMessageTP()
        {
            return false;
        }

        public virtual bool HasRotation()
        {
            return false;
        }

        public virtual bool IsIPInterface()
        {
            return false;
        }

        public virtual bool IsExternalHvacInterface()
        {
            return false;
        }

        public virtual bool IsAVSoftInterface()
        {
            return false;
        }

        /// <summary>
        /// Input interfaces take the autobus addresses up to 100; above are output interfaces.
        /// </summary>
        public virtual bool IsValidAddress(BusAdres ba)
        {
            return ba.AutobusAddress <= 100;
        }

        public virtual bool DigitalInputUsedAsPulseCounter(int key)
        {
            return false;
        }

        /// <summary>
        /// Number of extra interfaces (the other addresses of a module with more than one) the
        /// interface adds.
        /// </summary>
        public virtual int GetMaxExtraCount()
        {
            return 0;
        }

        public virtual int GetFirstGroupNr()
        {
            return 0;
        }

        /// <summary>
        /// The function groups the input definition offers for an input: its button functions.
        /// </summary>
        public virtual List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.IR_BUTTON };
        }

        #endregion

        #region options

        /// <summary>
        /// Brightness of the feedback LEDs: day level in the high nibble, night level in the low
        /// nibble.
        /// </summary>
        public virtual int getLedsOn()
        {
            return mLedSettings & 0xF0;
        }

        public virtual void setLedsOn(int val)
        {
            mLedSettings = (byte)((mLedSettings & 0x0F) | (val & 0xF0));
        }

        public virtual int getLedsNight()
        {
            return mLedSettings & 0x0F;
        }

        public virtual void setLedsNight(int val)
        {
            mLedSettings = (byte)((mLedSettings & 0xF0) | (val & 0x0F));
        }

        public virtual byte getLedSettings()
        {
            return mLedSettings;
        }

        public virtual void setLedSettings(byte val)
        {
            mLedSettings = val;
        }

        /// <summary>
        /// The option byte of the interface; bit 3 holds the orientation, bit 7 is the kind's.
        /// </summary>
        public virtual void setOptions(int temp)
        {
            mOptions = (byte)(temp & ~(OPTION_ORIENTATION | OPTION_KIND_SPECIFIC));
            // The stored orientation is taken as it is: a panel whose buttons follow the
            // orientation (Orientation setter) must not move them again.
            mOrientation = (temp & OPTION_ORIENTATION) != 0 ? ORIENTATION.LANDSCAPE : ORIENTATION.PORTRAIT;
        }

        public virtual byte getOptions()
        {
            byte options = mOptions;
            if (Orientation != ORIENTATION.PORTRAIT)
                options |= OPTION_ORIENTATION;
            return options;
        }

        public bool GetIREnable()
        {
            return (mOptions & OPTION_IR_ENABLE) != 0;
        }

        public void SetIREnable(bool enable)
        {
            SetOptionBit(OPTION_IR_ENABLE, enable);
        }

        public bool GetBeepOnIR()
        {
            return (mOptions & OPTION_BEEP_ON_IR) != 0;
        }

        public void SetBeepOnIR(bool beep)
        {
            SetOptionBit(OPTION_BEEP_ON_IR, beep);
        }

        public bool GetAuditiveFeedback()
        {
            return (mOptions & OPTION_AUDITIVE_FEEDBACK) != 0;
        }

        public void SetAuditiveFeedback(bool feedback)
        {
            SetOptionBit(OPTION_AUDITIVE_FEEDBACK, feedback);
        }

        private void SetOptionBit(int bit, bool set)
        {
            if (set)
                mOptions = (byte)(mOptions | bit);
            else
                mOptions = (byte)(mOptions & ~bit);
        }

        #endregion

        #region identity

        /// <summary>
        /// The TDS product number of the interface, 0 for a kind without one.
        /// </summary>
        public abstract int GetTDS();

        /// <summary>
        /// The picture "TDS" + product number.
        /// </summary>
        public virtual Image GetImage(ResourceManager RsmPic)
        {
            return (Image)RsmPic.GetObject("TDS" + GetTDS());
        }

        /// <summary>
        /// The name "TDS" + product number stands for in the interface names.
        /// </summary>
        protected virtual string GetInterfaceDefaultName(ResourceManager RsmInt)
        {
            return RsmInt.GetString("TDS" + GetTDS());
        }

        /// <summary>
        /// "TDS" + product number and the name of the interface, as the interface lists show it.
        /// </summary>
        public string GetInterfaceTDSName()
        {
            return "TDS" + GetTDS() + ": " + GetInterfaceDefaultName(RsmInterfaceNames);
        }

        /// <summary>
        /// The name a new interface of this kind gets.
        /// </summary>
        internal string GetInterfaceDefaultName()
        {
            return GetInterfaceDefaultName(RsmInterfaceNames);
        }

        #endregion

        #region address and table

        /// <summary>
        /// Moves the interface to another address. Kinds whose devices refer to the address move
        /// those too; the key of the interface in the table is the caller's.
        /// </summary>
        internal virtual void SetAddress(BusAdres address, DoipTable table)
        {
            Address = address;
        }

        /// <summary>
        /// Takes out of the table what belongs to this interface only, before the interface
        /// itself is removed: its sensor zones and audio zones.
        /// </summary>
        public virtual void PrepareForDelete(DoipTable table)
        {
            foreach (int key in Sensors.Keys)
                table.Sensors.Remove(key);
            foreach (int key in mAudZones.Keys)
                table.audiozones.Remove(key);
        }

        /// <summary>
        /// Adds the extra interfaces a module with more than one address needs; a kind with one
        /// address adds none.
        /// </summary>
        public virtual void AddExtraInterfaces(DoipTable table)
        {
            AddExtraInterfaces(table, GetKind(), GetMaxExtraCount());
        }

        protected void AddExtraInterfaces(DoipTable table, int kind)
        {
            AddExtraInterfaces(table, kind, 1);
        }

        /// <summary>
        /// Adds count interfaces of kind at the addresses right after this one (address hash + 1 ..
        /// + count) where there is none yet, each with the name of this interface and the numbers
        /// after those of the part before it. The extra addresses of a module are parts of the
        /// same module, so they are of the class of this interface.
        /// </summary>
        protected void AddExtraInterfaces(DoipTable table, int kind, int count)
        {
            InputInterface previous = this;
            for (int i = 1; i <= count; i++)
            {
                BusAdres address = new BusAdres(Address.CentralUnit, Address.Autobus, Address.AutobusAddress + i);
                if (table.InputInterfaces.ContainsKey(address.GetHashCode()))
                    continue;
                InputInterface extra = (InputInterface)Activator.CreateInstance(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { kind, true }, null);
                extra.Address = address;
                extra.Name = Name;
                extra.SetStartOffsets(new InputStartOffsets(table.GetNextILatch(kind, true, previous, Address.CentralUnit)));
                previous = extra;
                table.InputInterfaces.Add(address.GetHashCode(), extra);
            }
        }

        #endregion

        #region display

        /// <summary>
        /// Shows the sensor zone on the display of the interface.
        /// </summary>
        protected void AddSensorDisplayInfo(int key)
        {
            if (mSensorDisplayInfo == null)
                mSensorDisplayInfo = new List<LcdInfo>();
            foreach (LcdInfo info in mSensorDisplayInfo)
            {
                if (info.mKey == key)
                {
                    info.mVisible = true;
                    return;
                }
            }
            mSensorDisplayInfo.Add(new LcdInfo(key, true));
        }

        /// <summary>
        /// Drops the display entries of sensor zones and audio zones the table no longer has.
        /// </summary>
        public void CheckDisplayInfo(DoipTable table)
        {
            if (mSensorDisplayInfo != null)
                mSensorDisplayInfo.RemoveAll(info => !table.Sensors.ContainsKey(info.mKey));
            if (mAudioDisplayInfo != null)
                mAudioDisplayInfo.RemoveAll(info => !table.audiozones.ContainsKey(info.mKey));
        }

        /// <summary>
        /// The function numbers whose actions the display shows; a new list the caller may extend.
        /// </summary>
        protected virtual List<int> GetDisplayActions()
        {
            return new List<int>();
        }

        /// <summary>
        /// An "o;l;&lt;sensor key&gt;" line of the project file: a sensor zone the display shows.
        /// </summary>
        public virtual void ProcessDisplayInfo(string[] data)
        {
            if (data[1].Equals("l"))
                AddSensorDisplayInfo(int.Parse(data[2]));
        }

        #endregion

        #region project file

        /// <summary>
        /// Writes the interface to the project file: the "I" line, the option line, the inputs,
        /// the sensor zones, the audio zones and the display lines.
        /// </summary>
        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            stwr.WriteData("I", GetKind(), Name, Address.CentralUnit, Address.Autobus, Address.AutobusAddress,
                mRelStart, mDimStart, mMotStart, mInpStart, SensStart, AudZoneStart, AudSourceStart, OtherDeviceStart, mFanStart);
            string options = GetOptionLine();
            if (options != null)
                stwr.WriteLine(options);
            WriteDigInputs(stwr, true, true, table);
            WriteAnaInputs(stwr, table);
            WriteAudZones(stwr, table);
            WriteDisplayInfo(stwr, table);
        }

        /// <summary>
        /// An "o" line after the "I" line of the interface: its options, or a display line (tag
        /// "l" or "d").
        /// </summary>
        public void ProcesLineFromNbt(DoipTable table, string line, int version, bool fixAudioZoneLoad = false)
        {
            ProcesOptionLineFromNbt(table, line.Split(';'), version, fixAudioZoneLoad);
        }

        /// <summary>
        /// "o;options;audio zone;sensor zone;RGB zone"; kinds with more options add fields from 5
        /// on.
        /// </summary>
        protected virtual string GetOptionLine()
        {
            return "o;" + getOptions() + ";" + mAudiozone + ";" + mSensorzone + ";" + mRgbZone;
        }

        protected virtual void ProcesOptionLineFromNbt(DoipTable table, string[] sets, int version, bool fixAudioZoneLoad = false)
        {
            if (sets[1].Equals("l") || sets[1].Equals("d"))
                ProcessDisplayInfo(sets);
            else if (IsAVSoftInterface())
            {
                // AVSoftInterface.GetOptionLine: "o;1;UUID;port" or "o;0;IP address;port".
                if (sets[1].Equals("1"))
                    Address.UUID = sets[2];
                else
                    Address.IpAddress = sets[2];
                Address.IpPort = int.Parse(sets[3]);
            }
            else
                ProcessStandardOptions(sets, fixAudioZoneLoad);
        }

        /// <summary>
        /// Reads the line GetOptionLine wrote. fixAudioZoneLoad tells kinds that keep audio zone
        /// loads in their options that the file numbers zones the old way (above 256).
        /// </summary>
        protected virtual void ProcessStandardOptions(string[] sets, bool fixAudioZoneLoad = false)
        {
            setOptions(int.Parse(sets[1]));
            mAudiozone = int.Parse(sets[2]);
            mSensorzone = int.Parse(sets[3]);
            mRgbZone = int.Parse(sets[4]);
        }

        /// <summary>
        /// A "+" line per button (function 52: input number, name, button and remote enabled,
        /// bistable, inverted, engraving top and bottom) with its function set lines. Pulse
        /// counter inputs have no button.
        /// </summary>
        internal virtual void WriteDigInputs(NbtStreamWriter stwr, bool kort, bool lang, DoipTable table)
        {
            foreach (KeyValuePair<int, TTButton> kvp in mButtons)
            {
                TTButton button = kvp.Value;
                if (button == null)
                    continue;
                stwr.WriteData("+", kvp.Key, (int)Functions.BUTTON, mInpStart + kvp.Key, stwr.CheckName(button.Comment, " "),
                    button.EnableButton, button.EnableRemote, button.IsBistable, button.Invert,
                    stwr.CheckName(button.EngravingTop, " "), stwr.CheckName(button.EngravingBottom, " "));
                WriteButtonFunctionSets(button, stwr, kort, lang);
            }
        }

        /// <summary>
        /// Short ('k') and extra short ('e') sets when kort, long ('l') and extra long ('f') sets
        /// when lang; empty sets are left out.
        /// </summary>
        protected void WriteButtonFunctionSets(TTButton button, NbtStreamWriter stwr, bool kort, bool lang)
        {
            if (kort)
            {
                WriteFncSet(button.getSFncSet(), stwr, 'k');
                if (button.ExtraShort != null)
                    WriteFncSet(button.ExtraShort, stwr, 'e');
            }
            if (lang)
            {
                WriteFncSet(button.getLFncSet(), stwr, 'l');
                if (button.ExtraLong != null)
                    WriteFncSet(button.ExtraLong, stwr, 'f');
            }
        }

        protected virtual void WriteFncSet(TTFncSet fs, NbtStreamWriter stwr, char type)
        {
            fs.WriteToNbt(stwr, type);
        }

        /// <summary>
        /// The sensor zones of the interface.
        /// </summary>
        internal virtual void WriteAnaInputs(NbtStreamWriter stwr, DoipTable table)
        {
            foreach (KeyValuePair<int, int> kvp in Sensors)
                WriteAnaInput(stwr, kvp.Value, table.Sensors[kvp.Key], table);
        }

        /// <summary>
        /// "+;input;20;zone number;name;sensor type;chart index" and the lines of the sensor.
        /// </summary>
        protected void WriteAnaInput(NbtStreamWriter stwr, int index, TTSensor sensor, DoipTable table)
        {
            stwr.WriteData("+", index, (int)Functions.SENSOR_MOMX, sensor.Load, stwr.CheckName(sensor.Name, " "), sensor.GetSensType(), sensor.ChartIndex);
            sensor.WriteToNbt(stwr, table);
        }

        /// <summary>
        /// "+;index;31;zone number;name;kind;parameter" per audio zone of the interface.
        /// </summary>
        internal virtual void WriteAudZones(NbtStreamWriter stwr, DoipTable table)
        {
            foreach (KeyValuePair<int, int> kvp in mAudZones)
            {
                TTAudioZone zone = table.audiozones[kvp.Key];
                stwr.WriteData("+", kvp.Value, (int)Functions.AV_ZONE, zone.Load, stwr.CheckName(zone.Name, " "), zone.mKind, zone.mParam);
            }
        }

        /// <summary>
        /// "o;l;&lt;sensor key&gt;" per sensor zone the display shows.
        /// </summary>
        internal virtual void WriteDisplayInfo(NbtStreamWriter stwr, DoipTable table)
        {
            if (mSensorDisplayInfo == null)
                return;
            CheckDisplayInfo(table);
            foreach (LcdInfo info in mSensorDisplayInfo)
            {
                if (info.mVisible)
                    stwr.WriteLine("o;l;" + info.mKey);
            }
        }

        /// <summary>
        /// The serial devices of the interface, brand with its types, for the IR database of the
        /// project (backupList); kinds whose devices the central unit drives add them to
        /// centralUnitList as well.
        /// </summary>
        internal virtual void AddSerialDevicesToList(SortedList<string, List<string>> backupList, SortedList<string, List<string>> centralUnitList)
        {
            if (mIRtable == null)
                return;
            foreach (SerialOutput output in mIRtable.mOutputs)
                foreach (TTSerialDevice device in output.mDevices)
                    AddSerialDeviceToList(device, backupList);
        }

        protected void AddSerialDeviceToList(TTSerialDevice device, SortedList<string, List<string>> list)
        {
            List<string> types;
            if (!list.TryGetValue(device.mBrand, out types))
            {
                types = new List<string>();
                list.Add(device.mBrand, types);
            }
            if (!types.Contains(device.mType))
                types.Add(device.mType);
        }

        #endregion

        #region print

        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            element.AddData(Address.ToString(tabel.Centrales.Count > 1) + " TDS" + GetTDS(), Name, APrintElement.BOLD, 1);
            element.AddBlankLine();
            PrintButtons(element, tabel, page);
        }

        /// <summary>
        /// Every button with all its functions and options, then the sensor zones.
        /// </summary>
        protected virtual void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            foreach (int key in mButtons.Keys)
                PrintButton(element, key, true, true, true, true, true, true, tabel, page);
            ResourceManager rsm = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            foreach (KeyValuePair<int, int> kvp in Sensors)
            {
                element.AddBlankLine(6);
                element.AddData(rsm.GetString("IDS_Sensorzone") + " " + TTSensor.getZoneAdres(kvp.Key, tabel) + ":", tabel.Sensors[kvp.Key].Name, 3, 10);
            }
        }

        protected void PrintButton(PrintElement element, int index, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge, DoipTable tabel, int page)
        {
            PrintButton(element, index, (index + 1).ToString(), kort, lang, remote, button, inverted, edge, tabel, page);
        }

        protected void PrintButton(PrintElement element, int index, string printindex, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge, DoipTable tabel, int page)
        {
            ResourceManager rsm = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly);
            PrintButton(element, index, printindex, kort, lang, remote, button, inverted, edge, tabel,
                rsm.GetString("Short") + ":", rsm.GetString("Long") + ":", rsm.GetString("Button") + ":");
        }

        /// <summary>
        /// The button on input index under "buttonCaption printindex" with its name, its short
        /// and long function when kort and lang, and the options asked for.
        /// </summary>
        protected void PrintButton(PrintElement element, int index, string printindex, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge, DoipTable tabel, string shortCaption, string longCaption, string buttonCaption)
        {
            TTButton btn = GetButtonAtIndex(index);
            if (btn == null)
                return;
            element.AddBlankLine(6);
            element.AddData(buttonCaption + " " + printindex, btn.GetInfo(Name, index + 1), 3, 1);
            if (kort)
                element.AddData(shortCaption, tabel.GetDisplayString(btn.getSFncSet()), 3, 10);
            if (lang)
                element.AddData(longCaption, tabel.GetDisplayString(btn.getLFncSet()), 3, 10);
            List<string> options = new List<string>();
            if (remote && btn.HasRemoteEnable && btn.EnableRemote)
                options.Add("remote");
            if (button && btn.HasButtonEnbable && btn.EnableButton)
                options.Add("button");
            if (inverted && btn.HasInputInverted && btn.Invert)
                options.Add("inverted");
            if (edge && btn.HasEdgeTriggered && btn.IsBistable)
                options.Add("bistable");
            if (options.Count > 0)
                element.AddData("Options:", string.Join(", ", options), 3, 10);
        }

        #endregion

        public override object Clone()
        {
            InputInterface clone = (InputInterface)base.Clone();
            clone.mAudZones = new SortedList<int, int>(mAudZones);
            clone.mAudSources = new SortedList<int, int>(mAudSources);
            clone.mOtherDevs = new SortedList<int, int>(mOtherDevs);
            if (mSensorDisplayInfo != null)
                clone.mSensorDisplayInfo = mSensorDisplayInfo.ConvertAll(info => new LcdInfo(info.mKey, info.mVisible));
            if (mAudioDisplayInfo != null)
                clone.mAudioDisplayInfo = mAudioDisplayInfo.ConvertAll(info => new LcdInfo(info.mKey, info.mVisible));
            return clone;
        }
    }
}
