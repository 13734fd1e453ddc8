/*
 * Describes AV input interfaces of two kinds, an IP interface and a 15260 interface, and writes
 * their audio zones, audio sources and other devices to the NBT stream. For each written item it
 * searches the assigned IR table for the first serial device that serves it, and records that
 * device's brand, type and output position. Zones also get an option line with one triplet per
 * zone input. The IR table supplies the IP port written in the option line, and it drives printing
 * of each serial output with the zones, inputs, sources and devices attached. Setting start
 * offsets stores the older zone, source and other-device offsets.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip.bus;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.nbtfile.classes;
using System.Resources;
using be.cyladex.log;
using be.cyladex.print.print;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.irtable.irtable;

namespace be.cyladex.nbtfile.doip.interfaces.audio
{
    /// <summary>
    /// AVSoft post protocol 3.00
    /// </summary>
    public class AVSoftInterface : InputInterface
    {
        /// <summary>
        /// Starting offset for audio zones in pre protocol 3.00
        /// </summary>
        public int OldAudioZoneStart { get; set; }
        /// <summary>
        /// Starting offset for audio sources in pre protocol 3.00
        /// </summary>
        public int OldAudioSourceStart { get; set; }
        /// <summary>
        /// Starting offset for other devices in pre protocol 3.00
        /// </summary>
        public int OldAudioOtherStart { get; set; }

        /// <summary>
        /// Static and shared by every instance; InitializeCounts reads it, so a change affects each
        /// interface initialised afterwards.
        /// </summary>
        public static int InterfAudZoneCount = 24;


        internal AVSoftInterface(int kind, bool fillDefaults) : base(kind, fillDefaults)
        {
        }

        protected override void InitializeCounts()
        {
            // Every kind gets this zone count and 16 sources; only the 15260 kind sets 5 other
            // devices, and other kinds leave mOtherCount untouched here.
            mAudZoneCount = InterfAudZoneCount;
            mAudSourceCount = 16;

            if (Kind == Interfaces.Interface15260)
                mOtherCount = 5;
        }

        protected override void SetStartOffsets_Internal(InputStartOffsets offsets)
        {
            //kind.TXS15260 or TDS15240
            OldAudioZoneStart = offsets.AudZoneStart;
            OldAudioSourceStart = offsets.AudSourceStart;
            OldAudioOtherStart = offsets.OtherStart;
        }
				
        /// <summary>
        /// Takes the UUID of another AV interface whose driver may share it, so both reach the
        /// same device.
        /// </summary>
        internal void CopyUUIDFromOtherInterface(AVSoftInterface other)
        {
            Address.UUID = other.Address.UUID;
        }

				internal void CheckIpPortNumber()
				{
					// The port is read from the serial type of the first device on the first
					// output; any exception during that lookup is swallowed and the port keeps its
					// previous value.
					try
					{
						if( mIRtable != null )
						{
							// IP port always the same, save to file, because the application may check them on loading
							Address.SetIpPort( SerialLibrary.GetSerialTypeForDevice( mIRtable.mOutputs[0].mDevices[0] ).IPPortNr );
						}
					}
					catch( Exception )
					{
					}
				}
				
				/// <summary>
				/// Some interfaces need smart locations on the HD, see Changed from csv
				/// </summary>
				/// <returns>True if this interface is bound to a smart file, if so changed from HD works</returns>
				public override bool IsAVSoftInterface()
				{
					return true;
				}

				/// <summary>
				/// Every serial device of every output goes into the backup list; only IP
				/// interfaces also add each device to the central unit list.
				/// </summary>
				internal override void AddSerialDevicesToList( System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>> backupList, 
					System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>> centralUnitList )
				{
					// The whole nested loop is the body of this if, so nothing is added when no IR
					// table is assigned.
					if( mIRtable != null )
					foreach( SerialOutput so in mIRtable.mOutputs )
					{
						foreach( TTSerialDevice dev in so.mDevices )
						{
							AddSerialDeviceToList( dev, backupList );
							if( Kind == Interfaces.Ip_Interface )
								AddSerialDeviceToList( dev, centralUnitList );
						}
					}
				}

				public override bool IsIPInterface()
				{
					if( Kind == Interfaces.Ip_Interface )
						return true;
					return false;
				}

				internal override void WriteAudZones(NbtStreamWriter stwr, DoipTable tabel)
				{
					// For each zone the first device whose zone list holds the address supplies
					// brand, type and output; without a match brand and type stay " " and output
					// stays -1.
					foreach (int audZoneAdress in mAudZones.Keys)
					{
						bool audZoneFound = false;
						int output = -1;
						string brand = " ";
						string type = " ";
						string opt = "";

						// Skipped when no IR table is assigned, as in AddSerialDevicesToList.
						if (mIRtable != null)
						foreach (SerialOutput so in mIRtable.mOutputs)
						{
							foreach (TTSerialDevice dev in so.mDevices)
							{
								if (dev.mZones.Contains(audZoneAdress))
								{
									// The output written is the position in mOutputs, not the
									// output's own mIndex.
									output = mIRtable.mOutputs.IndexOf(so);
									brand = dev.mBrand;
									type = dev.mType;
									audZoneFound = true;
									break;
								}
							}
							if (audZoneFound)
								break;
						}

						TTAudioZone azone = tabel.audiozones[audZoneAdress];
						for (int i = 0; i < azone.mInputs.Length; i++)
						{
							try
							{
								// Each input adds a "value;available;central;" triplet: the
								// source's Load for a connected input, its own number otherwise,
								// e.g. "12;True;1;0;False;1;" for two inputs.
								if (azone.mInputs[i].Nr > 0)
								{
									// A missing source throws inside the try, so that input is
									// written with its own number and central, as an unconnected one is.
									TTAudioSource src = tabel.Audsources[TTAudioSource.GenerateLookUpKey((byte)azone.mInputs[i].CentralNr, azone.mInputs[i].Nr)];
									opt += src.Load + ";" + azone.mInputs[i].Available.ToString() + ";" + src.Centrale + ";";
								}
								else
									opt += azone.mInputs[i].Nr + ";" + azone.mInputs[i].Available.ToString() + ";" + azone.mInputs[i].CentralNr + ";";
							}
							catch (Exception)
							{
								opt += azone.mInputs[i].Nr + ";" + azone.mInputs[i].Available.ToString() + ";" + azone.mInputs[i].CentralNr + ";";
							}

						}
						// The zone record is written first and the "o;" line with all input
						// triplets follows it.
						stwr.WriteData("+", this.mAudZones[audZoneAdress], (int)TTGroups.AUDIO_ZONE, azone.Load, azone.Name, azone.mKind, azone.mParam, brand, type, output, azone.Centrale);
						stwr.WriteLine("o;" + opt);
					}
					// Sources use the same first-match device search, matched against each
					// device's source list.
					foreach (int audSourceAdress in this.mAudSources.Keys)
					{
						bool audSourceFound = false;
						int output = -1;
						string brand = " ";
						string type = " ";

						if (mIRtable != null)
						foreach (SerialOutput so in mIRtable.mOutputs)
						{
							foreach (TTSerialDevice dev in so.mDevices)
							{
								if (dev.mSources.Contains(audSourceAdress))
								{
									output = mIRtable.mOutputs.IndexOf(so);
									brand = dev.mBrand;
									type = dev.mType;
									audSourceFound = true;
									break;
								}
							}
							if (audSourceFound)
								break;
						}

						TTAudioSource audSource = tabel.Audsources[audSourceAdress];
						stwr.WriteData("+", this.mAudSources[audSourceAdress], (int)TTGroups.AUDIO_SOURCE,
							audSource.Load, audSource.Name, brand, type, output, audSource.mControlled, audSource.mInternal, audSource.mNrOnDev, audSource.Centrale);
						// The source's option line is "o" followed by the real names of presets 0
						// to 9, ten in all.
						List<string> textline = new List<string>();
						textline.Add("o");
						for (int j = 0; j < 10; j++)
							textline.Add(audSource.GetPresetRealName(j));
						stwr.WriteText(textline);
					}
					// Other devices match a device whose mOtherDevice equals the address, and they
					// get no option line.
					foreach (int otherDevAdress in this.mOtherDevs.Keys)
					{
						bool otherDevFound = false;
						int output = -1;
						string brand = " ";
						string type = " ";

						if (mIRtable != null)
						foreach (SerialOutput so in mIRtable.mOutputs)
						{
							foreach (TTSerialDevice dev in so.mDevices)
							{
								if (dev.mOtherDevice == otherDevAdress)
								{
									output = mIRtable.mOutputs.IndexOf(so);
									brand = dev.mBrand;
									type = dev.mType;
									otherDevFound = true;
									break;
								}
							}
							if (otherDevFound)
								break;
						}

						TTOtherDevice otherDev = tabel.otherdevices[otherDevAdress];
						stwr.WriteData("+", this.mOtherDevs[otherDevAdress], (int)TTGroups.HIFI, otherDev.Load, otherDev.Name, brand, type, output);
					}
				}

				/// <summary>
				/// Only the 15260 kind accepts several devices on one output, and only on outputs
				/// after index 0; all other cases answer false.
				/// </summary>
				public bool SupportsMultipleDevicesOnOutput(int outputIndex)
				{
					switch (this.Kind)
					{
						case Interfaces.Interface15260: // TDS15260
							return outputIndex > 0;
					}
					return false;
				}
        /// <summary>
        /// IP interfaces first refresh the port, then write "o;1;&lt;uuid&gt;;&lt;port&gt;" when a
        /// UUID is set or "o;0;&lt;ip address&gt;;&lt;port&gt;" otherwise; other kinds have no
        /// option line and get null.
        /// </summary>
        protected override string GetOptionLine()
        {
            if (IsIPInterface())
            {
							CheckIpPortNumber();
							
              if (Address.HasUuid())
                return "o" + ";" + "1" + ";" + Address.UUID + ";" + Address.IpPort;
              else
                return "o" + ";" + "0" + ";" + Address.IpAddress + ";" + Address.IpPort;
						}
						else
							return null;
        }

        /// <summary>
        /// Picks the picture resource by kind; any other kind gets null.
        /// </summary>
        public override System.Drawing.Image GetImage(System.Resources.ResourceManager RsmPic)
        {
            System.Drawing.Image bm = null;
            switch (Kind)
            {
                case Interfaces.Ip_Interface:
                    bm = (System.Drawing.Image)RsmPic.GetObject("TDS15240");
                    break;
                case Interfaces.Interface15260:
                    bm = (System.Drawing.Image)RsmPic.GetObject("TDS14041");
                    break;
            }
            return bm;
        }


        /// <summary>
        /// Output 0 is titled through GetOutputPrintName and every later output as "Flasher" with
        /// its mIndex; nothing is printed without an IR table.
        /// </summary>
        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            if (mIRtable != null)
            {
                foreach (SerialOutput so in mIRtable.mOutputs)
                {
                    if (so.mIndex == 0)
                        element.AddData(GetOutputPrintName(so.mIndex), "", 4, 1);
                    else
                        element.AddData("Flasher " + so.mIndex, "", 4, 1);
                    PrintSerialOutput(so, element, tabel);
                    element.AddBlankLine();
                }
            }
        }

        /// <summary>
        /// Returns an empty name when no IR table is assigned or for a kind not listed here.
        /// </summary>
        protected virtual string GetOutputPrintName(int outputIndex)
        {
            if (mIRtable == null)
                return "";

            switch (this.Kind)
            {
                case Interfaces.Interface15260:
                    if (outputIndex == 0)
                        return "Serial port";
                    return "Flasher " + outputIndex;
                case Interfaces.Ip_Interface:
                    return "Ethernet";
            }
            return "";
        }

        /// <summary>
        /// Each device prints one group only, checked in this order: its zones, otherwise its
        /// sources, otherwise its other device when that is non-zero.
        /// </summary>
        protected void PrintSerialOutput(SerialOutput so, PrintElement element, DoipTable tabel)
        {
            foreach (TTSerialDevice dev in so.mDevices)
            {
                element.AddBlankLine(6);
                element.AddData("Brand:", dev.mBrand, "Type:", dev.mType, 3, 4);
                if (dev.mZones.Count > 0)
                {
                    foreach (int zoneIndex in dev.mZones)
                    {
                        // The device's library type is cast to an amplifier, since zone inputs are
                        // named after the amplifier's inputs.
                        SerialTypeAmplifier amp = (SerialTypeAmplifier)SerialLibrary.mSerialBrands[dev.mBrand].mTypes[dev.mType];
                        if (tabel.audiozones.ContainsKey(zoneIndex))
                        {
                            TTAudioZone zone = tabel.audiozones[zoneIndex];
                            element.AddData("Audio zone:", zone.Name, 3, 10);
                            // Stops at the smaller count, e.g. a zone with 6 inputs on an
                            // amplifier with 4 inputs prints 4 lines.
                            for (int i = 0; i < zone.mInputs.Length && i < amp.GetInputs().Count; i++)
                            {
                                string inputName = amp.GetInputs().Values[i];
                                if (inputName == null || inputName == "")
                                    inputName = "Input " + (i + 1);
                                string sourceName = "";

                                int key = TTAudioZone.GenerateLookUpKey((byte)zone.mInputs[i].CentralNr, zone.mInputs[i].Nr);
                                // An unavailable input is reported as such even when a source is
                                // connected to it.
                                if (!zone.mInputs[i].Available)
                                    sourceName = "Input not available on this zone";
                                else if (tabel.Audsources.ContainsKey(key))
                                {
                                    sourceName = tabel.Audsources[key].Name;
                                    if (tabel.Audsources[key].mInternal)
                                        sourceName += " (internal source)";
                                }
                                else
                                    sourceName = "No source connected";


                                element.AddData(inputName + ":", sourceName, 5, 20);
                            }
                        }
                    }
                }
                else if (dev.mSources.Count > 0)
                {
                    foreach (int sourceIndex in dev.mSources)
                    {
                        if (tabel.Audsources.ContainsKey(sourceIndex))
                            element.AddData("Audio source:", tabel.Audsources[sourceIndex].Name, 3, 10);
                    }
                }
                else if (dev.mOtherDevice != 0)
                {
                    if (tabel.otherdevices.ContainsKey(dev.mOtherDevice))
                        element.AddData("Device:", tabel.otherdevices[dev.mOtherDevice].Name, 3, 10);
                }
            }
        }

        /// <summary>
        /// Returns the model number for each known kind and 0 for any other.
        /// </summary>
        public override int GetTDS()
        {
            switch (Kind)
            {
                case Interfaces.Ip_Interface:
                    return 15240;
                case Interfaces.Interface15260:
                    return 14042;
            }
            return 0; // unknown
        }

        protected override List<byte> GetInterfaceDataBinary(DoipTable tabel)
        {
            // The binary interface data is the base data, unchanged.
            List<byte> bytes = base.GetInterfaceDataBinary(tabel);

            return bytes;
        }

    }
}
