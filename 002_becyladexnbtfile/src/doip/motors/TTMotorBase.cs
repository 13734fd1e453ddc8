/*
 * Holds the settings shared by every motor output and moves them between forms: NBT text lines,
 * screen bytes and XML attributes for the GUI, and a printed report. WriteToNbt emits a subclass
 * definition line, then an "o" option line, then tagged function-set lines. ProcesLineFromNbt
 * reads the same lines back by their first field, with subclasses parsing the definition line and
 * extending the option line. The LevelIndication setter wipes corrections and up/down positions
 * for any indication except CorrectionTime, so the order in which it is set against those fields
 * decides their final values. Limit switches start at a marker set that is left out of the NBT
 * output. They are changed through the button short-function hooks for action 14.
 */
using System.Collections.Generic;
using System.Resources;
using System.Linq;
using System;
using System.Text;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.tables;
using be.cyladex.print.print;
using be.cyladex.nbtfile.doip.viewModels;

namespace be.cyladex.nbtfile.doip.motors
{
    public abstract class TTMotorBase : TTOutput, INbtWritable, IPrintable
    {
        /// <summary>
        /// These defaults repeat the initial values of mPositionSun through mMinimumHoldTimeWind
        /// below. The times are printed as seconds, so 1200 shows as "20min 0s" and 1800 as "30min
        /// 0s".
        /// </summary>
        public const int DEFAULT_SUN_POSITION = 100;
        public const int DEFAULT_ACTION_DELAY = 300;
        public const int DEFAULT_MINIMUM_HOLD_TIME_SUN = 1200;
        public const int DEFAULT_WIND_POSITION = 0;
        public const int DEFAULT_MINIMUM_HOLD_TIME_WIND = 1800;

        /// <summary>
        /// Printed with the "mSec" suffix, and only when the motor type has slats. It is not part
        /// of the "o" option line, so ProcesLineFromNbt never restores it.
        /// </summary>
        internal int mTotalSlatTime = 0;
        /// <summary>
        /// Both runtimes are treated as seconds by GetPrintTextForTime, so the default 60 prints as
        /// "1min 0s".
        /// </summary>
        internal int mRuntimeUp = 60;
        internal int mRuntimeDown = 60;
        internal bool mInvertDirection;
        internal bool mAutoAdjustRunTimes = true;
        internal int mCorrectionZero = 0;
        internal int mCorrectionHundred = 0;
        internal int mPositionUp = 0;
        internal int mPositionDown = 100;
        /// <summary>
        /// Kept private so every change runs through the LevelIndication setter and its reset of
        /// corrections and positions.
        /// </summary>
        private MotorLevelIndicationTypes mLevelIndication = MotorLevelIndicationTypes.CorrectionTime;

        internal TTFncSet mFunctionSetSun = new TTFncSet();
        internal TTFncSet mFunctionSetWind = new TTFncSet();
        internal int mPositionSun = 100;
        internal int mActionDelay = 300;
        internal int mMinimumHoldTimeSun = 1200;
        internal int mPositionWind = 0;
        internal int mMinimumHoldTimeWind = 1800;
        public MotorType mMotorType = MotorType.GetDefaultMotorType();
        /// <summary>
        /// Each limit switch starts as its own instance of the marker set that WriteFunctionSets
        /// compares against to skip writing.
        /// </summary>
        private TTFncSet mLimitSwitchZero = GetDefaultLimitSwitchFunctionSet();
        private TTFncSet mLimitSwitchHundred = GetDefaultLimitSwitchFunctionSet();

        public TTMotorBase(string name, TTAdres address, int room, int icon)
            : this(name, address, room, icon, 0)
        {
        }

        public TTMotorBase(string name, TTAdres address, int room, int icon, int power) : base (name, address, room, icon, power)
        {
        }


