/*
 * Reads project files in the NBT binary format and turns them into a DoipTable. CheckFileVersion
 * and CheckSystem only inspect the header. readTables checks the header, the version and the
 * system byte, then takes one of three routes. Old files are parsed record by record, or a
 * serialized Tables graph is rebuilt through VersionBinder; both results go through
 * ConvertToDoipTabel. Newer files go to IniReader at the offset just past the header. All readers
 * share the stream field s and the max_* slot counts, so setVars must run before them. ReadKlokken
 * parses a separate clock file into clock lines.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.guitable;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable;
using be.cyladex.oledtable;

using be.cyladex.nbtbase.nbt;

namespace NBTTABLE
{
    /// <summary>
    /// read operations on the NBT file.
    /// </summary>
	public class nbtLezer : ILogProvider,IDisposable
	{
        /// <summary>
        /// Raised only by forwarding from the IniReader used in readTables; each forwarder checks
        /// for subscribers at the moment it fires.
        /// </summary>
        public event IRDB_Duplicates_Read_Handler IRDB_Duplicates_Read;
        public event OLED_Duplicates_Read_Handler OLED_Duplicates_Read;
        public event GUI_Button_V1_Read_Handler GUI_Button_V1_Read;
        public event GUI_Duplicate_Image_Read_Handler GUI_Duplicate_Image_Read;
        /// <summary>
        /// Forwarded like the events above; stays null when nobody subscribes, which the forwarding
        /// lambdas allow for.
        /// </summary>
        public event Protected_File_Handler Protected_File_Read;

		//resource manager voor tekst en ProSuite namen
		private System.Resources.ResourceManager RsmText = new System.Resources.ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly); 
		/// <summary>
		/// RsmText supplies message-box bodies by key and RsmPro the title suffix; both are looked
		/// up when a dialog is shown.
		/// </summary>
		private System.Resources.ResourceManager RsmPro = new System.Resources.ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly); 

		//De te lezen file
		private System.IO.Stream s;

		//Resources
		private int max_iinterfaces,max_audiozones,max_transfncs,max_timedfncs,max_ifelsefncs,max_fanfncs,max_motorfncs,
			max_localmoods,max_timedlmoods,max_generalmoods,max_sensors,max_conditions,max_messages,max_ointerfaces,max_procesfncs,max_flags;
		/// <summary>
		/// Count byte read in the fixed-layout branch; zero means the servus, tuner and camera
		/// blocks are absent from the file.
		/// </summary>
		private int servuscount;

		
	    /// <summary>
	    /// Keeps entries for 30 seconds, so a subscriber that attaches after a failed read still
	    /// receives the error entry; Dispose completes it.
	    /// </summary>
	    private ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(TimeSpan.FromSeconds(30));


	    /// <summary>
	    /// Gets a stream of log entries that occur in this object.
	    /// </summary>
	    public IObservable<LogEntry> LogStream 
        {
            // Typed as IObservable so the public surface only offers subscription, while entries
            // are pushed internally through OnNext.
            get { return _relayLogStream; }
	    }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dir">Prosoft directory</param>
		public nbtLezer(string dir)
		{
            // Only used when readTables is handed a null IniReader and has to build one.
            mDirName = dir;
		}


        string mDirName;

		/// <summary>
		/// check eerste 3 bytes van een nbt file
		/// </summary>
		/// <param name="filename">filename</param>
		/// <returns>versie bytes van de file, null = onbekend</returns>
		public int[] CheckFileVersion(string filename)
		{
			// Returns a one-element array for a 'P' header and four elements for an 'N' header; a
			// wrong signature gives null. For example K & P 73 → {73}, and K & N 3 0 0 0 →
			// {3,0,0,0}.
			try
			{
				// Opened read-only with FileMode.Open, so a missing file throws; the catch logs
				// it, closes the stream and rethrows.
				s = System.IO.File.Open(filename,System.IO.FileMode.Open,System.IO.FileAccess.Read);
				
				//Read "K"
				byte b1;
				// ReadByte returns -1 at end of file; the byte cast turns that into 255, which
				// then fails the signature test instead of matching.
				b1=(byte)s.ReadByte();
				//Read "&"
				byte b2;
				b2=(byte)s.ReadByte();
				//Read "P" or "N"
				byte b3;
				b3=(byte)s.ReadByte();
				//als dit niet aan de basis eisen voldoet!
				if ((b1!=75) || (b2!=38) || ((b3!=80) && (b3!=78)))
				{
					s.Close();
					s.Dispose();
					return null;
				}

                // The check above leaves only 'P' or 'N' here, so one of the two branches returns.
                if (((char)b3) == 'P')
                {
                    //Read version
                    byte lb_b4;
                    lb_b4 = (byte)s.ReadByte();

                    s.Close();
                    s.Dispose();

                    return new int[] { lb_b4 };
                }
                else if (((char)b3) == 'N')
                {
                    // Reads four version bytes; any that fall past end of file come back as 255
                    // through the cast.
                    int[] lint_b = new int[4];
                    //Read version
                    for (int lint_i = 0; (lint_i < 4) ; lint_i++)
                        lint_b[lint_i] = (byte)s.ReadByte();

                    s.Close();
                    s.Dispose();

                    return lint_b;
                }

			}
			catch (Exception ex)
			{
                // The entry carries the file name and the full exception text; the catch closes
                // the stream and rethrows with the original stack.
                _relayLogStream.OnNext(new LogEntry(Origin.File, "read nbt", GetType().Name, string.Format("Could not check the file version from file {0}. {1}", filename, ex), ex.StackTrace, EventLogEntryType.Error));
                if (s != null)
                {
                    s.Close();
                    s.Dispose();
                }
                throw;
			}
            return null;
		}

		/// <summary>
		/// Controleer MICROS of MICROS+ file
		/// </summary>
		/// <param name="filename">filename</param>
		/// <returns>1=MICROS+,0=MICROS,3 = onbekend</returns>
		public int CheckSystem(string filename)
		{
			// Returns the raw byte after the version, at offset 4 for 'P' files and offset 7 for
			// 'N' files. It returns 3 for a bad signature. Values such as 5 or 6 pass through
			// unchanged, so callers see more than the documented 0 and 1.
			try
			{
				s = System.IO.File.Open(filename,System.IO.FileMode.Open,System.IO.FileAccess.Read);
				
				//Read "K"
				byte b1;
				b1=(byte)s.ReadByte();
				//Read "&"
				byte b2;
				b2=(byte)s.ReadByte();
				//Read "P" or "N"
				byte b3;
				b3=(byte)s.ReadByte();
				//als dit niet aan de basis eisen voldoet!
				if ((b1!=75) || (b2!=38) || ((b3!=80) && (b3!=78)))
				{
					s.Close();
					return 3;
				}

				if (((char)b3) == 'P')
				{
					//Read version
					byte b4;
					// The version bytes are read only to move the stream to the system byte.
					b4=(byte)s.ReadByte();
				}
				else
				{
					//Read version
					byte b4;
					byte b5;
					byte b6;
					byte b7;
					b4=(byte)s.ReadByte();
					b5=(byte)s.ReadByte();
					b6=(byte)s.ReadByte();
					b7=(byte)s.ReadByte();
				}
				
				//Read System
				int b8;
				// Cast to byte before widening, so end of file gives 255 rather than -1.
				b8=(byte)s.ReadByte();

				s.Close();

				return b8;
			}
			catch(Exception ex)
			{
                // Closed before logging and rethrowing, so the file handle is released on failure.
                if (s != null) s.Close();

                _relayLogStream.OnNext(new LogEntry(Origin.File, "read nbt", GetType().Name, string.Format("Could not extract the system number from file {0}. {1}", filename, ex), ex.StackTrace, EventLogEntryType.Error));
                throw;
			}
		}


        /// <summary>
        /// Normal load: import is false, so readTables runs CheckTable and may show the RGB notice
        /// on the IniReader route.
        /// </summary>
        public DoipTable readTables(string filename, IniReader rd, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
        {
            return readTables(filename, false, rd, coolingSystemTypes, heatingSystemTypes);
        }

		/// <summary>
		/// read all tables 
		/// NBT file format
		/// 3 bytes = K & N
		/// 4 bytes = [version]
		///           [version]
		///           [version]
		///           [Index]
		/// 
		/// 3 bytes = K & P
		/// 1 byte  = [Version]
		/// 1 byte  = [Index]
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
        public DoipTable readTables(string filename, bool import, IniReader inr, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
		{
			// Every failure inside is logged to LogStream and rethrown. Bad signatures,
			// unsupported systems, a refused dialog and bad trailers show a message box and return
			// null instead.
			try
			{
                s = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				
				// Used only by the two serialized branches; the fixed-layout and IniReader routes
				// never touch it.
				IFormatter formatter = new BinaryFormatter();

				//Read K
				byte b1;
				b1=(byte)s.ReadByte();
				//Read &
				byte b2;
				b2=(byte)s.ReadByte();
				//Read P or N
				byte b3;
				b3=(byte)s.ReadByte();
				
				//als dit niet aan de basis eisen voldoet!
				if ((b1!=75) || (b2!=38) || ((b3!=80) && (b3!=78)))
				{
					MessageBox.Show("nbtlezer: No NBT file");
					return null;
				}

				//Read version
				bool altversion = true;
				byte[] version =  new byte[1];
				if (((char)b3) == 'P')
				{
					altversion = false;
					version = new byte[1];
					version[0] = (byte)s.ReadByte();
				}
				else if (((char)b3) == 'N')
				{
					version =  new byte[4];
					version[0] = (byte)s.ReadByte();
					version[1] = (byte)s.ReadByte();
					version[2] = (byte)s.ReadByte();
					version[3] = (byte)s.ReadByte();
					// Example: K & N 3 0 0 0 stays on the old route, while K & N 3 0 0 1 or 4 0 0
					// 0 goes to IniReader.
					if (((int)version[0]==3) && ((int)version[1]==0) && ((int)version[2]==0) && ((int)version[3]==0))
						//nog het oude type NBT file
                        altversion = false;
				}
				
				//Read System
                // DOIP 3, 5 of 6
				int system = s.ReadByte();

				// Systems 3, 5 and 6 pass silently; 1 and 0 go on only when the user answers Yes;
				// any other value, including -1 at end of file, ends with null.
				if ((system != 3) && (system != 5) && (system != 6))
				{
					if (system == 1)
					{
						// The resource text holds literal backslash-n pairs, which are turned into
						// real line breaks before display.
						if (MessageBox.Show(RsmText.GetString("msbText40").Replace(@"\n","\n"),"CYLADEX " + RsmPro.GetString("Domotic_System"),MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
						}
						else
							return null;
					}
					else if (system == 0)
					{
						if (MessageBox.Show(RsmText.GetString("msbText41").Replace(@"\n","\n"),"CYLADEX " + RsmPro.GetString("Domotic_System"),MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
						}
						else
							return null;
					}
					else
					{
						MessageBox.Show("nbtlezer: No MICROS, MICROS+ or DOIP1 file");
						return null;
					}
				}
				// Sets the slot counts that every fixed-layout reader loops over. Systems 3, 5 and
				// 6 all take setVars' last branch. It has to run before the first read below.
				setVars(system);

                //OLD
				if (!altversion)
				{//oude versie
					//Controleer op ProLog
					Tables t = new Tables(system);				

					// Version 73 is the fixed-layout format; it is parsed field by field in
					// on-disk order.
					if ((version.Length==1) && (version[0]==73))
					{
						int skip;
						// Skips 251 blocks of 53 bytes, 13,303 bytes in all, before the first
						// record table.
						for (skip=0;(skip<251);skip++)
						{
							byte[] bytefie = new byte[53];
							s.Read(bytefie,0,53);
						}

						// The call order mirrors the file layout exactly; each reader consumes a
						// fixed byte count, so reordering calls or changing a count misaligns
						// every later field.
						t.iinterfaces = readIInterface();
						t.audiozones = readAudioZone();
						t.transfncs = readTransFnc();
						t.timedfncs = readTimedFnc();
						t.ifelsefncs = readIfElseFnc();
						t.fanfncs = readFanFnc();
						t.motorfncs = readMotorFnc();
						t.localmoods = readLocalMood();
						t.timedlmoods = readTimedLMood();
						t.generalmoods = readGeneralMood();
						t.sensors = readSensor();
						// Four-byte little-endian value; see vbLongToInt.
						t.baudrate = readVBLong();
						t.glbVar.nameKl = readString(50);
						t.glbVar.adres1Kl = readString(50);
						t.glbVar.adres2Kl = readString(50);
						t.glbVar.nameIns = readString(50);
						t.glbVar.adres1Ins = readString(50);
						t.glbVar.adres2Ins = readString(50);
						t.taal = readVBLong();
						t.glbVar.outpWait = s.ReadByte();
						t.glbVar.dlaLong = s.ReadByte();
						int[] t_workdays = new Int32[7];
						for (int nr = 0 ; nr < 7 ; nr++)
							t_workdays[nr] = s.ReadByte();
						t.glbVar.workdays = new Int32[7];
						for (int nr = 0 ; nr < 7 ; nr++)
							t.glbVar.workdays[nr] = t_workdays[nr];
						t.glbVar.verwarming = s.ReadByte();
						t.glbVar.koeling = s.ReadByte();
						// Each byte goes through ProsoftClass.GetFloatValue; the second argument
						// differs between the delta and frost settings.
						t.glbVar.SetDeltaTemp((ProsoftClass.GetFloatValue((byte)s.ReadByte(), true, 1)));
						t.glbVar.SetVriesTemp((ProsoftClass.GetFloatValue((byte)s.ReadByte(), false, 1)));
						t.glbVar.SetAnalogDelta(ProsoftClass.GetFloatValue((byte) s.ReadByte(), true, 1));
						t.glbVar.hysHum = s.ReadByte();
						t.glbVar.hysLux = s.ReadByte();
						int[] t_tels = new Int32[7];
						for (int nr = 0 ; nr < 7 ; nr++)
							t_tels[nr] = s.ReadByte();
						t.glbVar.TeltoString = t_tels;
						int[] t_tell = new Int32[7];
						for (int nr = 0 ; nr < 7 ; nr++)
							t_tell[nr] = s.ReadByte();
						t.glbVar.TeltoNummer = t_tell;
						t.glbVar.outpStart = readFncSet();
						t.glbVar.autoZomertijd = s.ReadByte();
						t.glbVar.fadeIn = s.ReadByte();
						t.glbVar.fadeOut = s.ReadByte();
						t.res1 = s.ReadByte();
						t.res2 = s.ReadByte();
						t.res3 = s.ReadByte();
						t.active = s.ReadByte();
						t.type = s.ReadByte();
						t.initstr = readString(50);
						t.telnr = readString(50);
						t.callbacknr = readString(50);
						// Must come after readSensor, because readCondition rescales analog-sensor
						// levels using the sensor type found through each set's load.
						t.conditions = readCondition(t.sensors);
						t.glbVar.service = readService();
						
						t.messages = readMessage();
						t.ointerfaces = readOInterface();
						t.procesfncs = readProcesFnc();
						t.flags = readFlag();
						t.seczones = readSecZone();
						t.rooms = readRoom();
						// When the count is above zero, the file holds a 100-byte address table,
						// the servus blocks, two tuner blocks (TV then radio) and a camera block,
						// in that order.
						servuscount = s.ReadByte();
						if (servuscount > 0)
						{							
							List<byte> srvadr = new List<byte>();
							for(int servi=0;servi<100;servi++)
								srvadr.Add((byte)s.ReadByte());
							t.SrvAdr = srvadr;
							// readServus keys each servus by its position in the address table
							// just read.
							t.servussen = readServus(servuscount,srvadr);
							t.tvs = readTuner();
							t.radios = readTuner();
							t.cameras = readCamera();
						}		
						
						// Consumes 101 bytes that come before the trailer.
						int[] t_cen = new Int32[101];
						for (int nr = 0 ; nr < 101 ; nr++)
							t_cen[nr] = s.ReadByte();

						//3 overige bytes overslaan
						b1=(byte)s.ReadByte();
						b2=(byte)s.ReadByte();
						b3=(byte)s.ReadByte();

						s.Close();
						
						// The fixed-layout file must end with 'K','&','P'; anything else means the
						// parse drifted or the file is cut short, and null is returned.
						if (b1!=75 || b2!=38 || b3!=80)
						{
							MessageBox.Show("nbtlezer: No NBT file");
							return null;
						}
						else
						{
							// This branch does not call LoadGui, unlike the serialized branches
							// below.
							t = GConvertor.RecalTableToMicPlus(t);
							return ConvertToDoipTabel(t, coolingSystemTypes, heatingSystemTypes);
						}
					}
					else if ( (version.Length == 1) && ( (version[0] == 75) || (version[0] == 76) ||(version[0] == 80) ) ) 
						//nieuwe versie 75 = K
					{
						
						//binder tussen oude namen en nieuwe namepaces (miscros versie 2.77+)
						formatter.Binder = new VersionBinder();
						//deserialiseer lezer
						t=(Tables)(formatter.Deserialize(s));
						//connecteer delegates (gedaan door constructor bij ander CheckFileVersion bij 3.4+)
						t.InitNonSerialized();
						//system is enkel niet deserialiseerd
						t.mSystem = (byte)system;
						//3 overige bytes overslaan
						b1=(byte)s.ReadByte();
						// After Deserialize the stream sits just past the object graph, so these
						// three bytes are the trailer.
						b2=(byte)s.ReadByte();
						b3=(byte)s.ReadByte();

						s.Close();
						//Controleer file op nieuwe checksum
						if (b1!=75 || b2!=38 || b3!=80)
						{
							MessageBox.Show("No NBT file");
							return null;
						}
						else
						{
							// Converted like the fixed-layout route, then LoadGui attaches page
							// images from the folder next to the file.
							t = GConvertor.RecalTableToMicPlus(t);
							DoipTable table = ConvertToDoipTabel(t, coolingSystemTypes, heatingSystemTypes);
							LoadGui(table, filename);
							return table;
						}
					}
					else if ((version.Length == 4) && (version[0] == 3))
					{
						//binder tussen oude namen en nieuwe namepaces (miscros versie 2.77+)
						formatter.Binder = new VersionBinder();
						//deserialiseer lezer
						t=(Tables)(formatter.Deserialize(s));
						//connecteer delegates (gedaan door constructor bij ander CheckFileVersion bij 3.4+)
						t.InitNonSerialized();
						//3 overige bytes overslaan
						b1=(byte)s.ReadByte();
						b2=(byte)s.ReadByte();
						b3=(byte)s.ReadByte();

						s.Close();
						//Controleer file op nieuwe checksum
						if (b1!=75 || b2!=38 || b3!=78)
						{
							MessageBox.Show("No NBT file");
							return null;
						}
						else
						{							
							// A serialized 'N' graph already matches the current layout, so it
							// goes straight to conversion.
							DoipTable table = ConvertToDoipTabel(t, coolingSystemTypes, heatingSystemTypes);
							LoadGui(table, filename);
							return table;
						}						
					}
				}
				else
				{//nieuwe versie
					// Offset just past the header and system byte: 8 for an 'N' file (3 signature
					// + 4 version + 1 system). IniReader gets the file name and this offset.
					int posinformatter = (int)s.Position;
					s.Close();
				
					//check projectnummer

					if (inr == null)
						inr = new IniReader(mDirName);

                    // Each lambda re-raises the IniReader event on this object, passing the
                    // arguments through unchanged.
                    inr.IRDB_Duplicates_Read += (duplicates, tabel) => { if (IRDB_Duplicates_Read != null) IRDB_Duplicates_Read(duplicates,tabel); };
                    inr.GUI_Button_V1_Read += (skin,gb,tabel) => { if (GUI_Button_V1_Read != null) GUI_Button_V1_Read(skin,gb,tabel); };
                    inr.OLED_Duplicates_Read += (duplicates, tabel) => { if (OLED_Duplicates_Read != null) OLED_Duplicates_Read(duplicates,tabel); };
                    inr.GUI_Duplicate_Image_Read += (gb, dir, name, motor, ImageIcon) => { if (GUI_Duplicate_Image_Read != null) GUI_Duplicate_Image_Read(gb, dir, name, motor, ImageIcon); };
                    inr.Protected_File_Read += (ipass, i) => { if (Protected_File_Read != null) Protected_File_Read(ipass, i); };

                    // A null result from IniReader is returned as null without a message here.
                    DoipTable tt = inr.ReadFromDisk(filename, posinformatter, import, coolingSystemTypes, heatingSystemTypes);
					if (tt != null)
					{
						//tabel wordt als niet lezen beschouwd, globs, importeren, ... worden niet gecontroleerd
						if(!import)
						{
							// Imports skip CheckTable and the RGB notice, so the table is returned
							// as read.
							tt.CheckTable();

							if(inr.mRGB_GUI_RECALL)
							{
								MessageBox.Show(RsmText.GetString("msbText24"),"CYLADEX " + RsmPro.GetString("Domotic_System"));
							}
						}
						return tt;
					}
					else
						return null;
				}
			}
			catch(Exception ex)
			{
                // Only ex.Message goes into the entry, not the full exception text; the exception
                // is rethrown.
                _relayLogStream.OnNext(new LogEntry(Origin.File, "read nbt", GetType().Name, string.Format("Failed to read tables. {0}", ex.Message), ex.StackTrace, EventLogEntryType.Error));
				throw;
			}

            // Reached when an old-route file matches none of the version branches, such as a 'P'
            // file with version 50; it closes the stream and returns null.
            s.Close();
            return null;
		}

		//Als je hier rond stapt voel je je als een dood mens ... 
		//alles is hier hetzelfde als DOIP maar ietwat aangepast
        //converteer de tables van MICROS naar DOIP
        private DoipTable ConvertToDoipTabel(Tables tabel, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
		{
			//nieuwe doiptable
			DoipTable doiptab = new DoipTable((byte)tabel.mSystem);

            // For Micros and Micros_Plus sources, the original central type goes into mOldCentral
            // and the source is relabelled DOIP. Outputs are then scanned for the bus of the first
            // kind 111–114 or 131.
            if (tabel.mSystem == (byte)TochPlusType.Micros || tabel.mSystem == (byte)TochPlusType.Micros_Plus)
            {
                doiptab.mOldCentral = (byte)tabel.mSystem;

                tabel.mSystem = (int)TochPlusType.DOIP;

                foreach(OInterface o in tabel.ointerfaces.Values)
                {
                    int kind = o.GetKind();

                    if ((kind >= 111 && kind <= 114) || (kind == 131))
                    {
                        doiptab.mOldCentralBus = o.mAdres.Autobus;
                    }

                    // Stops at the first nonzero bus found; if none matches, mOldCentralBus keeps
                    // its initial value.
                    if (doiptab.mOldCentralBus != 0) 
                        break;
                }
            }
			
			//nieuwe outputs
			foreach (OInterface o in tabel.ointerfaces.Values)
			{
				// Outputs are keyed by the hash code of their address, not by the slot index they
				// were read from.
				doiptab.ointerfaces.Add(o.mAdres.GetHashCode(), o.ConvertToOutputInterface());
			}
			//nieuwe audiozones
			foreach (AudioZone a in tabel.audiozones.Values)
			{
				// The source key is found again by value through IndexOfValue, so each entry keeps
				// its original slot number.
				doiptab.audiozones.Add(tabel.audiozones.Keys[tabel.audiozones.IndexOfValue(a)],a.ConvertToTTAudioZone());
			}
			//nieuwe sensors			
			foreach (KeyValuePair<int, Sensor> s in tabel.sensors)
			{
                // Unnamed entries get a default name on the source object before conversion, so
                // the source table is changed too.
                if (s.Value.Name == null) s.Value.Name = "Sensor " + s.Key;

				TTSensor sens = s.Value.ConvertToTTSensor(tabel.sensors.Keys[tabel.sensors.IndexOfValue(s.Value)]);
                // Sensor keys get bit 4096 set, so key 5 becomes 4101 in the new table.
                doiptab.Sensors.Add(tabel.sensors.Keys[tabel.sensors.IndexOfValue(s.Value)] | 4096, sens);
			}
			//nieuwe inputs
			foreach (IInterface i in tabel.iinterfaces.Values)
			{
				// By this point the partly built doiptab already holds outputs, audio zones and
				// sensors, and ConvertToInputInterface receives it.
				doiptab.InputInterfaces.Add(i.mAdres.GetHashCode(), i.ConvertToInputInterface(doiptab));
			}
			//nieuwe guis
			foreach (GuiTable gui in tabel.guis)
			{
				doiptab.AddGUI(gui.ConvertToDoipGuiTable());
			}
			//nieuwe transfnc
			foreach (KeyValuePair<int, TransFnc> t in tabel.transfncs)
			{
                // Default names follow a prefix plus slot key, for example "TRA 3".
                if (t.Value.Name == null) t.Value.Name = "TRA " + t.Key;

				doiptab.transfncs.Add(tabel.transfncs.Keys[tabel.transfncs.IndexOfValue(t.Value)],t.Value.ConvertToTTTransFnc(doiptab,(short)(tabel.transfncs.Keys[tabel.transfncs.IndexOfValue(t.Value)])));
			}
			//nieuwe timedfnc
			foreach (KeyValuePair<int, TimedFnc> t in tabel.timedfncs)
			{
                if (t.Value.Name == null) t.Value.Name = "TMD " + t.Key;

				doiptab.timedfncs.Add(tabel.timedfncs.Keys[tabel.timedfncs.IndexOfValue(t.Value)],t.Value.ConvertToTTTimedFnc(doiptab,(short)(tabel.timedfncs.Keys[tabel.timedfncs.IndexOfValue(t.Value)])));
			}
			//nieuwe ifelsefnc
			foreach (KeyValuePair<int, IfElseFnc> i in tabel.ifelsefncs)
			{
                if (i.Value.Name == null) i.Value.Name = "IFE " + i.Key;

				doiptab.ifelsefncs.Add(tabel.ifelsefncs.Keys[tabel.ifelsefncs.IndexOfValue(i.Value)],i.Value.ConvertToTTIfElseFnc(doiptab,(short)(tabel.ifelsefncs.Keys[tabel.ifelsefncs.IndexOfValue(i.Value)])));
			}
			//nieuwe fanfnc
			foreach (KeyValuePair<int, FanFnc> f in tabel.fanfncs)
			{
                if (f.Value.Name == null) f.Value.Name = "FAN " + f.Key;

				doiptab.fanfncs.Add(tabel.fanfncs.Keys[tabel.fanfncs.IndexOfValue(f.Value)],f.Value.ConvertToTTFanFnc(doiptab,(short)(tabel.fanfncs.Keys[tabel.fanfncs.IndexOfValue(f.Value)])));
			}
			//nieuwe motorfnc
			foreach (KeyValuePair<int, MotorFnc> m in tabel.motorfncs)
			{
                if (m.Value.Name == null) m.Value.Name = "MTR " + m.Key;

				doiptab.motorfncs.Add(tabel.motorfncs.Keys[tabel.motorfncs.IndexOfValue(m.Value)],m.Value.ConvertToTTMotorFnc((short)(tabel.motorfncs.Keys[tabel.motorfncs.IndexOfValue(m.Value)]),doiptab));
			}
			//nieuwe localmoods

			foreach (KeyValuePair<int, LocalMood> t in tabel.localmoods)
			{
                if (t.Value.Name == null) t.Value.Name = "LMD "  + t.Key;

				// Local moods convert with kind 8 and timed moods with kind 9, the same values the
				// readers pass to LocalMood.
				doiptab.localmoods.Add(tabel.localmoods.Keys[tabel.localmoods.IndexOfValue(t.Value)], t.Value.ConvertToTTLocalmood(doiptab, 8, tabel.localmoods.Keys[tabel.localmoods.IndexOfValue(t.Value)]));
			}
            //nieuwe RGB dimmers
            foreach (RGBDimmer rgb in tabel.rgbDimmers.Values)
            {
                doiptab.rgbDimmers.Add(tabel.rgbDimmers.Keys[tabel.rgbDimmers.IndexOfValue(rgb)], (TTRGBDimmerBase)rgb.ConvertToTTRGB(doiptab,tabel.rgbDimmers.Keys[tabel.rgbDimmers.IndexOfValue(rgb)]));
            }
			
			//nieuwe timedlmoods
			foreach (KeyValuePair<int, LocalMood> t in tabel.timedlmoods)
			{
                // Timed moods get the same "TMD" prefix as timed functions.
                if (t.Value.Name == null) t.Value.Name = "TMD " + t.Key;

				doiptab.timedlmoods.Add(tabel.timedlmoods.Keys[tabel.timedlmoods.IndexOfValue(t.Value)],t.Value.ConvertToTTLocalmood(doiptab, 9, tabel.timedlmoods.Keys[tabel.timedlmoods.IndexOfValue(t.Value)]));
			}
			//nieuwe generalmoods
			foreach (KeyValuePair<int, GeneralMood> g in tabel.generalmoods)
			{
                if (g.Value.Name == null) g.Value.Name = "GMD " + g.Key;

				doiptab.generalmoods.Add(tabel.generalmoods.Keys[tabel.generalmoods.IndexOfValue(g.Value)],g.Value.ConvertToTTGeneralMood(doiptab,tabel.generalmoods.Keys[tabel.generalmoods.IndexOfValue(g.Value)]));
			}
			//nieuwe condities
            foreach (Condition c in tabel.conditions.Values)
                doiptab.conditions.Add(tabel.conditions.Keys[tabel.conditions.IndexOfValue(c)], c.ConvertToTTCondition(doiptab, (short)tabel.conditions.Keys[tabel.conditions.IndexOfValue(c)]));
           
			//nieuwe messages
			foreach (Message m in tabel.messages.Values)
			{
				doiptab.messages.Add(tabel.messages.Keys[tabel.messages.IndexOfValue(m)],m.ConvetToTTMessage((short)tabel.messages.Keys[tabel.messages.IndexOfValue(m)]));
			}
			//nieuwe procesfnc
			foreach (ProcesFnc p in tabel.procesfncs.Values)
				doiptab.procesfncs.Add(tabel.procesfncs.Keys[tabel.procesfncs.IndexOfValue(p)],p.ConvertToTTProcesFnc(doiptab,(short)tabel.procesfncs.Keys[tabel.procesfncs.IndexOfValue(p)]));
			//nieuwe flags
			foreach (Flag f in tabel.flags.Values)
				doiptab.flags.Add(tabel.flags.Keys[tabel.flags.IndexOfValue(f)],f.ConvertToTTFlag(tabel.flags.Keys[tabel.flags.IndexOfValue(f)]));
			
			//nieuwe seczones
			doiptab.seczones = tabel.seczones;
			
			//nieuwe rooms
			foreach (KeyValuePair<int,Room> bl in tabel.rooms)
				doiptab.rooms.Add(bl.Key,bl.Value);
			
			// The servus list is shared by reference, not converted.
			doiptab.servussen = tabel.servussen;
			
			//fix old file crash
			//its possible  that mCen is NULL but mC<1 than not initialized
			foreach (Servus t in doiptab.servussen.Values)
			{
				// A null room-central array gets 50 zeros, and every one of the 8×50 icons gets a
				// fresh 50-entry array set to 1.
				if (t.rooms.mCen == null)
				{
					t.rooms.mCen = new int[50];
					
					for (int i = 0; i < 8; i++)
						for (int k = 0; k < 50; k++)
						{
							t.icons[i,k].mCen = new int[50];
							for (int h = 0; h < 50; h++)
								t.icons[i,k].mCen[h] = 1;
						}
				}
			}
			
			doiptab.tvs = tabel.tvs;
			
			doiptab.radios = tabel.radios;
			
			// Keeps this table's own camera-central array across the swap to the source camera
			// object.
			int[] camcen = doiptab.cameras.cen;

			doiptab.cameras = tabel.cameras;
			
			doiptab.cameras.cen = camcen;

			List<Color> localcolors = new List<Color>();

            // Global settings are copied through UpdateOldValues using the heating and cooling
            // type services; the colour list is then reset to empty.
            doiptab.GlbVar.UpdateOldValues(tabel.glbVar, doiptab, heatingSystemTypes, coolingSystemTypes);
			doiptab.GlbVar.mColors = localcolors;
			
			doiptab.SrvAdr = tabel.SrvAdr;
			
			// Clocks are rebuilt and keyed by the hash code of their converted address.
			doiptab.clocks = new SortedList<int, TTClockLine>();
			for (int i = 0; i < tabel.clocks.Count; i++)
			{
				TTClockLine t = tabel.clocks.Values[i].ConvertToTTClock(doiptab);
				doiptab.clocks.Add(t.mAdres.GetHashCode(), t);
			}
			
			for (int i = 0; i < tabel.cards.Count; i++)
			{
				doiptab.cards.Add(tabel.cards[i].ConvertToTTCard());
			}
			
			doiptab.guilics = tabel.guilics;
			
			// Centrals are replaced wholesale; afterwards the central under key 1 takes the source
			// IP address and port.
			doiptab.Centrales.Clear();
			for (int i = 0; i < tabel.centrales.Count; i++)
			{
				doiptab.Centrales.Add(tabel.centrales.Keys[i], tabel.centrales.Values[i].ConvertToDoipTable());
			}
            doiptab.Centrales[1].IpAdres = tabel.mIPaddress;
            doiptab.Centrales[1].PortNr = tabel.mPortNr;
            doiptab.baudrate = tabel.baudrate;
			doiptab.taal = tabel.taal;
			doiptab.res1 = tabel.res1;
			doiptab.res2 = tabel.res2;
			doiptab.res3 = tabel.res3;
			doiptab.active = tabel.active;
			doiptab.type = tabel.type;
			doiptab.mSystem = tabel.mSystem;
			
			// Runs CheckTable, marks the metadata as a Micros compact project, then returns
			// RecalTable's result.
			doiptab.CheckTable();
            doiptab.NbtMetaData.SetVersionToMicrosCompactProject();

			doiptab = GConvertor.RecalTable(doiptab);

			return doiptab;
		}

		//Lees de internfaces van het NBt file (Microsplus file)
		private ObjectList<int,IInterface> readIInterface()
		{
			// Every slot is read whether or not it is used. Per slot: 50-byte name, 2-byte
			// options, three 2-byte values, and eight switches of 86 bytes each, 746 bytes in all.
			// Skipping the reads for an empty name would misalign the stream.
			ObjectList<int,IInterface> il = new ObjectList<int,IInterface>(max_iinterfaces);

			int options;
			string naam;
		
			for (int i=0;i<max_iinterfaces;i++)
			{
				//Read naam
                naam = readString(50);

				// Passed to the constructor, then setOptions is called again with the third value
				// read below.
				options = readVBInt();

				if (!naam.Trim().Equals(""))
				{
					il.Add(i, new IInterface(naam, options));
					il[i].setAudiozone(readVBInt());
					il[i].setSensorzone(readVBInt());
					il[i].setOptions(readVBInt());
				}
				else
				{
					readVBInt();
					readVBInt();
					readVBInt();
				}
				
				for (int j=0;j<8;j++)
				{
					bool smooth=true, stoppable=true, scene=false, lastsensor=false;
					//Read switch 
					FncSet func1 = readFncSet();
					// Both switch sets have their level forced to 3 whatever the file held.
					func1.SetLvl(3);
					FncSet func2 = readFncSet();
					func2.SetLvl(3);
					string text = readString(50).Trim();
					
					//short tjes
					string sh_on = readString(7).Trim();
					string sh_off = readString(7).Trim();

					//vlag
					int vlag = readVBInt();

					// Flag bits: 0x80 smooth, 0x40 stoppable, 0x20 scene, 0x10 last sensor. For
					// example 0xA0 gives smooth and scene, but not stoppable or last sensor.
					if((vlag & 0x80) == 0)
						smooth = false;
					if((vlag & 0x40) == 0)
						stoppable = false;
					if((vlag & 0x20) != 0)
						scene = true;
					if((vlag & 0x10) != 0)
						lastsensor = true;

					if (!naam.Trim().Equals(""))
					{
						//switch toevoegen
						il[i].addSw(j, func1, func2, text, sh_on, sh_off, smooth, stoppable, scene, lastsensor);
					}
				}
			}
			return il;
		}

		//Lees Audiozones
		private ObjectList<int,AudioZone> readAudioZone()
		{
			int inputint, zoneint;
			string tekst;
			ObjectList<int,AudioZone> al = new ObjectList<int,AudioZone>(max_audiozones);
			
			// Audio zones are keyed from 1, not 0; each slot takes 52 bytes (input, zone, 50-byte
			// text).
			for (int i=1;i<=max_audiozones;i++)
			{
				//Lees Audio input + zone
				inputint = s.ReadByte();
				zoneint = s.ReadByte();
				//Lees source/tekst
				tekst = readString(50);
				if (!tekst.Trim().Equals(""))
					al.Add(i,new AudioZone(inputint,zoneint,tekst));
			}				
			return al;
		}

		// lees transition functions
		private ObjectList<int,TransFnc> readTransFnc()
		{
			string nm;
			FncSet fst;
			ObjectList<int,TransFnc> tl = new ObjectList<int,TransFnc>(max_transfncs);
			// A transition slot is name then set; the timed-function reader below stores set then
			// name, so the two orders must not be swapped.
			for (int i=0;i<max_transfncs;i++)
			{
				//Naam
				nm = readString(50);
				//Set
				//Read switch
				fst = readFncSet();
                if (!nm.Trim().Equals(""))
                    tl.Add(i, new TransFnc(nm, fst));
			}	
			return tl;
		}

		// lees timed functions
		private ObjectList<int,TimedFnc> readTimedFnc()
		{
			string nm;
            FncSet fst;
			ObjectList<int,TimedFnc> tl = new ObjectList<int,TimedFnc>(max_timedfncs);
			for (int i=0;i<max_timedfncs;i++)
			{
				//Set				
				fst = readFncSet();
				//Name
				nm = readString(50);
				if (!nm.Trim().Equals(""))
					tl.Add(i, new TimedFnc(nm, fst));
			}			
			return tl;
		}

		// lees if else functions
		private ObjectList<int,IfElseFnc> readIfElseFnc()
		{
			string nm;
			FncSet ts, fs, cs;
            ObjectList<int, IfElseFnc> iel = new ObjectList<int, IfElseFnc>(max_ifelsefncs);
			// Read order is name, tested set, success set, failure set, and the constructor
			// receives them in that order.
			for (int i=0;i<max_ifelsefncs;i++)
			{
				//Naam
				nm = readString(50);
				//Te Testen Set
				cs = readFncSet();
				//Slaagt Set
				ts = readFncSet();
				//Faalt set
				fs = readFncSet();
				if (!nm.Trim().Equals(""))
					iel.Add(i, new IfElseFnc(nm, cs, ts, fs));
			}
			return iel;
		}

		// lees fan functions
		private ObjectList<int,FanFnc> readFanFnc()
		{			
			FncSet f1, f2;
			string nm;
			byte tempvalue;
			ObjectList<int,FanFnc> fl = new ObjectList<int,FanFnc>(max_fanfncs);
			for (int i=0;i<max_fanfncs;i++)
			{
				//Set				
				f1 = readFncSet();
				f2 = readFncSet();
				nm = readString(50);
				//interval
				tempvalue = (byte)s.ReadByte();
                if (!nm.Trim().Equals(""))
                    fl.Add(i, new FanFnc(f1, f2, nm, tempvalue));
			}			
			return fl;
		}

		// lees motor functions
		private ObjectList<int,MotorFnc> readMotorFnc()
		{
			FncSet tempset, tempset2;
			string nm;
			ObjectList<int,MotorFnc> ml = new ObjectList<int,MotorFnc>(max_motorfncs);

			for (int i=0;i<max_motorfncs;i++)
			{
				//Set				
				tempset = readFncSet();
				tempset2 = readFncSet();
				//Name
				nm = readString(50);
				if (!nm.Trim().Equals(""))
					ml.Add(i, new MotorFnc(tempset, tempset2, nm));
			}			
			return ml;
		}

		// lees local lichtstanden
		private FunctionList<int,LocalMood> readLocalMood()
		{
			FncSet[] tls;
			int tint, tint2, tint3;
			string nm;
			FunctionList<int,LocalMood> ll = new FunctionList<int,LocalMood>(max_localmoods);
			// Slot layout: ten sets, a byte, the name, the on/off byte, another byte, 153 bytes in
			// all. The constructor receives the on/off byte before the last byte.
			for (int i=0;i<max_localmoods;i++)
			{
				tls = new FncSet[10];
				for (int j=0;j<10;j++)
				{
					//eerst SET
					tls[j] = readFncSet();
				}
				tint = s.ReadByte();

				//Name
				nm = readString(50);

				//onoff
				tint3 = s.ReadByte();

				tint2 = s.ReadByte();
                if (!nm.Trim().Equals(""))
                    ll.Add(i, new LocalMood(tls, tint, tint3, tint2, nm, 8));
			}			
			return ll;
		}

		// lees timed lichtstanden
		private FunctionList<int,LocalMood> readTimedLMood()
		{			
			FunctionList<int,LocalMood> ll = new FunctionList<int,LocalMood>(max_timedlmoods);
			FncSet[] tls;
			int tint, tint2, tint3;
			string nm;
			// Unlike local moods, a timed-mood slot starts with its number byte before the ten
			// sets, and the two trailing bytes go to the constructor in file order.
			for (int i=0;i<max_timedlmoods;i++)
			{
				//eerst getal
				tint = s.ReadByte();

				tls = new FncSet[10];
				for (int j=0;j<10;j++)
				{
					//eerst SET
					tls[j] = readFncSet();
				}

				//Name
				nm = readString(50);

				tint2 = s.ReadByte();
				
				tint3 = s.ReadByte();
				if (!nm.Trim().Equals(""))
					ll.Add(i, new LocalMood(tls, tint,  tint2, tint3, nm, 9));
			}			
			return ll;
		}

		// lees general lichtstanden
		private FunctionList<int,GeneralMood> readGeneralMood()
		{
			int[] iin, jin;
			FncSet[] gts;
			string nm;
			int tint, tint3;

			// The arrays are inclusive of these bounds, 241 hour bytes and 121 minute bytes. With
			// six sets, the name and two bytes, a slot is 474 bytes.
			int MaxHour = 240;
			int MaxMin = 120;

			FunctionList<int,GeneralMood> gl = new FunctionList<int,GeneralMood>(max_generalmoods);
			for (int i=0;i<max_generalmoods;i++)
			{
				//eerst 2 arrays
				iin = new int[MaxHour+1];
				jin = new int[MaxMin+1];
				gts = new FncSet[6];
				
				for (int j=0;j<=MaxHour;j++)
				{
					//eerst uren
					iin[j] = s.ReadByte();
				}

				for (int j=0;j<=MaxMin;j++)
				{
					//dan minuten
					jin[j] = s.ReadByte();
				}
				for (int te=0;te<=5;te++)
				{
					gts[te] = readFncSet();
				}
				//name
				nm = readString(50);
				
				tint = s.ReadByte();

				//stap
				tint3 = s.ReadByte();
                if (!nm.Trim().Equals(""))
                    gl.Add(i, new GeneralMood(iin, jin, gts, nm, tint, tint3));
			}			
			return gl;
		}

		// lees sensors
		private ObjectList<int,Sensor> readSensor()
		{
			ObjectList<int,Sensor> sl = new ObjectList<int,Sensor>(max_sensors);

			// Sensors are keyed from 1. Each slot is 62 bytes: config, port, hysteresis, sampling,
			// four 2-byte pairs and a 50-byte name.
			for (int i=1;i<=max_sensors;i++)
			{
				int type;

				var config = (byte)s.ReadByte();

				byte OWCode;
				byte poort;
				byte hysterese;
				byte sampling;

                // Low three bits give the type and the upper five the OW code. For example config
                // 0x2B gives type 3 and OWCode 0x28/8 = 5.
                type = (config & 0x07);
                OWCode = (byte)((config & 0xF8) / 8);

				//poort
				poort = (byte)s.ReadByte();
				//hysteresereis
				hysterese = (byte)s.ReadByte();
				//sampling
				sampling = (byte)s.ReadByte();

				int[] ow = new int[2];
				int[] l1 = new int[2];
				int[] l2 = new int[2];
				int[] l3 = new int[2];

				for (int j=0;j<2;j++)
					ow[j] = (byte)s.ReadByte();
				for (int j=0;j<2;j++)
					l1[j] = (byte)s.ReadByte();
				for (int j=0;j<2;j++)
					l2[j] = (byte)s.ReadByte();
				for (int j=0;j<2;j++)
					l3[j] = (byte)s.ReadByte();
				//Read naam
				string nm = readString(50);
				if (!nm.Trim().Equals(""))
					sl.Add(i, new Sensor(type, OWCode, poort, hysterese, sampling, ow,l1,l2,l3,nm));
			}	
			return sl;
		}

		// lees conditions
		private ObjectList<int,Condition> readCondition(ObjectList<int,Sensor> sens)
		{
			ObjectList<int,Condition> cl = new ObjectList<int,Condition>(max_conditions);
			for (int i=0;i<max_conditions;i++)
			{
				//Lees Naam
				string nm = readString(50);
				
                FncSet[] fincs = new FncSet[6];
				for (int j=0;j<6;j++)
				{
					fincs[j] = readFncSet();
					//DOIP fix (buggy/retarded) nog sterker dan de oude fix!
					if(fincs[j].GetFnc() == (int)TTFunctionTypes.FNTAnalogSensor) //Value
					{
						float lvl;
						// Analog levels are rescaled by sensor type. Types 1, 6 and 101 use
						// (raw-80)/2, so 120 becomes 20. Types 3, 4 and 5 use 10^(raw/40)-1, so 80
						// becomes 99. Other types keep the raw value.
						switch(sens[fincs[j].GetLd()].GetSensType())
						{
                            case 1: //sensortype KTY81/82/83 in °C
                            case 6: //sensortype NTC in °C
                            case 101: //sensortype extern xAP-TMP in °C
                                lvl = (((float)fincs[j].GetLvl())-80)/2;
                                break;
                            case 3: //sensortype LDR in Lux
                            case 4: //sensortype voltage 0-5 V in Lux
                            case 5: //sensortype voltage 0-10 V in Lux
                                lvl = (float)(Math.Pow(10, (fincs[j].GetLvl() / 40))-1);
                                break;
							default:
                                lvl = fincs[j].GetLvl();
                                break;
						}
                        fincs[j].SetLvl(lvl);
					}

				}

				int[] temparray = new int[6];

				for (int m=0;m<6;m++)
				{
					// Six 2-byte values follow the six sets and go to the Condition as one array.
					temparray[m] = readVBInt();
				}
				if (!nm.Trim().Equals(""))
					cl.Add(i,new Condition(nm, fincs, temparray));
			}
		
			return cl;
		}

		// lees service
		private Service readService()
		{

			FncSet func;
			func = readFncSet();
			// A single set followed by one timing byte; there is no name or slot loop.
			int timing = s.ReadByte();
			Service tt = new Service(func, timing);
			return tt;
		}

		// lees Messages
		private ObjectList<int,Message> readMessage()
		{
			ObjectList<int,Message> ml = new ObjectList<int,Message>(max_messages);

			for (int i=0;i<max_messages;i++)
			{
				//Read text
                string text1 = readString(50);

				// Slot layout: 50, 16 and 16 byte texts plus two bytes, 84 bytes; a slot is kept
				// only when the first text is non-empty.
				string text2 = readString(16);

				string text3 = readString(16);

				int skip1 = s.ReadByte();

				int skip2 = s.ReadByte();

                if (!text1.Trim().Equals(""))
                    ml.Add(i, new Message(text1, text2, text3, skip1, skip2));
			}
			return ml;
		}

		// lees outputs
		private ObjectList<int,OInterface> readOInterface()
		{
			// Each slot is a 50-byte name, two bytes and eight 57-byte outputs. Group and reserve
			// are read to keep the stream aligned, but only name, save, switch-on time, dim time
			// and dim type reach Output.
			ObjectList<int,OInterface> ol = new ObjectList<int,OInterface>();
			Output[] ou;
			string naam;
			int skip1, skip2;

			for (int i=0;i<max_ointerfaces;i++)
			{
				//read naam
                naam = readString(50);
				
				skip1 = s.ReadByte();
				skip2 = s.ReadByte();
				ou = new Output[8];
				for (int j=0;j<8;j++)
				{
					//read output naam
					string naam2 = readString(50);
					//Read save
					int pos = s.ReadByte();
					//Read switchon-time
					int switchontime = readVBInt();
					//Read dimtime
					int dimtime = s.ReadByte();
					//Read dimtype + RFS + PULS
					int dimtype = s.ReadByte();
					//Read Group
					int group = s.ReadByte();
					//Read reserve
					int reserve = s.ReadByte();
					ou[j] = new Output(naam2, pos, switchontime, dimtime, dimtype, 1);
				}
				if (!naam.Trim().Equals(""))
				{
					OInterface t = new OInterface(naam, skip1, skip2, ou);
					ol.Add(i, t);
				}
			}
			return ol;
		}

		// lees processfuncties
		private ObjectList<int,ProcesFnc> readProcesFnc()
		{
			ObjectList<int,ProcesFnc> pl = new ObjectList<int,ProcesFnc>(max_procesfncs);

			string nm;
			FncSet f1, f2;
			int testtype;
			// Slot layout: name, first set, second set, 2-byte test type.
			for (int i=0;i<max_procesfncs;i++)
			{
				//Name
				nm = readString(50);
				//eerste set
				f1 = readFncSet();
				//tweede set
				f2 = readFncSet();
				//type
				testtype = readVBInt();

                if (!nm.Trim().Equals(""))
                    pl.Add(i, new ProcesFnc(nm, f1, f2, testtype));
			}
			return pl;
		}

		// lees flags
		private FunctionList<int, Flag> readFlag()
		{
			FunctionList<int, Flag> fl = new FunctionList<int,Flag>(max_flags);
	
			string nm;
			int st, skip;
			// Slot layout: 50-byte name, state byte, one more byte, 52 bytes.
			for (int i=0;i<max_flags;i++)
			{
				//Name
				nm = readString(50);
				//eenst set
				st = s.ReadByte();
				skip = s.ReadByte();
				if (!nm.Trim().Equals(""))
					fl.Add(i, new Flag(nm, st, skip));
			}
			return fl;
		}

		// lees SecZones
		private ObjectList<int,SecZone> readSecZone()
		{
			// A fixed 512 slots of 50 bytes, not taken from setVars.
			ObjectList<int,SecZone> sl = new ObjectList<int,SecZone>(512);
			string nm;
			for (int i=0;i<512;i++)
			{
				nm = readString(50);
				if (nm.Trim() != "")
				{
					sl.Add(i,new SecZone(nm));
				}
			}
			return sl;
		}

		// lees kamers
		private ObjectList<int,Room> readRoom()
		{
			// A fixed 50 rooms of 32 bytes each: a 25-byte name, one byte and six more bytes.
			ObjectList<int,Room> rl = new ObjectList<int,Room>(50);
			for (int i=0;i<50;i++)
			{
				//Read naam
                string nm = readString(25); //25

                int skip = s.ReadByte(); 
				int[] skip2 = new int[6]; 
				
				for (int j=0;j<6;j++)
					skip2[j] = s.ReadByte(); 

				if (!nm.Trim().Equals(""))
					rl.Add(i, new Room(nm, skip, skip2));
			}
			return rl;
		}

		// lees servus systemen
		private SortedList<int,Servus> readServus(int aantal, List<byte> serAdr)
		{
			// Each servus is one item list followed by an 8×50 grid of item lists, 401 lists of
			// 151 bytes each.
			SortedList<int,Servus> sl = new SortedList<int,Servus>();
			for (byte i=1;i<=aantal;i++)
			{
				ItemList il;
				ItemList[,] ils = new ItemList[8,50];

				il = readItemList();

				for (int x=0;x<8;x++)
					for (int y=0;y<50;y++)
						ils[x,y] = readItemList();

				for (int x=0;x<8;x++)
				{
					for (int y=0;y<50;y++)
					{
						// Entries with function 20 or 31 get their load raised by one, matching
						// the +1 readFncSet applies for some functions.
						for (int z=0;z<ils[x,y].count;z++)
						{
							if (ils[x,y].fnc[z] == 20) //MIN
							{
								ils[x,y].load[z]++; 
							}
							if (ils[x,y].fnc[z] == 31) //PULSEDIM
							{
								ils[x,y].load[z]++;
							}
						}
					}
				}

				// Keyed by where servus number i sits in the 100-byte address table; a number
				// absent from the table gives key -1.
				sl.Add(serAdr.IndexOf(i),new Servus(il, ils));
			}
			return sl;
		}

		// lees tunerbouwstenen
		private Tuner readTuner()
		{
			// Fifty 2-byte program values, then fifty 25-byte names, 1,350 bytes.
			int[] tprog = new int[50];
			string[] tprogn = new string[50];
			for (int i=0;i<50;i++)
			{
				tprog[i] = readVBInt();
			}
			for (int i=0;i<50;i++)
			{
				tprogn[i] = readString(25);
			}
			Tuner tun = new Tuner(tprog,tprogn);
			return tun;
		}

		// lees camerabouwstenen
		private Camera readCamera()
		{
			// Six blocks of fifty: 2-byte values, 25-byte names, x bytes, y bytes, and 5-byte
			// width and height strings.
			int[] tprog = new int[50];
			string[] tprogn = new string[50];
			int[] tprogx = new int[50];
			int[] tprogy = new int[50];
			string[] tprogw = new string[50];
			string[] tprogh = new string[50];
			int i;
			for (i=0;i<50;i++)
			{
				tprog[i] = readVBInt();
			}
			for (i=0;i<50;i++)
			{
				tprogn[i] = readString(25);
			}
			for (i=0;i<50;i++)
			{
				tprogx[i] = s.ReadByte();
			}
			for (i=0;i<50;i++)
			{
				tprogy[i] = s.ReadByte();
			}
			for (i=0;i<50;i++)
			{
				tprogw[i] = readString(5);
			}
			for (i=0;i<50;i++)
			{
				tprogh[i] = readString(5);
			}
			Camera tun = new Camera(tprog,tprogn,tprogx,tprogy,tprogw,tprogh);
			return tun;
		}

		// lees een item list
		private ItemList readItemList()
		{
            // 50 type, 50 function and 50 load bytes plus one trailing byte; the status array is
            // always all 1s and is not stored in the file.
            ItemList il;
            int skip8;
			int[] type = new int[50];
			int[] f1 = new int[50];
			int[] laad = new int[50];
			int[] sta = new int[50];
			for (int i=0;i<50;i++)
				type[i] = s.ReadByte();
			for (int i=0;i<50;i++)
				f1[i] = s.ReadByte();
			for (int i=0;i<50;i++)
				laad[i] = s.ReadByte();
			for (int i=0;i<50;i++)
				sta[i] = 1;
			skip8 = s.ReadByte();//unused
			il = new ItemList(type, f1, laad, skip8, sta);
			return il;
		}

		//read string
		private string readString(int l)
		{
			// Always consumes l bytes; returns "" when the first byte is 0, otherwise each byte
			// becomes one char (0–255) and the result is trimmed.
			byte[] bytes = new byte[l];
			int length = s.Read(bytes, 0, l);
	
			if (bytes[0] == 0)
				return "";
			else
				return bytesToString(bytes, 0, l);
		}

		//read vb integer
		private int readVBInt()
		{
			byte[] b = new byte[2];
			// Two bytes, little-endian and unsigned: 0x34 0x12 gives 4660, and FF FF gives 65535.
			int length =	s.Read(b, 0, 2);
			
			return vbIntToInt(b);
		}

		//read vb long
		private int readVBLong()
		{
			byte[] b = new byte[4];
			// Four bytes, little-endian: 01 00 01 00 gives 65537.
			int length = s.Read(b, 0, 4);
	
			return	vbLongToInt(b);
		}

		//Lees een fncset
		private FncSet readFncSet()
		{
			// A set is five 2-byte fields: function, direct load, load, level, option. Functions
			// 20, 28, 65 and 66 get load plus one, and the constructor takes that load before the
			// direct load.
			byte[] b = new byte[2];
			//Read function
			int length = s.Read(b, 0, 2);
			//Convert to Int
			int function  = vbIntToInt(b);

			//Read load direct
			length = s.Read(b, 0, 2);
			int load = vbIntToInt(b);

			//Read load
			length = s.Read(b, 0, 2);
			//Convert to Int
			int load1 = vbIntToInt(b);

			//Read level
			length = s.Read(b, 0, 2);
			//Convert to Int
			int level = vbIntToInt(b);

			//Read option
			length = s.Read(b, 0, 2);
			//Convert to Int
			int option = vbIntToInt(b);

			//voor deze functies van PROSOFT is er een extra -1 nodig in Ld
			if (function == 20 || function == 28 || function == 65 || function == 66)
			{
				load1 += 1;
			}

			FncSet fst = new FncSet(function, load1, load, level, option,1);
			return fst;
		}

		//bytes to string
		private string bytesToString(byte[] buffer, int offset, int count)
		{
			string tmp = "";
			// With offset 0 this walks the whole buffer; spaces at either end are removed by Trim.
			for (int i = offset; i < count; i++)
				tmp = tmp + ((char)buffer[i]).ToString();
			return tmp.Trim();
		}

		private int vbIntToInt(byte[] buffer)
		{
			int val = 0;
			// buffer[1] is the high byte: {0x10, 0x02} gives 2×256+16 = 528.
			val = val + (((int)buffer[1])*256+ ((int)buffer[0]));
			return val;
		}

		private int vbLongToInt(byte[] buffer)
		{
			int val = 0;
			val = val + (((int)buffer[3])*256*256*256 + ((int)buffer[2])*256*256 + ((int)buffer[1])*256 + ((int)buffer[0]));
			return val;
		}
		
		/// <summary>
		/// Slot counts per system: 0 for MICROS, 1 for MICROS+, and every other value takes the
		/// smallest layout. They must match the writer of the file, or every fixed-layout read
		/// after the first table drifts.
		/// </summary>
		private void setVars(int system)
		{
			if (system == 0) //MICROS
			{
				max_iinterfaces= 100;
				max_audiozones= 32;
				max_transfncs= 25;
				max_timedfncs= 70;
				max_ifelsefncs= 50;
				max_fanfncs= 10;
				max_motorfncs= 88;
				max_localmoods= 160;
				max_timedlmoods= 10;
				max_generalmoods= 20;
				max_sensors= 36;
				max_conditions= 40;
				max_messages= 20;
				max_ointerfaces= 67;
				max_procesfncs= 40;
				max_flags= 50;
			}
			else if (system == 1)//endtype THE Prosoft2.73_NBT file with MICROS+
			{
				max_iinterfaces= 51;
				max_audiozones= 16;
				max_transfncs= 25;
				max_timedfncs= 40;
				max_ifelsefncs= 40;
				max_fanfncs= 10;
				max_motorfncs= 56;
				max_localmoods= 130;
				max_timedlmoods= 10;
				max_generalmoods= 20;
				max_sensors= 24;
				max_conditions= 35;
				max_messages= 50;
				max_ointerfaces= 36;
				max_procesfncs= 30;
				max_flags= 45;
			}
			else //	THE Prosoft 2.75 defaults with DOIP!!!
			{
				max_iinterfaces= 36;
				max_audiozones= 10;
				max_transfncs= 25;
				max_timedfncs= 30;
				max_ifelsefncs= 30;
				max_fanfncs= 10;
				max_motorfncs= 32;
				max_localmoods= 100;
				max_timedlmoods= 10;
				max_generalmoods= 20;
				max_sensors= 18;
				max_conditions= 30;
				max_messages= 50;
				max_ointerfaces= 23;
				max_procesfncs= 20;
				max_flags= 40;
			}

		}

		/// <summary>
		/// Runs only when the table holds GUIs. If a "&lt;name&gt;.data" folder sits beside the
		/// file, each page gets its stored image. Otherwise the user is asked (default No); on Yes,
		/// page images are cleared and button icons are taken from the program's icon folders.
		/// </summary>
		private void LoadGui(DoipTable tempTables, string filename)
		{
			//GUI Fix
			if (tempTables.guis != null && tempTables.guis.Count > 0)
			{
				FileInfo fi = new FileInfo(filename);
				string dirname = fi.DirectoryName;
				string plainfilename = fi.Name;
				// Removes ".nbt" from the name case-sensitively, so "Home.nbt" looks for
				// "Home.data".
				plainfilename = plainfilename.Replace(".nbt","");

				if (!Directory.Exists(dirname + @"\" + plainfilename + ".data"))
				{
					string message = RsmText.GetString("msbText19") + "\n" + RsmText.GetString("msbText20");
					if (MessageBox.Show(message,"CYLADEX " + RsmPro.GetString("Domotic_System"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{						

						foreach (DoipGuiTable gt in tempTables.guis.Values)
						{
							foreach (GuiPage gpage in gt.mPages)
							{
								gpage.SetImage("");

								foreach (GuiButton item in gpage.mItems)
								{
									FileInfo fii = new FileInfo(Application.ExecutablePath);
									String PanelType = "Cyladex";
									// The first letter of the button name picks User or Cyladex
									// and the second picks the item folder; an unknown letter
									// leaves the folder empty. The name needs at least two
									// characters, since Substring runs outside the try.
									if (item.mName.Substring(0,1)=="U")
										PanelType = "User";
									String ItemType = "";
									switch (item.mName.Substring(1,1))
									{
										case "L":
											ItemType = "Lights";
											break;
										case "D":
											ItemType = "Devices";
											break;
										case "M":
											ItemType = "Moods";
											break;
										case "C":
											ItemType = "Motors";
											break;
										case "S":
											ItemType = "Sensors";
											break;
										case "A":
											ItemType = "Audio";
											break;
										case "U":
											ItemType = "Urls";
											break;
									}

									try
									{
										// Motors use the "-opening.gif" icon and others "-on.gif".
										// For example "ULHall" gives GUI
										// Icons\User\Lights\Hall-on.gif, and a failure to load it
										// is ignored.
										if (item.mMotor)
											item.SetImageFromFilePath(fii.DirectoryName + @"\GUI Icons\" + PanelType + @"\" + ItemType + @"\" + item.mName.Substring(2) + "-opening.gif");
										else
											item.SetImageFromFilePath(fii.DirectoryName + @"\GUI Icons\" + PanelType + @"\" + ItemType + @"\" + item.mName.Substring(2) + "-on.gif");
									}
									catch(Exception)
									{
									}
								}
							}
						}
					}
					else
					{
						if (tempTables == null)
                            tempTables = new DoipTable(3);
					}
				}
				else
				{
					foreach (DoipGuiTable gt in tempTables.guis.Values)
					{
						foreach (GuiPage gpage in gt.mPages)
						{
							// Path built from GUI and page indexes: GUI index 0, page 2, ext
							// ".png" gives <dir>\<name>.data\GUI_0\PAGE_2.png.
							gpage.SetImage(dirname + @"\" + plainfilename + ".data" + @"\GUI_" + tempTables.guis.IndexOfValue(gt) + @"\PAGE_" + gt.mPages.IndexOf(gpage) + gpage.GetImageExt());
						}
					}
				}
			}
			//End GUI Fix
		}

        #region IDisposable Members

        public void Dispose()
        {
            // Only completes the log stream; the file stream field is not touched here.
            _relayLogStream.OnCompleted();
        }

        #endregion


		// read KLOKKEN file
		public SortedList<int, TTClockLine> ReadKlokken(string filename, DoipTable tabel)
		{
			// Layout: "TDS" signature, subtype, one skipped byte, 100 records, "TDS" trailer. A
			// bad signature or any exception yields an empty list, never null.
			try
			{
				s = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

				//TDS1 of TDS2

				//Read T
				byte b1;
				b1 = (byte)s.ReadByte();
				//Read D
				byte b2;
				b2 = (byte)s.ReadByte();
				//Read S
				byte b3;
				b3 = (byte)s.ReadByte();

				//als dit niet aan de basis eisen voldoet!
				if ((b1 != 84) || (b2 != 68) || (b3 != 83))
				{
					MessageBox.Show("nbtlezer: No Clk file");
					return new SortedList<int,TTClockLine>();
				}

				SortedList<int, TTClockLine> klokken = new SortedList<int, TTClockLine>();
		
				//Lees subtype (1 of 2)
				byte subtype;
				subtype = (byte) s.ReadByte();

				//skip dummy
				byte skip;
				skip = (byte) s.ReadByte();

				if (subtype == 2) //TDS2
				{
					// TDS2 records are 20 bytes: eight single bytes, a 10-byte set, then two more
					// bytes.
					for (int i = 0; i < 100; i++)
					{
						int ln, lu, ld, lm, ll, lf, lw, lc;
						ln = s.ReadByte();
						lu = s.ReadByte();
						ld = s.ReadByte();
						lm = s.ReadByte();
						ll = s.ReadByte(); // year
						lf = s.ReadByte();
						lw = s.ReadByte();
						lc = s.ReadByte();

						//FncSet                        
						FncSet fs = readFncSet();

						//convert FncSet
						TTFncSet ttfs = GConvertor.ConvertFncSet(fs, tabel);

						int li = s.ReadByte();
						int lv = s.ReadByte();

						// Year bytes above 90 are taken as 19xx; the rest go into the current
						// century, so 95 gives 1995, and 12 read in the 2020s gives 2012.
						if (ll > 90) //19198
							ll += 1900;
						else
							ll += (((System.DateTime.Now.Year - (System.DateTime.Now.Year % 100))));

						System.DateTime dt;
						dt = new DateTime();
						try //if date is valid!
						{
							//only TeleWeb?
							if (tabel.GetDevice(new TTAdres(1, ttfs.mFnc, ttfs.Load)) != null)
							{
								dt = new System.DateTime(ll, lm, ld, lu, ln, 0, 0);
								if(ttfs.mFnc != (int)TTFunctionTypes.FNTBlank)
								{
									// Addresses run on from the next free one: if
									// GetNextFunctionAdress returns 10, the third clock added gets
									// 12.
									int nwadr = (int) tabel.GetNextFunctionAdress(69, 1) + klokken.Count;
									TTClockLine ttcl = new TTClockLine(dt, ttfs, lc, lw, lf, 0, 1, (short) nwadr, false, "");
									ttcl.SetDays(tabel.GlbVar.GetWorkWeekendDays());
									klokken.Add(ttcl.mAdres.GetHashCode(), ttcl);
								}
							}
						}
						catch (Exception) { }
		
					}

				}
				else if (subtype == 1) //TDS1
				{

					// TDS1 records are 13 single bytes; function, load and level are lp, lo and
					// lt, and the device lookup happens before conversion.
					for (int i = 0; i < 100; i++)
					{
						int ln, lu, ld, lm, ll, lf, lw, lc, lp, lo, lt, li, lv;
						ln = s.ReadByte();
						lu = s.ReadByte();
						ld = s.ReadByte();
						lm = s.ReadByte();
						ll = s.ReadByte(); // year
						lf = s.ReadByte();
						lw = s.ReadByte();
						lc = s.ReadByte();
						lp = s.ReadByte();
						lo = s.ReadByte();
						lt = s.ReadByte();
						li = s.ReadByte();
						lv = s.ReadByte();

						if (tabel.TryGetDevice(1, lp, lo) != null)
						{
							// The old function number is first mapped by CheckOldFnc, then
							// ConvertFncSet builds the new set from it.
							FncSet fs = CheckOldFnc(new FncSet(lp, lo, 0, (float) lt, 1), tabel);

							if (ll > 90) //19198
								ll += 1900;
							else
								ll += (((System.DateTime.Now.Year - (System.DateTime.Now.Year % 100))));

							System.DateTime dt;
							dt = new DateTime();
							try //if date is valid!
							{
								dt = new System.DateTime(ll, lm, ld, lu, ln, 0, 0);

								if(fs.GetFnc() != (int)TTFunctionTypes.FNTBlank)
								{
									int nwadr = (int) tabel.GetNextFunctionAdress(69, 1) + klokken.Count;
									TTClockLine ttcl = new TTClockLine(dt, GConvertor.ConvertFncSet(fs, tabel), lc, lw, lf, 0, 1, (short) nwadr, false, "");
									ttcl.SetDays(tabel.GlbVar.GetWorkWeekendDays());
									klokken.Add(ttcl.mAdres.GetHashCode(), ttcl);
								}
							}
							catch(Exception) {}

						}
		
					}
				}
		
				//Lees T
				b1 = (byte)s.ReadByte();
				//Lees D
				b2 = (byte)s.ReadByte();
				//Lees S
				b3 = (byte)s.ReadByte();
		
				// The trailer is checked only after all 100 records are read, so a bad trailer
				// discards every parsed clock.
				s.Close();
		
				//als dit niet aan de basis eisen voldoet!
				if ((b1 != 84) || (b2 != 68) || (b3 != 83))
				{
					MessageBox.Show("nbtlezer: No Clk file");
					return new SortedList<int,TTClockLine>();
				}

				return klokken;
			}
			catch(Exception)
			{
                // Failures are not logged here; the caller just receives an empty list.
                if (s != null) s.Close();
                return new SortedList<int, TTClockLine>();
			}
		}
		
		//Convert MICROS functions to MICROS+ functions in klokkes files.
		private FncSet CheckOldFnc(FncSet fs, DoipTable tabel)
		{
			try
			{
				// Functions 32–49 become FNTOutput with the old number as option and the load
				// lowered by one. 44 becomes option 44+level with level 255, and option 36 becomes
				// 38. Functions 21–27 and 29 become FNTAudio_Select in the same way. Example:
				// function 44, level 3, load 5 gives option 47, level 255, load 4.
				switch(fs.GetFnc())
				{
					case 2: //Timer dim
						BusAdres outp = tabel.GetBusaddrFromDimmer(fs.GetLd() - 1, 1);
						break;
					case 32:
					case 33:
					case 34:
					case 35:
					case 36:
					case 37:
					case 38:
					case 39:
					case 40:
					case 41:
					case 42:
					case 43:
					case 44:
					case 45:
					case 46:
					case 47:
					case 48:
					case 49:
						fs.SetOpt(fs.GetFnc());
						if(fs.GetFnc() == 44)
						{
							fs.SetOpt(44 + (int) fs.GetLvl());
							fs.SetLvl(255);
						}
						//4.1 TMP fix
						if (fs.GetOpt() == 36)
							fs.SetOpt(38);
						fs.SetFnc((int)TTFunctionTypes.FNTOutput); //66
						fs.SetLd(fs.GetLd() - 1);
						break;
					case 21:
					case 22:
					case 23:
					case 24:
					case 25:
					case 26:
					case 27:
					case 29:
						fs.SetOpt(fs.GetFnc());
						fs.SetFnc((int)TTFunctionTypes.FNTAudio_Select); //65
						fs.SetLd(fs.GetLd() - 1);
						break;
				}
				return fs;
			}
			catch (Exception) { return new FncSet(); }
		}

        /// <summary>
        /// Resolves type names from older serialized files and restricts which types Deserialize
        /// may build.
        /// </summary>
        internal sealed class VersionBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                #region Namespace hacks


                Type typeToDeserialize = null;

                // The replacements cascade, so any older prefix ends as "NbtFile":
                // "PROSOFT277.Tables" becomes "NbtFile.Tables". Reordering them breaks the chain.
                typeName = typeName.Replace("ProsoftNET275", "PROSOFT276");
                typeName = typeName.Replace("PROSOFT.NET", "PROSOFT276");

                typeName = typeName.Replace("PROSOFT276", "PROSOFT277");
                typeName = typeName.Replace("PROSOFT277", "PROSOFT280");
                typeName = typeName.Replace("PROSOFT280", "PROSOFT300");
                typeName = typeName.Replace("PROSOFT300", "PROSOFT301");
                typeName = typeName.Replace("PROSOFT301", "PROSOFT302");
                typeName = typeName.Replace("PROSOFT302", "NbtFile");
                #endregion

                // Tries the renamed type in the executing assembly first, then in the assembly
                // named in the stream, then the GUI name fallbacks below.
                string executingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;

                string tstr = string.Format("{0}, {1}", typeName, executingAssemblyName);

                typeToDeserialize = Type.GetType(tstr);
                if (typeToDeserialize == null)
                {
                    tstr = string.Format("{0}, {1}", typeName, assemblyName);
                    typeToDeserialize = Type.GetType(tstr);
                }
                #region Lists
                if (typeToDeserialize == null)
                {
                    // A name holding a generic List maps to the list of the matching GUI type;
                    // otherwise it maps to the single type.
                    if (typeName.Contains("GuiTable"))
                    {
                        if (typeName.Contains("System.Collections.Generic.List"))
                            typeToDeserialize = typeof(List<be.cyladex.guitable.guitable.GuiTable>);
                        else
                            typeToDeserialize = typeof(be.cyladex.guitable.guitable.GuiTable);
                    }
                    else if (typeName.Contains("GuiLicense"))
                    {
                        if (typeName.Contains("System.Collections.Generic.List"))
                            typeToDeserialize = typeof(List<be.cyladex.guitable.guitable.GuiLicense>);
                        else
                            typeToDeserialize = typeof(be.cyladex.guitable.guitable.GuiLicense);
                    }
                    else if (typeName.Contains("Prosoft.Page"))
                    {
                        if (typeName.Contains("System.Collections.Generic.List"))
                            typeToDeserialize = typeof(List<be.cyladex.guitable.guitable.Page>);
                        else
                            typeToDeserialize = typeof(be.cyladex.guitable.guitable.Page);
                    }
                    else if (typeName.Contains("Prosoft.GuiItem"))
                    {
                        if (typeName.Contains("System.Collections.Generic.List"))
                            typeToDeserialize = typeof(List<be.cyladex.guitable.guitable.GuiItem>);
                        else
                            typeToDeserialize = typeof(be.cyladex.guitable.guitable.GuiItem);
                    }
                    else if (typeName == "NBTTABLE.FncSet")
                            typeToDeserialize = typeof(be.cyladex.nbtbase.classes.FncSet);
                    else if (typeName == "Prosoft.GuiIcon")
                            typeToDeserialize = typeof(be.cyladex.guitable.guitable.GuiIcon);
                }
                #endregion

                // Every resolved type, fallback or not, passes through Allowed before being
                // returned to the formatter.
                return Allowed(typeToDeserialize, typeName);
            }

            /// <summary>
            /// Types from the binder's own assembly and the one holding FncSet are accepted whole.
            /// </summary>
            private static readonly System.Reflection.Assembly[] OwnAssemblies = { typeof(VersionBinder).Assembly, typeof(be.cyladex.nbtbase.classes.FncSet).Assembly };
            private static readonly string[] FrameworkTypes =
            {
                "System.Collections.Generic.List`1", "System.Collections.Generic.SortedList`2",
                "System.Collections.Generic.SortedList`2+KeyList", "System.Collections.Generic.SortedList`2+ValueList",
                "System.Collections.Generic.GenericComparer`1", "System.Collections.Generic.ObjectComparer`1",
                "System.Drawing.Bitmap", "System.Drawing.Color"
            };

            /// <summary>
            /// A file may name the program's own types and, of the framework, only the lists, sorted
            /// lists with their comparers, bitmaps and colours that the tables hold (with such
            /// arguments); any other type is refused before the formatter builds it.
            /// </summary>
            private static Type Allowed(Type type, string typeName)
            {
                // An unresolved name also throws, which aborts Deserialize; readTables logs the
                // exception and rethrows it.
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("The file names a type that a project does not hold: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, and primitives, string and DateTime
                // pass directly.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime))
                    return true;
                // Every generic argument must pass too: List<FncSet> passes, but List<object>
                // fails because object is neither primitive nor listed.
                foreach (Type argument in type.GetGenericArguments())
                    if (!IsAllowed(argument))
                        return false;
                Type definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
                // The assembly test covers own types; framework generics are matched by definition
                // name, e.g. "System.Collections.Generic.List`1", so Dictionary<int,FncSet> is
                // refused.
                return Array.IndexOf(OwnAssemblies, type.Assembly) >= 0 || Array.IndexOf(FrameworkTypes, definition.FullName) >= 0;
            }
        }

	}
}
