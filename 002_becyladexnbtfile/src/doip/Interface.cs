using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A module on the bus of a central unit: an input interface (buttons, sensor zones, audio
    /// zones) or an output interface (relays, dimmers, motors, fans). It is known by its kind and
    /// its bus address; the "I" line of the project file holds kind, name, address and the first
    /// number of each kind of device it carries (the start offsets).
    /// Interfaces that carry more than a project file line (screen tables, Modbus tables) write
    /// their data next to the project files and read it back (WriteInterfaceData,
    /// ReadInterfaceData).
    /// </summary>
    public abstract class Interface : NbtObject, ICloneable
    {
        /// <summary>
        /// GetIOType of a kind that is neither an input nor an output interface.
        /// </summary>
        public const int NONE = 0;
        public const int INPUT = 1;
        public const int OUTPUT = 2;

        /// <summary>
        /// Prefix of the interface data files in the project folder: interface&lt;address hash&gt;.xml.
        /// </summary>
        public const string INTERFACE_DATA_FILE_PREFIX = "interface";

        private readonly int mKind;

        public BusAdres Address { get; set; }
        /// <summary>
        /// Interface specific value, e.g. the brand of a Modbus HVAC interface or the number of
        /// extra addresses of a multi-address interface.
        /// </summary>
        public int Option { get; set; }

        // First relay, dimmer, motor, fan and input number of the interface.
        public int mRelStart;
        public int mDimStart;
        public int mMotStart;
        public int mFanStart;
        public int mInpStart;

        // First sensor zone, audio zone, audio source and other-device number of the interface;
        // -1 for the audio zones, sources and other devices while the interface keeps no range
        // of numbers for them (they then get their numbers one by one).
        public int SensStart { get; set; }
        public int AudZoneStart { get; set; }
        public int AudSourceStart { get; set; }
        public int OtherDeviceStart { get; set; }

        /// <summary>
        /// Number of sensor zones the interface has room for.
        /// </summary>
        public int mSensCount;

        /// <summary>
        /// Sensor zones of the interface: key of the sensor in DoipTable.Sensors (central &lt;&lt; 12 |
        /// number), value the input the sensor is on.
        /// </summary>
        public SortedList<int, int> Sensors = new SortedList<int, int>();

        /// <summary>
        /// Inputs of the interface by input number. A null value is an input that is used
        /// otherwise (a pulse counter input).
        /// </summary>
        protected SortedList<int, TTButton> mButtons = new SortedList<int, TTButton>();

        // Outputs of the interface by their number on the interface.
        public SortedList<int, TTRelay> mRelays = new SortedList<int, TTRelay>();
        public SortedList<int, TTDimmer> mDimmers = new SortedList<int, TTDimmer>();
        public SortedList<int, TTMotor> mMotors = new SortedList<int, TTMotor>();
        public SortedList<int, TTMultiSpeedFanBase> mFans = new SortedList<int, TTMultiSpeedFanBase>();

        protected Interface(int kind)
        {
            mKind = kind;
            Name = "";
            AudZoneStart = -1;
            AudSourceStart = -1;
            OtherDeviceStart = -1;
        }

        public Interfaces Kind
        {
            get { return (Interfaces)mKind; }
        }

        public int GetKind()
        {
            return mKind;
        }

        /// <summary>
        /// INPUT for the kinds of input interfaces, OUTPUT for those of relay, dimmer, motor, fan
        /// and fan coil interfaces, NONE for any other number. The interface catalogue groups
        /// (ProsoftClass.GetListGroup) decide: relays 11, motors 12 and dimmers 13 are outputs,
        /// the remote, air, audio and input groups inputs; 203 (ventilation) and 205 (fan coil)
        /// are outputs as well.
        /// </summary>
        public static int GetIOType(int kind)
        {
            switch (kind)
            {
                case 203:
                case 205:
                case (int)Interfaces.AURUS_FP:
                case (int)Interfaces.AURUS_MD:
                case (int)Interfaces.DALI_4UNIVERSES:
                case (int)Interfaces.DALI_GATEWAY:
                case (int)Interfaces.I31_DI4_DIG_OUT:
                case (int)Interfaces.OLED_DIMMER:
                case (int)Interfaces.TWIN_DIMMER:
                    return OUTPUT;
            }
            List<int> groups = ProsoftClass.GetListGroup(kind);
            if (groups.Contains(11) || groups.Contains(12) || groups.Contains(13))
                return OUTPUT;
            if (groups.Contains(1) || groups.Contains(2) || groups.Contains(4) || groups.Contains(8))
                return INPUT;
            if (Enum.IsDefined(typeof(Interfaces), kind))
                return INPUT;
            return NONE;
        }

        /// <summary>
        /// Puts the button on input index, replacing the one there.
        /// </summary>
        public virtual void AddInput(int index, TTButton button)
        {
            mButtons[index] = button;
        }

        /// <summary>
        /// A copy that shares no list, button, output or address with this interface.
        /// </summary>
        public virtual object Clone()
        {
            Interface clone = (Interface)MemberwiseClone();
            if (Address != null)
                clone.Address = (BusAdres)Address.Clone();
            clone.Sensors = new SortedList<int, int>(Sensors);
            clone.mButtons = new SortedList<int, TTButton>();
            foreach (KeyValuePair<int, TTButton> kvp in mButtons)
                clone.mButtons.Add(kvp.Key, kvp.Value == null ? null : kvp.Value.Clone());
            clone.mRelays = new SortedList<int, TTRelay>();
            foreach (KeyValuePair<int, TTRelay> kvp in mRelays)
                clone.mRelays.Add(kvp.Key, (TTRelay)kvp.Value.Clone());
            clone.mDimmers = new SortedList<int, TTDimmer>();
            foreach (KeyValuePair<int, TTDimmer> kvp in mDimmers)
                clone.mDimmers.Add(kvp.Key, (TTDimmer)kvp.Value.Clone());
            clone.mMotors = new SortedList<int, TTMotor>();
            foreach (KeyValuePair<int, TTMotor> kvp in mMotors)
                clone.mMotors.Add(kvp.Key, (TTMotor)kvp.Value.Clone());
            clone.mFans = new SortedList<int, TTMultiSpeedFanBase>();
            foreach (KeyValuePair<int, TTMultiSpeedFanBase> kvp in mFans)
                clone.mFans.Add(kvp.Key, (TTMultiSpeedFanBase)kvp.Value.Clone());
            return clone;
        }

        /// <summary>
        /// A copy of this interface at another address; the table is not changed.
        /// </summary>
        public virtual Interface CreateCopy(BusAdres address, DoipTable table)
        {
            Interface copy = (Interface)Clone();
            copy.Address = address;
            return copy;
        }

        #region interface data

        /// <summary>
        /// Writes the data of the interface that the project file lines do not hold: with
        /// GuiWriteLocation.Ini (project) the XML of GetInterfaceDataXML as
        /// interface&lt;address hash&gt;.xml in folder, with GuiWriteLocation.Micros (transmit) the
        /// bytes of GetInterfaceDataBinary as download\interface&lt;address hash&gt;.bin. Interfaces
        /// without such data write nothing. False when the data could not be made.
        /// </summary>
        public bool WriteInterfaceData(IDoipTableManager tableManager, int writeAction, string folder)
        {
            try
            {
                if (writeAction == (int)GuiWriteLocation.Ini)
                {
                    PrepareInterfaceForBinaryOrXML(tableManager);
                    IXMLWritable data = GetInterfaceDataXML();
                    if (data == null)
                        return true;
                    XmlTextWriter writer = new XmlTextWriter(Path.Combine(folder, INTERFACE_DATA_FILE_PREFIX + Address.GetHashCode() + ".xml"), null);
                    try
                    {
                        data.WriteToXml(writer);
                    }
                    finally
                    {
                        writer.Close();
                    }
                }
                else if (writeAction == (int)GuiWriteLocation.Micros)
                {
                    PrepareInterfaceForBinaryOrXML(tableManager);
                    List<byte> data = GetInterfaceDataBinary(tableManager.DoipTable);
                    if (data == null)
                        return true;
                    string download = Path.Combine(folder, "download");
                    Directory.CreateDirectory(download);
                    File.WriteAllBytes(Path.Combine(download, INTERFACE_DATA_FILE_PREFIX + Address.GetHashCode() + ".bin"), data.ToArray());
                }
            }
            catch (TTException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the interface data that WriteInterfaceData wrote as XML.
        /// </summary>
        public virtual void ReadInterfaceData(string filename)
        {
            XmlDocument document = new XmlDocument();
            document.Load(filename);
            ReadInterfaceData(document.DocumentElement);
        }

        /// <summary>
        /// Brings the interface data up to date with the table before it is written.
        /// </summary>
        protected virtual void PrepareInterfaceForBinaryOrXML(IDoipTableManager tableManager)
        {
        }

        /// <summary>
        /// The interface data for the project; null when the interface has none.
        /// </summary>
        protected virtual IXMLWritable GetInterfaceDataXML()
        {
            return null;
        }

        /// <summary>
        /// The interface data for the central unit; null when the interface has none.
        /// </summary>
        protected virtual List<byte> GetInterfaceDataBinary(DoipTable table)
        {
            return null;
        }

        /// <summary>
        /// Takes the interface data from the XML node GetInterfaceDataXML wrote; an interface
        /// without such data has no node to read.
        /// </summary>
        protected virtual void ReadInterfaceData(XmlNode node)
        {
            throw new TTException("Interface " + Name + " has no interface data");
        }

        #endregion
    }
}