        public TTMotorBase(string name, TTAdres address, int room, int icon, int power, MotorType motorType, int totalSlatTime, int runtimeUp, int runtimeDown, bool invertDirection, bool autoAdjustRuntimes, MotorLevelIndicationTypes levelIndication, int correctionZero, int correctionHundred, TTFncSet functionSetSun, int positionSun, int actionDelay, int minimumHoldTimeSun,
                            TTFncSet functionSetWind, int positionWind, int minimumHoldTimeWind, TTFncSet limitSwitchZero, TTFncSet limitSwitchHundred, int positionUp, int positionDown)
            : this(name, address, room, icon, power)
        {
            mMotorType = motorType;
            mTotalSlatTime = totalSlatTime;
            mRuntimeUp = runtimeUp;
            mRuntimeDown = runtimeDown;
            mInvertDirection = invertDirection;
            mAutoAdjustRunTimes = autoAdjustRuntimes;
            // The setter may zero the corrections and reset the positions to 0/100. Because those
            // fields are assigned on the following lines, the passed values win even for a
            // non-CorrectionTime indication.
            LevelIndication = levelIndication;
            mCorrectionZero = correctionZero;
            mCorrectionHundred = correctionHundred;
            mFunctionSetSun = functionSetSun;
            mPositionSun = positionSun;
            mActionDelay = actionDelay;
            mMinimumHoldTimeSun = minimumHoldTimeSun;
            mFunctionSetWind = functionSetWind;
            mPositionWind = positionWind;
            mMinimumHoldTimeWind = minimumHoldTimeWind;
            // A passed set whose mFnc is 0 is ignored, leaving the default marker in place. An
            // accepted set goes through the setter, which turns a Load of 0 into -1.
            if (limitSwitchZero.mFnc != 0) LimitSwitchZero = limitSwitchZero;
            if (limitSwitchHundred.mFnc != 0) LimitSwitchHundred = limitSwitchHundred;
            mPositionUp = positionUp;
            mPositionDown = positionDown;
        }


        /// <summary>
        /// Returns a new marker set on every call. The marker is used to recognise an unused limit
        /// switch when writing and to restore one when a button function is removed.
        /// </summary>
        private static TTFncSet GetDefaultLimitSwitchFunctionSet()
        {
            return new TTFncSet((byte)52, (short)-1, (Byte)0);
        }

        /// <summary>
        /// Uses the same first value as the default marker, filled with the button number and
        /// central unit from SetButtonShortFunction. The casts wrap values outside the short and
        /// byte ranges, so a central unit of 300 becomes 44.
        /// </summary>
        private static TTFncSet GetLimitSwitchFunctionSet(int nr, int cen)
        {
            return new TTFncSet((byte)52, (short)nr, (byte)cen);
        }

        internal abstract int getMotorFunctionType();

        /// <summary>
        /// Called first by WriteToNbt, before the option line.
        /// </summary>
        protected abstract void WriteMotorDefinitionLine(NbtStreamWriter stwr, DoipTable table);

        /// <summary>
        /// Invoked for "o" lines; implementations are expected to build on
        /// ProcesBaseOptionLineFromNbt, which returns how far it got.
        /// </summary>
        protected abstract int ProcesOptionLineFromNbt(string[] sets, int version);

        public abstract void InitFromNbt(string line, int version);

        /// <summary>
        /// Packs the arrow toward hundred into the upper bits and the arrow toward zero into the
        /// low nibble. For example, 3 and 2 give (3 &lt;&lt; 4) | 2 = 50. Only the low value is
        /// masked to four bits.
        /// </summary>
        public override ushort GetScreenOptionShort(bool demo)
        {
            return (ushort)((GetArrowForScreen(MotorType.GetCorrespondingArrow(mMotorType.ArrowTowardsZero)) << 4) | (GetArrowForScreen(mMotorType.ArrowTowardsZero)&0xF));
        }

        /// <summary>
        /// The arrows pass through GetArrowForScreen, the same mapping used for the screen option
        /// short. Integers are turned into strings by concatenation with "".
        /// </summary>
        internal void WriteMotorTypeInfoToGui(System.Xml.XmlTextWriter writer)
        {
            writer.WriteAttributeString("zeroText", mMotorType.ZeroText);
            writer.WriteAttributeString("hundredText", mMotorType.HundredText);
            writer.WriteAttributeString("zeroArrow", "" + GetArrowForScreen(mMotorType.ArrowTowardsZero));
            writer.WriteAttributeString("hundredArrow", "" + GetArrowForScreen(MotorType.GetCorrespondingArrow(mMotorType.ArrowTowardsZero)));
            writer.WriteAttributeString("upPosition", "" + mPositionUp);
            writer.WriteAttributeString("downPosition", "" + mPositionDown);
        }

