using System;
using System.Collections.Generic;
using System.IO;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.irtable.irtable.serialtype
{
    /// <summary>
    /// A device type of the IR database: how its codes reach the device (carrier, protocol,
    /// RS232 or IP settings) and its codes, each a chain of parts for one zone, source or other
    /// device. The carrier is kept in the protocol text for IR ("IR" for the IR cookie, "IR36" and
    /// "IR455" for the TDS14042 flashers), so the SETUP line of the IR database carries it; RS232
    /// types use "ASCII" or "HEX", IP types "IPASCII", "IPHEX" or "DEDICATED" (a driver of the
    /// central unit).
    /// </summary>
    public abstract class SerialType : ICloneable
    {
        /// <summary>
        /// Name of the IP port property, for data binding.
        /// </summary>
        public const string IPPORTNR_PROPERTY = "IPPortNr";

        private const string PROTOCOL_ASCII = "ASCII";
        private const string PROTOCOL_HEX = "HEX";
        private const string PROTOCOL_IPASCII = "IPASCII";
        private const string PROTOCOL_IPHEX = "IPHEX";
        private const string PROTOCOL_DEDICATED = "DEDICATED";
        private const string PROTOCOL_IR = "IR";
        private const string PROTOCOL_IR36 = "IR36";
        private const string PROTOCOL_IR455 = "IR455";

        /// <summary>
        /// Communication type of an IR type in the SETUP line (the others are 0 for IP and 4).
        /// </summary>
        private const byte COMMUNICATION_IR = 5;

        public string mName;
        public string mProtocolAsString;
        public string mComments = "";
        /// <summary>
        /// The type comes from the Cyladex database, not from the user.
        /// </summary>
        public bool mCyladex;
        public byte mBaudRate;
        public byte mResendCycles;
        public byte mRecByteStart;
        public byte mRecByteStop;
        public DedicatedDriver mDriver;
        public byte mOption;

        public List<SerialCode> mSerialCodes = new List<SerialCode>();
        /// <summary>
        /// The messages the device sends back (feedback codes, direction "RCV").
        /// </summary>
        public List<SerialCode> mRcvCodes = new List<SerialCode>();

        protected byte mQueryCount;
        private CarrierType mCarrierType;

        protected SerialType(string name, CarrierType type)
        {
            mName = name;
            CarrierType = type;
        }

        /// <summary>
        /// An RS232 or IR type as its SETUP line gives it. serial is the communication type (5 for
        /// IR), used when the protocol text does not tell the carrier; recmess is the number of
        /// receive codes, which the receive codes read after it make up.
        /// </summary>
        protected SerialType(string name, string protocolAsString, byte serial, byte baud, byte resend, byte query,
            byte recmess, bool cyladex, byte recStart, byte recStop)
        {
            mName = name;
            mProtocolAsString = protocolAsString;
            mCarrierType = GetCarrierForProtocol(protocolAsString, serial);
            mBaudRate = baud;
            mResendCycles = resend;
            mQueryCount = query;
            mCyladex = cyladex;
            mRecByteStart = recStart;
            mRecByteStop = recStop;
        }

        /// <summary>
        /// An IP type as its SETUP line gives it; rcvcodecnt is the number of receive codes, which
        /// the receive codes read after it make up.
        /// </summary>
        protected SerialType(string name, string protocolAsString, string portNr, byte driver, byte option, byte querycnt,
            byte rcvcodecnt, bool cyladex, byte[] recStart, byte[] recStop)
        {
            mName = name;
            mProtocolAsString = protocolAsString;
            mCarrierType = CarrierType.IP;
            IPPortNr = portNr == "" ? 0 : int.Parse(portNr);
            mDriver = (DedicatedDriver)driver;
            mOption = option;
            mQueryCount = querycnt;
            mCyladex = cyladex;
            mRecByteStart = recStart.Length > 0 ? recStart[0] : (byte)0;
            mRecByteStop = recStop.Length > 0 ? recStop[0] : (byte)0;
        }

        public int IPPortNr { get; set; }

        /// <summary>
        /// Setting an IR carrier also sets the protocol text that stands for it.
        /// </summary>
        public CarrierType CarrierType
        {
            get { return mCarrierType; }
            set
            {
                mCarrierType = value;
                mProtocolAsString = GetProtocolForCarrier(value, mProtocolAsString);
            }
        }

        /// <summary>
        /// The output the codes are made for: a TDS14042 flasher for the 36 and 455 kHz carriers,
        /// the IR cookie for IR, and the TDS14042 serial port for RS232 and IP codes.
        /// </summary>
        public SerialOutputType SerialOutputType
        {
            get
            {
                if (mCarrierType == CarrierType.IR)
                    return SerialOutputType.TDS14065;
                return SerialOutputType.TDS14042;
            }
        }

        public abstract SerialFunctionType SerialFunctionType { get; }

        public bool IsHexProtocol
        {
            get { return mProtocolAsString == PROTOCOL_HEX || mProtocolAsString == PROTOCOL_IPHEX; }
        }

        public bool IsAsciiProtocol
        {
            get { return mProtocolAsString == PROTOCOL_ASCII || mProtocolAsString == PROTOCOL_IPASCII; }
        }

        /// <summary>
        /// RS232 and IP codes are typed (text or hex); IR codes are recorded.
        /// </summary>
        public bool UsesHumanEditableCodes
        {
            get { return mCarrierType == CarrierType.RS232 || mCarrierType == CarrierType.IP; }
        }

        public bool IsNuvoPX
        {
            get { return mDriver == DedicatedDriver.NUVO_PX; }
        }

        public bool IsDenonHeos
        {
            get { return mDriver == DedicatedDriver.DENON_HEOS; }
        }

        public bool IsSonos
        {
            get { return mDriver == DedicatedDriver.SONOS; }
        }

        public int GetQueryCount()
        {
            return mQueryCount;
        }

        public int GetSerialRcvCodesCount()
        {
            return mRcvCodes.Count;
        }

        /// <summary>
        /// Only RS232 and IP devices answer, so only they have feedback (receive) codes.
        /// </summary>
        public bool SupportsFeedBackCodes()
        {
            return UsesHumanEditableCodes;
        }

        /// <summary>
        /// Codes of chained parts and waits are sent by the flashers, the IR cookie and the RS232
        /// port; an IP device gets one command per code.
        /// </summary>
        public bool SupportsCoupledCodes()
        {
            return mCarrierType != CarrierType.IP;
        }

        /// <summary>
        /// The code with this name for zone, source or device nr (nr counts from 0 when
        /// zeroBased), or null.
        /// </summary>
        public SerialCode GetSerialCode(string name, int nr, bool zeroBased)
        {
            int number = zeroBased ? nr + 1 : nr;
            foreach (SerialCode code in mSerialCodes)
            {
                if (code.mName == name && code.mZoneSourceNr == number)
                    return code;
            }
            return null;
        }

        /// <summary>
        /// Part partNr of the code with this name for zone/source nr of this device type, or null
        /// when there is no such code.
        /// </summary>
        /// <exception cref="be.cyladex.irtable.Exceptions.NoSuchCodePartException">The code has no such part.</exception>
        public SerialCodePart GetSerialCodePart(string code, int nr, int partNr, string devType)
        {
            foreach (SerialCode serialCode in mSerialCodes)
            {
                if (serialCode.mName == code && serialCode.mZoneSourceNr == nr && serialCode.mDevType == devType)
                    return serialCode.GetCodeForNr(partNr);
            }
            return null;
        }

        /// <summary>
        /// Adds an empty code (no parts) for zone/source number zoneNr ("" for none).
        /// </summary>
        public SerialCode AddSerialCode(string name, string devType, string zoneNr)
        {
            SerialCode code = new SerialCode(name, devType, ParseNumber(zoneNr));
            mSerialCodes.Add(code);
            return code;
        }

        public void ClearCodes()
        {
            mSerialCodes.Clear();
        }

        /// <summary>
        /// The code an action of the other device of this type sends, or null: a type without
        /// other devices has none.
        /// </summary>
        public virtual SerialCode GetOtherCodeForAction(Actions prosoftaction)
        {
            return null;
        }

        public abstract object Clone();

        /// <summary>
        /// Copies every setting, the comments and a copy of every code into clone.
        /// </summary>
        protected void AddPropertiesToClone(SerialType clone)
        {
            clone.mName = mName;
            clone.mCarrierType = mCarrierType;
            clone.mProtocolAsString = mProtocolAsString;
            clone.mComments = mComments;
            clone.mCyladex = mCyladex;
            clone.mBaudRate = mBaudRate;
            clone.mResendCycles = mResendCycles;
            clone.mRecByteStart = mRecByteStart;
            clone.mRecByteStop = mRecByteStop;
            clone.mDriver = mDriver;
            clone.mOption = mOption;
            clone.IPPortNr = IPPortNr;
            clone.mQueryCount = mQueryCount;
            clone.mSerialCodes.Clear();
            foreach (SerialCode code in mSerialCodes)
                clone.mSerialCodes.Add(code.Clone());
            clone.mRcvCodes.Clear();
            foreach (SerialCode code in mRcvCodes)
                clone.mRcvCodes.Add(code.Clone());
        }

        /// <summary>
        /// Same kind of type with the same name, settings, comments and codes (whether it comes
        /// from the Cyladex database does not count).
        /// </summary>
        public override bool Equals(object obj)
        {
            SerialType other = obj as SerialType;
            if (other == null || other.GetType() != GetType())
                return false;
            if (mName != other.mName || mProtocolAsString != other.mProtocolAsString || mCarrierType != other.mCarrierType
                || mComments != other.mComments || mBaudRate != other.mBaudRate || mResendCycles != other.mResendCycles
                || mRecByteStart != other.mRecByteStart || mRecByteStop != other.mRecByteStop || mDriver != other.mDriver
                || mOption != other.mOption || IPPortNr != other.IPPortNr || mQueryCount != other.mQueryCount)
                return false;
            return SameCodes(mSerialCodes, other.mSerialCodes) && SameCodes(mRcvCodes, other.mRcvCodes);
        }

        private static bool SameCodes(List<SerialCode> codes, List<SerialCode> otherCodes)
        {
            if (codes.Count != otherCodes.Count)
                return false;
            for (int i = 0; i < codes.Count; i++)
            {
                if (!codes[i].Equals(otherCodes[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the code its display name; true when the name changed.
        /// </summary>
        public virtual bool SetDisplayNameForCode(SerialCode code, string displayName)
        {
            bool changed = code.DispName != displayName;
            code.SetDisplayName(displayName);
            return changed;
        }

        public virtual string GetDefaultDisplayNameForCode(SerialCode code)
        {
            return code.mName;
        }

        /// <summary>
        /// The codes the type offers, one collection per zone, source or device.
        /// </summary>
        public abstract List<CodeCollection> GetCodeCollectionList();

        /// <summary>
        /// Codes for a zone, source or device number the type no longer has; they are not saved.
        /// A type without such numbers has none.
        /// </summary>
        protected virtual List<SerialCode> GetCodesToDelete()
        {
            return new List<SerialCode>();
        }

        /// <summary>
        /// The send codes that are saved: all but those GetCodesToDelete lists.
        /// </summary>
        internal List<SerialCode> GetCodesToSave()
        {
            List<SerialCode> toDelete = GetCodesToDelete();
            return mSerialCodes.FindAll(code => !toDelete.Contains(code));
        }

        /// <summary>
        /// The description lines of what this kind of type has, for the dialogs that show a type.
        /// </summary>
        public IEnumerable<string> GetDescriptionLines()
        {
            return GetTypeSpecificDescriptionLines();
        }

        /// <summary>
        /// Description lines of what this kind of type has (counts, source control); a type with
        /// nothing of its own gives none.
        /// </summary>
        protected virtual IEnumerable<string> GetTypeSpecificDescriptionLines()
        {
            return new List<string>();
        }

        /// <summary>
        /// Adds a part of an IR code read from the IR database: to the code with this name, device
        /// type and number, which is made when it does not exist yet.
        /// </summary>
        internal virtual SerialCode AddIRCode(SerialOutputType outputType, string name, string dispname, string device,
            string direction, string devNr, byte[] bytes, string volgnr)
        {
            SerialCode code = FindOrAddCode(mSerialCodes, name, dispname, device, devNr);
            code.AddPart(new SerialCodePart(outputType, direction, int.Parse(volgnr), bytes), false);
            return code;
        }

        /// <summary>
        /// Adds a part of an RS232 or IP code read from the IR database: receive parts ("RCV") to
        /// the receive codes, the others to the send codes. The part takes the first lengte bytes.
        /// </summary>
        internal virtual void AddRS232Code(string name, string dispname, string DeviceType, string direction,
            string volgNr, string znNr, string dataencoding, string p1, string p2, string p3, string p4, string p5,
            string lengte, byte[] Codebytes)
        {
            List<SerialCode> codes = direction == SerialCodePart.DIRECTION_RECEIVE ? mRcvCodes : mSerialCodes;
            SerialCode code = FindOrAddCode(codes, name, dispname, DeviceType, znNr);
            byte[] partBytes = new byte[int.Parse(lengte)];
            Array.Copy(Codebytes, partBytes, partBytes.Length);
            SerialCodePart part = new SerialCodePart(SerialOutputType, direction, int.Parse(volgNr), partBytes);
            part.DataEncoding = dataencoding;
            part.Parameters[0] = p1;
            part.Parameters[1] = p2;
            part.Parameters[2] = p3;
            part.Parameters[3] = p4;
            part.Parameters[4] = p5;
            code.AddPart(part, false);
        }

        private static SerialCode FindOrAddCode(List<SerialCode> codes, string name, string dispname, string devType, string nr)
        {
            int number = ParseNumber(nr);
            SerialCode code = codes.Find(c => c.mName == name && c.mDevType == devType && c.mZoneSourceNr == number);
            if (code == null)
            {
                code = new SerialCode(name, devType, number);
                code.SetDisplayName(dispname);
                codes.Add(code);
            }
            return code;
        }

        private static int ParseNumber(string nr)
        {
            return nr == "" ? 0 : int.Parse(nr);
        }

        /// <summary>
        /// Writes the SETUP line of this type to the IR database.
        /// </summary>
        public abstract void WriteSetup(StreamWriter w, string brandName, string typeName);

        private static string GetProtocolForCarrier(CarrierType carrier, string protocol)
        {
            switch (carrier)
            {
                case CarrierType.RS232:
                    if (protocol == PROTOCOL_ASCII || protocol == PROTOCOL_HEX)
                        return protocol;
                    return PROTOCOL_ASCII;
                case CarrierType.IP:
                    if (protocol == PROTOCOL_IPASCII || protocol == PROTOCOL_IPHEX || protocol == PROTOCOL_DEDICATED)
                        return protocol;
                    return PROTOCOL_IPASCII;
                case CarrierType.KHZ_36:
                    return PROTOCOL_IR36;
                case CarrierType.IR_455_TDS14042:
                    return PROTOCOL_IR455;
                default:
                    return PROTOCOL_IR;
            }
        }

        private static CarrierType GetCarrierForProtocol(string protocol, byte serial)
        {
            switch (protocol)
            {
                case PROTOCOL_IR:
                    return CarrierType.IR;
                case PROTOCOL_IR36:
                    return CarrierType.KHZ_36;
                case PROTOCOL_IR455:
                    return CarrierType.IR_455_TDS14042;
                case PROTOCOL_ASCII:
                case PROTOCOL_HEX:
                    return CarrierType.RS232;
                default:
                    return serial == COMMUNICATION_IR ? CarrierType.IR : CarrierType.RS232;
            }
        }
    }
}
