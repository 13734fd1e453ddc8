/*
 * Collects one installation as public keyed collections and plain settings, and makes sure none of
 * them is null. The constructor stores the system number and then calls InitNonSerialized. A
 * deserialized table goes through the same routine, so both end up with every collection present,
 * mIPaddress not null and central unit 1 in centrales. The class is marked Serializable, so its
 * public fields take part in binary serialization, and renaming or retyping one changes what
 * stored data maps onto.
 */
using System;
using System.Collections.Generic;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// The whole installation in the older file model, as the MICROS and MICROS+ files hold it
    /// (the raw binary layout and the serialized tables); nbtLezer converts it into a DoipTable.
    /// Those systems have one central unit, central unit 1.
    /// </summary>
    [Serializable]
    public class Tables
    {
        /// <summary>
        /// mSystem is set from the constructor argument before InitNonSerialized runs, and that
        /// routine never changes it, so a deserialized table keeps its stored value.
        /// </summary>
        public int mSystem;

        /// <summary>
        /// Every collection is created empty by its field initializer. Binary deserialization does
        /// not run field initializers, which is why InitNonSerialized repeats each one behind a
        /// null check.
        /// </summary>
        public ObjectList<int, IInterface> iinterfaces = new ObjectList<int, IInterface>();
        public ObjectList<int, OInterface> ointerfaces = new ObjectList<int, OInterface>();
        public ObjectList<int, AudioZone> audiozones = new ObjectList<int, AudioZone>();
        public ObjectList<int, Sensor> sensors = new ObjectList<int, Sensor>();

        public ObjectList<int, TransFnc> transfncs = new ObjectList<int, TransFnc>();
        public ObjectList<int, TimedFnc> timedfncs = new ObjectList<int, TimedFnc>();
        public ObjectList<int, IfElseFnc> ifelsefncs = new ObjectList<int, IfElseFnc>();
        public ObjectList<int, FanFnc> fanfncs = new ObjectList<int, FanFnc>();
        public ObjectList<int, MotorFnc> motorfncs = new ObjectList<int, MotorFnc>();
        /// <summary>
        /// localmoods and timedlmoods hold the same element type, LocalMood, in two separate lists,
        /// so the list an entry sits in is what tells the two kinds apart.
        /// </summary>
        public FunctionList<int, LocalMood> localmoods = new FunctionList<int, LocalMood>();
        public FunctionList<int, LocalMood> timedlmoods = new FunctionList<int, LocalMood>();
        public FunctionList<int, GeneralMood> generalmoods = new FunctionList<int, GeneralMood>();
        public ObjectList<int, Condition> conditions = new ObjectList<int, Condition>();
        public ObjectList<int, Message> messages = new ObjectList<int, Message>();
        public ObjectList<int, ProcesFnc> procesfncs = new ObjectList<int, ProcesFnc>();
        public FunctionList<int, Flag> flags = new FunctionList<int, Flag>();
        public ObjectList<int, RGBDimmer> rgbDimmers = new ObjectList<int, RGBDimmer>();

        public ObjectList<int, SecZone> seczones = new ObjectList<int, SecZone>();
        public ObjectList<int, Room> rooms = new ObjectList<int, Room>();

        /// <summary>
        /// Servus panels by the number of their interface; SrvAdr holds the Servus address of
        /// every interface.
        /// </summary>
        public SortedList<int, Servus> servussen = new SortedList<int, Servus>();
        public List<byte> SrvAdr = new List<byte>();
        /// <summary>
        /// tvs and radios are two separate Tuner objects rather than one shared list, and each one
        /// is replaced only when it is null.
        /// </summary>
        public Tuner tvs = new Tuner();
        public Tuner radios = new Tuner();
        public Camera cameras = new Camera();

        public List<GuiTable> guis = new List<GuiTable>();
        public List<GuiLicense> guilics = new List<GuiLicense>();
        public SortedList<int, Clock> clocks = new SortedList<int, Clock>();
        public List<Card> cards = new List<Card>();
        public SortedList<int, Centrale> centrales = new SortedList<int, Centrale>();

        public GlbVar glbVar = new GlbVar();

        // The connection of central unit 1 (port 55955, as a new central unit has it).
        public string mIPaddress = "";
        /// <summary>
        /// InitNonSerialized does not touch mPortNr, so only its field initializer supplies the
        /// 55955.
        /// </summary>
        public int mPortNr = 55955;

        /// <summary>
        /// The int settings start at 0 and are not touched by InitNonSerialized. Of the string
        /// fields, only mIPaddress is reset from null there; initstr, telnr and callbacknr keep
        /// whatever deserialization gives them.
        /// </summary>
        public int baudrate;
        public int taal;
        public int res1;
        public int res2;
        public int res3;
        public int active;
        public int type;
        public string initstr = "";
        public string telnr = "";
        public string callbacknr = "";

        public Tables(int system)
        {
            // The lists already exist from their initializers, so on a new table InitNonSerialized
            // only has to add central unit 1.
            mSystem = system;
            InitNonSerialized();
        }

        /// <summary>
        /// Completes the tables after they were deserialized: files written before a list existed
        /// leave it null, and a table always has central unit 1.
        /// </summary>
        public void InitNonSerialized()
        {
            if (iinterfaces == null) iinterfaces = new ObjectList<int, IInterface>();
            if (ointerfaces == null) ointerfaces = new ObjectList<int, OInterface>();
            if (audiozones == null) audiozones = new ObjectList<int, AudioZone>();
            if (sensors == null) sensors = new ObjectList<int, Sensor>();
            if (transfncs == null) transfncs = new ObjectList<int, TransFnc>();
            if (timedfncs == null) timedfncs = new ObjectList<int, TimedFnc>();
            if (ifelsefncs == null) ifelsefncs = new ObjectList<int, IfElseFnc>();
            if (fanfncs == null) fanfncs = new ObjectList<int, FanFnc>();
            if (motorfncs == null) motorfncs = new ObjectList<int, MotorFnc>();
            if (localmoods == null) localmoods = new FunctionList<int, LocalMood>();
            if (timedlmoods == null) timedlmoods = new FunctionList<int, LocalMood>();
            if (generalmoods == null) generalmoods = new FunctionList<int, GeneralMood>();
            if (conditions == null) conditions = new ObjectList<int, Condition>();
            if (messages == null) messages = new ObjectList<int, Message>();
            if (procesfncs == null) procesfncs = new ObjectList<int, ProcesFnc>();
            if (flags == null) flags = new FunctionList<int, Flag>();
            if (rgbDimmers == null) rgbDimmers = new ObjectList<int, RGBDimmer>();
            if (seczones == null) seczones = new ObjectList<int, SecZone>();
            if (rooms == null) rooms = new ObjectList<int, Room>();
            if (servussen == null) servussen = new SortedList<int, Servus>();
            if (SrvAdr == null) SrvAdr = new List<byte>();
            if (tvs == null) tvs = new Tuner();
            if (radios == null) radios = new Tuner();
            if (cameras == null) cameras = new Camera();
            if (guis == null) guis = new List<GuiTable>();
            if (guilics == null) guilics = new List<GuiLicense>();
            if (clocks == null) clocks = new SortedList<int, Clock>();
            if (cards == null) cards = new List<Card>();
            if (centrales == null) centrales = new SortedList<int, Centrale>();
            if (glbVar == null) glbVar = new GlbVar();
            if (mIPaddress == null) mIPaddress = "";

            // ContainsKey guards the Add, so running this more than once, or on a table that
            // already holds central unit 1, keeps the existing entry. A new entry gets the type
            // constant DoipTable.TYPE_MICROS and the name that CentralUnit.GetCentralUnitName(1)
            // returns.
            if (!centrales.ContainsKey(1))
                centrales.Add(1, new Centrale(1, DoipTable.TYPE_MICROS, CentralUnit.GetCentralUnitName(1)));
        }
    }
}