        /// <summary>
        /// Overridable so a subclass can remap arrow values for the screen and GUI.
        /// GetOptionLineData still writes the raw enum value to NBT.
        /// </summary>
        protected virtual int GetArrowForScreen(Arrows arrow)
        {
            return (int)arrow;
        }

        /// <summary>
        /// Builds a block of at most 100 bytes. It holds the base name, cut down if needed, then
        /// the UTF-16 hundred text and zero text, each preceded by a two-byte zero terminator, then
        /// a final terminator and the up and down positions as one byte each.
        /// </summary>
        protected override IEnumerable<byte> GetScreenNameBytes()
        {
            var stdNameBytes = base.GetScreenNameBytes().ToArray();

            var hundredBytes = Encoding.Unicode.GetBytes(mMotorType.HundredText);
            var zeroBytes = Encoding.Unicode.GetBytes(mMotorType.ZeroText);

            // The 8 extra bytes are three two-byte terminators plus the two position bytes.
            var screenStdNameLength = hundredBytes.Length + zeroBytes.Length + 8;

            var totalNameBytes = new List<byte>();

            // Example: a 4-character hundred text (8 bytes) and a 6-character zero text (12 bytes)
            // reserve 28 bytes. The name is then capped at 72 bytes, and the total comes to
            // exactly 100.
            if (stdNameBytes.Length > (100 - screenStdNameLength))
            {
                var nameBytes = new byte[100 - screenStdNameLength];
                Array.Copy(stdNameBytes, nameBytes, 100 - screenStdNameLength);
                totalNameBytes.AddRange(nameBytes);
            }
            else totalNameBytes.AddRange(stdNameBytes);

            totalNameBytes.Add(0);
            totalNameBytes.Add(0);
            totalNameBytes.AddRange(hundredBytes);
            totalNameBytes.Add(0);
            totalNameBytes.Add(0);
            totalNameBytes.AddRange(zeroBytes);
            totalNameBytes.Add(0);
            totalNameBytes.Add(0);
            // Positions are cast to a byte; the 0–100 range used elsewhere fits without loss.
            totalNameBytes.Add((byte)mPositionUp);
            totalNameBytes.Add((byte)mPositionDown);
            return totalNameBytes;
        }

        /// <summary>
        /// The three parts must be written in this order: definition line, option line, function
        /// sets. The reading side dispatches each line on its first field.
        /// </summary>
        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            WriteMotorDefinitionLine(stwr, table);
            stwr.WriteData(GetOptionLineData());
            WriteFunctionSets(stwr, table);
        }

        /// <summary>
        /// The tag characters 's', 'w', 'z' and 'h' are the values ProcesFunctionSetFromNbt
        /// switches on in the second field.
        /// </summary>
        protected virtual void WriteFunctionSets(NbtStreamWriter stwr, DoipTable table)
        {
            mFunctionSetSun.WriteToNbt(stwr, 's');
            mFunctionSetWind.WriteToNbt(stwr, 'w');
            // A limit switch still equal to the marker is not written. On reading it simply keeps
            // its field default, so the round trip still restores it.
            if (!(LimitSwitchZero.Equals(GetDefaultLimitSwitchFunctionSet()))) LimitSwitchZero.WriteToNbt(stwr, 'z');
            if (!(LimitSwitchHundred.Equals(GetDefaultLimitSwitchFunctionSet()))) LimitSwitchHundred.WriteToNbt(stwr, 'h');
        }

        /// <summary>
        /// Field positions here must match the indices in ProcesBaseOptionLineFromNbt: "o" is 0,
        /// Room 1, Icon 2, and so on up to MotorArea at 19 and the up/down positions at 20 and 21.
        /// Subclass overrides are expected to add their fields after these. mAutoAdjustRunTimes and
        /// mTotalSlatTime are not part of the line.
        /// </summary>
        protected virtual List<object> GetOptionLineData()
        {
            return new List<object>
            {
                "o",
                Room,
                Icon,
                mMotorType.Index,
                mMotorType.ZeroText,
                mMotorType.HundredText,
                (int)mMotorType.ArrowTowardsZero,
                mRuntimeUp,
                mRuntimeDown,
                mInvertDirection,
                (int)LevelIndication,
                mCorrectionZero,
                mCorrectionHundred,
                mPositionSun,
                mActionDelay,
                mMinimumHoldTimeSun,
                mPositionWind,
                mMinimumHoldTimeWind,
                mMotorType.MotorAxisDiameter,
                mMotorType.MotorArea,
                mPositionUp,
                mPositionDown
            };
        }

