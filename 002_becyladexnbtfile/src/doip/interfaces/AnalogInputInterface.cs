/*
 * Defines analog sensor interfaces and OLED display-panel interfaces that build on a shared base.
 * Each type supplies its sensor and input counts, its picture and default-name resources, its
 * printed button listing, and the lines it writes to and reads from the NBT stream.
 * AnalogInputInterface chooses counts, images and a numeric TDS code from Kind.
 * AnalogPicosInputInterface fixes Kind and swaps sensor slots 0 and 1, both when sensors are added
 * and when they are written. AURUS_OLED_BASE keeps the display timeout and the sensors and audio
 * zones shown on the display, and writes and parses the matching "o;" option lines.
 * AURUS_4_TEMP_Interface adds a single display sensor and packs it, with four buttons' display
 * actions, into a byte block.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.doip;
using be.cyladex.nbtfile.classes;
using be.cyladex.resources;
using be.cyladex.nbtbase;
using be.cyladex.nbtfile.nbt;
using be.cyladex.resources.Resources;
using be.cyladex.nbtfile.tt;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.Localisation;
using be.cyladex.print.print;

namespace be.cyladex.nbtfile.doip.interfaces
{
    /// <summary>
    /// Analog sensor interface whose behaviour is chosen entirely by Kind; it has no digital
    /// buttons of its own to print.
    /// </summary>
    public class AnalogInputInterface : InputInterface
    {
        internal AnalogInputInterface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
        }

        /// <summary>
        /// Two sensor slots for the two OLED analog kinds, four for TS_10_MIX and eight for any
        /// other kind; PrintButtons loops over this count.
        /// </summary>
        protected override void InitializeCounts()
        {
            if (Kind == Interfaces.OLED_10_AI || Kind == Interfaces.OLED_REV10_AI)
                mSensCount = 2;
            else if (Kind == Interfaces.TS_10_MIX)
                mSensCount = 4;
            else
                mSensCount = 8;
        }

        /// <summary>
        /// Only the sensor start is taken from the offsets; any other start values they carry are
        /// not used here.
        /// </summary>
        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            SensStart = offsets.SensorStart;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image bmp = null;
            // The two OLED kinds use fixed resource keys. Every other kind builds its key from
            // "TDS" and GetTDS, so a kind that GetTDS does not list looks up "TDS0".
            switch (Kind)
            {
                case Interfaces.OLED_10_AI:
                    bmp = (Image)RsmPic.GetObject("TDS10010IA");
                    break;
                case Interfaces.OLED_REV10_AI:
                    bmp = (Image)RsmPic.GetObject("TDS10009O4");
                    break;
                default:
                    bmp = (Image)RsmPic.GetObject("TDS" + GetTDS());
                    break;
            }
            return bmp;
        }

        /// <summary>
        /// Prints one block per sensor slot, whether or not a sensor is assigned to it; page is not
        /// used.
        /// </summary>
        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            for (int i = 0; i < mSensCount; i++)
                PrintSensButton(element, i, tabel);
        }

        /// <summary>
        /// Sensors maps a sensor key to a slot index, so the search runs by value. IndexOfValue
        /// finds the first entry for this slot, and Keys at that position gives the key into
        /// tabel.Sensors. An empty slot prints only blank lines. A new ResourceManager is created
        /// on every call.
        /// </summary>
        protected void PrintSensButton(PrintElement element, int index, DoipTable tabel)
        {
            ResourceManager rm = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
            element.AddBlankLine(6);
            if (Sensors.ContainsValue(index))
            {
                int key = Sensors.Keys[Sensors.IndexOfValue(index)];
                string address = TTSensor.getZoneAdres(key, tabel);
                element.AddData(rm.GetString("IDS_Sensorzone") + " " + address + ":", tabel.Sensors[key].Name, 3, 10);
            }
            element.AddBlankLine();
        }

        /// <summary>
        /// Returns an empty list rather than null, so callers can iterate it without a check.
        /// </summary>
        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            return new List<ConfigurableInputFunctions>();
        }

        public override int GetTDS()
        {
            // Any kind not listed here returns 0, including OLED_10_AI and OLED_REV10_AI; GetImage
            // and GetInterfaceDefaultName handle those two separately.
            switch (Kind)
            {
                case Interfaces.TS_8_AI:
                    return 12308;
                case Interfaces.OLED_4_SENSOR:
                    return 12309;
                case Interfaces.OLED_2_SENSOR:
                    return 12310;
                case Interfaces.OLED_4_MIX:
                    return 12311;
                case Interfaces.TS_10_MIX:
                    return 12304;
                default:
                    break;

            }
            return 0;
        }

        /// <summary>
        /// Kinds other than the two OLED analog kinds fall back to the base naming.
        /// </summary>
        protected override string GetInterfaceDefaultName(System.Resources.ResourceManager RsmInt)
        {
            if (Kind == Interfaces.OLED_10_AI)
                return RsmInt.GetString("TDS10010IA");
            else if (Kind == Interfaces.OLED_REV10_AI)
                return RsmInt.GetString("TDS10009IA");
            else
                return base.GetInterfaceDefaultName(RsmInt);
        }

    }

    /// <summary>
    /// Fixed to OLED_REV10_AI with two sensor slots whose order is reversed between the stored data
    /// and the stream.
    /// </summary>
    internal class AnalogPicosInputInterface : AnalogInputInterface
    {
        internal AnalogPicosInputInterface(bool fillDefaults)
            : base((int)Interfaces.OLED_REV10_AI , fillDefaults)
        {

        }

        protected override void InitializeCounts()
        {
            mSensCount = 2;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            return (Image)RsmPic.GetObject("TDS10009O4");
        }

        protected override string GetInterfaceDefaultName(System.Resources.ResourceManager RsmInt)
        {
            return RsmInt.GetString("TDS10009IA");
        }

        /// <summary>
        /// Writes every assigned sensor in Sensors order, translating its stored slot back through
        /// GetReversedIndex. For example, a sensor added at index 0 is stored at slot 1 and is
        /// written again at index 0.
        /// </summary>
        internal override void WriteAnaInputs(NbtStreamWriter stwr, DoipTable table)
        {
            for (int i = 0; i < Sensors.Count; i++)
            {
                TTSensor sensor = table.Sensors[Sensors.Keys[i]];
                int sensorIndex = GetReversedIndex(Sensors.Values[i]);
                WriteAnaInput(stwr, sensorIndex, sensor, table);
            }
        }

        /// <summary>
        /// Swaps the slot before storing it, so the swap on write restores the index the caller
        /// gave.
        /// </summary>
        internal override void AddSensorForIndex(TTSensor sensor, int index)
        {
            base.AddSensorForIndex(sensor, GetReversedIndex(index));
        }

        /// <summary>
        /// Maps 0 to 1 and every other value to 0, so only indexes 0 and 1 round-trip; an index of
        /// 2 would become 0.
        /// </summary>
        private int GetReversedIndex(int index)
        {
            if (index == 0)
                return 1;
            else
                return 0;
        }

    }


    /// <summary>
    /// Display panel with nine inputs and one sensor. The first four buttons are touch buttons with
    /// feedback; the rest are remote-only.
    /// </summary>
    public class AURUS_4_TEMP_Interface : AURUS_OLED_BASE
    {
        #region constructor

        public AURUS_4_TEMP_Interface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {

        }

        #endregion

        #region buttoncreation

        /// <summary>
        /// Indexes 0 to 3 get TouchPanelButton and every higher index gets RemoteOnlyButton.
        /// ButtonHasFeedBack uses the same boundary.
        /// </summary>
        internal override TTButton CreateButtonForIndex(int i)
        {
            if (i < 4)
                return new TouchPanelButton();
            else
                return new RemoteOnlyButton();
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            if (i < 4)
                return true;
            else
                return false;
        }

        #endregion

        #region Info
        public override bool IsMessageTP()
        {
            return false;
        }
        #endregion

        #region interfaceinfo

        public override Image GetImage(ResourceManager RsmPic)
        {
            return (Image)RsmPic.GetObject("TDS12026");
        }

        public override int GetTDS()
        {
            return 12026;
        }

        protected override void InitializeCounts()
        {
            // Nine inputs while only eight buttons are printed. The ninth slot, mInpStart + 8, is
            // the one written separately in WriteDigInputs.
            mInpCount = 9;
            mSensCount = 1;
        }

        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page)
        {
            for (int i = 0; i < 8; i++)
                PrintButton(element, i, true, true, true, true, false, false, tabel, page);
            // Sensor slots run from 0 to Sensors.Count - 1, so with one sensor assigned only slot
            // 0 is printed.
            for (int i = 0; i < Sensors.Count; i++)
                PrintSensButton(element, i, tabel);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Expects mButtons to hold at least four entries. All sets use function 30 on the central
        /// unit. Buttons 0 and 1 get only a long-press set, while buttons 2 and 3 get both a short
        /// and a long set. Every load used here appears in GetDisplayActions.
        /// </summary>
        public override void FillDefaultFunctionSets()
        {
            mButtons[0].SetLFncSet(new TTFncSet(30, 30, (byte)Address.CentralUnit, 0, 255, 0, true));
            mButtons[1].SetLFncSet(new TTFncSet(30, 64, (byte)Address.CentralUnit, 0, 255, 0, true)); 
            mButtons[2].SetSFncSet(new TTFncSet(30, 22, (byte)Address.CentralUnit, 0, 255, 0));    
            mButtons[3].SetSFncSet(new TTFncSet(30, 21, (byte)Address.CentralUnit, 0, 255, 0));   
            mButtons[2].SetLFncSet(new TTFncSet(30, 31, (byte)Address.CentralUnit, 0, 255, 0));         
            mButtons[3].SetLFncSet(new TTFncSet(30, 104, (byte)Address.CentralUnit, 0, 255, 0));           
        }

        protected override List<int> GetDisplayActions()
        {
            // Extends the base list with 104, the load of button 3's default long press.
            List<int> l = base.GetDisplayActions();
            l.Add(104);
            return l;
        }
        #endregion

        /// <summary>
        /// Layout: a leading 0, then a single 0 when there is no temperature display sensor.
        /// Otherwise it continues with a scale byte, the sensor's screen-address bytes, a timeout
        /// byte, a settings byte, and two bytes (short, then long) for each of buttons 0 to 3.
        /// </summary>
        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            List<byte> result = new List<byte>();
            result.Add((byte)0);
            // When no display sensor is visible, the key passed here is 0.
            TTSensor sens = (TTSensor)tabel.GetDevice(new TTAdres(20, GetDisplaySensorKey()));
            if (sens == null || !sens.IsTemperatureSensor())
            {
                result.Add(0);
                return result;
            }
            else
            {
                result.Add((byte)ClsGlb.GetTempScale());
                result.AddRange(sens.mAdres.GetScreenBytes());
                result.Add((byte)GetDisplayTimeOut());
                sens.UpdateOutput(tabel);
                // Settings bits are read after UpdateOutput has run. Bit 0 means multi-mode and
                // bit 1 means multi-speed. For example, multi-mode alone gives 1 | 4 = 5, and both
                // flags give 7.
                byte sett = 0;
                if (sens.IsMultiMode())
                    sett = 1;
                if (sens.IsMultiSpeed())
                    sett |= 2;
                // Bit 2 is set unconditionally.
                sett |= 4;
                result.Add(sett);
                for (int i = 0; i < 4; i++)
                    result.AddRange(GetDisplayActions(mButtons[i]));
                return result;
            }
        }

        /// <summary>
        /// A null button still yields two zero bytes, so every button takes exactly two bytes in
        /// the block.
        /// </summary>
        private IEnumerable<byte> GetDisplayActions(TTButton btn)
        {
            byte[] result = new byte[2];
            if (btn == null)
                return result;
            else
            {
                result[0] = GetDisplayAction(btn.getSFncSet());
                result[1] = GetDisplayAction(btn.getLFncSet());
                return result;
            }
        }

        /// <summary>
        /// Only function 30 contributes its Load; any other function gives 0. The byte cast keeps
        /// the low 8 bits, so a load of 300 becomes 44.
        /// </summary>
        private byte GetDisplayAction(TTFncSet fs)
        {
            if (fs.mFnc == 30)
                return (byte)fs.Load;
            else
                return 0;
        }
        
        #region displaySensor

        public bool HasDisplaySensor()
        {
            return GetDisplaySensorKey() != 0;
        }

        /// <summary>
        /// Returns the key of the first visible entry, narrowed to short. It returns 0 when the
        /// list is null or nothing is visible, and HasDisplaySensor relies on that 0.
        /// </summary>
        public short GetDisplaySensorKey()
        {
            if (mSensorDisplayInfo == null)
                return 0;
            else
            {
                foreach (LcdInfo lcd in mSensorDisplayInfo)
                    if (lcd.mVisible)
                        return (short)lcd.mKey;
                return 0;
            }
        }

        /// <summary>
        /// Hides every entry but keeps them in the list.
        /// </summary>
        public void ClearDisplaySensor()
        {
            if (mSensorDisplayInfo == null)
                return;
            foreach (LcdInfo lcd in mSensorDisplayInfo)
                lcd.mVisible = false;
        }

        /// <summary>
        /// Makes the given key the only visible entry. An existing entry is reused, and a new
        /// visible entry is added only when the key is absent, so no duplicates are created.
        /// </summary>
        public void SetDisplaySensor(int key)
        {
            bool alreadyAdded = false;
            if (mSensorDisplayInfo == null)
                mSensorDisplayInfo = new List<LcdInfo>();
            foreach (LcdInfo lcd in mSensorDisplayInfo)
            {
                if (lcd.mKey == key)
                {
                    lcd.mVisible = true;
                    alreadyAdded = true;
                }
                else
                    lcd.mVisible = false;
            }
            if(!alreadyAdded)
                mSensorDisplayInfo.Add(new LcdInfo(key, true));
        }
        #endregion

        #region writingToStream

        internal override void WriteDigInputs(NbtStreamWriter stwr, bool kort, bool lang, DoipTable table)
        {
            base.WriteDigInputs(stwr, kort, lang, table);
            // Writes an extra input line for index 101 in slot mInpStart + 8, with 13 * 4 = 52 as
            // its third field, followed by a function set with function 30 and load 125.
            stwr.WriteLine("+;101;"+(13*4)+";" + (mInpStart + 8) + "; ;true;true;false;false; ; ;false");
            WriteFncSet(new TTFncSet(30, 125, 0), stwr, 'k');
        }

        /// <summary>
        /// Index 101 matches the extra line from WriteDigInputs; when the base has no button there,
        /// a NoOptionsButton is returned instead of null.
        /// </summary>
        public override TTButton GetButtonAtIndex(int index)
        {
            TTButton result = base.GetButtonAtIndex(index);
            if (index == 101 && result == null)
                return new NoOptionsButton();
            else
                return result;
        }

        #endregion
    }

    /// <summary>
    /// Shared display state for OLED panels: the timeout, the feedback-LED flag, and the visible
    /// sensor and audio-zone lists that WriteDisplayInfo emits and ProcesOptionLineFromNbt reads
    /// back.
    /// </summary>
    public abstract class AURUS_OLED_BASE : AURUSInterface
    {
        #region constructor
        public AURUS_OLED_BASE(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
            mSensorDisplayInfo = new List<LcdInfo>();
        }
        #endregion

        #region info
        public int GetDisplayTimeOut()
        {
            return mDisplayTimeOut;
        }

        /// <summary>
        /// Accepts 0 or 1 to 60. Negative values or values above 60 leave the current timeout
        /// unchanged, so 75 keeps the previous value.
        /// </summary>
        public void SetDisplayTimeOut(int timeout)
        {
            if (timeout==0)
                mDisplayTimeOut = 0;
            if (timeout > 0 && !(timeout > 60))
                mDisplayTimeOut = timeout;
        }

        public override bool IsLCDTP()
        {
            return true;
        }
        #endregion

        #region display actions
        /// <summary>
        /// Fixed list of loads; subclasses add their own entries to it.
        /// </summary>
        protected override List<int> GetDisplayActions()
        {
            List<int> destinations = new List<int>();
            destinations.Add(21);
            destinations.Add(22);
            destinations.Add(64);
            destinations.Add(50);
            destinations.Add(30);
            destinations.Add(52);
            destinations.Add(55);
            destinations.Add(31);
            return destinations;
        }
        #endregion

        #region processdisplayInfo
        /// <summary>
        /// Lines whose second field is "d" are ignored; for any other line the third field is
        /// parsed as a sensor key.
        /// </summary>
        public override void ProcessDisplayInfo(string[] data)
        {
            if (!data[1].Equals("d"))
                AddSensorDisplayInfo(int.Parse(data[2]));
        }
        #endregion

        #region reading
        /// <summary>
        /// Handles the "a" audio-zone and "t" timeout lines written by WriteDisplayInfo and passes
        /// any other option line to the base.
        /// </summary>
        protected override void ProcesOptionLineFromNbt(DoipTable table, string[] sets, int version, bool fixAudioZoneLoad = false)
        {
            if (sets[1].Equals("a"))
            {
                if (fixAudioZoneLoad)
                {
                    if (version == 3)
                    {

                        List<string> lst = new List<string>();
                        lst.Add(sets[0]);
                        lst.Add(sets[1]);

                        // In version 3 files the third field packs central and load. For 515
                        // (0x0203), the load is 3 from the low byte and the central is 2 from the
                        // high byte, and sets is rebuilt as [first field, "a", central, load].
                        int i = int.Parse(sets[2]);
                        int fixedi1 = i & 0xff;
                        int fixedi2 = (i & 0xff00) >> 8;


                        if (table.audiozones.ContainsKey(TTAudioZone.GenerateLookUpKey((byte)fixedi2, fixedi1)))
                        {
                            lst.Add(fixedi2.ToString());
                            lst.Add(fixedi1.ToString());
                        }
                        else
                        {
                            // With only one central unit, the packed value is tried as a plain
                            // load on central 1. If that zone does not exist either, the line is
                            // skipped.
                            if (table.Centrales.Count == 1)
                            {
                                if (table.audiozones.ContainsKey(TTAudioZone.GenerateLookUpKey(1, i)))
                                {
                                    lst.Add((1).ToString());
                                    lst.Add(i.ToString());
                                }
                            }

                        }
                        // If neither lookup matched a zone, fewer than four fields remain and the
                        // line is dropped.
                        if (lst.Count < 4)
                            return;
                        sets = lst.ToArray();
                    }
                }
                // A zone not found in the table is ignored rather than added.
                int key = TTAudioZone.GenerateLookUpKey(byte.Parse(sets[2]), int.Parse(sets[3]));
                if (table.audiozones.ContainsKey(key))
                {
                    if (mAudioDisplayInfo == null)
                        mAudioDisplayInfo = new List<LcdInfo>();
                    mAudioDisplayInfo.Add(new LcdInfo(key));
                }
            }
            else if (sets[1].Equals("t"))
            {
                SetDisplayTimeOut(int.Parse(sets[2]));
                // Boolean.Parse throws on text other than "true" or "false", ignoring case.
                mFeedBackLedsOFF = Boolean.Parse(sets[3]);
            }
            else
                base.ProcesOptionLineFromNbt(table, sets, version, fixAudioZoneLoad);
        }

        #endregion

        #region writing

        /// <summary>
        /// Emits a header line, then "o;l;key" for each visible sensor, "o;a;central;load" for each
        /// visible audio zone, and finally the timeout line. This is the format
        /// ProcesOptionLineFromNbt parses.
        /// </summary>
        internal override void WriteDisplayInfo(NbtStreamWriter stwr, DoipTable table)
        {
            stwr.WriteLine("+;1;16;" + Address.GetHashCodeNC() + ";Display on " + Name);
            CheckDisplayInfo(table);
            if (mSensorDisplayInfo != null)
            {
                for (int i = 0; i < mSensorDisplayInfo.Count; i++)
                {
                    if (mSensorDisplayInfo[i].mVisible)
                        stwr.WriteLine("o;l;" + mSensorDisplayInfo[i].mKey);
                }
            }
            if (mAudioDisplayInfo != null)
            {
                for (int i = 0; i < mAudioDisplayInfo.Count; i++)
                {
                    // Any exception while looking up or writing one zone skips that entry only,
                    // and the loop continues.
                    try
                    {
                        if (mAudioDisplayInfo[i].mVisible)
                        {
                            TTAudioZone zone = table.audiozones[mAudioDisplayInfo[i].mKey];
                            stwr.WriteLine("o;a;" + zone.Centrale + ";" + zone.Load);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Written even when both lists are null, so the timeout and LED flag are always
            // stored.
            stwr.WriteLine("o;t;" + GetDisplayTimeOut() + ";" + mFeedBackLedsOFF.ToString());
        }

        #endregion
    }
}
