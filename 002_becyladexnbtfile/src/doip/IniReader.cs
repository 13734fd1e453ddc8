/*
 * Unpacks a project file into a working directory and rebuilds a DoipTable from the extracted ini
 * files. The project file is a zip archive followed by trailing bytes that include a three-byte
 * signature. ReadFromDisk copies the zip part out and checks for a root.ini entry to decide
 * whether to ask for a password. It then extracts every entry, or only the settings and
 * description files on import, and hands over to ReadFiles. ReadFiles reads per-section version
 * numbers from description.ini and parses each section in a fixed order, settings first because
 * that step creates the table, deleting each intermediate file once it is read. ImportSettings
 * separately merges settings, irdb data and icons from another archive into an existing table, and
 * all methods share the working directory given to the constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using be.cyladex.Classes;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
	public partial class IniReader : IPassWordRequester, ILogProvider, IDisposable
	{
		/// <summary>
		/// Replays log entries from the last 30 seconds to each new subscriber of LogStream, so a
		/// late subscriber still receives recent messages.
		/// </summary>
		private ReplaySubject<LogEntry> _relayLogStream = new ReplaySubject<LogEntry>(new TimeSpan(0, 0, 30));
		public IObservable<LogEntry> LogStream
		{
			get { return _relayLogStream; }
		}

		public event IRDB_Duplicates_Read_Handler IRDB_Duplicates_Read;
		public event OLED_Duplicates_Read_Handler OLED_Duplicates_Read;
		public event GUI_Button_V1_Read_Handler GUI_Button_V1_Read;
		public event be.cyladex.guitable.guitable.GUI_Duplicate_Image_Read_Handler GUI_Duplicate_Image_Read;
		public event Protected_File_Handler Protected_File_Read;

		private string mDirName;
		public string Hash { get; set; }
		public bool changedAudioZoneLoad = false;
		public bool mRGB_GUI_RECALL = false;
		/// <summary>
		/// Source of the message-box texts; the keys passed to GetString below select the localized
		/// messages.
		/// </summary>
		ResourceManager RsmText = new ResourceManager("be.cyladex.resources.Resources.MainForm", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
		ResourceManager RsmPro = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
		ResourceManager RsmPic = new ResourceManager("be.cyladex.resources.Resources.Pictures", typeof(be.cyladex.resources.Resources.ProsoftNames).Assembly);
		/// <summary>
		/// Checked right after Protected_File_Read fires and again before extraction; when it is
		/// true, ReadFromDisk resets it to false and returns null, so the next read starts
		/// uncancelled.
		/// </summary>
		private bool mCancelSecureAction = false;

		/// <summary>
		/// The directory receives the copied archive and every intermediate file; Hash starts null
		/// until a password is supplied.
		/// </summary>
		public IniReader(string dir)
		{
			mDirName = dir;
			Hash = null;
		}

		/// <summary>
		/// Returns null on every failure path: a missing file, a bad signature, cancellation, three
		/// failed attempts, or any exception. The startpos value is the offset where copying of the
		/// archive begins.
		/// </summary>
		public DoipTable ReadFromDisk(string filename, int startpos, bool import, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
		{
			Stream fsStr = null;
			ZipInputStream zipStr = null;
			try
			{
				if (File.Exists(filename))
				{
 					// read zip
					FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
					stream.Position = startpos;
					if (!Directory.Exists(mDirName))
					{
						Directory.CreateDirectory(mDirName);
					}
					// Copies everything except the last 11 bytes into nbt.zip, so the trailing
					// bytes never reach the zip reader; for a 1000-byte file read from offset 0,
					// bytes 0 to 988 are copied.
					fsStr = File.Create(mDirName + "\\nbt.zip");
					Byte[] buf = new Byte[stream.Length - 11];
					stream.Read(buf, 0, (int)stream.Length - 11);
					fsStr.Write(buf, 0, (int)stream.Length - 11);
					fsStr.Close(); fsStr.Dispose();

					// The three bytes right after the copied block must match a fixed signature;
					// otherwise a message is shown and nothing is extracted.
					Byte id1 = (Byte)stream.ReadByte();
					Byte id2 = (Byte)stream.ReadByte();
					Byte id3 = (Byte)stream.ReadByte();

					if ((id1 != 0X4B) || (id2 != 0X26) || (id3 != 0X4E))
					{
						MessageBox.Show(RsmText.GetString("msbText6"));
						return null;
					}
					stream.Close();
					stream.Dispose();
					// One Crc32 instance serves every entry and is reset before each one.
					Crc32 crc = new Crc32();
					zipStr = new ZipInputStream(File.OpenRead(mDirName + "\\nbt.zip"));
					ZipEntry theEntry;
					// A first pass only looks for a root.ini entry, whose presence marks the
					// archive as password protected. The stream is then closed and reopened for
					// each attempt because ZipInputStream only reads forward.
					bool passwordProtected = false;
					while ((theEntry = zipStr.GetNextEntry()) != null)
					{
						if (theEntry.Name== "root.ini")
						{
							passwordProtected = true;
							break;
						}
					}
					zipStr.Close();
					zipStr.Dispose();

					mCancelSecureAction = false;
					// Allows up to three attempts. A wrong password surfaces as a ZipException,
					// which closes the stream and moves on to the next try.
					for (int passwordTry = 0; passwordTry < 3; passwordTry++)
					{
						if (passwordProtected)
						{
							// The handler receives the attempt number, 0 to 2. Hash is read as the
							// password only after the handler returns, so a value assigned during
							// the event applies to this attempt.
							if(Protected_File_Read != null) Protected_File_Read(this, passwordTry);
							if (mCancelSecureAction)
							{
								mCancelSecureAction = false;
								return null;
							}
							zipStr = new ZipInputStream(File.OpenRead(mDirName + "\\nbt.zip"));
							zipStr.Password = Hash;
						}
						else
						{
							zipStr = new ZipInputStream(File.OpenRead(mDirName + "\\nbt.zip"));
							// Archives without root.ini are still opened with a fixed password
							// built from IniWriter.b_array as ASCII.
							zipStr.Password = Encoding.ASCII.GetString(IniWriter.b_array);
						}
						if (mCancelSecureAction)
						{
							mCancelSecureAction = false;
							return null;
						}

						try
						{
							// Existing GUI directories are listed before extraction, so incoming
							// GUI entries can be checked against folders that are already present.
							DirectoryInfo[] dirs = new DirectoryInfo(mDirName).GetDirectories();
							List<string> guiDirs = new List<string>();
							for (int i = 0; i < dirs.Length; i++) if (dirs[i].Name.StartsWith("GUI")) guiDirs.Add(dirs[i].Name);
							
							while ((theEntry = zipStr.GetNextEntry()) != null)
							{
								string fileName = theEntry.Name;
								// On import only settings.ini and description.ini are extracted,
								// which is all ReadFiles needs before it returns early in import
								// mode. root.ini is never written, and entries whose resolved path
								// leaves the working directory are skipped.
								if (import && fileName != "settings.ini" && fileName != "description.ini") continue;
								if (fileName == "root.ini") continue;
								if (!IsInsideFolder(mDirName, mDirName + "\\" + fileName)) continue;

								if (fileName.Contains("\\"))
								{
									FileInfo info = new FileInfo(mDirName + "\\" + fileName);
									if (guiDirs.Contains(info.Directory.Name))
									{
										// Inserting at index 3 renames the top folder; for
										// example, "GUI2\bg.png" becomes "GUIimport2\bg.png" when
										// GUI2 already exists, so the existing folder's files are
										// not overwritten.
										fileName = fileName.Insert(3, "import");
										info = new FileInfo(mDirName + "\\" + fileName);
									}
									if (!Directory.Exists(info.DirectoryName)) Directory.CreateDirectory(info.DirectoryName);
								}

								// The whole entry is read with a single Read call into a buffer of
								// the declared size, and that buffer is written out in full.
								byte[] data = new byte[theEntry.Size];
								int size = zipStr.Read(data, 0, (int)theEntry.Size);
								crc.Reset();
								crc.Update(data);
								if (crc.Value != theEntry.Crc)
								{
								}
								FileStream fs = File.Create(mDirName + "\\" + fileName);
								fs.Write(data, 0, data.Length);
								fs.Close();
							}
							zipStr.Close();
							zipStr.Dispose();
							// The temporary zip is removed only after every entry was extracted;
							// ReadFiles then parses the unpacked files.
							File.Delete(mDirName + "\\nbt.zip");
							return ReadFiles(import, coolingSystemTypes, heatingSystemTypes);
						}
						catch (ZipException)
						{
							zipStr.Close();
							zipStr.Dispose();
						}
					}
					// After three failed attempts the handler is told 3, and the calling thread
					// then blocks for a minute, unless interrupted, before null is returned.
					Protected_File_Read(this, 3);
					try
					{
						Thread.Sleep(60000);
					}
					catch (ThreadInterruptedException) { }
					return null;
				}
			}
			catch (Exception)
			{
				// Closes whichever of the copy or zip streams is still open before returning null.
				if (fsStr != null) fsStr.Close();
				if (zipStr != null) zipStr.Close();
				return null;
			}
			return null;
		}

		/// <summary>
		/// Merges selected contents of a plain zip archive into an existing table, with no
		/// signature or password step. Settings.xml goes to the shared application-data folder, and
		/// the irdb variants are extracted under import names and merged with ReadIrdb only if
		/// extraction succeeded. Any exception ends the import silently.
		/// </summary>
		public void ImportSettings(string filename, DoipTable table)
		{
			ZipInputStream zipStr = null;
			string orgDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\";
			try
			{
				if (File.Exists(filename))
				{
					Crc32 crc = new Crc32();
					zipStr = new ZipInputStream(File.OpenRead(filename));
					ZipEntry theEntry;

					while ((theEntry = zipStr.GetNextEntry()) != null)
					{
						string theFileName = theEntry.Name;
						// Entry names are converted to backslashes and stripped of a trailing
						// separator, so "OLED Icons/a.bmp" compares as "OLED Icons\a.bmp" and
						// directory entries lose their final slash.
						theFileName = theFileName.Replace("/", "\\");
						theFileName = theFileName.TrimEnd('\\');
						if (theFileName.Equals("Settings.xml"))
						{
							ExtractFile(crc, zipStr, theEntry, orgDir + theFileName, true);
						}
						else if (theFileName.Equals("custom3.6.irdb"))
						{
							if (ExtractFile(crc, zipStr, theEntry, mDirName + "\\import3.6.irdb", true))
								ReadIrdb(mDirName + "\\import3.6.irdb", table);
						}
						else if (theFileName.Equals("custom3.3.irdb"))
						{
							if(ExtractFile(crc, zipStr, theEntry, mDirName + "\\import3.3.irdb", true))
								ReadIrdb(mDirName + "\\import3.3.irdb", table);
						}
						else if (theFileName.Equals("custom.irdb"))
						{
							if(ExtractFile(crc, zipStr, theEntry, mDirName + "\\import.irdb", true))
								ReadIrdb(mDirName + "\\import.irdb", table);
						}
						else if (theFileName.Contains("\\") && theEntry.IsFile)
						{
							// OLED icons are written into the working directory and replace
							// existing files. GUI icons go to the shared folder, and only when no
							// file of that name exists there yet. Both must resolve inside their
							// target folder.
							if (theFileName.StartsWith("OLED Icons") && IsInsideFolder(mDirName, mDirName + "\\" + theFileName))
							{
								FileInfo info = new FileInfo(mDirName + "\\" + theFileName);
								if (!Directory.Exists(info.DirectoryName)) Directory.CreateDirectory(info.DirectoryName);
								ExtractFile(crc, zipStr, theEntry, mDirName + "\\" + theFileName, false);
							}
							else if (theFileName.StartsWith("GUI Icons") && IsInsideFolder(orgDir, orgDir + theFileName))
							{
								if (!File.Exists(orgDir + theFileName))
								{
									FileInfo info = new FileInfo(orgDir + theFileName);
									if (!Directory.Exists(info.DirectoryName)) Directory.CreateDirectory(info.DirectoryName);
									ExtractFile(crc, zipStr, theEntry, orgDir + theFileName, false);
								}
							}
						}
					}
					zipStr.Close();
					// Reloads the OLED icons from the working directory once all entries are
					// written, passing null for the table.
					ReadOledIcons(mDirName + "\\OLED Icons", null);

				}
			}
			catch (Exception)
			{
				if (zipStr != null) zipStr.Close();
				return;
			}
		}

		/// <summary>
		/// Resolves both paths to full form and checks, ignoring case, that the target starts with
		/// the base directory plus a trailing separator. The separator keeps a sibling such as
		/// C:\data2 from matching base C:\data, and "..\x.ini" under C:\data resolves to C:\x.ini
		/// and is rejected.
		/// </summary>
		private static bool IsInsideFolder(string baseDir, string path)
		{
			string root = Path.GetFullPath(baseDir + "\\");
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns true only when the entry was written and the permission call completed; any
		/// exception closes the file and returns false. Data is read from the stream's current
		/// position, so zipstr must sit on the entry just returned by GetNextEntry.
		/// </summary>
		public bool ExtractFile(Crc32 crc, ZipInputStream zipstr, ZipEntry entry, string filename, bool deleteExisting)
		{
			FileStream fs = null;
			try
			{
				if (deleteExisting)
				{
					if (File.Exists(filename))
						File.Delete(filename);
				}
				fs = File.Create(filename);
				byte[] data = new byte[entry.Size];
				int size = zipstr.Read(data, 0, (int)entry.Size);
				crc.Reset();
				crc.Update(data);
				if (crc.Value != entry.Crc)
				{
				}
				fs.Write(data, 0, data.Length);
				fs.Close();
				ClsGlb.SetFilePermission(filename);
			}
			catch (Exception)
			{
				if (fs != null) fs.Close();
				return false;
			}
			return true;
		}

		public DoipTable ReadFiles(bool import, ICoolingSystemTypeService coolingSystemTypes, IHeatingSystemTypeService heatingSystemTypes)
		{
			// These defaults apply when description.ini has no line for a section: 1 for most
			// sections, and 0 for lic, user and interface.
			int tablever = 1, settver = 1, clockver = 1, cardsver = 1, sensorver = 1, scriptver = 1,
				guiVer = 1, licVer = 0, oledver = 1, userver = 0, speedver = 1, ifversion = 0;
			DoipTable table;
			try
			{
				// description.ini must start with a TTDES line and contain a second TTDES line.
				// The other lines are "key;version" pairs; for example, "clock;2" selects
				// ReadClockV2. speedver has no key here, so it always stays 1.
				StreamReader reader = new StreamReader(mDirName + "\\description.ini", Encoding.Unicode);

				if (!reader.ReadLine().Equals("TTDES"))
				{
					MessageBox.Show(RsmText.GetString(""));
					return null;
				}
				bool header = false;
				while (!reader.EndOfStream)
				{
					string[] n = reader.ReadLine().Split(';');
					if (n[0].Equals("TTDES"))
						header = true;
					else
						switch (n[0])
						{
							case "table":
								tablever = int.Parse(n[1]);
								break;
							case "settings":
								settver = int.Parse(n[1]);
								break;
							case "clock":
								clockver = int.Parse(n[1]);
								break;
							case "cards":
								cardsver = int.Parse(n[1]);
								break;
							case "sens":
								sensorver = int.Parse(n[1]);
								break;
							case "servus":
								scriptver = int.Parse(n[1]);
								break;
							case "gui":
								guiVer = int.Parse(n[1]);
								break;
							case "lic":
								licVer = int.Parse(n[1]);
								break;
							case "oled":
								oledver = int.Parse(n[1]);
								break;
							case "user":
								userver = int.Parse(n[1]);
								break;
							case "interface":
								ifversion = int.Parse(n[1]);
								break;
						}
				}
				reader.Close();
				File.Delete(mDirName + "\\description.ini");

				if (!header)
				{
					MessageBox.Show(RsmText.GetString("msbText33"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return null;
				}
				File.Delete(mDirName + "\\root.ini");
				// Settings are read first because ReadSettingsV1 creates the table that every
				// later reader fills. Each section's file is deleted after its reader runs,
				// whether or not that reader succeeded.
				switch (settver)
				{
					case 1:
						table = ReadSettingsV1();
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}
				File.Delete(mDirName +"\\settings.ini");
				if (table == null)
				{
					MessageBox.Show(RsmText.GetString("msbText29"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return null;
				}
				// In import mode only the settings table is returned, and irdb and the remaining
				// sections are not read.
				if(import)
				{
					return table;
				}
				ReadIrdb(mDirName + "\\irdb.ini", table);
				File.Delete(mDirName + "\\irdb.ini");
				switch (tablever)
				{
					case 1:
						table = ReadFileV1(table, coolingSystemTypes, heatingSystemTypes);
						break;
					case 2:
						table = ReadFileV2(table, coolingSystemTypes, heatingSystemTypes);
						break;
					case 3:
						table = ReadFileV3(table, coolingSystemTypes, heatingSystemTypes);
						break;
					// Versions 3 and 4 of the table file share ReadFileV3.
					case 4:
						table = ReadFileV3(table, coolingSystemTypes, heatingSystemTypes);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}
				File.Delete(mDirName + "\\local.ini");
				if (table == null)
				{
					MessageBox.Show(RsmText.GetString("msbText30"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return null;
				}
				switch (clockver)
				{
					case 1:
						table = ReadClockV1(table);
						break;
					case 2:
						table = ReadClockV2(table);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}
				File.Delete(mDirName + "\\clocks.ini");
				// A null result from the clock readers only shows a message here, and the code
				// continues to the cards section.
				if (table == null)
				{
					MessageBox.Show(RsmText.GetString("msbText31"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				}
				switch (cardsver)
				{
					// Cards version 0 leaves the table unchanged.
					case 0: break;
					case 1:
						table = ReadCardV1(table);
						break;
					case 2:
						table = ReadCardV2(table);
						break;
					case 3:
						table = ReadCardV3(table);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}
				File.Delete(mDirName + "\\cards.ini");
				if (table == null)
				{
					MessageBox.Show(RsmText.GetString("msbText39"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return null;
				}
				switch (sensorver)
				{
					case 1:
						table = ReadSensV1(table);
						break;
					case 2:
						table = ReadSensV2(table);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}
				File.Delete(mDirName + "\\sensors.ini");
				if (table == null)
				{
					MessageBox.Show(RsmText.GetString("msbText34"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return null;
				}

				// Unknown licence or user versions only show a message and parsing continues,
				// while unknown versions of most other sections abort with null.
				switch (licVer)
				{
					case 0: break;
					case 1:
						ReadLicV(table);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						break;
				}
				File.Delete(mDirName + "\\lics.ini");
				if (table == null)
				{
					MessageBox.Show(RsmText.GetString("msbText35"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return null;
				}

				switch (userver)
				{
					case 0: break;
					case 1:
					case 2:
						ReadUserFile(table, userver);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						break;
				}
				File.Delete(mDirName + "\\users.ini");

				// Interface data files carry the bus-address hash in their names. With version 0,
				// "screen1234.xml" yields 1234 from the text between the six-character prefix and
				// the first dot, and files with the other prefix take everything after the ninth
				// character of the part before the first dot. Version 1 takes any .xml file and
				// starts at character 9, and unknown versions read nothing.
				switch (ifversion)
				{
					case 0:
						string[] files = Directory.GetFiles(mDirName);
						for(int i = 0; i < files.Length; i++)
						{
							FileInfo info = new FileInfo(files[i]);
							if(info.Name.StartsWith("screen") && info.Extension.Contains("xml"))
							{
								int hash = int.Parse(info.Name.Substring(6, info.Name.IndexOf('.') - 6));
								ReadInterfaceData(table, hash, files[i]);
							}
						}
						string[] files2 = Directory.GetFiles(mDirName);
						for (int i = 0; i < files2.Length; i++)
						{
							FileInfo info = new FileInfo(files2[i]);
							if (info.Name.StartsWith("TDS13620") && info.Extension.Contains("ini"))
							{
								int hash = int.Parse(info.Name.Split('.')[0].Substring(9));
								ReadInterfaceData(table, hash, files2[i]);
							}
						}
						break;
					case 1:
						string[] files3 = Directory.GetFiles(mDirName);
						foreach (string file in files3)
						{
							FileInfo info = new FileInfo(file);
							if (info.Extension.Equals(".xml"))
							{
								int hash = int.Parse(info.Name.Substring(9, info.Name.IndexOf('.') - 9));
								ReadInterfaceData(table, hash, file);
							}
						}
						break;
				}

				// Every ini file whose name contains "servus" is read and then deleted; a null
				// result from any of them aborts the whole read.
				switch (scriptver)
				{
					case 1:
						string[] files = Directory.GetFiles(mDirName);
						for (int i = 0; i < files.Length; i++)
						{
							FileInfo info = new FileInfo(files[i]);
							if (info.Name.Contains("servus") && info.Extension.Contains("ini"))
							{
								table = ReadServusV1(table, files[i]);
								File.Delete(files[i]);
								if (table == null)
								{
									MessageBox.Show(RsmText.GetString("msbText36"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
									return null;
								}
							} 
						}
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}

				switch (speedver)
				{
					case 1:
						table = ReadMitsubishiSpeed(table);
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						break;
				}

				// Each subdirectory whose name starts with GUI is read in turn, including folders
				// renamed to GUIimport during extraction.
				switch (guiVer)
				{
					case 1:
						string[] guiFolderPath = Directory.GetDirectories(mDirName);
						for (int i = 0; i < guiFolderPath.Length; i++)
						{
							DirectoryInfo guiFolder = new DirectoryInfo(guiFolderPath[i]);
							if (guiFolder.Name.StartsWith("GUI"))
							{
								table = ReadGuiV1(table, guiFolder);
								if (table == null)
								{
									MessageBox.Show(RsmText.GetString("msbText37"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
									return null;
								}
							}
						}
						break;
					case 2:
						string[] guiFolderPath2 = Directory.GetDirectories(mDirName);
						for (int i = 0; i < guiFolderPath2.Length; i++)
						{
							DirectoryInfo guiFolder = new DirectoryInfo(guiFolderPath2[i]);
							if (guiFolder.Name.StartsWith("GUI"))
							{
								table = ReadGuiV2(table, guiFolder);
								if (table == null)
								{
									MessageBox.Show(RsmText.GetString("msbText37"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
									return null;
								}
							}
						}
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}

				switch (oledver)
				{
					case 1:
						string[] files = Directory.GetFiles(mDirName);
						// Every file with the matching name prefix is read, and the message is
						// shown once if any ReadOLEDV1 call returned true.
						bool returnValue = false;
						for (int j = 0; j < files.Length; j++)
						{
							FileInfo info = new FileInfo(files[j]);
							if (info.Name.StartsWith("aurus"))
							{
								bool ret = ReadOLEDV1(table, info.FullName);
								returnValue = ret || returnValue;
							}
						}
						if (returnValue) MessageBox.Show(RsmText.GetString("msbText65").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						break;
					default:
						MessageBox.Show(RsmText.GetString("msbText28").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
						return null;
				}

				ReadOledIcons(mDirName + "\\OLED Icons", table);
				// Runs after all sections are loaded because it cross-references interfaces,
				// messages, GUIs and fan-coil functions.
				CheckTable(table);
			}
			catch (Exception)
			{
				// Any exception while reading sections returns null without a message.
				return null;
			}

			// recalculate the table so that command levels are computed again
			table = GConvertor.RecalTable(table);

			return table;
		}

		/// <summary>
		/// Validates the display info of every input interface and message. It then copies fan-coil
		/// settings to each sensor whose function 0, or failing that function 1, equals 22; only
		/// the first matching index is updated.
		/// </summary>
		private void CheckTable(DoipTable table)
		{
			foreach (InputInterface ii in table.InputInterfaces.Values) {
				ii.CheckDisplayInfo(table);
			}
			foreach (TTMessage msg in table.messages.Values)
			{
				msg.CheckLcdInfo(table.InputInterfaces, table.guis, false);
			}
			foreach (TTSensor sensor in table.Sensors.Values)
			{
				if (sensor.GetFnc(0) == 22)
					UpdateFanCoilSettingsToSensor(0, sensor, table);
				else if (sensor.GetFnc(1) == 22)
					UpdateFanCoilSettingsToSensor(1, sensor, table);
			}
		}

		/// <summary>
		/// The sensor's load at the given index is used as a key into fanCoilFunctions. A missing
		/// key throws and is swallowed, leaving the sensor unchanged.
		/// </summary>
		private void UpdateFanCoilSettingsToSensor(int index, TTSensor sens, DoipTable table) {
				int id = sens.GetLd1(index);
			try
			{
				TTFanCoil fnc = table.fanCoilFunctions[id];
				sens.SetFanCoilLd(index, id, fnc);
			}catch (Exception) { }
		}

		/// <summary>
		/// Addresses whose AutobusAddress exceeds 100 are looked up in ointerfaces, and all others
		/// in InputInterfaces. When no interface has that hash, the lookup throws, a message names
		/// the address, and the data file is deleted.
		/// </summary>
		private void ReadInterfaceData(DoipTable tabel, int adresHash, string filename)
		{
			BusAdres b = new BusAdres(adresHash);
			try
			{
				if (b.AutobusAddress > 100)
					tabel.ointerfaces[adresHash].ReadInterfaceData(filename);
				else
					tabel.InputInterfaces[adresHash].ReadInterfaceData(filename);
			}
			catch (Exception) {
				TTMessageBox.Show("Found interface data for not existing interface, ardres: " + b.ToString(tabel.Centrales.Count > 1));
				File.Delete(filename);
			}
		}

		/// <summary>
		/// settings.ini starts with a TTHIF line, followed by an "s;&lt;n&gt;" line whose number
		/// constructs the table, whose default centrals are then cleared. Semicolon records keyed
		/// by their first field follow, up to a closing TTHIF line. A missing header or any parse
		/// exception yields null.
		/// </summary>
		public DoipTable ReadSettingsV1()
		{
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(mDirName + "\\settings.ini", Encoding.Unicode);

				string doipHeader = reader.ReadLine();
				DoipTable table = null;
				string[] i = reader.ReadLine().Split(';');
				if (i[0].Equals("s"))
				{
					table = new DoipTable(int.Parse(i[1]));
					table.Centrales.Clear();
				}
				if (!doipHeader.Equals("TTHIF") || table == null)
				{
					return null;
				}
				string name = null;
				string path = null;
				string password = null;
				bool header = false;
				// Remembers the last video door phone, so "o" and "-" lines that follow a "v" line
				// apply to it; any other record type clears it.
				TTVideoDoorPhone vpd = null;
				while (!reader.EndOfStream)
				{
					string settingsstring = reader.ReadLine();
					i = settingsstring.Split(';');
					if (i[0].Equals("TTHIF"))
					{
						header = true;
						break;
					}
					switch (i[0])
					{
						case "o":
							// Without a preceding "v" record, an "o" line stores the old central
							// and its bus on the table.
							if (vpd == null)
							{
								table.mOldCentral = int.Parse(i[1]);
								table.mOldCentralBus = int.Parse((i[2]));
							}
							else vpd.SetOptionsString(i);
							break;
						case "i":
							vpd = null;
							// The i, n and u values persist and override fields of every later "c"
							// record. The name replaces the path, the n text is parsed as the
							// port, and the u text becomes the USB flag when the record has fewer
							// than 12 fields.
							name = i[1];
							break;

						case "n":
							vpd = null;
							path = i[1];
							break;
						case "u":
							vpd = null;
							password = i[1];
							break;
						case "c":
							vpd = null;
							int cen = int.Parse(i[1]);
							string code = (i[2]);
							byte mbus = byte.Parse(i[3]);
							string comport = (i[4]);
							int baudrate = int.Parse(i[5]);
							string mip = (i[6]);
							string mpath = i[7];
							if (name != null) mpath = name;
							int mport = int.Parse(i[8]);
							if (path != null) mport = int.Parse(path);
							int mautobus = int.Parse(i[9]);
							string busname = "";
							bool usb = false;
							// Records with at least 12 fields carry the USB bus name and flag;
							// records with more than 13 fields also carry five baud rates in
							// fields 12 to 16.
							if (i.Length >= 12)
							{
								busname = i[10];
								usb = bool.Parse(i[11]);
							}
							else if (password != null) usb = bool.Parse(password);
							CentralUnit unit = new CentralUnit(mbus, baudrate, code, comport, mip, mpath, mport, mautobus);
							if (i.Length > 13)
							{
								unit.mBaudRates[0] = int.Parse(i[12]);
								unit.mBaudRates[1] = int.Parse(i[13]);
								unit.mBaudRates[2] = int.Parse(i[14]);
								unit.mBaudRates[3] = int.Parse(i[15]);
								unit.mBaudRates[4] = int.Parse(i[16]);
							}
							unit.IsUSBCom = usb;
							unit.USBAdres = busname;
							table.Centrales.Add(cen, unit);
							break;
						case "r":
							vpd = null;
							cen = int.Parse(i[1]);
							string itemName = i[2];
							int temptreg = int.Parse(i[3]);
							int[] zonenr = new int[5];
							for (int j = 0; j < zonenr.Length; j++)
							{
								int znr = int.Parse(i[j + 4]);
								// Zone numbers with any of the top four bits set are kept as they
								// are. Otherwise bits 8 to 11 move up to bits 12 to 15 and the low
								// byte is kept, so 0x0305 becomes 0x3005.
								if ((znr & 0xF000) != 0) zonenr[j] = znr;
								else zonenr[j] = ((znr & 0x0F00) << 4) | (znr & 0xFF);
							}
							table.rooms.Add(cen, new NBTTABLE.Room(itemName, temptreg, zonenr));
							// The room stored under key 0 is flagged as a dummy room.
							if (cen == 0) table.rooms[cen].IsDummyRoom = true;
							break;
						case "t":
							vpd = null;
							cen = int.Parse(i[1]);
							itemName = i[2];
							int freq = int.Parse(i[3]);
							table.tvs.SetName(cen, itemName);
							table.tvs.frequentie[cen] = freq;
							break;
						case "p":
							vpd = null;
							cen = int.Parse(i[1]);
							itemName = i[2];
							freq = int.Parse(i[3]);
							table.radios.SetName(cen, itemName);
							table.radios.frequentie[cen] = freq;
							break;
						case "d":
							vpd = null;
							cen = int.Parse(i[1]);
							itemName = i[2];
							freq = int.Parse(i[3]);
							table.cameras.SetName(cen, itemName);
							table.cameras.frequentie[cen] = freq;
							// An 8-field camera record has no central field, so the central is set
							// to 0 and the remaining values sit one position earlier than in the
							// longer form.
							if (i.Length == 8)
							{
								table.cameras.cen[cen] = 0;
								table.cameras.fnc[cen] = int.Parse(i[4]);
								table.cameras.ld[cen] = int.Parse(i[5]);
								table.cameras.dtmfdoor[cen] = (i[6]);
								table.cameras.dtmftalk[cen] = (i[7]);
							}
							else
							{
								table.cameras.cen[cen] = int.Parse(i[4]);
								table.cameras.fnc[cen] = int.Parse(i[5]);
								table.cameras.ld[cen] = int.Parse(i[6]);
								table.cameras.dtmfdoor[cen] = (i[7]);
								table.cameras.dtmftalk[cen] = (i[8]);
							}
							break;
						case "v":
							vpd = new TTVideoDoorPhone();
							// The whole line is passed to InitFromNbt, and the phone is stored
							// under its Load value.
							vpd.InitFromNbt(settingsstring, 1);
							table.videoDoorPhones.Add(vpd.Load, vpd);
							break;
						case "-": //vpd options
							if (vpd != null)
							{
								vpd.mFncSet = ReadTTFncSet(i, true);
							}
							break;
					}
				}
				reader.Close();
				// Without the closing TTHIF line the settings are rejected, even if every record
				// parsed.
				if (!header) return null;
				return table;
			}
			catch (Exception)
			{
				if (reader != null) reader.Close();
				return null;
			}
		}
	}
}