        /// <summary>
        /// The line is split on ';' with empty entries dropped. Lines starting with anything other
        /// than "o" or "-" are silently ignored.
        /// </summary>
        public void ProcesLineFromNbt(DoipTable table, string line, int version, bool fixAudioZoneLoad = false)
        {
            string[] sets = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            switch (sets[0])
            {
                case "o":
                    ProcesOptionLineFromNbt(sets, version);
                    break;
                case "-":
                    ProcesFunctionSetFromNbt(sets, version);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An unknown tag leaves every set untouched. The two limit switches are assigned through
        /// their setters, so a parsed Load of 0 is stored as -1.
        /// </summary>
        protected virtual void ProcesFunctionSetFromNbt(string[] sets, int version)
        {
            switch (sets[1])
            {
                case "s":
                    mFunctionSetSun = new TTFncSet(sets, true);
                    break;
                case "w":
                    mFunctionSetWind = new TTFncSet(sets, true);
                    break;
                case "z":
                    LimitSwitchZero = new TTFncSet(sets, true);
                    break;
                case "h":
                    LimitSwitchHundred = new TTFncSet(sets, true);
                    break;
            }
        }

        /// <summary>
        /// Returns the index of the last field consumed: 19 when the line has no up/down positions,
        /// 21 when it does. The subclass passes in the number of extra fields it writes after the
        /// base ones.
        /// </summary>
        protected int ProcesBaseOptionLineFromNbt(string[] sets, int version, int minimumExtraParameters)
        {
            int field = 19;
            Room = int.Parse(sets[1]);
            Icon = int.Parse(sets[2]);
            // A new MotorType is created from the index, both texts and the arrow. The axis
            // diameter and area below are then set on that new instance.
            mMotorType = new MotorType((MotorType.MotorTypes)int.Parse(sets[3]), sets[4], sets[5], (Arrows)int.Parse(sets[6]));
            mRuntimeUp = int.Parse(sets[7]);
            mRuntimeDown = int.Parse(sets[8]);
            mInvertDirection = bool.Parse(sets[9]);
            // Because this setter runs before the corrections and positions are read, a
            // non-CorrectionTime line without positions ends up with up 0 and down 100 from the
            // reset.
            LevelIndication = (MotorLevelIndicationTypes)int.Parse(sets[10]);
            mCorrectionZero = int.Parse(sets[11]);
            mCorrectionHundred = int.Parse(sets[12]);
            mPositionSun = int.Parse(sets[13]);
            mActionDelay = int.Parse(sets[14]);
            mMinimumHoldTimeSun = int.Parse(sets[15]);
            mPositionWind = int.Parse(sets[16]);
            mMinimumHoldTimeWind = int.Parse(sets[17]);
            // Byte.Parse throws for values above 255.
            mMotorType.MotorAxisDiameter = Byte.Parse(sets[18]);
            mMotorType.MotorArea = Int16.Parse(sets[field]);
            // Example with 2 extra subclass fields: a line without positions has 22 fields, which
            // is not greater than 19 + 2 + 1, so the positions are skipped. A line with positions
            // has 24 fields, so they are read.
            if (sets.Length > field + minimumExtraParameters + 1)
            {
                mPositionUp = int.Parse(sets[20]);
                mPositionDown = int.Parse(sets[21]);
                field += 2;
            }
            return field;
        }


        /// <summary>
        /// Adds BuildingCurtain on top of whatever the base output supports.
        /// </summary>
        public override List<Icons> GetSupportedIcons()
        {
            List<Icons> retVal = base.GetSupportedIcons();
            retVal.Add (Icons.BuildingCurtain);
            return retVal;
        }

        public override int Icon
        {
            get
            {
                return base.Icon;
            }
            set
            {
                // Any of the three curtain icons is stored as BuildingCurtain, and every other
                // value falls back to Light. Setting CurtainVertical therefore reads back as
                // BuildingCurtain, including when the icon is parsed from NBT.
                if (value == (int)Icons.CurtainHorizontal || value == (int)Icons.CurtainVertical || value == (int)Icons.BuildingCurtain) base.Icon = (int)Icons.BuildingCurtain;
                else base.Icon = (int)Icons.Light;
            }
        }

        public int RequiredPages
        {
            get
            {
                return 1;
            }
        }

        internal MotorLevelIndicationTypes LevelIndication
        {
            get
            {
                return mLevelIndication;
            }
            set
            {
                mLevelIndication = value;
                // Any indication other than CorrectionTime drops both corrections and restores
                // positions 0 and 100. PrintAdvanced likewise shows those values only for
                // CorrectionTime.
                if (mLevelIndication != MotorLevelIndicationTypes.CorrectionTime)
                {
                    mCorrectionHundred = 0;
                    mCorrectionZero = 0;
                    mPositionDown = 100;
                    mPositionUp = 0;
                }
            }
        }

        public virtual bool CanInvertDirection
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanAdjustRuntimes
        {
            get
            {
                return true;
            }
        }

        internal virtual bool SupportsLevelIndication(MotorLevelIndicationTypes motorLevelIndicationType)
        {
            return true;
        }

        /// <summary>
        /// True for every indication except None.
        /// </summary>
        public bool HashFeedback()
        {
            return LevelIndication != MotorLevelIndicationTypes.None;
        }

        public TTFncSet FunctionSetSun
        {
            get
            {
                return mFunctionSetSun;
            }
        }

        public TTFncSet FunctionSetWind
        {
            get
            {
                return mFunctionSetWind;
            }
        }

        /// <summary>
        /// Only the sun and wind sets are returned; the limit switch sets are not part of this
        /// list.
        /// </summary>
        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet> { mFunctionSetSun, mFunctionSetWind };
        }

        /// <summary>
        /// Up and LevelUp ask the motor type for one arrow name, Down and LevelDown for the other.
        /// Every other action gets an empty string.
        /// </summary>
        public override string GetArrow(Actions action)
        {
            switch (action)
            {
                case Actions.Up:
                case Actions.LevelUp:
                    return mMotorType.GetOledArrowName(true);
                case Actions.Down:
                case Actions.LevelDown:
                    return mMotorType.GetOledArrowName(false);
                default:
                    return "";
            }
        }

        internal TTFncSet LimitSwitchZero
        {
            get
            {
                return mLimitSwitchZero;
            }
            set
            {
                // A load of 0 is replaced with -1, the same load the default marker uses. A stored
                // limit switch never carries load 0.
                if (value.Load == 0) value.Load = -1;
                mLimitSwitchZero = value;
            }
        }

        internal TTFncSet LimitSwitchHundred
        {
            get
            {
                return mLimitSwitchHundred;
            }
            set
            {
                if (value.Load == 0) value.Load = -1;
                mLimitSwitchHundred = value;
            }
        }

        /// <summary>
        /// Removal must come first. If the old and new functions target the same limit switch (both
        /// level 202, say), removing afterwards would reset the newly assigned button back to the
        /// marker.
        /// </summary>
        internal override void UpdateButtonShortFunction(int buttonNumber, int centrale, TTFncSet oldFncSet, TTFncSet newFncset, DoipTable table)
        {
            RemoveButtonShortFunction(buttonNumber, centrale, oldFncSet, table);
            SetButtonShortFunction(buttonNumber, centrale, newFncset, table);
        }

        internal override void RemoveButtonShortFunction(int buttonNumber, int centrale, TTFncSet oldFncSet, DoipTable table)
        {
            // Only action 14 touches the limit switches: level 202 is the zero switch and level
            // 203 the hundred switch. Other functions leave the motor unchanged.
            if (oldFncSet.Act == 14)
            {
                if (oldFncSet.Lvl == 202) LimitSwitchZero = GetDefaultLimitSwitchFunctionSet();
                else if (oldFncSet.Lvl == 203) LimitSwitchHundred = GetDefaultLimitSwitchFunctionSet();
            }
        }

        internal override void SetButtonShortFunction(int buttonNumber, int centrale, TTFncSet newFncset, DoipTable table)
        {
            if (newFncset.Act == 14)
            {
                // Points the chosen limit switch at the pressed button on the given central unit,
                // built through GetLimitSwitchFunctionSet.
                if (newFncset.Lvl == 202) LimitSwitchZero = GetLimitSwitchFunctionSet(buttonNumber, centrale);
                else if (newFncset.Lvl == 203) LimitSwitchHundred = GetLimitSwitchFunctionSet(buttonNumber, centrale);
            }
        }

        /// <summary>
        /// The angle actions depend on the motor type having slats; every other action is accepted
        /// here.
        /// </summary>
        internal virtual bool SupportsAction(Actions action)
        {
            switch (action)
            {
                case Actions.AngleUp:
                case Actions.AngleDown:
                    return mMotorType.HasSlats;
            }
            return true;
        }

        public override bool CanUseCoupledOledButtons(Actions act, bool shortFunction)
        {
            return IsDirectionEnabled();
        }

        public virtual bool IsDirectionEnabled()
        {
            return true;
        }

        internal virtual bool SupportsLvlGoToPostion(int level)
        {
            return true;
        }

        /// <summary>
        /// A motor with an empty name prints nothing. Otherwise the sections are printed in a fixed
        /// order, using labels looked up by key from a resource set in the entry assembly.
        /// </summary>
        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            if (!(this.Name.Equals("")))
            {
                ResourceManager rsm = new ResourceManager("be.cyladex.prosoft.usercontrols.MotorDefinition", System.Reflection.Assembly.GetEntryAssembly());

                PrintDescription(rsm, element, tabel);
                element.AddBlankLine(6);

                PrintOptions(rsm, element, tabel);
                element.AddBlankLine(6);

                PrintAdvanced(rsm, element, tabel);
                element.AddBlankLine(6);

                PrintSunfunction(rsm, element, tabel);
                element.AddBlankLine(6);

                PrintWindProtection(rsm, element, tabel);
                element.AddBlankLine(6);

                PrintLimitSwitches(rsm, element, tabel);
                element.AddBlankLine(3);
            }
        }

