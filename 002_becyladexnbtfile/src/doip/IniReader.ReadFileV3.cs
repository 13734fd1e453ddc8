/*
 * Loads a DoipTable from the semicolon-separated local.ini, opening it three times through
 * GetLocalStreamReader and walking every line each time. The first walk registers objects in the
 * table's keyed lists. The later walks rebuild the same keys from the I, + and F lines to find
 * those objects again, so the key formulas in all three walks must stay in step. Between lines,
 * local pointers name the current owner, and every I, + or F line resets them. The class member
 * changedAudioZoneLoad carries a result from the first walk into the third.
 */
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.doip.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.classes;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.doip.location;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.doip.producers;
using be.cyladex.nbtfile.energy;
using be.cyladex.nbtfile.interfaces;
using Irtable.irtable;
using Irtable.Properties;
using NBTTABLE;
using System;
using System.Drawing;
using System.IO;
using System.Reactive.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip.interfaces.curves;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniReader : IPassWordRequester, ILogProvider, IDisposable
    {
        /// <summary>
        /// Rebuilds the table from local.ini in three passes over the same file. Pass 1 creates
        /// every object. Pass 2 finds those objects again and attaches their "-" function-set
        /// lines. Pass 3 applies the "o" option lines and the sensor "-" lines. A line that fails
        /// is logged and the load goes on, and the user is warned once at the end. The result is
        /// null when the file has no TTHIF line, when a pass meets a structure it cannot place, or
        /// when an exception escapes the line loops.
        /// </summary>
        public DoipTable ReadFileV3(DoipTable table, ICoolingSystemTypeService coolingSystemTypes,
            IHeatingSystemTypeService heatingSystemTypes)
        {
            // sr is declared outside the try so that the outer catch can close whichever reader is
            // open when an error escapes the line loops.
            StreamReader sr = null;
            // i1 is used only for the line numbers in log messages. It is passed by ref so that
            // GetLocalStreamReader can count the lines it consumes itself.
            var i1 = 0;
            // invalid gathers failures from all three passes. It never stops a pass; it only
            // decides whether the warning box is shown after a successful load.
            var invalid = false;

            //WAIT UNTIL FILE IS THERE
            var teller = 0;
            // Polls once per second for up to 30 attempts. If the file never appears, the reader
            // below fails and the outer catch returns null.
            while (!File.Exists(mDirName + "\\local.ini") && teller < 30)
            {
                teller++;
                System.Threading.Thread.Sleep(1000);
            }

            // Everything from opening the first reader to the final warning is inside this try. An
            // exception that no per-line catch handles, such as one from GetLocalStreamReader,
            // ends up in the outer catch.
            try
            {
                // GetLocalStreamReader may already advance i1, so line numbers count from where it
                // leaves the reader.
                sr = GetLocalStreamReader(table, ref i1);
                var readerPosition = sr.BaseStream.Position;

                // These locals name the owner that later child lines attach to. They keep their
                // values from one line to the next, and each I, + or F line clears the ones that
                // must not carry over to the objects that follow.
                Interface myInterface = null; //current interface of parse process
                TTOutput mTTOutput = null; //current output of parse process
                TTButton mTTButton = null; //current button of parse process
                TTGlobalVar mTTGlobalVar = null; //current global var of parse process
                TTSensor mTTSensor = null; //current sensor of parse process
                TTAudioZone mAudZ = null; //current audio zone of parse process
                TTAudioSource mAudS = null; //current source of parse process
                // mFunction holds function objects that are filled by this method. mNbtDevice
                // holds objects that read their own lines through InitFromNbt and
                // ProcesLineFromNbt. Later child lines go to one or the other, depending on which
                // is set.
                object mFunction = null; //current function of parse process
                INbtWritable mNbtDevice = null;

                // The TTHIF line may be anywhere in the file. It only sets this flag, and pass 2
                // computes the flag again before the final check.
                var isTTHIF = false;

                while (!sr.EndOfStream)
                {
                    // ReadLine drops the line break. A line holding only spaces is not empty, so
                    // it survives RemoveEmptyEntries as one field, matches no case and is ignored.
                    var line = sr.ReadLine();
                    i1++;
                    // Pass 1 drops empty fields, but passes 2 and 3 keep them. An empty field
                    // therefore shifts every later index in pass 1 only, so the same line can be
                    // read with different field positions in different passes.
                    var xPartsFile = line.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        // An empty line splits into no fields under RemoveEmptyEntries, so
                        // xPartsFile[0] throws. In this pass a blank line is therefore logged as a
                        // failure and sets invalid, while passes 2 and 3 skip it quietly.
                        switch (xPartsFile[0])
                        {
                            case "TTHIF":
                                isTTHIF = true;
                                break;

                            case "G":
                                // A fresh TTGlobalVar is built for every G line, so a second G
                                // line replaces all global settings instead of merging with the
                                // first.
                                mTTGlobalVar = new TTGlobalVar();

                                var heatingvalue = 0;
                                // When field 1 is not a number, TryParse leaves heatingvalue at 0.
                                // The lookup then searches for value 0 before it falls back to the
                                // default type.
                                int.TryParse(xPartsFile[1], out heatingvalue);
                                // FirstOrDefault returns null when no type has the value, which
                                // sends the code to the IsDefault fallback. If no type is marked
                                // as default either, verwarming stays null, and the sensors
                                // created later inherit that null.
                                mTTGlobalVar.verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(x => x.Value == heatingvalue);
                                if (mTTGlobalVar.verwarming == null)
                                    mTTGlobalVar.verwarming = heatingSystemTypes.GetHeatingSystemTypes().FirstOrDefault(x => x.IsDefault);

                                var coolingvalue = 0;
                                int.TryParse(xPartsFile[2], out coolingvalue);
                                // The cooling type follows the same rule as the heating type: the
                                // value from field 2 first, then the default entry, then null.
                                mTTGlobalVar.koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(x => x.Value == coolingvalue);
                                if (mTTGlobalVar.koeling == null)
                                    mTTGlobalVar.koeling = coolingSystemTypes.GetCoolingSystemTypes().FirstOrDefault(x => x.IsDefault);

                                // The file stores these values doubled. For example, 5 is read as
                                // 2.5.
                                mTTGlobalVar.SetAnalogDelta((float)(float.Parse(xPartsFile[3]) / 2.0));
                                mTTGlobalVar.SetDeltaTemp((float)(float.Parse(xPartsFile[4]) / 2.0));
                                // The stored value is doubled and offset by 80. For example, 100
                                // gives 10.0 and 60 gives -10.0.
                                mTTGlobalVar.SetVriesTemp((float)((float.Parse(xPartsFile[5]) - 80.0) / 2.0));
                                // These integers are stored as read, with no scaling, unlike the
                                // three temperature fields above.
                                mTTGlobalVar.hysHum = int.Parse(xPartsFile[6]);
                                mTTGlobalVar.hysLux = int.Parse(xPartsFile[7]);
                                mTTGlobalVar.outpWait = int.Parse(xPartsFile[8]);
                                mTTGlobalVar.dlaLong = int.Parse(xPartsFile[9]);
                                mTTGlobalVar.fadeIn = int.Parse(xPartsFile[10]);
                                mTTGlobalVar.fadeOut = int.Parse(xPartsFile[11]);

                                // Fields 12 through 18 fill workdays[0] through workdays[6].
                                for (int w = 12; w <= 18; w++)
                                    mTTGlobalVar.workdays[w - 12] = int.Parse(xPartsFile[w]);

                                mTTGlobalVar.autoZomertijd = int.Parse(xPartsFile[19]);

                                // Fields 20 to 25 are taken as raw text. Pass 1 drops empty
                                // fields, so an empty name here moves every later field down by
                                // one, and the G line then usually fails at a later Parse.
                                mTTGlobalVar.nameKl = xPartsFile[20];
                                mTTGlobalVar.nameIns = xPartsFile[21];
                                mTTGlobalVar.adres1Kl = xPartsFile[22];
                                mTTGlobalVar.adres2Kl = xPartsFile[23];
                                mTTGlobalVar.adres1Ins = xPartsFile[24];
                                mTTGlobalVar.adres2Ins = xPartsFile[25];
                                // Field 26 must hold at least six characters, each a single digit;
                                // otherwise the G line fails here.
                                mTTGlobalVar.TeltoNummer[0] = int.Parse(xPartsFile[26].Substring(0, 1));
                                mTTGlobalVar.TeltoNummer[1] = int.Parse(xPartsFile[26].Substring(1, 1));
                                mTTGlobalVar.TeltoNummer[2] = int.Parse(xPartsFile[26].Substring(2, 1));
                                mTTGlobalVar.TeltoNummer[3] = int.Parse(xPartsFile[26].Substring(3, 1));
                                mTTGlobalVar.TeltoNummer[4] = int.Parse(xPartsFile[26].Substring(4, 1));
                                mTTGlobalVar.TeltoNummer[5] = int.Parse(xPartsFile[26].Substring(5, 1));
                                // Field 27 goes into the service settings of the global variables,
                                // not into the top-level fields.
                                mTTGlobalVar.service.mNoactiondla = int.Parse(xPartsFile[27]);
                                // bool.Parse accepts only true or false, in any letter case and
                                // with surrounding spaces. A 0 or 1 in any of the bool fields
                                // fails the whole G line.
                                mTTGlobalVar.PcTime = bool.Parse(xPartsFile[28]);
                                mTTGlobalVar.setTimeZone(xPartsFile[29]);
                                mTTGlobalVar.BlinkOnError = bool.Parse(xPartsFile[30]);
                                mTTGlobalVar.SmtpServer = xPartsFile[31];
                                mTTGlobalVar.SmtpPort = int.Parse(xPartsFile[32]);
                                mTTGlobalVar.EmailSenderAdres = xPartsFile[33];
                                mTTGlobalVar.EmailSenderName = xPartsFile[34];
                                // Trailing fields are optional, so files with fewer fields still
                                // load with defaults for the missing settings.
                                if (xPartsFile.Length >= 36)
                                    mTTGlobalVar.EnableLogging = bool.Parse(xPartsFile[35]);
                                if (xPartsFile.Length >= 37)
                                {
                                    // Each optional flag has a fixed position, so a newer flag can
                                    // only be present when all earlier ones are. A length of 38 or
                                    // 39 already satisfies the enclosing check for 37.
                                    mTTGlobalVar.mPwdProtect = bool.Parse(xPartsFile[36]);
                                    if (xPartsFile.Length >= 38)
                                        mTTGlobalVar.mEnablePwdReset = bool.Parse(xPartsFile[37]);
                                    if (xPartsFile.Length >= 39)
                                        mTTGlobalVar.EnableSunFunctionOverrule = bool.Parse(xPartsFile[38]);
                                }
                                // With fewer than 40 fields, auto temperature zones are switched
                                // off explicitly rather than left at the default.
                                if (xPartsFile.Length >= 40)
                                    mTTGlobalVar.AutoTempZoneON = bool.Parse(xPartsFile[39]);
                                else
                                    mTTGlobalVar.AutoTempZoneON = false;

                                // Lines that follow and start with '-' are read here directly, so
                                // the outer loop never sees them. They are not counted in i1,
                                // which makes later logged line numbers smaller than the real
                                // ones.
                                while (sr.Peek() == '-')
                                {
                                    // This Split keeps empty fields, unlike the split of the outer
                                    // pass 1 loop, so ReadTTFncSet sees these lines with the same
                                    // field positions as in pass 2. Peek returns -1 at the end of
                                    // the stream, which ends the loop there.
                                    var parts = sr.ReadLine().Split(new[] { ';' });
                                    // Only the tag "s" fills the alarm set. Every other tag
                                    // overwrites outpStart, so the last such line wins.
                                    if (parts[1].Equals("s"))
                                        mTTGlobalVar.service.mAlarm = ReadTTFncSet(parts);
                                    else
                                        mTTGlobalVar.outpStart = ReadTTFncSet(parts);
                                }

                                // GlbVar is set only after the whole G line has parsed. If any
                                // field fails, the table keeps its earlier global settings, and
                                // the C and D lines that use table.GlbVar work on those.
                                table.GlbVar = mTTGlobalVar;

                                break;

                            // A "c" line applies to the most recently created sensor and is
                            // ignored when there is none. First throws when the stored type value
                            // is unknown, and the line is logged.
                            case "c":
                                // Field 1 is the producer type. Only "h" and "k" are handled, and
                                // any other letter leaves the sensor unchanged.
                                var climateProducerType = xPartsFile[1];
                                if (mTTSensor != null)
                                {
                                    switch (climateProducerType)
                                    {
                                        case "h":
                                            // The flag from the file overrides the true that the
                                            // sensor received when it was created.
                                            mTTSensor.UseDefaultHeatingType = bool.Parse(xPartsFile[2]);
                                            var heatingValue = int.Parse(xPartsFile[3]);
                                            // The type value in field 3 is applied even when the
                                            // flag selects the default, so the stored type is kept
                                            // next to the flag.
                                            mTTSensor.HeatingSystemType = heatingSystemTypes.GetHeatingSystemTypes().First(x => x.Value == heatingValue);
                                            break;
                                        case "k":
                                            mTTSensor.UseDeafultCoolingType = bool.Parse(xPartsFile[2]);
                                            var coolingValue = int.Parse(xPartsFile[3]);
                                            mTTSensor.CoolingSystemType = coolingSystemTypes.GetCoolingSystemTypes().First(x => x.Value == coolingValue);
                                            break;
                                    }
                                }
                                break;

                            case "C":
                                // Index 0 clears the list, so the colours in the file replace the
                                // existing ones instead of being appended to them.
                                if (int.Parse(xPartsFile[1]) == 0)
                                    table.GlbVar.mColors.Clear();
                                // The colour takes red, green and blue from fields 2 to 4 with
                                // full alpha; for example, 255;128;0 gives an opaque orange.
                                // Color.FromArgb throws for a component outside 0 to 255, which
                                // fails the line. C lines must follow the G line, because a later
                                // G line installs a new TTGlobalVar, and colours added to the
                                // previous one are no longer in table.GlbVar.
                                var foundColor =
                                    Color.FromArgb(int.Parse(xPartsFile[2]), int.Parse(xPartsFile[3]), int.Parse(xPartsFile[4]));
                                table.GlbVar.mColors.Add(foundColor);
                                break;
                            case "D":

                                // Both times are stored as whole seconds.
                                table.GlbVar.CtcStartTime = TimeSpan.FromSeconds(Int32.Parse(xPartsFile[1]));
                                // The values are not limited to one day. For example, 3600 gives
                                // one hour and 90000 gives one day and one hour.
                                table.GlbVar.CtcStopTime = TimeSpan.FromSeconds(Int32.Parse(xPartsFile[2]));
                                break;

                            // A new interface starts a new context, so child lines cannot attach
                            // to objects from the previous interface.
                            case "I":
                                mTTOutput = null;
                                mTTButton = null;
                                mTTSensor = null;
                                mAudZ = null;
                                mAudS = null;
                                mNbtDevice = null;
                                mFunction = null;

                                {
                                    // momx is the interface kind. Interface.GetIOType sorts it
                                    // into input or output below, and the same value later picks
                                    // the interface class.
                                    var momx = int.Parse(xPartsFile[1]);

                                    var interfaceName = xPartsFile[2];

                                    // Fields 3, 4 and 5 form the bus address. Passes 2 and 3 build
                                    // the same triple again to find this interface.
                                    var central = int.Parse(xPartsFile[3]);

                                    var autobus = int.Parse(xPartsFile[4]);

                                    var address = int.Parse(xPartsFile[5]);

                                    var ii1 = 0;
                                    var ii2 = 0;
                                    var ii3 = 0;
                                    var ii4 = 0;
                                    var ii5 = 0;
                                    var ii6 = 0;
                                    var ii7 = 0;
                                    var ii8 = 0;
                                    var ii9 = 0;

                                    ii1 = int.Parse(xPartsFile[6]);
                                    ii2 = int.Parse(xPartsFile[7]);
                                    ii3 = int.Parse(xPartsFile[8]);
                                    ii4 = int.Parse(xPartsFile[9]);
                                    ii5 = int.Parse(xPartsFile[10]);
                                    ii6 = int.Parse(xPartsFile[11]);
                                    ii7 = int.Parse(xPartsFile[12]);
                                    ii8 = int.Parse(xPartsFile[13]);
                                    if (xPartsFile.Length >= 15) ii9 = int.Parse(xPartsFile[14]);

                                    var xBusAdres = new BusAdres(central, autobus, address);

                                    // When the kind is neither input nor output, myInterface keeps
                                    // the previous interface, and the "+" lines that follow attach
                                    // to it.
                                    if (Interface.GetIOType(momx) == Interface.INPUT)
                                    {
                                        // An input receives ii4 to ii8, and an output receives ii1
                                        // to ii3 and ii9. The remaining values are parsed but do
                                        // not reach that kind.
                                        myInterface = InputInterface.CreateInputInterface(interfaceName, momx, xBusAdres, ii4, ii5, ii6, ii7, ii8);

                                        // Interfaces are keyed by the hash of their bus address. A
                                        // second interface at the same address makes Add throw,
                                        // and that line is logged.
                                        table.InputInterfaces.Add(xBusAdres.GetHashCode(), (InputInterface)myInterface);
                                    }
                                    else if (Interface.GetIOType(momx) == Interface.OUTPUT)
                                    {
                                        // Outputs go into ointerfaces, a separate list from the
                                        // input interfaces, so an input and an output with the
                                        // same bus address do not collide.
                                        myInterface = new OutputInterface(interfaceName, momx, xBusAdres, ii1, ii2, ii3, ii9);
                                        table.ointerfaces.Add(xBusAdres.GetHashCode(), (OutputInterface)myInterface);
                                    }
                                }
                                break;

                            case "+":
                                // Each + line starts with no function and no output selected. The
                                // button, sensor and audio pointers are cleared inside the branch
                                // for each object type.
                                mFunction = null;
                                mNbtDevice = null;
                                mTTOutput = null;

                                // An object line without a current interface is recorded as a
                                // parse failure.
                                if (myInterface == null)
                                {
                                    // A bare Exception carries only the default message, so the
                                    // log entry for this line says little beyond the line number.
                                    throw (new Exception());
                                }

                                // Fields 1 to 4 are common to every object type: index on the
                                // interface, object type, option and name.
                                var iNr = int.Parse(xPartsFile[1]);

                                var objType = int.Parse(xPartsFile[2]);

                                // mOpt is used as the zone, source, device or sensor number by the
                                // cases that need one. Relays and dimmers ignore it and number
                                // themselves from their index.
                                var mOpt = int.Parse(xPartsFile[3]);

                                // Because empty fields are dropped in this pass, an object with an
                                // empty name takes field 5 as its name, and every later field
                                // moves down by one.
                                var name1 = xPartsFile[4];

                                switch (objType)
                                {
                                    case (int)Functions.MOTOR:

                                        // The motor is made for the interface kind and then reads
                                        // its fields from the raw line, with the same 3 as this
                                        // parser version. Dropped empty fields therefore do not
                                        // shift what it reads.
                                        mNbtDevice = TTMotor.CreateMotor((Interfaces)myInterface.GetKind());

                                        mNbtDevice.InitFromNbt(line, 3);

                                        ((TTMotor)mNbtDevice).Centrale = (byte)myInterface.Address.CentralUnit;

                                        mTTButton = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTSensor = null;

                                        // Motors named "<NOT USED>" are created but not
                                        // registered. A later entry for the same index replaces an
                                        // earlier one.
                                        if (!name1.Equals("<NOT USED>"))
                                        {
                                            if (myInterface.mMotors.ContainsKey(iNr))
                                                myInterface.mMotors[iNr] = (TTMotor)mNbtDevice;
                                            else
                                                myInterface.mMotors.Add(iNr, (TTMotor)mNbtDevice);
                                        }
                                        break;

                                    case (int)Functions.RELAY:

                                        // For a relay, fields 5 to 7 are the two times and the
                                        // load, and they come before any field that depends on the
                                        // interface kind.
                                        var ttime1 = int.Parse(xPartsFile[5]);
                                        var ttime2 = int.Parse(xPartsFile[6]);
                                        var ld = int.Parse(xPartsFile[7]);

                                        mAudZ = null;
                                        mAudS = null;
                                        mTTButton = null;
                                        mTTSensor = null;

                                        // Only AURUS_IN relays carry the extra override field 8.
                                        if (myInterface.GetKind() == (int)Interfaces.AURUS_IN)
                                        {
                                            var ovr = false;
                                            ovr = bool.Parse(xPartsFile[8]);
                                            // The relay number is the interface's mRelStart plus
                                            // the index, cast to short. For example, an mRelStart
                                            // of 16 with index 3 gives relay 19.
                                            mTTOutput = new TTRelay(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                                (short)(myInterface.mRelStart + iNr), ld, ovr);
                                        }
                                        else
                                            mTTOutput = new TTRelay(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                            (short)(myInterface.mRelStart + iNr), ld);

                                        // "<NOT USED>" is a placeholder in the file and is loaded
                                        // as an empty name.
                                        if (mTTOutput.Name.Equals("<NOT USED>"))
                                            mTTOutput.Name = "";
                                        // Storing by index means that a repeated index replaces
                                        // the earlier relay, and the last line for that index
                                        // wins.
                                        myInterface.mRelays[iNr] = (TTRelay)mTTOutput;
                                        break;

                                    case (int)Functions.DIMMER:

                                        // For a dimmer, the maximum comes first in field 5, which
                                        // puts the times and the load one field later than on a
                                        // relay.
                                        var max = int.Parse(xPartsFile[5]);

                                        ttime1 = int.Parse(xPartsFile[6]);
                                        ttime2 = int.Parse(xPartsFile[7]);
                                        ld = int.Parse(xPartsFile[8]);
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTButton = null;
                                        mTTSensor = null;

                                        // On FP and MD interfaces fields 9 to 12 are required. A
                                        // curve id of 0 means no curve is attached.
                                        if ((myInterface.GetKind() == (int)Interfaces.AURUS_FP)
                                            || (myInterface.GetKind() == (int)Interfaces.AURUS_MD))
                                        {
                                            var lampType = int.Parse(xPartsFile[9]);
                                            var edgeType = int.Parse(xPartsFile[10]);
                                            // Both curve values are parsed before the id is
                                            // checked, so a non-numeric value in field 12 fails
                                            // the line even when the id is 0.
                                            var curveTypeId = int.Parse(xPartsFile[11]);
                                            var curveTypeValue = int.Parse(xPartsFile[12]);

                                            if (curveTypeId > 0)
                                            {
                                                // As with relays, the dimmer number is mDimStart
                                                // plus the index. The two branches build the same
                                                // dimmer and differ only in whether CurveType is
                                                // assigned.
                                                var ttPowerFetDimmer = new TTPowerFetDimmer(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                                    (short)(myInterface.mDimStart + iNr), ld, true, max) { LampTypeId = lampType, EdgeType = (EdgeType)edgeType };

                                                ttPowerFetDimmer.CurveType = new CurveType() { Id = curveTypeId, Value = curveTypeValue };
                                                mTTOutput = ttPowerFetDimmer;
                                            }
                                            else
                                            {
                                                mTTOutput = new TTPowerFetDimmer(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                                    (short)(myInterface.mDimStart + iNr), ld, true, max) { LampTypeId = lampType, EdgeType = (EdgeType)edgeType };
                                            }
                                        }
                                        else if ((myInterface.GetKind() == (int)Interfaces.AURUS_IN))
                                        {
                                            var ovr = false;
                                            // AURUS_IN dimmers pass the override from field 9 in
                                            // the place where the other kinds pass true.
                                            ovr = bool.Parse(xPartsFile[9]);
                                            mTTOutput = new TTDimmer(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                            (short)(myInterface.mDimStart + iNr), ld, ovr, max);
                                        }
                                        else if (myInterface.GetKind() == (int)Interfaces.AURUS_XL)
                                        {
                                            var rgbCapable = false;
                                            var tunableWhiteCapable = false;
                                            // The RGB and tunable-white flags are optional here
                                            // and default to false.
                                            if (xPartsFile.Length > 9)
                                                rgbCapable = bool.Parse(xPartsFile[9]);
                                            if (xPartsFile.Length > 10)
                                                tunableWhiteCapable = bool.Parse(xPartsFile[10]);

                                            var ttDimmer = new TTDimmer(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                                (short)(myInterface.mDimStart + iNr), ld, true, max)
                                            {
                                                SupportRgb = rgbCapable,
                                                SupportTunableWhite = tunableWhiteCapable
                                            };
                                            mTTOutput = ttDimmer;
                                        }
                                        else
                                            mTTOutput = new TTDimmer(name1, ttime1, ttime2, (byte)myInterface.Address.CentralUnit,
                                                (short)(myInterface.mDimStart + iNr), ld, true, max);

                                        if (mTTOutput.Name.Equals("<NOT USED>"))
                                            mTTOutput.Name = "";
                                        // As with relays, a repeated index replaces the earlier
                                        // dimmer.
                                        myInterface.mDimmers[iNr] = (TTDimmer)mTTOutput;
                                        break;

                                    case (int)Functions.BUTTON:

                                        // Fields 5 to 8 are four flags, and the order matters:
                                        // enableOn goes to EnableButton and enableOff goes to
                                        // EnableRemote below, while txt1 is the top engraving and
                                        // txt2 the bottom one.
                                        var enableOn = bool.Parse(xPartsFile[5]);
                                        var enableOff = bool.Parse(xPartsFile[6]);
                                        var bstab = bool.Parse(xPartsFile[7]);
                                        var invert = bool.Parse(xPartsFile[8]);
                                        // Square interfaces always enable both, whatever the file
                                        // says.
                                        if (myInterface.Kind == Interfaces.AURUS_SQUARE)
                                        {
                                            enableOn = true;
                                            enableOff = true;
                                        }
                                        var txt1 = xPartsFile[9];
                                        var txt2 = xPartsFile[10];
                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        // On OLED interfaces, button indexes from 32 upwards are
                                        // skipped. GetButtonAtIndex may return null, and then
                                        // nothing is set.
                                        if (iNr < 32 || myInterface is AURUS_OLED_Interface == false)
                                        {
                                            // This case creates no button. It only configures the
                                            // button that GetButtonAtIndex returns, so an index
                                            // with no button leaves the line without effect.
                                            mTTButton = ((InputInterface)myInterface).GetButtonAtIndex(iNr);
                                            if (mTTButton != null)
                                            {
                                                mTTButton.Comment = name1;
                                                mTTButton.EngravingBottom = txt2;
                                                mTTButton.EngravingTop = txt1;
                                                mTTButton.EnableRemote = enableOff;
                                                mTTButton.EnableButton = enableOn;
                                                mTTButton.Invert = invert;
                                                mTTButton.IsBistable = bstab;
                                            }
                                        }
                                        break;

                                    case (int)Functions.AV_ZONE:

                                        mTTOutput = null;
                                        mTTButton = null;
                                        mTTSensor = null;

                                        // Fields 5 and 6 are the zone's two times. Fields 7 to 9
                                        // are read only by the serial kinds in the switch below.
                                        var time1 = int.Parse(xPartsFile[5]);
                                        var time2 = int.Parse(xPartsFile[6]);

                                        // oldNr stays 0 unless the zone number is masked, and the
                                        // room remapping below runs only when it was.
                                        var oldNr = 0;

                                        // Only AV and IR soft interfaces have an old zone start,
                                        // and on every other kind the number is never masked.
                                        if (myInterface is AVSoftInterface)
                                        {
                                            // On an interface with an old zone start below 256, a
                                            // zone number above 256 keeps only its low byte. For
                                            // example, 261 (0x105) becomes 5. The flag is later
                                            // passed to the input interfaces in pass 3.
                                            if ((((AVSoftInterface)myInterface).OldAudioZoneStart != -1) && (((AVSoftInterface)myInterface).OldAudioZoneStart < 256) && (mOpt > 256))
                                            {
                                                oldNr = mOpt;
                                                mOpt = mOpt & 0xFF;
                                                changedAudioZoneLoad = true;
                                            }
                                        }
                                        else if (myInterface is IRSoftInterface)
                                        {

                                            if ((((IRSoftInterface)myInterface).OldAudioZoneStart != -1) && (((IRSoftInterface)myInterface).OldAudioZoneStart < 256) && (mOpt > 256))
                                            {
                                                oldNr = mOpt;
                                                mOpt = mOpt & 0xFF;
                                                changedAudioZoneLoad = true;
                                            }
                                        }

                                        // After masking the number is at most 255; otherwise the
                                        // value from the file is kept and cast to short.
                                        var temp = new TTAudioZone(time1, time2, name1, myInterface.Address.CentralUnit,
                                            (short)mOpt);

                                        // Rooms that still point at the full old zone number are
                                        // moved to the new zone's hash key, so they keep their
                                        // zone after the renumbering.
                                        if (oldNr > 0)
                                        {
                                            //THIS IS HE EXCEPTION FOR MAC NODES. LUCKILY THEY WERE CREATED AFTER 3.3
                                            var rooms = table.rooms.Select(x => x.Value).Where(x => x.GetAudioZone() == oldNr);
                                            // Rooms are matched on the unmasked number and moved
                                            // to the new zone's hash, the same key under which the
                                            // zone is registered just below.
                                            foreach (var room in rooms)
                                                room.SetAudioZone(temp.GetHashCode());
                                        }

                                        // Pass 2 finds this zone with
                                        // TTAudioZone.GenerateLookUpKey from the central unit and
                                        // the masked number, so that key and this hash must agree.
                                        table.audiozones.Add(temp.GetHashCode(), temp);

                                        switch (myInterface.Kind)
                                        {
                                            case Interfaces.AURUS_MOOD:
                                            case Interfaces.AURUS_MODECA:
                                            case Interfaces.AURUS_24V:
                                                var interf = (InputInterface)myInterface;
                                                // mAudZones links the zone hash to its index on this
                                                // interface, while the zone object itself is held in
                                                // table.audiozones.
                                                interf.mAudZones.Add(temp.GetHashCode(), iNr);
                                                if (interf.mIRtable == null)
                                                {
                                                    // The serial table is created on first use with the
                                                    // interface kind, so the first zone or source on an
                                                    // interface brings it into existence.
                                                    interf.mIRtable = new SerialTable(interf.GetKind());
                                                }

                                                // Field 9 selects the output of the serial table,
                                                // and an existing device with the same brand and
                                                // type in fields 7 and 8 is reused.
                                                var outp = interf.mIRtable.mOutputs[int.Parse(xPartsFile[9])];

                                                // Brand and type are compared with Equals, so
                                                // matching is case-sensitive: "ABC" and "abc" give
                                                // two separate devices.
                                                TTSerialDevice device = null;
                                                foreach (var dev in outp.mDevices)
                                                {
                                                    if (dev.mBrand.Equals(xPartsFile[7])
                                                        && dev.mType.Equals(xPartsFile[8]))
                                                    {
                                                        device = dev;
                                                        break;
                                                    }
                                                }

                                                // A new device takes brand and type from fields 7
                                                // and 8 and is added to the output once. Later zones
                                                // with the same pair reuse it.
                                                if (device == null)
                                                {
                                                    device = new TTSerialDevice
                                                    {
                                                        mBrand = xPartsFile[7],
                                                        mType = xPartsFile[8]
                                                    };

                                                    outp.mDevices.Add(device);
                                                }

                                                // A shared device gathers the hash of every zone
                                                // that uses it, so several zones on one output can
                                                // list the same device.
                                                device.mZones.Add(temp.GetHashCode());

                                                mAudZ = temp;

                                                break;
                                            // Other kinds only record the zone's index. They get
                                            // no serial device, and because the zone hash is the
                                            // key, a repeated zone on one interface fails at this
                                            // Add.
                                            default:
                                                ((InputInterface)myInterface).mAudZones.Add(temp.GetHashCode(), iNr);
                                                break;
                                        }

                                        break;

                                    case (int)Functions.AV_SOURCE:

                                        mTTOutput = null;
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        // The cast requires an AVSoftInterface. A source line
                                        // under any other interface kind fails here with
                                        // InvalidCastException and is logged.
                                        var avSoftInterface = (AVSoftInterface)myInterface;
                                        var oldNr14 = mOpt;
                                        // Unlike zones, the source number is masked whenever the
                                        // old start is below 256, even when the number is not
                                        // above 256.
                                        if ((avSoftInterface.OldAudioSourceStart != -1) && avSoftInterface.OldAudioSourceStart < 256)
                                            mOpt = mOpt & 0xFF;

                                        // Fields 5 and 6 are brand and type, field 7 is the serial
                                        // output, and fields 8 to 10 are source settings. A source
                                        // line with fewer than 11 fields therefore fails.
                                        mAudS = new TTAudioSource(name1, mOpt, myInterface.Address.CentralUnit,
                                            bool.Parse(xPartsFile[8]), bool.Parse(xPartsFile[9]), int.Parse(xPartsFile[10]), xPartsFile[5], xPartsFile[6]);

                                        // The source is stored twice under its hash: as an index
                                        // on the interface and as the object in table.Audsources.
                                        // Pass 2 finds it there through
                                        // TTAudioSource.GenerateLookUpKey.
                                        avSoftInterface.mAudSources.Add(mAudS.GetHashCode(), iNr);
                                        table.Audsources.Add(mAudS.GetHashCode(), mAudS);

                                        if (avSoftInterface.mIRtable == null)
                                        {
                                            avSoftInterface.mIRtable = new SerialTable(avSoftInterface.GetKind());
                                        }

                                        // Field 7 selects the serial output. By this point the
                                        // source is already in both lists, so a bad output index
                                        // fails only the device link.
                                        var output = avSoftInterface.mIRtable.mOutputs[int.Parse(xPartsFile[7])];

                                        TTSerialDevice device8 = null;
                                        foreach (var dev in output.mDevices)
                                        {
                                            if (dev.mBrand.Equals(xPartsFile[5])
                                                && dev.mType.Equals(xPartsFile[6]))
                                            {
                                                device8 = dev;
                                                break;
                                            }

                                        }
                                        // The uncontrolled-source entry is never shared; each such
                                        // source adds its own device entry.
                                        if (device8 == null || (device8.mBrand == "CYLADEX" && device8.mType == "Uncontrolled source"))
                                        {
                                            device8 = new TTSerialDevice
                                            {
                                                mBrand = xPartsFile[5],
                                                mType = xPartsFile[6]
                                            };

                                            output.mDevices.Add(device8);
                                        }

                                        // The source hash is added to the device's list, so one
                                        // shared device can serve several sources.
                                        device8.mSources.Add(mAudS.GetHashCode());
                                        break;

                                    case (int)Functions.AV_OTHER:
                                        mTTOutput = null;
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        // Failures for other devices are swallowed here, so a bad
                                        // line is neither logged nor flagged invalid.
                                        try
                                        {
                                            var avOtherSoftInterface = (AVSoftInterface)myInterface;
                                            // The test here is at least 256, so 256 itself becomes
                                            // 0, while zones are masked only above 256.
                                            if ((avOtherSoftInterface.OldAudioOtherStart != -1) && avOtherSoftInterface.OldAudioOtherStart < 256 && mOpt >= 256)
                                            {
                                                mOpt = mOpt & 0xFF;
                                            }
                                            var mTTAudioOtherDevice = new TTOtherDevice(name1, mOpt, myInterface.Address.CentralUnit);

                                            avOtherSoftInterface = (AVSoftInterface)myInterface;
                                            avOtherSoftInterface.mOtherDevs.Add(mTTAudioOtherDevice.GetHashCode(), iNr);
                                            table.otherdevices.Add(mTTAudioOtherDevice.GetHashCode(), mTTAudioOtherDevice);

                                            if (avOtherSoftInterface.mIRtable == null)
                                            {
                                                avOtherSoftInterface.mIRtable = new SerialTable(avOtherSoftInterface.GetKind());
                                            }

                                            var avOtherOutput = avOtherSoftInterface.mIRtable.mOutputs[int.Parse(xPartsFile[7])];

                                            TTSerialDevice mTTSerialDevice = null;

                                            foreach (var dev in avOtherOutput.mDevices)
                                            {
                                                if (dev.mBrand.Equals(xPartsFile[5]) && dev.mType.Equals(xPartsFile[6]))
                                                {
                                                    mTTSerialDevice = dev;
                                                    break;
                                                }
                                            }

                                            if (mTTSerialDevice == null)
                                            {
                                                mTTSerialDevice = new TTSerialDevice
                                                {
                                                    mBrand = xPartsFile[5],
                                                    mType = xPartsFile[6]
                                                };

                                                avOtherOutput.mDevices.Add(mTTSerialDevice);
                                            }

                                            // A device holds only one other-device hash, so a
                                            // second device with the same brand and type on that
                                            // output replaces the first link.
                                            mTTSerialDevice.mOtherDevice = mTTAudioOtherDevice.GetHashCode();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        break;

                                    case 20:
                                        // Field 5 is the sensor type. It is applied through
                                        // SetType before the climate types are copied, and pass 3
                                        // uses it to decide how the sensor's o line is read.
                                        var type1 = int.Parse(xPartsFile[5]);
                                        // Only the low 12 bits of the option become the sensor
                                        // number. Passes 2 and 3 find the sensor again with the
                                        // key (central << 12) | (option & 0xFFF). For example,
                                        // central 2 with option 5 gives 8197.
                                        mTTSensor = new TTSensor(name1, myInterface.Address.CentralUnit, (short)(mOpt & 0xFFF));

                                        mTTSensor.SetType(type1);

                                        // The sensor inherits the global heating and cooling
                                        // types. Without a G line earlier in the file,
                                        // mTTGlobalVar is null, and the line fails.
                                        mTTSensor.CoolingSystemType = mTTGlobalVar.koeling;
                                        mTTSensor.UseDeafultCoolingType = true;

                                        mTTSensor.HeatingSystemType = mTTGlobalVar.verwarming;
                                        mTTSensor.UseDefaultHeatingType = true;

                                        var lk1 = mTTSensor.GetHashCode();

                                        // Options 5 and 4101 (0x1005) both mask to sensor number
                                        // 5, so on one central unit passes 2 and 3 build the same
                                        // key for them.
                                        table.Sensors.Add(lk1, mTTSensor);

                                        // The chart index is optional.
                                        if (xPartsFile.Length > 6)
                                        {
                                            mTTSensor.ChartIndex = int.Parse(xPartsFile[6]);
                                        }

                                        ((InputInterface)myInterface).AddSensorForIndex(mTTSensor, iNr);
                                        break;

                                    case (int)Functions.BINARYINPUT:
                                        // Fields 5 to 8 are two flags, the link value and the
                                        // security-zone text.
                                        var res = bool.Parse(xPartsFile[5]);
                                        var coh = bool.Parse(xPartsFile[6]);
                                        var ic = int.Parse(xPartsFile[7]);
                                        var tbd = xPartsFile[8];
                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        // The new button starts with four empty TTFncSet objects,
                                        // and the link below overwrites only the long set.
                                        // seczones uses the raw ic as its key, so 260 and 4 are
                                        // different entries although both point at number 4, and
                                        // ic 0 gets an entry too.
                                        mTTButton = ((InputInterface)myInterface).CreateButtonForIndex(iNr, new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), name1, "", "", false, true, coh, res);

                                        // A value above 256 links a security group by its low
                                        // byte, so 260 gives group 4. A value from 1 to 256 links
                                        // a binary input directly, and 0 links nothing.
                                        if (ic > 256) mTTButton.SetLFncSet(new TTFncSet((byte)Functions.SEC_GRP, (short)(ic & 0xFF), (byte)myInterface.Address.CentralUnit, 0, 0, 0));
                                        else if (ic > 0) mTTButton.SetLFncSet(new TTFncSet((byte)Functions.BINARYINPUT, (short)ic, (byte)myInterface.Address.CentralUnit, 0, 0, 0));

                                        // One SecZone is kept per ic value, and the first text
                                        // read for it wins.
                                        if (!table.seczones.ContainsKey(ic))
                                            table.seczones.Add(ic, new SecZone(tbd));

                                        myInterface.AddInput(iNr, mTTButton);
                                        break;

                                    // These object kinds are accepted without creating anything.
                                    // Passes 2 and 3 list the same numbers, so their lines are
                                    // skipped the same way there.
                                    case 16 /* CONDITION_FNC */:
                                    case 18 /* SERGR_FNC */:
                                    case 30 /* COUNTER_FNC */:
                                    case 51 /* GROUP_FNC */:
                                    case 215 /* XL_CLC_FUNCTION */:
                                        break;

                                    // An unknown object type fails the line in this pass; in
                                    // passes 2 and 3 it aborts the whole load.
                                    default:
                                        throw (new Exception());
                                }

                                break; // einde object stuk

                            case "F":

                                myInterface = null;
                                mTTOutput = null;
                                mTTButton = null;
                                mTTSensor = null;
                                mAudZ = null;
                                mAudS = null;
                                mNbtDevice = null;
                                mFunction = null;
                                var mOption = 0;
                                // mOption selects the function kind and mAdresInterfKey is its
                                // number. Most kinds use that number directly as their key in the
                                // table.
                                mOption = int.Parse(xPartsFile[1]);
                                var mAdresInterfKey = int.Parse(xPartsFile[2]);
                                var name = xPartsFile[3];
                                var isDescision = false;
                                var isDimmable = false;
                                bool dimmable;
                                switch (mOption)
                                {
                                    case 21: //energy management
                                        // Energy management reads its own fields from the raw
                                        // line, and a second F line of this kind replaces the
                                        // first one in the table.
                                        mNbtDevice = new EnergyManagement();
                                        mNbtDevice.InitFromNbt(line, 3);
                                        table.mEnergyManagement = (EnergyManagement)mNbtDevice;
                                        break;

                                    //FUNCTIONS
                                    case 8: //lokale moods
                                        isDescision = bool.Parse(xPartsFile[4]);
                                        // TryParse reports success into isDimmable and the value
                                        // into dimmable. The mood is dimmable only when field 5
                                        // parses and is true.
                                        if (xPartsFile.Length >= 6)
                                            isDimmable = bool.TryParse(xPartsFile[5], out dimmable);
                                        else
                                            dimmable = false;
                                        if (!dimmable)
                                            isDimmable = false;
                                        // For example, a field 5 of "yes" fails TryParse and
                                        // "False" parses to false, so only "True" in any letter
                                        // case makes the mood dimmable. The number is cast to
                                        // short, so a key above 32767 wraps while the list key
                                        // stays the full int.
                                        mFunction = new TTLocalMood(name, ((short)mAdresInterfKey), 8);
                                        ((TTLocalMood)mFunction).mToggle = isDescision;
                                        ((TTLocalMood)mFunction).Dimmable = isDimmable;
                                        // The list key is the plain number, the same number passes
                                        // 2 and 3 later hand to GetFunctionWithNumber.
                                        table.localmoods.Add(mAdresInterfKey, (TTLocalMood)mFunction);
                                        break;

                                    case 10: //general moods, everything interface
                                        // A general mood takes its central unit from field 4, and
                                        // field 5 feeds its versionUnknown flag.
                                        var centrale = 1;
                                        var versionUnknown = false;
                                        centrale = int.Parse(xPartsFile[4]);
                                        versionUnknown = bool.Parse(xPartsFile[5]);
                                        mFunction = new TTGeneralMood(name, (byte)centrale, ((short)mAdresInterfKey), versionUnknown);
                                        table.generalmoods.Add(mAdresInterfKey, (TTGeneralMood)mFunction);
                                        break;

                                    case 9: //tijdsafhankelijke mood
                                        // Timed moods use the same TTLocalMood class as local
                                        // moods and are told apart by the 9 given to the
                                        // constructor and by their own list.
                                        isDescision = bool.Parse(xPartsFile[4]);
                                        mFunction = new TTLocalMood(name, ((short)mAdresInterfKey), 9);
                                        ((TTLocalMood)mFunction).mToggle = isDescision;
                                        table.timedlmoods.Add(mAdresInterfKey, (TTLocalMood)mFunction);
                                        break;

                                    case 118: //stepfuncties
                                        isDescision = bool.Parse(xPartsFile[4]);
                                        // Step functions follow the same pattern with 118 and the
                                        // stepfuncties list.
                                        mFunction = new TTLocalMood(name, ((short)mAdresInterfKey), 118);
                                        ((TTLocalMood)mFunction).mToggle = isDescision;
                                        table.stepfuncties.Add(mAdresInterfKey, (TTLocalMood)mFunction);
                                        break;

                                    case 217: //RGBDimmer
                                        // Files with fewer than 6 fields use the old format and
                                        // always hold a master RGB dimmer.
                                        if (xPartsFile.Length < 6)
                                        {
                                            /*MASTER CASE, old format */
                                            var centrale217 = int.Parse(xPartsFile[4]);
                                            // The number is cast to short and the central unit to
                                            // byte, so a central unit of 300 wraps to 44.
                                            mFunction = new TTRGBDimmer(name, ((short)mAdresInterfKey),
                                                (byte)centrale217);
                                            // RGB dimmers are keyed by hash. Passes 2 and 3 look
                                            // them up with GenerateLookUpKey(central, number), so
                                            // the two must agree.
                                            table.rgbDimmers.Add(mFunction.GetHashCode(), (TTRGBDimmerBase)(TTRGBDimmer)mFunction);
                                        }
                                        else
                                        {
                                            // A type other than "1" or "2" creates nothing.
                                            switch (xPartsFile[5])
                                            {
                                                case "1":
                                                    //MASTER CASE
                                                    var centrale217Master = int.Parse(xPartsFile[4]);
                                                    mFunction = new TTRGBDimmer(name, ((short)mAdresInterfKey),
                                                        (byte)centrale217Master);
                                                    table.rgbDimmers.Add(mFunction.GetHashCode(), (TTRGBDimmerBase)(TTRGBDimmer)mFunction);
                                                    break;
                                                case "2":
                                                    //DALI CASE
                                                    var centrale217Dali = int.Parse(xPartsFile[4]);
                                                    // The DALI variant shares the rgbDimmers list with
                                                    // the master kind. Pass 2 finds both with one lookup
                                                    // and tells them apart by their exact type.
                                                    mFunction = new TTDaliRGBDimmer(name, ((short)mAdresInterfKey),
                                                        (byte)centrale217Dali);
                                                    table.rgbDimmers.Add(mFunction.GetHashCode(), (TTRGBDimmerBase)(TTDaliRGBDimmer)mFunction);
                                                    break;
                                            }
                                        }
                                        break;
                                    case 220: //Tunable white
                                        // Field 4 is the central unit, and field 2, parsed again
                                        // as short, is the dimmer number that mAdresInterfKey
                                        // already holds as an int.
                                        var centrale220 = int.Parse(xPartsFile[4]);
                                        if(xPartsFile[5] == "1") //Dali
                                            mFunction = new TTDaliTcDimmer(name, short.Parse(xPartsFile[2]), (byte)centrale220);
                                        else if(xPartsFile[5] == "2") //Basic
                                            mFunction = new TTBasicTcDimmer(name, short.Parse(xPartsFile[2]), (byte)centrale220);

                                        // When field 5 is neither "1" nor "2", mFunction stays
                                        // null, and GetHashCode makes this line fail.
                                        table.tcDimmers.Add(mFunction.GetHashCode(), mFunction as TTCDimmerBase);

                                        break;
                                    case 25:
                                        var centrale25 = int.Parse(xPartsFile[4]);
                                        // Fields 5 to 7 hold the settings of the function: field 5
                                        // is parsed as short, fields 6 and 7 as int.
                                        mFunction = new TTCLCFunction(name, ((byte)centrale25), short.Parse(xPartsFile[5]),
                                            int.Parse(xPartsFile[6]), int.Parse(xPartsFile[7]));
                                        table.clcFunctions.Add(mFunction.GetHashCode(), mFunction as TTCLCFunction);
                                        break;

                                    case 26:
                                        var centrale26 = int.Parse(xPartsFile[4]);


                                        // Only "sin" is a known curve type. Any other text throws
                                        // NotImplementedException, and that message is what the
                                        // log shows for the line.
                                        if (xPartsFile[6] == "sin")
                                        {
                                            mFunction = new TTDaylightSinusCurveFunction(name, ((byte)centrale26),
                                            short.Parse(xPartsFile[5]));
                                            table.daylightCurves.Add(mFunction.GetHashCode(), mFunction as TTDaylightSinusCurveFunction);
                                        }

                                        else
                                            throw new NotImplementedException(String.Format("Unknown Curve type {0}", xPartsFile[6]));

                                        break;

                                    // The transceiver, timed, motion-detector, if-else, condition,
                                    // process and flag cases share one pattern: construct from
                                    // name and number, then store under the number that passes 2
                                    // and 3 hand to GetFunctionWithNumber.
                                    case 11: //transciever
                                        mFunction = new TTTransFnc(name, (short)mAdresInterfKey);

                                        table.transfncs.Add(mAdresInterfKey, (TTTransFnc)mFunction);

                                        break;

                                    case 5: //timed function
                                        // The timed function starts with both values at 0, and
                                        // pass 3 sets its delay from the o line.
                                        mFunction = new TTTimedFnc(name, (short)mAdresInterfKey, 0, 0);
                                        table.timedfncs.Add(mAdresInterfKey, (TTTimedFnc)mFunction);
                                        break;

                                    case 12: //motiondetector
                                        mFunction = new TTMotionDetector(name, (short)mAdresInterfKey);
                                        table.motionDetectors.Add(mAdresInterfKey, (TTMotionDetector)mFunction);
                                        break;

                                    case 4: //if else fnc
                                        mFunction = new TTIfElseFnc(name, (short)mAdresInterfKey);
                                        table.ifelsefncs.Add(mAdresInterfKey, (TTIfElseFnc)mFunction);
                                        break;

                                    case 60: //condition fnc
                                        mFunction = new TTCondition(name, (short)mAdresInterfKey);
                                        table.conditions.Add(mAdresInterfKey, (TTCondition)mFunction);
                                        break;

                                    case 3: //proces fnc
                                        mFunction = new TTProcesFnc(name, (short)mAdresInterfKey);
                                        table.procesfncs.Add(mAdresInterfKey, (TTProcesFnc)mFunction);
                                        break;

                                    case 15: //flag
                                        mFunction = new TTFlag(name, (short)mAdresInterfKey);
                                        table.flags.Add(mAdresInterfKey, (TTFlag)mFunction);
                                        break;

                                    case 6: //motorfunction
                                        // Motor functions parse their own fields from the raw line
                                        // and are keyed by the address they parse, not by field 2.
                                        mNbtDevice = new TTMotorFnc();

                                        mNbtDevice.InitFromNbt(line, 3);
                                        var mFunction6 = (TTMotorFnc)mNbtDevice;

                                        // The key puts the central in the upper 16 bits and the
                                        // number in the lower 16 bits. For example, central 1 with
                                        // number 3 gives 65539.
                                        table.motorfncs.Add((int)((uint)mFunction6.mAdres.Centrale << 16 | (uint)mFunction6.mAdres.mNr), mFunction6);
                                        break;

                                    case 23: //calculation
                                        // Calculations also parse the raw line themselves, but
                                        // unlike motor functions they are stored under field 2.
                                        mNbtDevice = new TTCalculation();

                                        mNbtDevice.InitFromNbt(line, 3);

                                        table.calculations.Add(mAdresInterfKey, (TTCalculation)mNbtDevice);
                                        break;

                                    case 7: //ventilation
                                        mFunction = new TTFanFnc(name, (short)mAdresInterfKey);
                                        table.fanfncs.Add(mAdresInterfKey, (TTFanFnc)mFunction);
                                        break;

                                    // Ventilation and fan-coil functions take a central unit from
                                    // field 4. Pass 3 links them to an interface through their
                                    // first function set.
                                    case 19: //ventilation
                                        var centrale19 = int.Parse(xPartsFile[4]);
                                        mFunction = new TTVentilation(name, ((short)mAdresInterfKey), (byte)centrale19);
                                        table.ventfncs.Add(mAdresInterfKey, (TTVentilation)mFunction);
                                        break;

                                    case 22: //fancoil
                                        var centrale22 = int.Parse(xPartsFile[4]);
                                        mFunction = new TTFanCoil(name, ((short)mAdresInterfKey), (byte)centrale22);
                                        table.fanCoilFunctions.Add(mAdresInterfKey, (TTFanCoil)mFunction);
                                        break;

                                    case 54: //message
                                        mFunction = new TTMessage(name, ((short)mAdresInterfKey));
                                        // Newer files store a numeric message type; older files
                                        // store a bool, where true maps to 0 and false maps to 1.
                                        try
                                        {
                                            // byte.Parse fails on "True" and "False", which is how
                                            // the older bool format reaches the catch. A number
                                            // above 255 lands there too, then fails bool.Parse,
                                            // and the line fails.
                                            var messageType = byte.Parse(xPartsFile[4]);
                                            ((TTMessage)mFunction).mMessageType = messageType;
                                        }
                                        catch (Exception)
                                        {
                                            var devicesOnly = bool.Parse(xPartsFile[4]);
                                            if (devicesOnly)
                                                ((TTMessage)mFunction).mMessageType = 0;
                                            else
                                                ((TTMessage)mFunction).mMessageType = 1;
                                        }
                                        table.messages.Add(mAdresInterfKey, (TTMessage)mFunction);
                                        break;

                                    case 13: //dimgroup functions
                                        mFunction = new TTDimGroup(name, (short)mAdresInterfKey, 0, 0);
                                        // Dim groups start with both values at 0. Pass 2 adds
                                        // their dimmers and subgroups, and pass 3 may copy room
                                        // and icon into them from a dimmable local mood.
                                        table.dimmerGroups.Add(mAdresInterfKey, (TTDimGroup)mFunction);
                                        break;


                                }
                                // An F kind with no case above is accepted quietly and creates
                                // nothing.
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failed line is logged with the exception message and stack trace,
                        // and the loop goes on with the next line.
                        _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to parse line {0} in pass 1 with parser version 3. {1}", i1, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                        invalid = true;
                    }
                }

                // Each pass closes its reader before the next one opens a new reader through
                // GetLocalStreamReader.
                sr.Close();

                // The counter restarts, so logged line numbers count from the start of each pass.
                i1 = 0;

                // Pass 2 creates no owners of its own. Every owner is looked up from what pass 1
                // registered, so an object that failed in pass 1 makes its lookup throw here, and
                // its lines are logged again.
                sr = GetLocalStreamReader(table, ref i1);
                readerPosition = sr.BaseStream.Position;

                // All pointers start empty. mTTGlobalVar in particular must start null, since a
                // non-null value makes the '-' case skip the line.
                myInterface = null;
                mTTGlobalVar = null;

                mTTOutput = null;
                mTTButton = null;
                mTTSensor = null;
                mFunction = null;
                mNbtDevice = null;
                mAudZ = null;
                mAudS = null;

                // dimGroupNumber lives outside the line loops, so pass 3 can read it after it has
                // set it again on a local mood F line.
                var dimGroupNumber = -1;

                // The value of isTTHIF from this pass decides the final check, and pass 3 does not
                // touch it.
                isTTHIF = false;

                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    i1++;

                    var xPartsFile = line.Split(';');
                    try
                    {
                        // This split keeps empty fields, so a blank line becomes one empty field
                        // that matches no case and is skipped without a log entry.
                        switch (xPartsFile[0])
                        {
                            case "TTHIF":
                                isTTHIF = true;
                                break;

                            case "G":
                                // Here the G line only creates an empty marker object, so the '-'
                                // lines that follow it, which pass 1 already read, are skipped in
                                // the '-' case.
                                mTTGlobalVar = new TTGlobalVar();
                                break;

                            case "I":
                                mTTOutput = null;
                                // mTTGlobalVar is cleared so that '-' lines under an interface are
                                // not taken for global ones.
                                mTTGlobalVar = null;
                                mTTButton = null;
                                mTTSensor = null;
                                mFunction = null;
                                mNbtDevice = null;
                                mAudZ = null;
                                mAudS = null;
                                var mMomx = int.Parse(xPartsFile[1]);
                                var mName = xPartsFile[2];
                                var mCentrale = int.Parse(xPartsFile[3]);
                                var mAutobus = int.Parse(xPartsFile[4]);
                                var mAddress = int.Parse(xPartsFile[5]);
                                var mVoorsp = -1;
                                // If any field up to field 6 fails to parse, myInterface keeps the
                                // previous interface, because this branch does not clear it.
                                mVoorsp = int.Parse(xPartsFile[6]);

                                var mBusAdres = new BusAdres(mCentrale, mAutobus, mAddress);

                                if (Interface.GetIOType(mMomx) == Interface.INPUT)
                                {
                                    // Pass 2 only looks the interface up. If pass 1 failed to
                                    // create it, the lookup throws, and the line is logged.
                                    myInterface = table.InputInterfaces[mBusAdres.GetHashCode()];
                                }
                                else if (Interface.GetIOType(mMomx) == Interface.OUTPUT)
                                {
                                    // A kind that is neither input nor output leaves myInterface
                                    // unchanged, as in pass 1.
                                    myInterface = table.ointerfaces[mBusAdres.GetHashCode()];
                                }

                                break;

                            case "+":
                                mFunction = null;
                                mNbtDevice = null;
                                mTTGlobalVar = null;
                                if (myInterface == null)
                                {
                                    // From pass 2 on, an object line without an interface, or an
                                    // unknown object type, aborts the whole load with null.
                                    sr.Close();
                                    return null;
                                }
                                // The split keeps empty fields, so these indexes match the file
                                // exactly even where pass 1 read the same line shifted.
                                var mIdNr = int.Parse(xPartsFile[1]);
                                var mMomx2 = int.Parse(xPartsFile[2]);
                                var mVoorsp2 = int.Parse(xPartsFile[3]);
                                var mName2 = xPartsFile[4];
                                switch (mMomx2)
                                {
                                    case 103: /* MOTOR_MOMX */
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = null;
                                        // The motor is found by index. A motor named <NOT USED>
                                        // was never registered, so a lookup for it fails with a
                                        // missing key, and the line is logged.
                                        mNbtDevice = myInterface.mMotors[mIdNr];
                                        break;

                                    case 1: /* RELAY_MOMX */
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = myInterface.mRelays[mIdNr];
                                        break;

                                    case 2: /* DIMMER_MOMX */
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = myInterface.mDimmers[mIdNr];
                                        break;

                                    case 52: /* BINARY_INPUT_MOMX */
                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        // Function-set lines after a binary input go to the button
                                        // found at this index.
                                        mTTButton = ((InputInterface)myInterface).GetButtonAtIndex(mIdNr);

                                        break;

                                    case 31:  /* AV_ZONE */

                                        if (myInterface is AVSoftInterface)
                                        {
                                            if ((((AVSoftInterface)myInterface).OldAudioZoneStart != -1) && (((AVSoftInterface)myInterface).OldAudioZoneStart < 256) && (mVoorsp2 > 256))
                                            {
                                                mVoorsp2 = mVoorsp2 & 0xFF;
                                            }

                                        }
                                        else if (myInterface is IRSoftInterface)
                                        {

                                            if ((((IRSoftInterface)myInterface).OldAudioZoneStart != -1) && (((IRSoftInterface)myInterface).OldAudioZoneStart < 256) && (mVoorsp2 > 256))
                                            {
                                                mVoorsp2 = mVoorsp2 & 0xFF;
                                            }
                                        }

                                        // The zone number is masked by the same rule as in pass 1,
                                        // so it produces the same lookup key.
                                        mAudZ = table.audiozones[TTAudioZone.GenerateLookUpKey((byte)myInterface.Address.CentralUnit, mVoorsp2)];
                                        break;

                                    case 119:  /* AV_SOURCE */

                                        // As in pass 1, the cast requires an AVSoftInterface, and
                                        // a source under another kind fails the line.
                                        if ((((AVSoftInterface)myInterface).OldAudioSourceStart != -1) && (((AVSoftInterface)myInterface).OldAudioSourceStart < 256) && (mVoorsp2 > 256))
                                        {
                                            mVoorsp2 = mVoorsp2 & 0xFF;
                                        }

                                        mAudS = table.Audsources[TTAudioSource.GenerateLookUpKey((byte)myInterface.Address.CentralUnit, mVoorsp2)];
                                        break;

                                    case 129:  /* AV_OTHER */
                                        break;

                                    case 20:  /* SENSOR_MOMX */
                                        // Same key as in pass 1: central 2 with option 5 finds
                                        // sensor 8197.
                                        mTTSensor = table.Sensors[((myInterface.Address.CentralUnit << 12) | (mVoorsp2 & 0xFFF))];
                                        break;

                                    case 61:  /* BINARY_OUTPUT_MOMX */
                                        mTTButton = ((InputInterface)myInterface).GetButtonAtIndex(mIdNr);
                                        break;

                                    case 16 /* CONDITION_FNC */:
                                    case 18 /* SERGR_FNC */:
                                    case 30 /* COUNTER_FNC */:
                                    case 51 /* GROUP_FNC */:
                                    case 215 /* XL_CLC_FUNCTION */:
                                        break;

                                    default:
                                        // The reader is closed here by hand, because returning
                                        // from inside the try does not reach the outer catch, the
                                        // only other place that closes it.
                                        sr.Close();
                                        return null;
                                }
                                break;

                            case "F":
                                myInterface = null;
                                mTTGlobalVar = null;
                                mTTButton = null;
                                mTTSensor = null;
                                mAudZ = null;
                                mAudS = null;
                                mTTOutput = null;
                                mNbtDevice = null;
                                mFunction = null;
                                // Fields 1 and 2 give the kind and the number. Together they
                                // select the object that pass 1 registered.
                                var mFuncNr = int.Parse(xPartsFile[1]);
                                var mFuncKey = int.Parse(xPartsFile[2]);
                                mName = xPartsFile[3];
                                switch (mFuncNr)
                                {
                                    case 21: /* ENERGY MANAGEMENT */
                                        // Energy management is taken straight from the table,
                                        // since the table holds only one.
                                        mNbtDevice = table.mEnergyManagement;
                                        break;

                                    case 13: /* DIMGROUP */
                                        // A missing group throws here and leaves mFunction null,
                                        // so the group's '-' lines fail as well.
                                        mFunction = table.dimmerGroups[mFuncKey];
                                        // Stored for pass 3, where a dimmable local mood copies
                                        // its room and icon to this group.
                                        dimGroupNumber = mFuncKey;
                                        break;

                                    //Note: in version 3.1.0, the key was combined with dimmer to make a look up key. In this version, we have stored that key and look up in the GetFunctionWithNumber function seperatly.
                                    case 217:/* RGBDIMMER */
                                        // The number and central are combined again here, and
                                        // mFuncKey takes the stored hash.
                                        mFunction = table.rgbDimmers[TTRGBDimmerBase.GenerateLookUpKey(byte.Parse(xPartsFile[4]), int.Parse(xPartsFile[2]))];
                                        // Pass 1 parsed the central unit in field 4 as an int and
                                        // cast it to byte, while byte.Parse here rejects values
                                        // above 255. For example, 300 loaded as central unit 44 in
                                        // pass 1 but fails here.
                                        mFuncKey = mFunction.GetHashCode();
                                        break;

                                    case 220: /* TUNABLE WHITE */
                                        // Tunable-white dimmers are found the same way, from the
                                        // central unit in field 4 and the number in field 2.
                                        mFunction = table.tcDimmers[TTCDimmerBase.GenerateLookUpKey(byte.Parse(xPartsFile[4]), int.Parse(xPartsFile[2]))];
                                        mFuncKey = mFunction.GetHashCode();
                                        break;

                                    default:
                                        // The result goes to mNbtDevice when it is INbtWritable
                                        // and to mFunction otherwise, which decides the branch
                                        // that handles its '-' lines. A null result leaves both
                                        // empty, so those lines fail.
                                        var temp = table.GetFunctionWithNumber((Functions)mFuncNr, mFuncKey);
                                        if (temp is INbtWritable)
                                            mNbtDevice = (INbtWritable)temp;
                                        else
                                            mFunction = temp;
                                        break;

                                }
                                break;


                            case "-":
                                // Sensor "-" lines are handled in pass 3 and global ones in pass
                                // 1, so they are skipped here.
                                if (mTTSensor != null || mTTGlobalVar != null)
                                    break;
                                // A button is checked before every other owner, so the order of
                                // these checks decides where a line goes when more than one
                                // pointer is set.
                                if (mTTButton != null)
                                {
                                    // Tag "k" sets the short set, "e" the extra-short set and "f"
                                    // the extra-long set. Any other tag sets the long set.
                                    var fs = ReadTTFncSet(xPartsFile);
                                    if (xPartsFile[1].Equals("k"))
                                        mTTButton.SetSFncSet(fs);
                                    else if (xPartsFile[1].Equals("e"))
                                        mTTButton.ExtraShort = fs;
                                    else if (xPartsFile[1].Equals("f"))
                                        mTTButton.ExtraLong = fs;
                                    else
                                        mTTButton.SetLFncSet(fs);
                                }
                                else if (mNbtDevice != null)
                                {
                                    // Self-parsing devices receive the whole raw line and the
                                    // table, and they interpret the fields themselves.
                                    mNbtDevice.ProcesLineFromNbt(table, line, 3);
                                }
                                else if (mFunction != null)
                                {
                                    // These branches compare exact types, so a subclass does not
                                    // match its parent's branch. Only TTMotionDetector and
                                    // TTMultiSpeedFanBase are tested with 'is' and also accept
                                    // subclasses.
                                    if (mFunction.GetType() == typeof(TTDimGroup))
                                    {
                                        // For a dim group, an "f" line adds a dimmer, a "d" line
                                        // that names a dim group adds a subgroup, and any other
                                        // line is ignored.
                                        if (xPartsFile[1].Equals("f"))
                                        {
                                            var dimGroupFncSet = ReadTTFncSet(xPartsFile);
                                            ((TTDimGroup)mFunction).Dimmers.Add(dimGroupFncSet);
                                        }

                                        // Only "d" lines that reference another dim group add a
                                        // subgroup. That group must already be in the table from
                                        // pass 1.
                                        if (xPartsFile[1].Equals("d") & xPartsFile[2].Equals(((int)Functions.DIMGROUP_FNC).ToString()))
                                        {
                                            // Field 4 is the number of the referenced group. It is
                                            // both the key into dimmerGroups and the key under
                                            // which the subgroup is stored.
                                            var index = int.Parse(xPartsFile[4]);
                                            var subDimGroup = table.dimmerGroups[index];
                                            ((TTDimGroup)mFunction).SubDimGroups.Add(index, subDimGroup);
                                        }
                                    }

                                    else if (mFunction.GetType() == typeof(TTLocalMood))
                                    {

                                        // References to a dim group are not stored as mood
                                        // outputs.
                                        if (xPartsFile[1].Equals("d") && xPartsFile[2].Equals(((int)Functions.DIMGROUP_FNC).ToString()))
                                        {
                                            // continue moves to the next line of the file, and
                                            // nothing else in this iteration is skipped by it.
                                            continue;
                                        }

                                        var fs = ReadTTFncSet(xPartsFile);
                                        // Each line fills the first free slot, meaning one whose
                                        // mFnc is 0. After all ten slots are used, further lines
                                        // are dropped without notice.
                                        for (var w = 0; w < 10; w++)
                                        {
                                            if (((TTLocalMood)mFunction).mOutput[w].mFnc == 0)
                                            {
                                                ((TTLocalMood)mFunction).mOutput[w] = fs;
                                                break;
                                            }
                                        }
                                    }
                                    else if (mFunction.GetType() == typeof(TTGeneralMood))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var generalMood = (TTGeneralMood)mFunction;
                                        // A line counts as relay or dimmer level either by its tag
                                        // or by its function code. Anything else goes to the first
                                        // free slot of five.
                                        if (xPartsFile[1].Equals("r") || fs.mFnc == 1)
                                        {
                                            // Relay and dimmer levels are stored as load, level
                                            // and central unit, not as the whole function set.
                                            generalMood.SetRlvl(fs.Load, fs.Lvl, fs.mCentrale);
                                        }
                                        else if (xPartsFile[1].Equals("d") || fs.mFnc == 2)
                                        {
                                            generalMood.SetDlvl(fs.Load, fs.Lvl, fs.mCentrale);
                                        }
                                        else
                                        {
                                            for (var w = 0; w < 5; w++)
                                                if (generalMood.GetExtFncs(w).mFnc == 0)
                                                {
                                                    generalMood.SetExtFncs(w, fs);
                                                    break;
                                                }
                                        }
                                    }
                                    else if (mFunction.GetType() == typeof(TTRGBDimmer))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var rgbDimmer = (TTRGBDimmer)mFunction;
                                        // "r" sets Rood and "g" sets Groen. Every other tag sets
                                        // Blauw, so an unknown tag overwrites Blauw.
                                        if (xPartsFile[1].Equals("r"))
                                            rgbDimmer.Rood = fs;
                                        else if (xPartsFile[1].Equals("g"))
                                            rgbDimmer.Groen = fs;
                                        else
                                            rgbDimmer.Blauw = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTDaliRGBDimmer))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var rgbDimmer = (TTDaliRGBDimmer)mFunction;
                                        // A DALI RGB dimmer has a single set, so each '-' line
                                        // replaces it and the last one wins. The DALI
                                        // tunable-white dimmer below works the same way.
                                        rgbDimmer.DaliDimmer = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTDaliTcDimmer))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var dimmer = (TTDaliTcDimmer)mFunction;
                                        dimmer.DaliDimmer = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTCLCFunction))
                                    {
                                        var xlclFunction = mFunction as TTCLCFunction;
                                        // These sets are read with the flag false, unlike the
                                        // other function types.
                                        var fs = ReadTTFncSet(xPartsFile, false);

                                        // A tag other than l, a, b or c is read and then dropped.
                                        if (xPartsFile[1].Equals("l"))
                                            xlclFunction.LightSensor = fs;
                                        else if (xPartsFile[1].Equals("a"))
                                            xlclFunction.LightSourceArea1 = fs;
                                        else if (xPartsFile[1].Equals("b"))
                                            xlclFunction.LightSourceArea2 = fs;
                                        else if (xPartsFile[1].Equals("c"))
                                            xlclFunction.LightSourceArea3 = fs;
                                    }

                                    else if (mFunction.GetType() == typeof(TTDaylightSinusCurveFunction))
                                    {
                                        var sinFunction = mFunction as TTDaylightSinusCurveFunction;
                                        var fs = ReadTTFncSet(xPartsFile, false);
                                        // Only "t" lines are kept. Each one is appended, so the
                                        // list keeps the order of the file.
                                        if (xPartsFile[1].Equals("t"))
                                        {
                                            // The type is set to 't' so the set is recognised as
                                            // tunable white when it is written back.
                                            fs.NbtType = 't';
                                            sinFunction.TunableWhiteFunctions.Add(fs);
                                        }
                                    }

                                    else if (mFunction.GetType() == typeof(TTBasicTcDimmer))
                                    {
                                        var basicFunction = mFunction as TTBasicTcDimmer;
                                        var fs = ReadTTFncSet(xPartsFile, false);
                                        // Only "w" and "c" are stored, and other tags are dropped.
                                        if (xPartsFile[1].Equals("w"))
                                            basicFunction.WarmWhite = fs;
                                        else if (xPartsFile[1].Equals("c"))
                                            basicFunction.ColdWhite = fs;
                                    }

                                    else if (mFunction.GetType() == typeof(TTTransFnc))
                                    {
                                        // Transceiver and timed functions keep a single output, so
                                        // the last '-' line wins.
                                        var fs = ReadTTFncSet(xPartsFile);
                                        ((TTTransFnc)mFunction).mOutput = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTTimedFnc))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        ((TTTimedFnc)mFunction).mOutput = fs;
                                    }
                                    else if (mFunction is TTMotionDetector)
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        // "c" and "l" fill the two conditions, and every other tag
                                        // becomes the output.
                                        if (xPartsFile[1].Equals("c"))
                                            ((TTMotionDetector)mFunction).ExtraCondition = fs;
                                        else if (xPartsFile[1].Equals("l"))
                                            ((TTMotionDetector)mFunction).LightCondition = fs;
                                        else
                                            ((TTMotionDetector)mFunction).Output = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTIfElseFnc))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var curParent = (TTIfElseFnc)mFunction;
                                        // "i" is the condition and "t" the true branch. Every
                                        // other tag sets the false branch.
                                        if (xPartsFile[1].Equals("i"))
                                            curParent.mCondition = fs;
                                        else if (xPartsFile[1].Equals("t"))
                                            curParent.mContrue = fs;
                                        else
                                            curParent.mConfalse = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTCondition))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var curParent = (TTCondition)mFunction;
                                        // Conditions fill the first of five free slots, like
                                        // general moods, so a sixth line is dropped without
                                        // notice.
                                        for (var w = 0; w < 5; w++)
                                        {
                                            if (curParent.GetOutput(w).mFnc == 0)
                                            {
                                                curParent.SetOutput(w, fs);
                                                break;
                                            }
                                        }
                                    }
                                    else if (mFunction.GetType() == typeof(TTProcesFnc))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var curParent = (TTProcesFnc)mFunction;
                                        // Only "c" fills mChk, and every other tag overwrites
                                        // mOutp.
                                        if (xPartsFile[1].Equals("c"))
                                            curParent.mChk = fs;
                                        else
                                            curParent.mOutp = fs;
                                    }
                                    else if (mFunction.GetType() == typeof(TTFanFnc))
                                    {
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var curParent = (TTFanFnc)mFunction;
                                        // "l" fills the light output, and any other tag fills the
                                        // fan output.
                                        if (xPartsFile[1].Equals("l"))
                                            curParent.mOutplight = fs;
                                        else
                                            curParent.mOutpfan = fs;
                                    }
                                    else if (mFunction is TTMultiSpeedFanBase)
                                    {
                                        // Multi-speed fans key their sets by the number in field 1
                                        // instead of a letter tag. For example, "-;2;..." fills
                                        // entry 2.
                                        var fs = ReadTTFncSet(xPartsFile);
                                        var curParent = (TTMultiSpeedFanBase)mFunction;
                                        // Field 1 is the list key, so a duplicate number throws,
                                        // and the line is logged.
                                        var fsNumber = int.Parse(xPartsFile[1]);
                                        curParent.FunctionSetList.Add(fsNumber, fs);
                                    }
                                    else
                                    {
                                        // Any other function type stops at this exception, so a
                                        // new function class needs a branch here or must parse its
                                        // own lines as INbtWritable.
                                        throw new NotImplementedException(String.Format("Parsing of function sets for function of type {0} is not implemented", mFunction.GetType().Name));
                                    }
                                }

                                else
                                {
                                    // A "-" line with no current owner fails the line.
                                    throw new Exception("Unknow parent device to parse functionset");
                                }

                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to parse line {0} in pass 2 with parser version 3. {1}", i1, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                        invalid = true;
                    }
                }

                sr.Close();

                // Pass 3 starts again at the top. It handles only I, +, F, o and sensor '-' lines,
                // so G, C, D, c and TTHIF lines pass through it untouched.
                i1 = 0;

                sr = GetLocalStreamReader(table, ref i1);

                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    i1++;

                    var xPartsFile = line.Split(';');
                    try
                    {
                        switch (xPartsFile[0])
                        {
                            case "I":
                                mTTOutput = null;
                                mTTButton = null;
                                mTTSensor = null;
                                mFunction = null;
                                mNbtDevice = null;
                                mAudZ = null;
                                mAudS = null;

                                // The interface is found again by bus address, as in pass 2. o
                                // lines that follow before the next + line belong to the interface
                                // itself.
                                var mMomx = int.Parse(xPartsFile[1]);
                                var mName3 = xPartsFile[2];
                                var mCentrale = int.Parse(xPartsFile[3]);
                                var mAutobus = int.Parse(xPartsFile[4]);
                                var mAddress = int.Parse(xPartsFile[5]);
                                var mAdResCorrectie = -1;
                                mAdResCorrectie = int.Parse(xPartsFile[6]);

                                var mBusAdres = new BusAdres(mCentrale, mAutobus, mAddress);

                                if (Interface.GetIOType(mMomx) == Interface.INPUT)
                                {
                                    myInterface = table.InputInterfaces[mBusAdres.GetHashCode()];
                                }
                                else if (Interface.GetIOType(mMomx) == Interface.OUTPUT)
                                {
                                    myInterface = table.ointerfaces[mBusAdres.GetHashCode()];
                                }
                                break;

                            case "+":
                                mFunction = null;
                                mNbtDevice = null;
                                if (myInterface == null)
                                {
                                    sr.Close();
                                    return null;
                                }
                                var mIdNr = int.Parse(xPartsFile[1]);
                                var mMomx2 = int.Parse(xPartsFile[2]);
                                var mVoorsp2 = int.Parse(xPartsFile[3]);
                                var mName4 = xPartsFile[4];
                                // All owners are cleared before the switch. An o line after a kind
                                // that selects no owner, such as AV_OTHER, therefore falls through
                                // to the interface branch of the o case.
                                mTTButton = null;
                                mTTSensor = null;
                                mAudZ = null;
                                mAudS = null;
                                mTTOutput = null;

                                switch (mMomx2)
                                {
                                    case 103: /* MOTOR_MOMX */
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = null;
                                        mNbtDevice = myInterface.mMotors[mIdNr];
                                        break;

                                    case 1: /* RELAY_MOMX */
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = myInterface.mRelays[mIdNr];
                                        break;

                                    case 2: /* DIMMER_MOMX */
                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = myInterface.mDimmers[mIdNr];
                                        break;

                                    case 52: /* BINARY_INPUT_MOMX */
                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTButton = ((InputInterface)myInterface).GetButtonAtIndex(mIdNr);
                                        break;

                                    case 31:  /* AV_ZONE */

                                        if (myInterface is AVSoftInterface)
                                        {
                                            if ((((AVSoftInterface)myInterface).OldAudioZoneStart != -1) && (((AVSoftInterface)myInterface).OldAudioZoneStart < 256) && (mVoorsp2 > 256))
                                            {
                                                mVoorsp2 = mVoorsp2 & 0xFF;
                                            }

                                        }
                                        else if (myInterface is IRSoftInterface)
                                        {

                                            if ((((IRSoftInterface)myInterface).OldAudioZoneStart != -1) && (((IRSoftInterface)myInterface).OldAudioZoneStart < 256) && (mVoorsp2 > 256))
                                            {
                                                mVoorsp2 = mVoorsp2 & 0xFF;
                                            }
                                        }

                                        // The zone found here is the owner of the o line that
                                        // carries its input list.
                                        mAudZ = table.audiozones[TTAudioZone.GenerateLookUpKey((byte)myInterface.Address.CentralUnit, mVoorsp2)];

                                        mTTButton = null;
                                        mTTSensor = null;
                                        mAudS = null;
                                        break;

                                    case 119:  /* AV_SOURCE */

                                        if ((((AVSoftInterface)myInterface).OldAudioSourceStart != -1) && (((AVSoftInterface)myInterface).OldAudioSourceStart < 256) && (mVoorsp2 > 256))
                                        {
                                            mVoorsp2 = mVoorsp2 & 0xFF;
                                        }

                                        // The source found here receives the ten preset names from
                                        // its o line.
                                        mAudS = table.Audsources[TTAudioSource.GenerateLookUpKey((byte)myInterface.Address.CentralUnit, mVoorsp2)];

                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mTTButton = null;
                                        mAudZ = null;
                                        break;

                                    case 129:  /* AV_OTHER */
                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mTTButton = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        break;

                                    case 20:  /* SENSOR_MOMX */
                                        mTTButton = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTOutput = null;
                                        // Sensors get both their o options and their '-' function
                                        // sets in this pass only.
                                        mTTSensor = table.Sensors[((myInterface.Address.CentralUnit << 12) | (mVoorsp2 & 0xFFF))];
                                        break;

                                    case 61:  /* BINARY_OUTPUT_MOMX */
                                        mTTOutput = null;
                                        mTTSensor = null;
                                        mAudZ = null;
                                        mAudS = null;
                                        mTTButton = ((InputInterface)myInterface).GetButtonAtIndex(mIdNr);
                                        break;

                                    case 16 /* CONDITION_FNC */:
                                    case 18 /* SERGR_FNC */:
                                    case 30 /* COUNTER_FNC */:
                                    case 51 /* GROUP_FNC */:
                                    case 215 /* XL_CLC_FUNCTION */:
                                        break;
                                    default:
                                        sr.Close();
                                        return null;
                                }
                                break;

                            case "F":
                                // If a lookup below throws, every owner stays null, so the o line
                                // that follows finds no owner and ends the whole load.
                                myInterface = null;
                                mTTButton = null;
                                mTTSensor = null;
                                mAudZ = null;
                                mAudS = null;
                                mTTOutput = null;
                                mNbtDevice = null;
                                mFunction = null;
                                var mFuncNr = int.Parse(xPartsFile[1]);
                                var mFuncKey = int.Parse(xPartsFile[2]);
                                mName3 = xPartsFile[3];

                                switch (mFuncNr)
                                {
                                    case 8: //lokale moods
                                        // The local mood's key doubles as the number of its dim
                                        // group.
                                        dimGroupNumber = mFuncKey;
                                        // The mood is found through GetFunctionWithNumber, and its
                                        // o line then fills room, icon and delays.
                                        mFunction = table.GetFunctionWithNumber((Functions)mFuncNr, mFuncKey);
                                        break;

                                    case 19: //ventilation
                                        // The ventilation must hold at least one function set from
                                        // pass 2, otherwise Values[0] fails and the line is logged
                                        // without the fan being linked.
                                        mFunction = table.ventfncs[mFuncKey];
                                        // The first function set gives the relay whose interface
                                        // gets the fan. Only interfaces of kind 203 take
                                        // ventilation, and only kind 205 takes fan coils.
                                        var ventilationFncSet = ((TTVentilation)mFunction).FunctionSetList.Values[0];
                                        // The interface is found from the set's load and central
                                        // unit. A null result just skips the link.
                                        var ventilationInterface = table.GetInterfaceFromRelay(ventilationFncSet.Load, ventilationFncSet.mCentrale);
                                        if (ventilationInterface != null && (int)ventilationInterface.Kind == 203)
                                            ventilationInterface.mFans.Add(mFuncKey, (TTVentilation)mFunction);
                                        break;

                                    case 21: /* ENERGY MANAGEMENT */
                                        mNbtDevice = table.mEnergyManagement;
                                        break;

                                    case 22: //fancoil
                                        // Fan coils follow the same rule with their own list and
                                        // interface kind.
                                        mFunction = table.fanCoilFunctions[mFuncKey];
                                        var fanCoilFncSet = ((TTFanCoil)mFunction).FunctionSetList.Values[0];
                                        var fanCoilInterface = table.GetInterfaceFromRelay(fanCoilFncSet.Load, fanCoilFncSet.mCentrale);
                                        if (fanCoilInterface != null && (int)fanCoilInterface.Kind == 205)
                                            fanCoilInterface.mFans.Add(mFuncKey, (TTFanCoil)mFunction);
                                        break;

                                    case 217:/* RGBDIMMER */
                                        mFunction = table.rgbDimmers[TTRGBDimmerBase.GenerateLookUpKey(byte.Parse(xPartsFile[4]), int.Parse(xPartsFile[2]))];
                                        mFuncKey = mFunction.GetHashCode();
                                        break;

                                    case 220: /* TUNABLE WHITE */
                                        mFunction = table.tcDimmers[TTCDimmerBase.GenerateLookUpKey(byte.Parse(xPartsFile[4]), int.Parse(xPartsFile[2]))];
                                        mFuncKey = mFunction.GetHashCode();
                                        break;

                                    default:
                                        var temp = table.GetFunctionWithNumber((Functions)mFuncNr, mFuncKey);
                                        if (temp is INbtWritable)
                                            mNbtDevice = (INbtWritable)temp;
                                        else
                                            mFunction = temp;
                                        break;
                                }
                                break;

                            // An o line goes to the first owner that is set, checked in this
                            // order: sensor, audio zone, audio source, self-parsing device,
                            // function, then interface.
                            case "o":
                                if (mTTSensor != null)
                                {
                                    // The type set through SetType in pass 1 decides how the
                                    // fields are read. Types 2 to 5 take no options, and an
                                    // unlisted type ignores the line.
                                    switch (mTTSensor.GetSensType())
                                    {
                                        case 1:
                                        case 105:
                                            {
                                                var test = int.Parse(xPartsFile[1]);
                                                // When field 1 holds the sensor code, the first
                                                // function is taken from field 2. In that case both
                                                // functions end up the same.
                                                if (test == (int)Functions.SENSOR_MOMX)
                                                    mTTSensor.SetFnc(0, int.Parse(xPartsFile[2]));
                                                else
                                                    mTTSensor.SetFnc(0, int.Parse(xPartsFile[1]));
                                                // For example, fields 1 and 2 of 7 and 9 set the
                                                // functions to 7 and 9, while the sensor code
                                                // followed by 9 sets both to 9.
                                                mTTSensor.SetFnc(1, int.Parse(xPartsFile[2]));

                                                // TH and ZT functions have no loads, so all three
                                                // load slots are set to -1.
                                                for (var w = 0; w < 2; w++)
                                                    if ((mTTSensor.GetFnc(w) == (int)Functions.TH) || (mTTSensor.GetFnc(w) == (int)Functions.ZT))
                                                    {
                                                        mTTSensor.SetLd1(w, -1);
                                                        mTTSensor.SetLd2(w, -1);
                                                        mTTSensor.SetLd3(w, -1);
                                                    }
                                                // Field 3 is cast to byte without a range check, so
                                                // 257 becomes 1. Field 4, the maximum temperature,
                                                // is optional.
                                                mTTSensor.SetCompensationByte((byte)int.Parse(xPartsFile[3]));
                                                if (xPartsFile.Length > 4)
                                                    mTTSensor.SetSensMaxTemp(short.Parse(xPartsFile[4]));
                                            }
                                            break;
                                        case 7:
                                        case 11:
                                        case 102:
                                            {
                                                // Analog types read signal type, decimals, unit and
                                                // a range, so a line with fewer than six fields
                                                // fails.
                                                mTTSensor.mSignalType = int.Parse(xPartsFile[1]);
                                                mTTSensor.mDecimals = int.Parse(xPartsFile[2]);
                                                mTTSensor.mUnit = xPartsFile[3];
                                                // These fields are parsed with the invariant
                                                // culture, while the global settings above use the
                                                // current culture.
                                                mTTSensor.mMinimum = float.Parse(xPartsFile[4], CultureInfo.InvariantCulture);
                                                mTTSensor.mMaximum = float.Parse(xPartsFile[5], CultureInfo.InvariantCulture);
                                            }
                                            break;

                                        case 8:
                                        case 9:
                                            {
                                                // Pulse types need all of fields 1 to 7, so a line
                                                // with fewer than eight fields fails.
                                                mTTSensor.PulseCountPerTotalUnit = float.Parse(xPartsFile[1], CultureInfo.InvariantCulture);
                                                mTTSensor.mDecimals = int.Parse(xPartsFile[2]);
                                                mTTSensor.mUnit = xPartsFile[3];
                                                mTTSensor.mRTUnit = xPartsFile[4];
                                                mTTSensor.ShowRealTime = bool.Parse(xPartsFile[5]);
                                                mTTSensor.RTUnitsPerTotalUnit = float.Parse(xPartsFile[6], CultureInfo.InvariantCulture);
                                                mTTSensor.TimeBase = int.Parse(xPartsFile[7]);
                                            }
                                            break;

                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:

                                            break;

                                        case 6:
                                            {
                                                mTTSensor.mSystemNr = int.Parse(xPartsFile[1]);
                                                mTTSensor.mExternalZoneNr = int.Parse(xPartsFile[2]);
                                            }
                                            break;

                                        case 104:
                                            {
                                                mTTSensor.mSystemNr = int.Parse(xPartsFile[1]);
                                                mTTSensor.mExternalZoneNr = int.Parse(xPartsFile[2]);
                                                mTTSensor.SpeedCount = int.Parse(xPartsFile[3]);
                                                mTTSensor.mExternalAutoSpeed = bool.Parse(xPartsFile[4]);
                                                mTTSensor.AllowHeating = bool.Parse(xPartsFile[5]);
                                                mTTSensor.AllowCooling = bool.Parse(xPartsFile[6]);
                                                mTTSensor.AllowVentilation = bool.Parse(xPartsFile[7]);
                                                mTTSensor.AllowDry = bool.Parse(xPartsFile[8]);
                                                // Fields 9 and 10 are optional only as a pair. A
                                                // line with exactly 10 fields has field 9 but not
                                                // field 10 and fails at StepSize.
                                                if (xPartsFile.Length > 9)
                                                {
                                                    mTTSensor.mExternalAutoMode = bool.Parse(xPartsFile[9]);
                                                    mTTSensor.StepSize = byte.Parse(xPartsFile[10]);
                                                }
                                            }
                                            break;

                                        case 101:
                                        case 106:
                                            {
                                                mTTSensor.mExternalZoneNr = int.Parse(xPartsFile[1]);
                                                // Field 11 holds the system number when it is
                                                // present, and it is read before the shorter
                                                // optional fields.
                                                if (xPartsFile.Length > 11)
                                                    mTTSensor.mSystemNr = int.Parse(xPartsFile[11]);

                                                // Fields unlock in steps: field 2 alone gives the
                                                // speed count, and field 3 then requires fields 4 to
                                                // 7. A line of 4 fields fails for that reason, and
                                                // the same holds for fields 8 and 9. Field 10 adds
                                                // HasSwing.
                                                if (xPartsFile.Length > 2)
                                                {
                                                    mTTSensor.SpeedCount = int.Parse(xPartsFile[2]);
                                                    if (xPartsFile.Length > 3)
                                                    {
                                                        mTTSensor.mExternalAutoSpeed = bool.Parse(xPartsFile[3]);
                                                        mTTSensor.AllowHeating = bool.Parse(xPartsFile[4]);
                                                        mTTSensor.AllowCooling = bool.Parse(xPartsFile[5]);
                                                        mTTSensor.AllowVentilation = bool.Parse(xPartsFile[6]);
                                                        mTTSensor.AllowDry = bool.Parse(xPartsFile[7]);
                                                        if (xPartsFile.Length > 8)
                                                        {
                                                            mTTSensor.mExternalAutoMode = bool.Parse(xPartsFile[8]);
                                                            mTTSensor.StepSize = byte.Parse(xPartsFile[9]);
                                                        }

                                                        if (xPartsFile.Length > 10)
                                                            mTTSensor.HasSwing = bool.Parse(xPartsFile[10]);
                                                    }
                                                }
                                                else
                                                    mTTSensor.SpeedCount = 3; //indien oud bestand 3 speeds anders vaste en autospeed true
                                            }
                                            break;
                                    }
                                }
                                else if (mAudZ != null)
                                {
                                    // The field count is checked against the number of inputs the
                                    // zone itself has, not against a fixed number.
                                    var inputCount = mAudZ.mInputs.Length;
                                    for (var w = 0; w < inputCount; w++)
                                    {
                                        // The newer format has 3 fields per input, the older one
                                        // 2. For example, with 4 inputs, more than 12 fields means
                                        // the newer format.
                                        if (xPartsFile.Length > (inputCount * 3))
                                        {
                                            // In the newer format, fields 1+3w, 2+3w and 3+3w are
                                            // key, flag and central unit. For input 2 that is
                                            // fields 7, 8 and 9.
                                            mAudZ.mInputs[w] = new TTAudZoneInput(int.Parse(xPartsFile[1 + (w * 3)]),
                                                bool.Parse(xPartsFile[2 + (w * 3)]),
                                                int.Parse(xPartsFile[3 + (w * 3)]));
                                        }
                                        else
                                        {
                                            // In the older format, fields 1+2w and 2+2w are key
                                            // and flag, and the central unit comes from the zone.
                                            // For input 2 that is fields 5 and 6.
                                            var tempKey = int.Parse(xPartsFile[1 + (w * 2)]);
                                            var validAddress = bool.Parse(xPartsFile[1 + (w * 2) + 1]);
                                            if (validAddress == false)
                                                mAudZ.mInputs[w] = new TTAudZoneInput(0, false, -1);
                                            else
                                            {
                                                // Older sources are masked like zones, which assumes
                                                // the interface is an AVSoftInterface.
                                                if ((((AVSoftInterface)myInterface).OldAudioSourceStart != -1) && (((AVSoftInterface)myInterface).OldAudioSourceStart < 256) && (tempKey > 256))
                                                {
                                                    // The test here is above 256, so 261 becomes 5 while
                                                    // 256 stays 256.
                                                    tempKey = tempKey & 0xFF;
                                                }

                                                // A valid old entry borrows the zone's central unit,
                                                // and an invalid one gets key 0, false and central
                                                // unit -1.
                                                mAudZ.mInputs[w] = new TTAudZoneInput(tempKey, true, mAudZ.Centrale);
                                            }
                                        }

                                    }

                                }
                                else if (mAudS != null)
                                {
                                    // Ten preset names are read from fields 1 through 10.
                                    for (var w = 0; w < 10; w++)
                                        mAudS.SetPresetName(w, xPartsFile[w + 1]);
                                }
                                else if (mNbtDevice != null)
                                {
                                    mNbtDevice.ProcesLineFromNbt(table, line, 3);
                                }
                                else if (mFunction != null)
                                {
                                    if (mFunction.GetType() == typeof(TTLocalMood))
                                    {
                                        var tempMood = (TTLocalMood)mFunction;
                                        // Room and icon are fields 1 and 2 for every local mood,
                                        // and the delays start at field 3.
                                        tempMood.Room = int.Parse(xPartsFile[1]);
                                        tempMood.Icon = int.Parse(xPartsFile[2]);
                                        if (tempMood.Dimmable)
                                        {
                                            // A dimmable local mood looks up its dim group under
                                            // the local mood's own key, which dimGroupNumber was
                                            // given just before. A dimmable mood with no dim group
                                            // under that key throws, and the line is logged.
                                            var curDG = table.dimmerGroups[dimGroupNumber];
                                            curDG.Room = tempMood.Room;
                                            curDG.Icon = tempMood.Icon;
                                        }

                                        if (xPartsFile.Length > 3)
                                        {
                                            // The delay array is replaced only when the line has
                                            // delays, and the slots without a field stay 0. For
                                            // example, o;2;5;10;20 sets delays 10 and 20 and
                                            // leaves the other eight at 0.
                                            tempMood.mDelay = new int[10];
                                            // mDelay holds 10 entries, so a line with more than 13
                                            // fields fails.
                                            for (var w = 3; w < xPartsFile.Length; w++)
                                            {
                                                tempMood.mDelay[w - 3] = int.Parse(xPartsFile[w]);
                                            }
                                        }
                                    }
                                    else if (mFunction.GetType() == typeof(TTTimedFnc))
                                    {
                                        // Two layouts are accepted. For example, o;30 gives delay
                                        // 30 and o;2;5;30 gives room 2, icon 5 and delay 30. A
                                        // line of exactly three fields reads a missing field 3 and
                                        // fails.
                                        var start = 1;
                                        if (xPartsFile.Length > 2)
                                        {
                                            ((TTTimedFnc)mFunction).Room = int.Parse(xPartsFile[1]);
                                            ((TTTimedFnc)mFunction).Icon = int.Parse(xPartsFile[2]);
                                            start = 3;
                                        }
                                        ((TTTimedFnc)mFunction).mDelay = int.Parse(xPartsFile[start]);
                                    }
                                    else if (mFunction is TTMotionDetector)
                                    {
                                        ((TTMotionDetector)mFunction).Delay = int.Parse(xPartsFile[1]);
                                        // The interface address, when present, is built by
                                        // BusAdres from the fields that start at index 2.
                                        if (xPartsFile.Length > 2)
                                            ((TTMotionDetector)mFunction).InterfaceAddress = new BusAdres(xPartsFile, 2);
                                    }
                                    else if (mFunction.GetType() == typeof(TTCondition))
                                    {
                                        var curParent = (TTCondition)mFunction;
                                        // The condition receives all split fields, including the
                                        // "o" in field 0, and reads its options itself.
                                        curParent.SetOptions(xPartsFile);

                                    }
                                    else if (mFunction.GetType() == typeof(TTProcesFnc))
                                    {
                                        var curParent = (TTProcesFnc)mFunction;
                                        curParent.SetSetting(0, int.Parse(xPartsFile[1]));
                                        curParent.SetSetting(1, int.Parse(xPartsFile[2]));
                                    }

                                    else if (mFunction.GetType() == typeof(TTFanFnc))
                                    {
                                        var curParent = (TTFanFnc)mFunction;
                                        curParent.mSetting = int.Parse(xPartsFile[1]);
                                        curParent.mDelay = int.Parse(xPartsFile[2]);

                                    }
                                    else if (mFunction.GetType() == typeof(TTVentilation))
                                    {
                                        var curParent = (TTVentilation)mFunction;
                                        // Ventilation reads control type and speeds from fields 3
                                        // and 4, after room and icon in fields 1 and 2. The cast
                                        // through byte keeps only the low 8 bits.
                                        curParent.VentilationControlType = (FanControlType)(byte)int.Parse(xPartsFile[3]);
                                        curParent.SupportedFanSpeeds = (FanSupportedSpeeds)(byte)int.Parse(xPartsFile[4]);
                                        curParent.Room = int.Parse(xPartsFile[1]);
                                        curParent.Icon = int.Parse(xPartsFile[2]);
                                    }
                                    else if (mFunction is TTFanCoil)
                                    {
                                        var curParent = (TTFanCoil)mFunction;
                                        // Fan coils put the control type and speeds first, in
                                        // fields 1 and 2, unlike ventilation.
                                        curParent.VentilationControlType = (FanControlType)(byte)int.Parse(xPartsFile[1]);
                                        curParent.SupportedFanSpeeds = (FanSupportedSpeeds)(byte)int.Parse(xPartsFile[2]);
                                        curParent.mSwitchOnDelay = int.Parse(xPartsFile[3]);
                                        curParent.mSwitchOffDelay = int.Parse(xPartsFile[4]);
                                        curParent.mValveProtection = bool.Parse(xPartsFile[5]);
                                        curParent.mAllowHeating = bool.Parse(xPartsFile[6]);
                                        curParent.mAllowCooling = bool.Parse(xPartsFile[7]);
                                        curParent.mAllowVentilation = bool.Parse(xPartsFile[8]);
                                    }
                                    else if (mFunction.GetType() == typeof(TTMessage))
                                    {
                                        var mes = (TTMessage)mFunction;
                                        // Trailing spaces are trimmed from both texts before they
                                        // are stored.
                                        mes.SetText1((xPartsFile[1]).TrimEnd(' '));
                                        if (mes.mMessageType != 2)
                                        {
                                            mes.SetText2((xPartsFile[2]).TrimEnd(' '));
                                            // The last field is the beep count, and the fields
                                            // between 3 and the last are interface keys, each
                                            // added only once.
                                            for (var w = 3; w < xPartsFile.Length - 1; w++)
                                            {
                                                // For example, o;A;B;12;15;12;3 adds interfaces 12
                                                // and 15 once each and sets 3 beeps.
                                                if (!mes.mInterfaces.ContainsKey(int.Parse(xPartsFile[w])))
                                                    mes.mInterfaces.Add(int.Parse(xPartsFile[w]), new LcdInfo(int.Parse(xPartsFile[w]), true));
                                            }
                                            mes.SetBeeps(int.Parse(xPartsFile[xPartsFile.Length - 1]));
                                        }
                                        else
                                        {
                                            // Type 2 stores line breaks as '#' and lists addresses
                                            // instead of interfaces.
                                            mes.SetText2((xPartsFile[2]).TrimEnd(' ').Replace("#", "\r\n"));
                                            // Empty fields are skipped, so trailing semicolons add
                                            // no blank address.
                                            for (var w = 3; w < xPartsFile.Length; w++)
                                            {
                                                if (xPartsFile[w] != "")
                                                    mes.mEMailAdressen.Add(xPartsFile[w]);
                                            }
                                        }
                                    }
                                    else if (mFunction is INbtOptionsSerializable)
                                    {
                                        ((INbtOptionsSerializable)mFunction).DeserializeNbtOptions(line.Replace("o;", ""));
                                    }
                                    else if (mFunction is TTScreenDevice)
                                    {
                                        // Only screen devices that are not INbtOptionsSerializable
                                        // reach this branch, because that check comes first.
                                        var tempDevice = (TTScreenDevice)mFunction;
                                        tempDevice.Room = int.Parse(xPartsFile[1]);
                                        tempDevice.Icon = int.Parse(xPartsFile[2]);
                                    }
                                }
                                else if (myInterface != null)
                                {
                                    // With no object selected, the o line belongs to the
                                    // interface, and input interfaces parse it themselves.
                                    if (Interface.GetIOType(myInterface.GetKind()) == Interface.INPUT)
                                    {
                                        var tempInput = (InputInterface)myInterface;
                                        tempInput.ProcesLineFromNbt(table, line, 3, changedAudioZoneLoad);
                                    }
                                    else if (myInterface.Kind == Interfaces.AURUS_RELE)
                                    {
                                        // Of the output kinds, only AURUS_RELE handles o lines.
                                        // For every other output kind the line is accepted and has
                                        // no effect.
                                        var tempOutput = (OutputInterface)myInterface;
                                        var nr = int.Parse(xPartsFile[1]);
                                        for (var w = 0; w < 8; w++)
                                        {
                                            var option = false;
                                            // Bit w of the value sets the option of dimmer channel
                                            // w. For example, 0x11 sets channels 0 and 4.
                                            if ((nr & (1 << w)) != 0)
                                                option = true;
                                            tempOutput.mDimmers[w].Option = option;
                                        }

                                        // When channels 0 and 4 both have the option set, a
                                        // companion relay interface is created at the next bus
                                        // address and its relays take the dimmer names.
                                        if (tempOutput.mDimmers[0].Option && tempOutput.mDimmers[4].Option)
                                        {
                                            // GetNextOLatch gives the four values that the new
                                            // interface takes in its constructor, and the same 249
                                            // is passed to both calls.
                                            var tA = table.GetNextOLatch(249, myInterface.Address.CentralUnit);
                                            // The companion sits at AutobusAddress + 1 on the same
                                            // central unit and bus. For example, address 10 gives
                                            // 11.
                                            var mBusAdres2 = new BusAdres(myInterface.Address.CentralUnit, myInterface.Address.Autobus, myInterface.Address.AutobusAddress + 1);
                                            var oTemp = new OutputInterface(myInterface.Name, 249, mBusAdres2, tA[0], tA[1], tA[2], tA[3]);
                                            table.ointerfaces.Add(mBusAdres2.GetHashCode(), oTemp);
                                            for (var w = 0; w < 8; w++)
                                            {
                                                var tD = myInterface.mDimmers[w];
                                                var tR = oTemp.mRelays[w];
                                                // On creation only the names are copied. The options
                                                // are copied only in the branch below, when the
                                                // companion already exists.
                                                tR.Name = tD.Name;
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the options are copied to an existing
                                            // companion at the next address, and a missing
                                            // companion is ignored.
                                            try
                                            {
                                                var mBusAdres2 = new BusAdres(myInterface.Address.CentralUnit, myInterface.Address.Autobus, myInterface.Address.AutobusAddress + 1);
                                                var oTemp = table.ointerfaces[mBusAdres2.GetHashCode()];
                                                for (var w = 0; w < 8; w++)
                                                {
                                                    var tD = myInterface.mDimmers[w];
                                                    var tR = oTemp.mRelays[w];
                                                    tR.Option = tD.Option;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // An option line with no current owner aborts the whole load.
                                    sr.Close();
                                    return null;
                                }
                                break;

                            case "-":
                                // Only sensor '-' lines are handled in pass 3. The others were
                                // handled in pass 2 and are ignored here.
                                if (mTTSensor != null)
                                {
                                    ReadTTFncSet(xPartsFile);
                                    // The sensor set is read by ReadFncSet, which also receives
                                    // the table. The result of ReadTTFncSet above is not used.
                                    var sensorFncSet = ReadFncSet(xPartsFile, false, table);
                                    // The tag in field 1 and the table are passed to the sensor
                                    // along with the set.
                                    mTTSensor.ReadFncSetFromNbt(sensorFncSet, xPartsFile[1], table);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to parse line {0} in pass 3 with parser version 3. {1}", i1, ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                        invalid = true;
                    }
                }

                sr.Close();

                // Without a TTHIF line the file is rejected, even when every line parsed.
                if (!isTTHIF)
                {
                    // All three readers are closed by this point, so returning null leaves nothing
                    // open.
                    return null;
                }

                // Failed lines do not stop the load; the user gets one warning for all of them.
                if (invalid)
                    MessageBox.Show(RsmText.GetString("msbText38"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
            }
            catch (Exception ex)
            {
                // Errors outside the line loops, such as a missing file, end the load with null.
                _relayLogStream.OnNext(new LogEntry(Origin.TTTOOLS, "ReadFile", GetType().Name, String.Format("Failed to parse local.ini with version 3. {0}", ex.Message), ex.StackTrace, System.Diagnostics.EventLogEntryType.Error));
                // sr may belong to any pass, or be null when the first GetLocalStreamReader call
                // failed. Closing a StreamReader that is already closed does nothing.
                if (sr != null) sr.Close();
                return null;
            }

            // The table passed in is filled in place and returned. A null result from any path
            // undoes nothing, so the table keeps whatever the passes added before they stopped.
            return table;
        }
    }
}
