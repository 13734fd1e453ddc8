using System;
using System.Collections.Generic;
using be.cyladex.dalitable.dalitable;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An interface with outputs: relays, dimmers, motors or fans, numbered on from their start
    /// offsets (output number = start + place on the interface). A DALI interface also reserves a
    /// block of RGB dimmer and tunable-white dimmer functions, starting at mRgbStart and mTcStart
    /// (-1 while none is reserved), one for each of its dimmers that drives such lamps.
    /// </summary>
    public class OutputInterface : Interface
    {
        /// <summary>
        /// Channels of the dimmer part of the TDS13610 and of its relay part (249) at the next
        /// address: the reader and writer of the project file handle eight of each.
        /// </summary>
        private const int TWIN_CHANNELS = 8;

        /// <summary>
        /// Devices on one DALI universe.
        /// </summary>
        private const int DALI_DEVICES_PER_UNIVERSE = 64;

        // Kinds of the fan interfaces: the ceiling fan controller TDS13522 and the fan coil
        // controller TDS13530. Their relays belong to the fan functions.
        private const int KIND_CEILING_FAN = 203;
        private const int KIND_FAN_COIL = 205;

        public int mRgbStart = -1;
        public int mTcStart = -1;

        /// <summary>
        /// The DALI devices of a DALI interface; null for other kinds.
        /// </summary>
        public DaliTable mDaliTable;

        /// <summary>
        /// An output interface as its "I" line gives it: name, kind, address and the first relay,
        /// dimmer, motor and fan number. The outputs follow from the "+" lines of the file; the
        /// two parts of the TDS13610 start with their eight channels, as the relay part is made
        /// by the reader itself.
        /// </summary>
        public OutputInterface(string name, int kind, BusAdres address, int relStart, int dimStart, int motStart, int fanStart)
            : base(kind)
        {
            Name = name;
            Address = address;
            mRelStart = relStart;
            mDimStart = dimStart;
            mMotStart = motStart;
            mFanStart = fanStart;
            switch (Kind)
            {
                case Interfaces.I31_DI4_DIG_OUT:
                    for (int i = 0; i < TWIN_CHANNELS; i++)
                        mRelays.Add(i, new TTRelay("", 0, 0, (byte)address.CentralUnit, (short)(relStart + i), 0));
                    break;
                case Interfaces.TWIN_DIMMER:
                    for (int i = 0; i < TWIN_CHANNELS; i++)
                        mDimmers.Add(i, new TTDimmer("", 0, 0, (byte)address.CentralUnit, (short)(dimStart + i), 0, false, 0));
                    break;
                case Interfaces.DALI_GATEWAY:
                    mDaliTable = new DaliTable(1, DALI_DEVICES_PER_UNIVERSE);
                    break;
                case Interfaces.DALI_4UNIVERSES:
                    mDaliTable = new DaliTable(4, DALI_DEVICES_PER_UNIVERSE);
                    break;
            }
        }

        public int mRelCount
        {
            get { return mRelays.Count; }
        }

        public int mDimCount
        {
            get { return mDimmers.Count; }
        }

        public int mMotCount
        {
            get { return mMotors.Count; }
        }

        /// <summary>
        /// Size of the block of RGB dimmer functions the interface reserves: one per dimmer that
        /// drives RGB lamps, at least one.
        /// </summary>
        public int mRgbCount
        {
            get { return Math.Max(1, CountDimmers(true)); }
        }

        /// <summary>
        /// Size of the block of tunable-white dimmer functions the interface reserves: one per
        /// dimmer that drives tunable-white lamps, at least one.
        /// </summary>
        public int mTcCount
        {
            get { return Math.Max(1, CountDimmers(false)); }
        }

        private int CountDimmers(bool rgb)
        {
            int count = 0;
            foreach (TTDimmer dimmer in mDimmers.Values)
            {
                if (rgb ? dimmer.SupportRgb : dimmer.SupportTunableWhite)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// The outputs it has, as the diagnostics pages list them: 13 relays and dimmers, 2
        /// relays, 3 dimmers, 4 motors, 0 none of these.
        /// </summary>
        public int GetGroup()
        {
            if (mRelays.Count > 0 && mDimmers.Count > 0)
                return 13;
            if (mRelays.Count > 0)
                return 2;
            if (mDimmers.Count > 0)
                return 3;
            if (mMotors.Count > 0)
                return 4;
            return 0;
        }

        /// <summary>
        /// The relays of the fan interfaces are switched by their fan functions; they are not
        /// listed as relays of their own.
        /// </summary>
        public bool IsSpecialRelayInterface()
        {
            int kind = GetKind();
            return kind == KIND_CEILING_FAN || kind == KIND_FAN_COIL;
        }

        /// <summary>
        /// The TDS product number of the interface as the interface catalogue gives it (the
        /// relay part 249 is the second part of the TDS13610); 0 for a kind without one.
        /// </summary>
        public int getTDS(DoipTable table)
        {
            switch (GetKind())
            {
                case 151: return 13500;
                case 248: return 13501;
                case 243: return 13502;
                case 152: return 13510;
                case 154: return 13512;
                case 203: return 13522;
                case 201: return 13524;
                case 202: return 13525;
                case 206: return 13526;
                case 205: return 13530;
                case 253: return 13603;
                case 251: return 13608;
                case 204: return 13609;
                case 249:
                case 250: return 13610;
                case 259: return 13611;
                case 242: return 13620;
                case 239: return 13621;
                case 157: return 13632;
                case 155: return 13634;
                case 158: return 13642;
                case 156: return 13644;
            }
            return 0;
        }

        /// <summary>
        /// A copy at another address that numbers its outputs on from the first free relay,
        /// dimmer, motor and fan numbers of the table; the fan functions and the reserved RGB and
        /// tunable-white blocks stay with the original.
        /// </summary>
        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            OutputInterface copy = (OutputInterface)base.CreateCopy(address, table);
            int[] starts = table.GetNextOLatch(GetKind(), address.CentralUnit);
            copy.mRelStart = starts[0];
            copy.mDimStart = starts[1];
            copy.mMotStart = starts[2];
            copy.mFanStart = starts[3];
            foreach (KeyValuePair<int, TTRelay> kvp in copy.mRelays)
            {
                kvp.Value.Centrale = (byte)address.CentralUnit;
                kvp.Value.Load = (short)(copy.mRelStart + kvp.Key);
            }
            foreach (KeyValuePair<int, TTDimmer> kvp in copy.mDimmers)
            {
                kvp.Value.Centrale = (byte)address.CentralUnit;
                kvp.Value.Load = (short)(copy.mDimStart + kvp.Key);
            }
            foreach (KeyValuePair<int, motors.TTMotor> kvp in copy.mMotors)
            {
                kvp.Value.Centrale = (byte)address.CentralUnit;
                kvp.Value.Load = (short)(copy.mMotStart + kvp.Key);
            }
            copy.mFans.Clear();
            copy.mRgbStart = -1;
            copy.mTcStart = -1;
            return copy;
        }
    }
}