        protected virtual void PrintDescription(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            element.AddData(GetDisplayString(false, true, tabel), "", 3, 1);
        }

        private void PrintOptions(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            element.AddText(rsm.GetString("tabOptions.Text"), 5, 1);
            element.AddText(new string[] { mMotorType.ToString() }, new int[] { 20 }, 5);
            element.AddText(new string[] { "0%", mMotorType.ZeroText }, new int[] { 20, 8 }, 5);
            element.AddText(new string[] { "100%", mMotorType.HundredText }, new int[] { 20, 8 }, 5);
            PrintRunTimes(rsm, element, tabel);
        }

        protected virtual void PrintRunTimes(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            element.AddText(new string[] { rsm.GetString("lblRuntimeDown.Text"), GetPrintTextForTime(mRuntimeDown) }, new int[] { 20, 8 }, 5);
            element.AddText(new string[] { rsm.GetString("lblRuntimeUp.Text"), GetPrintTextForTime(mRuntimeUp) }, new int[] { 20, 8 }, 5);
            if (mMotorType.HasSlats) element.AddText(new string[] { rsm.GetString("lblPulseTime.Text"), mTotalSlatTime + " mSec" }, new int[] { 20, 8 }, 5);
        }

        private void PrintAdvanced(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            element.AddText(rsm.GetString("tabAdvanced.Text"), 5, 1);
            if (CanInvertDirection) element.AddText(new String[] { rsm.GetString("chbInvertDirection.Text"), mInvertDirection.ToString() }, new int[] { 20, 8 }, 5);
            if (CanAdjustRuntimes) element.AddText(new String[] { rsm.GetString("chbAutomaticallyAdjustRunTimes.Text"), mAutoAdjustRunTimes.ToString() }, new int[] { 20, 8 }, 5);
            // The level indication is printed via the same list of entries the motor model
            // provides for selection, matched by its integer value.
            string currentLevelIndication = TTMotorModel.GetCmbObjectFromList(TTMotorModel.GetAllLevelIndications(), (int)LevelIndication).ToString();
            element.AddText(new String[] { rsm.GetString("lblPositionIndication.Text"), currentLevelIndication }, new int[] { 20, 8 }, 5);
            // Corrections and up/down limits are printed only for CorrectionTime, the one
            // indication under which the setter keeps them.
            if (LevelIndication == MotorLevelIndicationTypes.CorrectionTime)
            {
                element.AddText(new String[] { rsm.GetString("lblCorrectionZero.Text"), GetPrintTextForTime(mCorrectionZero) }, new int[] { 20, 8 }, 5);
                element.AddText(new String[] { rsm.GetString("lblCorrectionHundred.Text"), GetPrintTextForTime(mCorrectionHundred) }, new int[] { 20, 8 }, 5);
                TTMotorModel tmpModel = new TTMotorModel(this);
                element.AddText(new String[] { tmpModel.LimitUpDownText, mPositionUp + "% " + rsm.GetString("lblLimitUpDownAnd.Text") + " " + mPositionDown + "%" }, new int[] { 20, 8 }, 5);
            }
        }

