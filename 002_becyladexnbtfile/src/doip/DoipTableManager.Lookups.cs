using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.Definitions;
using be.cyladex.nbtfile.doip.ExternalHvacSensorConverters;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Holds the installation table being edited (DoipTable) with the catalogues the editors
    /// need (heating and cooling types, interface type definitions, lamp and curve types, the
    /// HVAC sensor id converters), and answers the table questions of the editors: which dimmers,
    /// light sensors, moods, tunable white functions or audio zones there are to choose from.
    /// </summary>
    public partial class DoipTableManager
    {
        private DoipTable mDoipTable;

        public event PropertyChangedEventHandler PropertyChanged;

        public DoipTableManager()
        {
            ExternalHvacSensorIdConverterService = new ExternalHvacSensorIdConverterService();
            HeatingSystemTypeService = new HeatingSystemTypeService();
            CoolingSystemTypeService = new CoolingSystemTypeService();
            TdsInterfaceService = new TdsInterfaceService();
            CurveTypeService = new CurveTypeService();
            LampTypeService = new LampTypeService(CurveTypeService);

            // Dispose unhooks it again.
            DoipEventBroadCast.PropertyChanged += DoipEventBroadCast_PropertyChanged;
        }

        /// <summary>
        /// The table being edited; null while no project is open. Listeners hear "DoipTable" when
        /// another table is set.
        /// </summary>
        public DoipTable DoipTable
        {
            get { return mDoipTable; }
            set
            {
                if (ReferenceEquals(mDoipTable, value))
                    return;
                mDoipTable = value;
                OnPropertyChanged("DoipTable");
            }
        }

        public ExternalHvacSensorIdConverterService ExternalHvacSensorIdConverterService { get; private set; }

        public IHeatingSystemTypeService HeatingSystemTypeService { get; private set; }

        public ICoolingSystemTypeService CoolingSystemTypeService { get; private set; }

        public TdsInterfaceService TdsInterfaceService { get; private set; }

        public LampTypeService LampTypeService { get; private set; }

        public CurveTypeService CurveTypeService { get; private set; }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A program-wide change (e.g. "WorkspaceContext") is passed on to the listeners of this
        /// manager, so a form that only knows its table manager hears of it too.
        /// </summary>
        private void DoipEventBroadCast_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        #region dimmers and control functions

        /// <summary>
        /// The dimmers of all output interfaces; with onlyNamed, only those with a name (an output
        /// without a name is not in use).
        /// </summary>
        public List<TTDimmer> GetDimmers(bool onlyNamed)
        {
            List<TTDimmer> dimmers = new List<TTDimmer>();
            foreach (OutputInterface outputInterface in DoipTable.ointerfaces.Values)
            {
                foreach (TTDimmer dimmer in outputInterface.mDimmers.Values)
                {
                    if (onlyNamed && string.IsNullOrEmpty(dimmer.Name))
                        continue;
                    dimmers.Add(dimmer);
                }
            }
            return dimmers;
        }

        /// <summary>
        /// True when a control function drives the dimmer through one of its function sets: a
        /// tunable white or RGB dimmer coupled to it, or a constant light control function.
        /// </summary>
        public bool IsDimmerUsedInControlFunction(TTDimmer dimmer)
        {
            if (GetCoupledTcDimmer(dimmer) != null || GetCoupledRgbDimmer(dimmer) != null)
                return true;

            return DoipTable.clcFunctions.Values.Any(clcFunction => clcFunction.GetAllFunctionSets().Any(functionSet =>
                functionSet.Load == dimmer.Load
                && functionSet.mCentrale == dimmer.Centrale
                && functionSet.mFnc == dimmer.Fnc));
        }

        /// <summary>
        /// The first address of the interface's reserved DALI RGB dimmer block (mRgbCount
        /// addresses from mRgbStart) that no RGB dimmer of the dimmer's central unit uses yet;
        /// -1 when the whole block is in use.
        /// </summary>
        private short GetNextReservedDaliRgbDimmerAddress(OutputInterface outputInterface, TTDimmer fysicalDimmer)
        {
            for (int i = 0; i < outputInterface.mRgbCount; i++)
            {
                int load = outputInterface.mRgbStart + i;
                if (!DoipTable.rgbDimmers.ContainsKey(TTRGBDimmerBase.GenerateLookUpKey(fysicalDimmer.Centrale, load)))
                    return (short)load;
            }
            return -1;
        }

        /// <summary>
        /// Same as GetNextReservedDaliRgbDimmerAddress for the tunable white block (mTcCount
        /// addresses from mTcStart).
        /// </summary>
        private short GetNextReservedDaliTcDimmerAddress(OutputInterface outputInterface, TTDimmer fysicalDimmer)
        {
            for (int i = 0; i < outputInterface.mTcCount; i++)
            {
                int load = outputInterface.mTcStart + i;
                if (!DoipTable.tcDimmers.ContainsKey(TTCDimmerBase.GenerateLookUpKey(fysicalDimmer.Centrale, load)))
                    return (short)load;
            }
            return -1;
        }

        /// <summary>
        /// The tunable white functions (function 220) of the table.
        /// </summary>
        public List<TTCDimmerBase> GetTunableWhiteFunctions()
        {
            return DoipTable.tcDimmers.Values.ToList();
        }

        /// <summary>
        /// The local moods that can be dimmed (each has a dim group under its own number).
        /// </summary>
        public List<TTLocalMood> GetDimmableLocalMoods()
        {
            return DoipTable.localmoods.Values.Where(localMood => localMood.Dimmable).ToList();
        }

        /// <summary>
        /// The light sensor zones of all central units.
        /// </summary>
        public List<TTSensor> GetLightSensors()
        {
            return DoipTable.Sensors.Values.Where(sensor => sensor.IsLightSensor()).ToList();
        }

        /// <summary>
        /// Has the tunable white function of the function set follow a daylight curve of its
        /// central unit and returns that curve: the curve that already drives the function, or
        /// else the first curve of the central unit (a new one when it has none), which gets a
        /// function set of the function.
        /// </summary>
        public TTDaylightSinusCurveFunction AddTunableWhiteFunctionSetToDayLightCurve(TTFncSet functionSet)
        {
            List<TTDaylightSinusCurveFunction> curves = DoipTable.daylightCurves.Values
                .Where(curve => curve.Centrale == functionSet.mCentrale).ToList();

            TTDaylightSinusCurveFunction drivingCurve = curves.FirstOrDefault(curve => curve.TunableWhiteFunctions.Any(set =>
                set.Load == functionSet.Load
                && set.mCentrale == functionSet.mCentrale
                && set.mFnc == functionSet.mFnc));
            if (drivingCurve != null)
                return drivingCurve;

            TTDaylightSinusCurveFunction dayLightCurve = curves.FirstOrDefault() ?? CreateDayLightCurveFunction(functionSet.mCentrale);
            // 't' marks a tunable white set of a curve in the project file.
            dayLightCurve.TunableWhiteFunctions.Add(new TTFncSet(functionSet.mFnc, functionSet.Load, functionSet.mCentrale) { NbtType = 't' });
            return dayLightCurve;
        }

        /// <summary>
        /// Puts a constant light control function in the table under its hash code, replacing the
        /// one with the same address. A new function (load -1) first gets a free load.
        /// </summary>
        public void AddCLCFunctionToProject(TTCLCFunction clcFunction)
        {
            if (clcFunction.Load == -1)
                clcFunction.Load = GetNextFreeCLCFunctionLoad(clcFunction);

            DoipTable.clcFunctions[clcFunction.GetHashCode()] = clcFunction;
        }

        #endregion

        #region audio

        /// <summary>
        /// The serial device (of the IR table of an interface) that serves the audio zone; null
        /// when no device lists it.
        /// </summary>
        public TTSerialDevice GetSerialDeviceForAudioZone(TTAudioZone audioZone)
        {
            int key = audioZone.GetHashCode();
            return GetSerialDevices().FirstOrDefault(device => device.mZones.Contains(key));
        }

        /// <summary>
        /// The audio zones of the same central unit that the zone can be linked with, as its
        /// amplifier links zones (SerialTypeAmplifier.GetLinkType): none, the other zones of the
        /// same multi-zone device, or, for a driver that links zones itself (NuVo PX, Denon HEOS,
        /// Sonos), the zones of every device of that driver.
        /// </summary>
        public List<TTAudioZone> GetLinkableZones(TTAudioZone audioZone)
        {
            List<TTAudioZone> zones = new List<TTAudioZone>();

            TTSerialDevice serialDevice = GetSerialDeviceForAudioZone(audioZone);
            if (serialDevice == null)
                return zones;
            SerialTypeAmplifier amplifier = SerialLibrary.GetSerialTypeForDevice(serialDevice) as SerialTypeAmplifier;
            if (amplifier == null)
                return zones;

            ZoneLinkType linkType = amplifier.GetLinkType();
            List<TTSerialDevice> linkedDevices = new List<TTSerialDevice>();
            if (linkType == ZoneLinkType.MULTI_ZONE)
                linkedDevices.Add(serialDevice);
            else if (linkType != ZoneLinkType.NONE)
            {
                foreach (TTSerialDevice device in GetSerialDevices())
                {
                    SerialTypeAmplifier deviceAmplifier = SerialLibrary.GetSerialTypeForDevice(device) as SerialTypeAmplifier;
                    if (deviceAmplifier != null && deviceAmplifier.GetLinkType() == linkType)
                        linkedDevices.Add(device);
                }
            }

            int ownKey = audioZone.GetHashCode();
            foreach (TTSerialDevice device in linkedDevices)
            {
                foreach (int key in device.mZones)
                {
                    TTAudioZone zone;
                    if (key == ownKey || !DoipTable.audiozones.TryGetValue(key, out zone))
                        continue;
                    if (zone.Centrale == audioZone.Centrale && !zones.Contains(zone))
                        zones.Add(zone);
                }
            }
            return zones;
        }

        /// <summary>
        /// The devices on all outputs of the IR tables of the input interfaces.
        /// </summary>
        private IEnumerable<TTSerialDevice> GetSerialDevices()
        {
            foreach (InputInterface inputInterface in DoipTable.InputInterfaces.Values)
            {
                if (inputInterface.mIRtable == null)
                    continue;
                foreach (SerialOutput output in inputInterface.mIRtable.mOutputs)
                {
                    foreach (TTSerialDevice device in output.mDevices)
                        yield return device;
                }
            }
        }

        /// <summary>
        /// Gives the AV interface an audio zone for every zone of the amplifier device (as far as
        /// the interface has zones left), each on a free audio zone load of the interface's central
        /// unit and listed on the device.
        /// </summary>
        private void AddAudioZones(AVSoftInterface audioInterface, SerialBrand serialBrand, SerialTypeAmplifier amplifier, TTSerialDevice serialDevice)
        {
            byte centralUnit = (byte)audioInterface.Address.CentralUnit;
            foreach (int zoneNr in amplifier.mAmplifiers)
            {
                if (audioInterface.mAudZones.Count >= audioInterface.mAudZoneCount)
                    break;

                short load = DoipTable.GetNextFunctionAdresses((int)Functions.AV_ZONE, centralUnit, 1, true)[0];
                if (load == -1)
                    throw new Exception(string.Format("Could not take a next load number for a new audio zone on interface {0}", audioInterface.Name));

                TTAudioZone zone = new TTAudioZone(GetAudioZoneName(serialBrand, serialDevice, zoneNr), centralUnit, load);
                int key = zone.GetHashCode();
                DoipTable.audiozones.Add(key, zone);
                audioInterface.mAudZones.Add(key, audioInterface.mAudZones.Count);
                serialDevice.mZones.Add(key);
            }
        }

        /// <summary>
        /// Gives the AV interface an audio source for every input of the amplifier device (as far
        /// as the interface has sources left), named after the input, each on a free audio source
        /// load of the interface's central unit and listed on the device. An input the amplifier
        /// has among its internal sources is an internal source, controlled when the amplifier
        /// controls its sources. A device that is no amplifier has no inputs to add.
        /// </summary>
        private void AddAudioSources(TTSerialDevice serialDevice, AVSoftInterface audioInterface, SerialTypeAV serialType, SerialBrand serialBrand)
        {
            SerialTypeAmplifier amplifier = serialType as SerialTypeAmplifier;
            if (amplifier == null)
                return;

            byte centralUnit = (byte)audioInterface.Address.CentralUnit;
            foreach (KeyValuePair<int, string> templateSource in amplifier.GetInputs())
            {
                if (audioInterface.mAudSources.Count >= audioInterface.mAudSourceCount)
                    break;

                short load = DoipTable.GetNextFunctionAdresses((int)Functions.AV_SOURCE, centralUnit, 1, true)[0];
                if (load == -1)
                    throw new Exception(string.Format("Could not take a next load number for a new audio source on interface {0}", audioInterface.Name));

                bool isInternal = amplifier.mInternalSources.ContainsKey(templateSource.Key);
                bool controlled = isInternal && amplifier.mInternalSources[templateSource.Key];
                TTAudioSource source = new TTAudioSource(GetAudioSourceName(serialDevice, templateSource), load, centralUnit,
                    controlled, isInternal, templateSource.Key, serialBrand.mName, serialDevice.mType);
                int key = source.GetHashCode();
                DoipTable.Audsources.Add(key, source);
                audioInterface.mAudSources.Add(key, audioInterface.mAudSources.Count);
                serialDevice.mSources.Add(key);
            }
        }

        /// <summary>
        /// "Zone" with the zone number, brand and type, cut to 20 characters like the source names.
        /// </summary>
        private string GetAudioZoneName(SerialBrand serialBrand, TTSerialDevice serialDevice, int zoneNr)
        {
            string name = string.Format("Zone {0}-{1} {2}", zoneNr, serialBrand.mName, serialDevice.mType);
            if (name.Length > 20)
                name = name.Substring(0, 20);
            return name;
        }

        #endregion
    }
}
