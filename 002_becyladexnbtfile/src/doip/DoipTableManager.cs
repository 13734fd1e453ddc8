/*
 * Creates and wires up entries in DoipTable: new input interfaces with their bus address, AV
 * interfaces filled in from their default serial device, colour-temperature (TC) and RGB dimmers
 * coupled to physical DALI dimmers, and CLC and daylight-curve functions. Load numbers come from
 * DoipTable.GetNextFunctionAdresses, where -1 means nothing could be taken and the callers throw.
 * The first DALI TC or RGB dimmer on an output interface reserves a whole block and stores its
 * start in mTcStart or mRgbStart. Later dimmers on that interface take addresses through the
 * reserved-address helpers. Dispose detaches the handler from DoipEventBroadCast.PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using be.cyladex.irtable;
using be.cyladex.irtable.Extensions;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using System.Runtime.CompilerServices;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.doip.Extensions;
using be.cyladex.nbtfile.doip.Definitions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    public partial class DoipTableManager : IDoipTableManager, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Searches the other AVSoftInterface inputs for one whose output devices resolve, through
        /// SerialLibrary, to an AV serial type that uses the same driver and that has a non-null
        /// address UUID, then copies that UUID. It returns without change if the driver disallows
        /// copying, if the target is not an AVSoftInterface, or if nothing matches.
        /// </summary>
        private void CopyUUIDToInterface(InputInterface inputInterface, DedicatedDriver driver)
        {
			if (!driver.AllowedCopyUUIDOfOthers())
				return;
            var avInput = inputInterface as AVSoftInterface;
            if (avInput == null) return;

            var fromUUID = (
                    from input in DoipTable.InputInterfaces.Values.OfType<InputInterface>()
                    let otherInput = input as AVSoftInterface
                    where otherInput != null 
                    where !ReferenceEquals(otherInput, inputInterface) 
                    from output in input.mIRtable.mOutputs 
                    where output.mDevices.Any() 
                    let device = output.mDevices[0]
                    let serialBrand = SerialLibrary.mSerialBrands[device.mBrand]
                    let serialType = (SerialTypeAV)serialBrand.mTypes[device.mType]
                    where serialType.mDriver == driver
                    where otherInput.Address != null
                    where otherInput.Address.UUID != null
                    orderby !string.IsNullOrEmpty(otherInput.Address.UUID) descending
                    select otherInput)
                    .FirstOrDefault();
            if (fromUUID == null) return;

            avInput.CopyUUIDFromOtherInterface(fromUUID);

        }

        /// <summary>
        /// The interface builds its own address from the central unit and the table, and the result
        /// is assigned back to it. HVAC-capable definitions and IP interfaces then get their extra
        /// defaults.
        /// </summary>
        public InputInterface CreateInterface(int type,CentralUnit centrale, TdsInterfaceTypeDefinition interfaceTypeDefinition)
		{
            var inputInterface = DoipTable.CreateInterfaceWithoutAddress(type, centrale);
            BusAdres busAdres = inputInterface.CreateAddress(centrale, DoipTable);
            inputInterface.Address = busAdres;

			if (interfaceTypeDefinition.HVACConfiguration != null)
			{
				inputInterface.mSensCount = interfaceTypeDefinition.HVACConfiguration.MaximumSensorZones;
				inputInterface.Option = interfaceTypeDefinition.Id;
				// This must run after mSensCount is set, because that count is the size of the
				// block requested in group 20. Only the first address of the block is kept as the
				// sensor start.
				inputInterface.SensStart = this.DoipTable.GetNextFunctionAdresses(20, (byte)inputInterface.Address.CentralUnit, inputInterface.mSensCount)[0];
			}

            // IP interfaces start on the default port from the type definition; other interfaces
            // keep whatever port CreateAddress gave them.
            if (inputInterface.IsIPInterface())
                inputInterface.Address.IpPort = interfaceTypeDefinition.DefaultIpPort;

            return inputInterface;
        }
        public void Dispose()
        {
            DoipEventBroadCast.PropertyChanged -= DoipEventBroadCast_PropertyChanged;
        }

		/// <summary>
		/// The first device of the first output defines the interface, so mOutputs and that
		/// output's mDevices must each hold at least one entry, or the indexing throws. Its brand
		/// and type pick the SerialTypeAV that drives the remaining steps.
		/// </summary>
		public void FillAvSoftInterface(AVSoftInterface audioInterface)
        {
            if (audioInterface == null)
                throw new ArgumentNullException("audioInterface");

            var defaultDevice = audioInterface.mIRtable.mOutputs[0].mDevices[0];
            var serialBrand = SerialLibrary.mSerialBrands[defaultDevice.mBrand];
            var serialType = (SerialTypeAV)serialBrand.mTypes[defaultDevice.mType];

            if (serialType.mDriver.AllowedCopyUUIDOfOthers())
                CopyUUIDToInterface(audioInterface, serialType.mDriver);

            // Devices with the DEDICATED protocol get the loopback address 127.0.0.1.
            if (serialType.mProtocolAsString.Equals("DEDICATED"))
                audioInterface.Address.IpAddress = "127.0.0.1";

            if (serialType is SerialTypeAmplifier)
                AddAudioZones(audioInterface, serialBrand, serialType as SerialTypeAmplifier, defaultDevice);

            // Audio sources are added only when the default device brand is SONOS or DENON.
            if (defaultDevice.mBrand == "SONOS" || (defaultDevice.mBrand == "DENON" && defaultDevice.mBrand != "NUVO"))
                AddAudioSources(defaultDevice, audioInterface, serialType, serialBrand);
        }

        /// <summary>
        /// Pairs each TC dimmer with each of its function sets and returns the first TC dimmer that
        /// has a set matching the output dimmer on load, central unit and function. It returns null
        /// when none matches.
        /// </summary>
        public TTCDimmerBase GetCoupledTcDimmer(TTDimmer outputDimmer)
        {
            var TCMatch = (from a in DoipTable.tcDimmers.Values.OfType<TTCDimmerBase>()
                           from functionSet in a.GetAllFunctionSets()
                           select new { tc = a, functionSet } // the tc and his function set must be compared
                         into a
                           where a.functionSet.Load == outputDimmer.Load
                           where a.functionSet.mCentrale == outputDimmer.Centrale
                           where a.functionSet.mFnc == outputDimmer.Fnc
                           select a.tc).FirstOrDefault();
            return TCMatch;
        }

        /// <summary>
        /// Uses the same matching as GetCoupledTcDimmer, on RGB dimmers instead of TC dimmers.
        /// </summary>
        public TTRGBDimmerBase GetCoupledRgbDimmer(TTDimmer outputDimmer)
        {
            var TCMatch = (from rgb in DoipTable.rgbDimmers.Values.OfType<TTRGBDimmerBase>()
                           from functionSet in rgb.GetAllFunctionSets()
                           select new { rgb, functionSet }
                         into a
                           where a.functionSet.Load == outputDimmer.Load
                           where a.functionSet.mCentrale == outputDimmer.Centrale
                           where a.functionSet.mFnc == outputDimmer.Fnc
                           select a.rgb).FirstOrDefault();

            return TCMatch;
        }

        /// <summary>
        /// The dimmer is not added to tcDimmers here, so the name "TC n" (with 3 existing dimmers,
        /// "TC 4") repeats if the caller does not register it before the next call.
        /// </summary>
        public TTBasicTcDimmer CreateBasicTcDimmer(byte centralNr)
        {
            return new TTBasicTcDimmer(GetDefaultNewTcFunctionName(), -1, centralNr)
            {
                KelvinWarmWhite = 2700,
                KelvinColdWhite = 8000
            };
        }

        /// <summary>
        /// The name comes from the clcFunctions count plus one, and the function is not added to
        /// clcFunctions here.
        /// </summary>
        public TTCLCFunction CreateCLCFunction(byte centralNr)
        {
            const int offset = 0;
            var clcFunction = new TTCLCFunction(GetDefaultNewCLCFunctionName(), centralNr, -1, 0, offset)
            {
                ApplicationMode = CLCApplicationMode.SingleArea,
                SensorLocation = CLCSensorLocation.None
            };
            clcFunction.LightSensor.Lvl = 108;     
            clcFunction.SafetyTargetInLux = 81;
            // The safety-off delay is 2 minutes 20 seconds. The general delay below is 10 minutes,
            // and walk-through detection and delay are 20 seconds each.
            clcFunction.SafetyOffDelayTime = new TimeSpan(0, 2, 20);
            clcFunction.IsWalkThroughEnabled = true;
            clcFunction.IsCLCAlwaysOnEnabled = true;
            clcFunction.GeneralDelayTime = new TimeSpan(0, 10, 0);
            clcFunction.WalkThroughDetectionTime = new TimeSpan(0, 0, 20);
            clcFunction.WalkTroughDelayTime = new TimeSpan(0, 0, 20);
            clcFunction.IsSafetyModeEnabled = false;
            clcFunction.IsSafetyOffModeEnabled = false;
            clcFunction.IsCLCOffAfterDelayEnabled = false;
            clcFunction.PidMode = PIDMode.Normal;
            return clcFunction;
        }

        /// <summary>
        /// The function is built with a placeholder name, then gets a load from group 26 on its
        /// central unit and is renamed after it. For example, load 3 gives "CTC 3".
        /// </summary>
        public TTDaylightSinusCurveFunction CreateDayLightCurveFunction(byte cen)
        {
            var ctcFunction = new TTDaylightSinusCurveFunction(string.Format("CTC",new object[]
            {
                
            }), cen, -1);
            var adres = GetnextFreeCTCFunctionLoad(ctcFunction);
            ctcFunction.Name = string.Format("CTC {0}", adres);
            ctcFunction.Load = adres;
            // Configuration items are generated only once the name and load are set.
            ctcFunction.ConfigurationItems = ctcFunction.ConfigurationGenerator.GetConfigurationItems(DoipTable,true);

            // The table key is the object's hash code, so each new instance gets its own entry.
            DoipTable.daylightCurves.Add(ctcFunction.GetHashCode(), ctcFunction);
            return ctcFunction;
        }

        /// <summary>
        /// The RGB dimmer copies the physical dimmer's name, central unit, function and load and
        /// gets its own new load number.
        /// </summary>
        public TTRGBDimmerBase CreateTTDaliRgbDimmer(OutputInterface outputInterface, TTDimmer fysicalDimmer)
        {
            var nextAdres = GetNextFreeDaliRgbDimmerLoad(outputInterface, fysicalDimmer);
            var cmdDimmer = new TTDaliRGBDimmer(fysicalDimmer.Name,
                nextAdres, fysicalDimmer.Centrale, fysicalDimmer.Fnc,
                (byte)fysicalDimmer.Load, fysicalDimmer.Centrale);

            DoipTable.rgbDimmers.Add(cmdDimmer.GetHashCode(), cmdDimmer);
            // Only the first RGB dimmer on an interface records the block start; later calls see
            // mRgbStart > -1 and use the reserved-address path.
            if (outputInterface.mRgbStart == -1)
            {
                outputInterface.mRgbStart = nextAdres;
            }
            return cmdDimmer;
        }

        /// <summary>
        /// Works like CreateTTDaliRgbDimmer, but also stores the Kelvin range and registers the
        /// dimmer in tcDimmers, with mTcStart as the block start.
        /// </summary>
        public TTCDimmerBase CreateTTDaliTcDimmer(OutputInterface outputInterface, TTDimmer fysicalDimmer, short minimumKelvin, short maximumKelvin)
        {
            var nextAdres = GetNextFreeDaliTcDimmerLoad(outputInterface, fysicalDimmer);


            var cmdDimmer = new TTDaliTcDimmer(fysicalDimmer.Name,
                nextAdres, fysicalDimmer.Centrale, fysicalDimmer.Fnc,
                (byte)fysicalDimmer.Load, fysicalDimmer.Centrale);
            cmdDimmer.MinimumKelvin = minimumKelvin;
            cmdDimmer.MaximumKelvin = maximumKelvin;

            DoipTable.tcDimmers.Add(cmdDimmer.GetHashCode(), cmdDimmer);
            if (outputInterface.mTcStart == -1)
            {
                outputInterface.mTcStart = nextAdres;
            }
            return cmdDimmer;
        }

        /// <summary>
        /// A template value that parses as an integer holds only a zone number, so it is replaced
        /// by a descriptive name. For example, key 2 and value "5" on brand SONOS, type X give "IP:
        /// 2-SONOS X". Every name is cut to at most 20 characters.
        /// </summary>
        private string GetAudioSourceName(TTSerialDevice serialDevice, KeyValuePair<int, string> templateSource)
        {
            var nameSource = templateSource.Value;

            //For some sources we only have a zone number
            int zone = 0;
            var parsable = int.TryParse(templateSource.Value, out zone);
            if (parsable)
                nameSource = string.Format("IP: {0}-{1} {2}", templateSource.Key, serialDevice.mBrand, serialDevice.mType);

            if (nameSource.Length > 20)
                nameSource = nameSource.Substring(0, 20);
            return nameSource;
        }


        private string GetDefaultNewCLCFunctionName()
        {
            return string.Format("CLC {0}", DoipTable.clcFunctions.Count+1);
        }

        private string GetDefaultNewTcFunctionName()
        {
            return string.Format("TC {0}", DoipTable.tcDimmers.Count + 1);
        }

        /// <summary>
        /// Maps mSystem 6, 5 and 3 to a default .nbt file name; any other value throws
        /// NotImplementedException.
        /// </summary>
        public string GetDefaultProjectFileName()
        {
            if (DoipTable == null)
                throw new ArgumentNullException("DoipTable");

            if (DoipTable.mSystem == 6)
                return "PICOS.nbt";
            if (DoipTable.mSystem == 5)
                return "NANOS.nbt";
            if (DoipTable.mSystem == 3)
                return "MICROS.nbt";

            throw new NotImplementedException(string.Format("No default name configured for system {0}", DoipTable.mSystem));
        }

        /// <summary>
        /// Takes one address from group 26 on the function's central unit and throws if -1 comes
        /// back.
        /// </summary>
        private short GetnextFreeCTCFunctionLoad(TTDaylightSinusCurveFunction ctcFunction)
        {
            short nextAdres = -1;
            nextAdres = this.DoipTable.GetNextFunctionAdresses(26, ctcFunction.Centrale, 1, true)[0];
            if (nextAdres == -1)
            {
                throw new Exception(string.Format("Could not take a next load number for the new ctc function {0}",ctcFunction.Name));
            }
            return nextAdres;
        }

        /// <summary>
        /// Same as the CTC version, but in group 25.
        /// </summary>
        private short GetNextFreeCLCFunctionLoad(TTCLCFunction clcFunction)
        {
            short nextAdres = -1;
            nextAdres = this.DoipTable.GetNextFunctionAdresses(25, clcFunction.Centrale, 1, true)[0];
            if (nextAdres == -1)
            {
                throw new Exception(string.Format("Could not take a next load number for the new clc function {0}", clcFunction.Name));
            }
            return nextAdres;
        }

        /// <summary>
        /// If no block has been reserved yet (mRgbStart is -1), it asks for mRgbCount consecutive
        /// addresses in group 217 and returns the first. For example, with mRgbCount 4 the first of
        /// four reserved addresses becomes this dimmer's load. Otherwise it asks
        /// GetNextReservedDaliRgbDimmerAddress and, if that gives -1, falls back to a single
        /// address. The central unit comes from the physical dimmer's address.
        /// </summary>
        private short GetNextFreeDaliRgbDimmerLoad(OutputInterface outputInterface, TTDimmer fysicalDimme)
        {
            short nextAdres = -1;
            bool canReserveSet = true;
            if (outputInterface.mRgbStart > -1)
            {
                nextAdres = GetNextReservedDaliRgbDimmerAddress(outputInterface, fysicalDimme);
                canReserveSet = false;
            }
            if (nextAdres == -1)
            {
                if (canReserveSet)
                    nextAdres = this.DoipTable.GetNextFunctionAdresses(217, fysicalDimme.mAdres.Centrale, outputInterface.mRgbCount, true)[0];
                else
                    nextAdres = this.DoipTable.GetNextFunctionAdresses(217, fysicalDimme.mAdres.Centrale, 1, true)[0];

            }
            if (nextAdres == -1)
            {
                throw new Exception(string.Format("Could not take a next load number for the new autio source on interface {0}",outputInterface.Name));
            }
            return nextAdres;
        }

        /// <summary>
        /// Uses the same reserve-or-fallback logic as the RGB version, with group 220, mTcStart and
        /// mTcCount. The central unit here comes from the output interface's address rather than
        /// the physical dimmer's.
        /// </summary>
        private short GetNextFreeDaliTcDimmerLoad(OutputInterface outputInterface, TTDimmer fysicalDimme)
        {
            short nextAdres = -1;
            bool canReserveSet = true;
            if (outputInterface.mTcStart > -1)
            {
                nextAdres = GetNextReservedDaliTcDimmerAddress(outputInterface, fysicalDimme);
                canReserveSet = false;
            }
            if (nextAdres == -1)
            {
                if (canReserveSet)
                    nextAdres = this.DoipTable.GetNextFunctionAdresses(220, (byte)outputInterface.Address.CentralUnit, outputInterface.mTcCount, true)[0];
                else
                    nextAdres = this.DoipTable.GetNextFunctionAdresses(220, (byte)outputInterface.Address.CentralUnit, 1, true)[0];
            }
            if (nextAdres == -1)
            {
                throw new Exception(string.Format("Could not take a next load number for the new autio source on interface {0}", outputInterface.Name));
            }
            return nextAdres;
        }
    }
}