        private void PrintSunfunction(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            // The whole sun section is skipped when the sun function set has no device.
            if (mFunctionSetSun.HasDevice())
            {
                element.AddText(rsm.GetString("tabSunSensor.Text"), 5, 1);
                List<String> functionSetPrintTexts = GetFunctionSetPrintTexts(mFunctionSetSun, tabel, 0);
                element.AddText(functionSetPrintTexts.ToArray(), new int[] { 20, 8, 3 }, 5);
                element.AddText(new String[] { rsm.GetString("lblMotorPositionSun.Text"), GetPrintTextForPosition(mPositionSun) }, new int[] { 20, 8 }, 5);
                element.AddText(new String[] { rsm.GetString("lblActionDelay.Text"), GetPrintTextForTime(mActionDelay) }, new int[] { 20, 8 }, 5);
                element.AddText(new String[] { rsm.GetString("lblMinimumHoldTimeSun.Text"), GetPrintTextForTime(mMinimumHoldTimeSun) }, new int[] { 20, 8 }, 5);
            }
        }

        private void PrintWindProtection(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            if (mFunctionSetWind.HasDevice())
            {
                element.AddText(rsm.GetString("tabWindSensor.Text"), 5, 1);
                List<String> functionSetPrintTexts = GetFunctionSetPrintTexts(mFunctionSetWind, tabel, 0);
                element.AddText(functionSetPrintTexts.ToArray(), new int[] { 20, 8, 3 }, 5);
                element.AddText(new String[] { rsm.GetString("lblMotorPositionWind.Text"), GetPrintTextForPosition(mPositionWind) }, new int[] { 20, 8 }, 5);
                element.AddText(new String[] { rsm.GetString("lblMinimumHoldTimeWind.Text"), GetPrintTextForTime(mMinimumHoldTimeWind) }, new int[] { 20, 8 }, 5);
            }
        }

