using System.Collections.Generic;
using System.Linq;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.users;
using NBTTABLE;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The installation being edited: its central units, their interfaces and the devices and
    /// functions on them, the rooms, the GUIs and the global settings. It resolves a function
    /// address (central unit, function, number) to its device and to the text that names it, and
    /// hands out the free numbers and bus addresses for new devices and interfaces.
    /// Functions that belong to no central unit (moods, timed and trans functions, flags, ...)
    /// keep central unit 0 in their address and are keyed by their number; the others are keyed
    /// by a key that packs their central unit (sensors central &lt;&lt; 12 | number, audio zones
    /// and sources, the colour and light functions, motor functions central &lt;&lt; 16 | number).
    /// </summary>
    public partial class DoipTable
    {
        // Types of a central unit (CentralUnit.Type); the system of a table (mSystem) is the type
        // of its central units: 3 MICROS, 5 NANOS, 6 PICOS.
        public const int TYPE_MICROS = 3;
        public const int TYPE_MICROS_4MB = 4;
        public const int TYPE_MICROS_PLUS = 5;
        public const int TYPE_PICOS = 6;

        /// <summary>
        /// Number of the central unit a new table starts with.
        /// </summary>
        private const byte FIRST_CENTRAL_UNIT = 1;

        public int mSystem;

        /// <summary>
        /// The central unit type and autobus of a project converted from the older MICROS
        /// formats; 0 for a project made as it is.
        /// </summary>
        public int mOldCentral;
        public int mOldCentralBus;

        // Settings of the older binary formats, taken over as they are.
        public int baudrate;
        public int taal;
        public int res1;
        public int res2;
        public int res3;
        public int active;
        public int type;
        /// <summary>
        /// Addresses of the Servus panels in the older binary format.
        /// </summary>
        public List<byte> SrvAdr = new List<byte>();

        /// <summary>
        /// Central units by their number.
        /// </summary>
        public SortedList<int, CentralUnit> Centrales = new SortedList<int, CentralUnit>();

        /// <summary>
        /// Interfaces by the hash code of their bus address.
        /// </summary>
        public TTSortedList<int, InputInterface> InputInterfaces = new TTSortedList<int, InputInterface>();
        public TTSortedList<int, OutputInterface> ointerfaces = new TTSortedList<int, OutputInterface>();

        /// <summary>
        /// Sensor zones by TTSensor.GetHashCode (central &lt;&lt; 12 | number).
        /// </summary>
        public TTDeviceList<int, TTSensor> Sensors = new TTDeviceList<int, TTSensor>();

        // Audio zones, sources and other AV devices by their lookup key (central &lt;&lt; 24 |
        // function &lt;&lt; 16 | number).
        public TTDeviceList<int, TTAudioZone> audiozones = new TTDeviceList<int, TTAudioZone>();
        public TTDeviceList<int, TTAudioSource> Audsources = new TTDeviceList<int, TTAudioSource>();
        public TTDeviceList<int, TTOtherDevice> otherdevices = new TTDeviceList<int, TTOtherDevice>();

        // Functions by their number.
        public TTDeviceList<int, TTTransFnc> transfncs = new TTDeviceList<int, TTTransFnc>();
        public TTDeviceList<int, TTTimedFnc> timedfncs = new TTDeviceList<int, TTTimedFnc>();
        public TTDeviceList<int, TTIfElseFnc> ifelsefncs = new TTDeviceList<int, TTIfElseFnc>();
        public TTDeviceList<int, TTFanFnc> fanfncs = new TTDeviceList<int, TTFanFnc>();
        public TTDeviceList<int, TTLocalMood> localmoods = new TTDeviceList<int, TTLocalMood>();
        public TTDeviceList<int, TTLocalMood> timedlmoods = new TTDeviceList<int, TTLocalMood>();
        public TTDeviceList<int, TTLocalMood> stepfuncties = new TTDeviceList<int, TTLocalMood>();
        public TTDeviceList<int, TTGeneralMood> generalmoods = new TTDeviceList<int, TTGeneralMood>();
        public TTDeviceList<int, TTCondition> conditions = new TTDeviceList<int, TTCondition>();
        public TTDeviceList<int, TTMessage> messages = new TTDeviceList<int, TTMessage>();
        public TTDeviceList<int, TTProcesFnc> procesfncs = new TTDeviceList<int, TTProcesFnc>();
        public TTDeviceList<int, TTFlag> flags = new TTDeviceList<int, TTFlag>();
        public TTDeviceList<int, TTMotionDetector> motionDetectors = new TTDeviceList<int, TTMotionDetector>();
        public TTDeviceList<int, TTCalculation> calculations = new TTDeviceList<int, TTCalculation>();
        public TTDeviceList<int, TTVentilation> ventfncs = new TTDeviceList<int, TTVentilation>();
        public TTDeviceList<int, TTFanCoil> fanCoilFunctions = new TTDeviceList<int, TTFanCoil>();
        /// <summary>
        /// Dimmer groups, keyed by the number of the dimmable local mood they belong to.
        /// </summary>
        public TTDeviceList<int, TTDimGroup> dimmerGroups = new TTDeviceList<int, TTDimGroup>();
        /// <summary>
        /// Video door phones and IP cameras by their number.
        /// </summary>
        public TTDeviceList<int, TTVideoDoorPhone> videoDoorPhones = new TTDeviceList<int, TTVideoDoorPhone>();

        /// <summary>
        /// Motor functions by central &lt;&lt; 16 | number.
        /// </summary>
        public TTDeviceList<int, TTMotorFnc> motorfncs = new TTDeviceList<int, TTMotorFnc>();

        // The colour, tunable-white, constant light and day light curve functions by their hash
        // code (GenerateLookUpKey of central and number).
        public TTDeviceList<int, TTRGBDimmerBase> rgbDimmers = new TTDeviceList<int, TTRGBDimmerBase>();
        public TTDeviceList<int, TTCDimmerBase> tcDimmers = new TTDeviceList<int, TTCDimmerBase>();
        public TTDeviceList<int, TTCLCFunction> clcFunctions = new TTDeviceList<int, TTCLCFunction>();
        public TTDeviceList<int, TTDaylightSinusCurveFunction> daylightCurves = new TTDeviceList<int, TTDaylightSinusCurveFunction>();

        /// <summary>
        /// Names of the security zones of the alarm interfaces, by zone number.
        /// </summary>
        public ObjectList<int, SecZone> seczones = new ObjectList<int, SecZone>();

        /// <summary>
        /// Rooms by their number; room 0 is the placeholder room.
        /// </summary>
        public TTSortedList<int, Room> rooms = new TTSortedList<int, Room>();

        /// <summary>
        /// The Servus panel pages by the address hash of their interface.
        /// </summary>
        public SortedList<int, Servus> servussen = new SortedList<int, Servus>();

        // The TV and radio presets and the door cameras of the older formats.
        public Tuner tvs = new Tuner();
        public Tuner radios = new Tuner();
        public Camera cameras = new Camera();

        /// <summary>
        /// Clock lines by the hash code of their address (function 69).
        /// </summary>
        public SortedList<int, TTClockLine> clocks = new SortedList<int, TTClockLine>();
        public List<TTCard> cards = new List<TTCard>();

        /// <summary>
        /// The GUIs of the installation by their index.
        /// </summary>
        public SortedList<int, DoipGuiTable> guis = new SortedList<int, DoipGuiTable>();
        public List<GuiLicense> guilics = new List<GuiLicense>();
        public List<TTLicense> licenties = new List<TTLicense>();

        public UserTable users = new UserTable();
        public MitsubishiSpeedTable mitsubishiSpeeds = new MitsubishiSpeedTable();
        public EnergyManagement mEnergyManagement = new EnergyManagement();
        public NbtMetaData NbtMetaData = new NbtMetaData();

        public TTGlobalVar GlbVar = new TTGlobalVar();

        /// <summary>
        /// A table of the system with its first central unit (A) of that type; the readers clear
        /// the central units and put those of the file in their place.
        /// </summary>
        public DoipTable(int system)
        {
            mSystem = system;
            Centrales.Add(FIRST_CENTRAL_UNIT, new CentralUnit(FIRST_CENTRAL_UNIT, system, "Central unit " + CentralUnit.GetCentralUnitName(FIRST_CENTRAL_UNIT)));
        }

        /// <summary>
        /// Makes the table a new project: the placeholder room 0 and the default heating and
        /// cooling types.
        /// </summary>
        public void InitTabel()
        {
            CheckTable();
        }

        /// <summary>
        /// Brings a table that was read or converted to a usable state: the placeholder room 0
        /// (devices without a room), the default heating and cooling types where the file gave
        /// none, the display entries of the interfaces to the zones the table has, and the
        /// dimmer groups of the dimmable local moods.
        /// </summary>
        public void CheckTable()
        {
            if (!rooms.ContainsKey(0))
                rooms.Add(0, new Room("", 0, new int[5]));
            rooms[0].IsDummyRoom = true;
            if (GlbVar.verwarming == null)
                GlbVar.verwarming = new HeatingSystemTypeService().GetHeatingSystemTypes().First(x => x.IsDefault);
            if (GlbVar.koeling == null)
                GlbVar.koeling = new CoolingSystemTypeService().GetCoolingSystemTypes().First(x => x.IsDefault);
            foreach (InputInterface inputInterface in InputInterfaces.Values)
                inputInterface.CheckDisplayInfo(this);
            foreach (KeyValuePair<int, TTLocalMood> kvp in localmoods)
            {
                if (kvp.Value.Dimmable && !dimmerGroups.ContainsKey(kvp.Key))
                    UpdateDimmableGroup(kvp.Key);
            }
        }

        /// <summary>
        /// Adds the GUI under the next free index.
        /// </summary>
        public void AddGUI(DoipGuiTable gui)
        {
            int index = 0;
            while (guis.ContainsKey(index))
                index++;
            guis.Add(index, gui);
        }

        /// <summary>
        /// True when a licence of the type ("TDS" + product number) is registered for the central
        /// unit with this serial number.
        /// </summary>
        public bool CheckLicense(string centralUnitSerial, string licenseType)
        {
            return licenties.Any(l => l.getType() == licenseType && l.getCentraleSn() == centralUnitSerial);
        }

        /// <summary>
        /// True when the project is tied to no real central unit: none has a serial number.
        /// Screens of such a project show the sensor charts as a demonstration.
        /// </summary>
        public bool GetDemo()
        {
            return Centrales.Values.All(c => c.GetSerialNumberAsInt() == 0);
        }

        /// <summary>
        /// The cloud services the installation needs: the camera access through the cloud for
        /// video door phones and cameras that have a cloud access port.
        /// </summary>
        public IEnumerable<TTServiceSubScription> RequiredServiceSubScriptions
        {
            get
            {
                List<TTServiceSubScription> services = new List<TTServiceSubScription>();
                if (videoDoorPhones.Values.Any(v => v.CloudPort != ""))
                    services.Add(new TTServiceSubScription(CLOUD_CAMERA_SERVICE));
                return services;
            }
        }

        /// <summary>
        /// Name of the cloud service that relays the cameras (video door phones with a cloud
        /// access port).
        /// </summary>
        private const string CLOUD_CAMERA_SERVICE = "CameraAccess";

        /// <summary>
        /// The technical messages: data link outputs (message type DataLinkOutput), which the
        /// installation sends out itself instead of showing them on interfaces.
        /// </summary>
        public IEnumerable<KeyValuePair<int, TTMessage>> GetTechnicalMessages()
        {
            return messages.Where(kvp => kvp.Value.mMessageType == (byte)be.cyladex.nbtbase.constants.MessageType.DataLinkOutput);
        }

        /// <summary>
        /// Numbers the clock lines from 1 in the order of the list, as the clock file numbers
        /// them, and keys them by their new address.
        /// </summary>
        public void RecalculateClocks()
        {
            List<TTClockLine> lines = new List<TTClockLine>(clocks.Values);
            clocks.Clear();
            short nr = 1;
            foreach (TTClockLine line in lines)
            {
                line.Load = nr++;
                clocks.Add(line.mAdres.GetHashCode(), line);
            }
        }
    }
}