        private void PrintLimitSwitches(ResourceManager rsm, PrintElement element, DoipTable tabel)
        {
            // The section appears if either switch has a device. Both lines are printed, so an
            // unused one is shown through the table's display string for the marker set.
            if (mLimitSwitchHundred.HasDevice() || mLimitSwitchZero.HasDevice())
            {
                element.AddText(rsm.GetString("TabLimitSwitches.Text"), 5, 1);
                element.AddText(new String[] { rsm.GetString("lblLimitSwitchZero.Text"), tabel.GetDisplayString(mLimitSwitchZero) }, new int[] { 20, 8 }, 5);
                element.AddText(new String[] { rsm.GetString("lblLimitSwitchHundred.Text"), tabel.GetDisplayString(mLimitSwitchHundred) }, new int[] { 20, 8 }, 5);
            }
        }

        /// <summary>
        /// Example: 0 or below gives the zero text, 100 or above gives the hundred text, and 40
        /// gives "40%".
        /// </summary>
        private String GetPrintTextForPosition(int pos)
        {
            if (pos <= 0) return mMotorType.ZeroText;
            else if (pos >= 100) return mMotorType.HundredText;
            return pos + "%";
        }

        /// <summary>
        /// Example: 125 gives "2min 5s", 60 gives "1min 0s", and 59 gives "59s".
        /// </summary>
        protected String GetPrintTextForTime(int seconds)
        {
            if (seconds >= 60) return (seconds / 60) + "min " + (seconds % 60) + "s";
            return seconds + "s";
        }

        /// <summary>
        /// Folds the special levels first: 201 becomes 0, 200 becomes 100, and anything above 100
        /// loses 100, so 150 becomes 50. The result is then compared with the configured up/down
        /// positions rather than with 0 and 100. With mPositionUp at 10, level 110 therefore yields
        /// the zero text.
        /// </summary>
        internal String GetNameForLevel(int level)
        {
            if (level == 201) level = 0;
            else if (level == 200) level = 100;
            else if (level > 100) level -= 100;

            if (level == mPositionUp) return mMotorType.ZeroText;
            else if (level == mPositionDown) return mMotorType.HundredText;
            return level + "%";
        }
    }
}
