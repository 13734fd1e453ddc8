/*
 * Handles the project file lifecycle of the main form: the tree's context menu and double-click
 * editors, blank tables, opening .nbt files or tables received from a central unit, saving, Save
 * As, closing, and library import and export. The current table lives in
 * WorkspaceContext.Current.DoipTableManager.DoipTable. The flags mNew, mOldFile, mHalfOldFile and
 * mReceivedFile decide whether Save overwrites mFilename or goes through Save As. ReadyToOpen must
 * return true before a new or opened table replaces the current one. OpenFile stops the
 * connections, cleans the workspace, loads the table through TableFromFile and then refills the
 * UI. Save As finds out whether a save failed by clearing mSaved first, because SaveNBT sets Saved
 * only when the write succeeds.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using NBTTABLE;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.simulation;
using be.cyladex.nbtfile.texteditor;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.guifiles.icons;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.prosoft.simulation;
using Resources;
using be.cyladex.prosoft.guifiles;
using be.cyladex.nbtbase.MetaData;
using be.cyladex.prosoft.forms.pricelist;
using be.cyladex.prosoft;
using be.cyladex.prosoft.connections;
using be.cyladex.prosoft.channels;
using be.cyladex.communication;
using be.cyladex.prosoft.Classes;
using be.cyladex.prosoft.diagnostics;

namespace be.cyladex.prosoft.forms
{
	public partial class FormMain : Form, INotifyPropertyChanged
	{
		#region Private methods

		/// <summary>
		/// A right click first selects the clicked node. The delete menu is shown only for a tagged
		/// node at level 2 whose grandparent is nodeNotUsed or nodeNoOutputs.
		/// </summary>
		private void trvList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (e.Node != null)
				{
					TreeView tvBron = (TreeView)sender;
					// Selecting the node here lets the menu handler, which reads
					// trvList.SelectedNode, act on the node that was right-clicked.
					tvBron.SelectedNode = e.Node;
					if (e.Node.Tag != null && e.Node.Level == 2)
					{
						if (e.Node.Parent.Parent == nodeNotUsed || e.Node.Parent.Parent == nodeNoOutputs)
						{
							cmsDeleteUnusedFunction.Show(tvBron, e.X, e.Y);
						}
					}
				}
			}
		}

		private void deleteFunctionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (trvList.SelectedNode != null && trvList.SelectedNode.Tag != null)
			{
				// The tag holds an int array, and its first two entries identify the function to
				// delete. The list is rebuilt afterwards so the removed node disappears.
				int[] tag = (int[])trvList.SelectedNode.Tag;
				WorkspaceContext.Current.DoipTableManager.DoipTable.DeleteFunction(tag[0], tag[1]);
				FillHList();
			}
		}

		/// <summary>
		/// Chooses an editor by function code. 69 opens the clock for ld, 53 opens the options, 100
		/// opens the input interface whose input range covers ld, and 20 looks up a sensor keyed by
		/// ld. Any other code does nothing.
		/// </summary>
		private void HandleTrvList_DoubleClick(int fnc, int ld, int cen)
		{
			switch (fnc)
			{
				case 69:
					FormClock clock = new FormClock(ld, 0, this);
					clock.ShowDialog();
					break;
				case 53:
					FormOption optionForm = new FormOption(this);
					optionForm.ShowDialog();
					break;
				case 100:
					foreach (InputInterface ii in WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values)
					{
						// The range runs from mInpStart up to, but not including, mInpStart +
						// mInpCount. For example, with mInpStart 16 and mInpCount 8, ld 18 matches
						// and opens input index 2.
						if (ld >= ii.mInpStart && ld < ii.mInpStart + ii.mInpCount)
						{
							// A cen of -1 accepts any central unit. Otherwise, interfaces on other
							// units are skipped. The break below stops at the first match.
							if (cen != -1 && cen != ii.Address.CentralUnit) continue;
							FormInputDef telec = new FormInputDef(ii.Address.GetHashCode(), this);
							telec.SetActiveInput(ld - ii.mInpStart, DefForm.FormTele);
							telec.ShowDialog();
							break;
						}
					}
					break;
				case 20:
					TTSortedList<int, InputInterface> inpInts = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
					for (int i = 0; i < inpInts.Count; i++)
					{
						// Only interfaces whose kind's group list contains 2 are searched. The
						// first one whose Sensors has the key ld opens its form, and return ends
						// the whole method.
						if (ProsoftClass.GetListGroup(inpInts.Values[i].GetKind()).Contains(2))
						{
							for (int j = 0; j < inpInts.Values[i].Sensors.Count; j++)
							{
								if (inpInts.Values[i].Sensors.ContainsKey(ld))
								{
									FormInputDef form = new FormInputDef(inpInts.Keys[i], this);
									form.SetActiveInput(j, DefForm.FormX10);
									form.ShowDialog();
									return;
								}
							}
						}
					}
					break;
			}
		}

		private void GuiLicensestoolStripMenuItem_Click(object sender, EventArgs e)
		{
			forms.gui.FormLicentie licForm = new forms.gui.FormLicentie(this);
			licForm.ShowDialog();
			// The project is marked unsaved whenever the license dialog closes, whatever was
			// changed in it.
			Saved = false;

		}


		/// <summary>
		/// Builds a large table for system 5 holding 1001 flags numbered 1 to 1001, grouped into
		/// local moods of nine flags each.
		/// </summary>
		private void HugeProjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ReadyToOpen())
			{
				NewNBT(5);

				TTLocalMood localMood = null;
				for (short i = 0; i <= 1000; i++)
				{
					// Each mood takes its flags in output slots 0 to 8, and slot 9 of the previous
					// mood points to the next mood. For example, i = 9 sets mood 1's slot 9 to
					// address (0,8,2) and then creates mood 2. The last mood is 112, created at i
					// = 999, and it holds only flags 1000 and 1001.
					if (i % 9 == 0)
					{
						short moodindex = (short)((i / 9) + 1);
						if (localMood != null) localMood.mOutput[9] = new TTFncSet(new TTAdres(0, 8, moodindex), 0, 255, 0);
						localMood = new TTLocalMood("LMD " + moodindex, moodindex, 8);
						localMood.Room = 2;
						WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods.Add(moodindex, localMood);
					}
					TTFlag flag = new TTFlag("Flag " + (i + 1), (short)(i + 1), 1, 1);
					WorkspaceContext.Current.DoipTableManager.DoipTable.flags.Add(i + 1, flag);
					if (localMood != null) localMood.mOutput[i % 9] = new TTFncSet(flag.mAdres, 0, 255, 0);
				}
				FillCentralUnits(-1);
				SetCentralUnitToolStrip();
				Cursor = Cursors.Default;
			}
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ReadyToOpen()) OpenNBT();
		}

		public void openToolStripButton_Click(object sender, EventArgs e)
		{
			if (ReadyToOpen()) OpenNBT();
		}


		private void newToolStripButton_Click(object sender, EventArgs e)
		{
			if (ReadyToOpen()) NewNBT(TDSSystem);
		}

		internal bool ReadyToOpen()
		{
			// The default prompt is the current file name followed by the unsaved-changes text.
			return ReadyToOpen(mFilename + "\n" + RsmText.GetString("msbText2"));
		}

		/// <summary>
		/// Returns false only when the user chooses Cancel. Yes runs the normal save path and then
		/// proceeds. No proceeds and drops the changes. When the project is already saved, it
		/// returns true without asking.
		/// </summary>
		internal bool ReadyToOpen(string messageForSaveNeeded)
		{
			if (!Saved)
			{
				DialogResult rslt = TTMessageBox.Show(messageForSaveNeeded, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if (rslt == DialogResult.Yes)
				{
					saveToolStripMenuItem_Click(null, null);
					return true;
				}
				if (rslt == DialogResult.Cancel)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// On OK, the connection mode switches to offline, and the previous name is kept in
		/// mOldFileName so OpenFile can restore it if loading fails. If the user cancels, a blank
		/// table is created only when no table exists yet.
		/// </summary>
		public void OpenNBT()
		{
			string strG;
			strG = ("PROSOFT " + RsmPro.GetString("files"));
			DlgOpen.Filter = (strG + "(*.nbt)|*.nbt|" + RsmPro.GetString("All_files") + " (*.*)|*.*");
			if (DlgOpen.ShowDialog() == DialogResult.OK)
			{
				WorkspaceContext.Current.ConnectionMode = ConnectionMode.Offline;
				mOldFileName = mFilename;
				mFilename = DlgOpen.FileName;
				OpenFile(mFilename, true);
			}
			else
			//Als geen file geselecteerd is.
			{
				if (WorkspaceContext.Current.DoipTableManager.DoipTable == null) NewNBT(TDSSystem);
			}
			SetTimeSoftOptions();
		}

		/// <summary>
		/// fromFile is true when reading an .nbt from disk and false when loading a table received
		/// from a central unit. The work folder and password are reset only in the disk case, since
		/// the received data is read back from the work folder.
		/// </summary>
		internal void OpenFile(string filename, bool fromFile)
		{
			Cursor = Cursors.WaitCursor;
			mReceivedFile = false;
			ReadingFiles = true;
			if (fromFile)
			{
				mLastVersionConflicts = null;
				mPassWord = "";
				WorkFolderService.ClearWorkFolder();
			}
			SetTechGuiInvisible();
			mFilename = filename;
			WorkspaceContext.Current.WriteLog(new LogEntry(Origin.PROSOFT_323, "Open nbt", ToString(), "Stopping connections for central units", EventLogEntryType.Information));
			// The connections are stopped before the workspace is cleaned and the table is
			// replaced.
			mConnector.StopAndClear(false);
			WorkspaceContext.Current.WriteLog(new LogEntry(Origin.PROSOFT_323, "Open nbt", ToString(), "Successfully stopped connections for central units", EventLogEntryType.Information));
			if (fromFile) WorkspaceContext.Current.CleanWorkspace();
			InitializeProsoftForNewTable();
			DoipTable tabel = TableFromFile(filename, !fromFile);
			WorkspaceContext.Current.WriteLog(new LogEntry(Origin.PROSOFT_323, "Open nbt", ToString(), "Successfully created new doip table", EventLogEntryType.Information));
			// In remote deploy mode, each installation central unit whose IdInProsoft matches a
			// key in Centrales gets the SSH relay server as its public IP and port. FirstOrDefault
			// yields a pair with a null Value when there is no match, hence the check.
			if (tabel != null && WorkspaceContext.Current.ConnectionMode == ConnectionMode.RemoteDeploy && WorkspaceContext.Current.Installation != null)
			{
				foreach (prosoft.Classes.cloud.Models.CentralUnitInfo centralUnit in WorkspaceContext.Current.Installation.CentralUnits)
				{
					var bla = tabel.Centrales.FirstOrDefault(x => x.Key == centralUnit.IdInProsoft);
					if (bla.Value != null)
					{
						bla.Value.PublicIp = centralUnit.SshRelayServerName;
						bla.Value.PublicPort = centralUnit.SshRelayServerPort;
					}
				}
			}

			// If loading failed, the current table stays and its previous file name is restored. A
			// blank table is created only if there was no table at all.
			if (tabel == null)
			{
				if (WorkspaceContext.Current.DoipTableManager.DoipTable == null) NewNBT(TDSSystem);
				else
				{
					mFilename = mOldFileName;
				}
			}
			else
			{
				if (!fromFile)
				{
					// A received table takes its file name from the metadata. If that directory
					// does not exist on this machine, only the bare file name is kept.
					// mReceivedFile makes the next Save go through Save As.
					FileInfo fiRec = new FileInfo(tabel.NbtMetaData.ReceiveFileName);
					if (Directory.Exists(fiRec.DirectoryName))
						mFilename = tabel.NbtMetaData.ReceiveFileName;
					else
						mFilename = fiRec.Name;
					mReceivedFile = true;
				}
				WorkspaceContext.Current.DoipTableManager.DoipTable = tabel;
				// The system type is taken from the first central unit of the loaded table.
				TDSSystem = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values[0].Type;
			}
			Text = Application.ProductName + " - " + mFilename;
			ReadingFiles = false;
			// If the table carries GUI licenses, their codes are listed in one message after the
			// load.
			if (WorkspaceContext.Current.DoipTableManager.DoipTable.guilics.Count > 0)
			{
				string guilics = "\n\n " + RsmText.GetString("msbText44");
				foreach (be.cyladex.guitable.guitable.GuiLicense gLic in WorkspaceContext.Current.DoipTableManager.DoipTable.guilics)
				{
					guilics = guilics + "\n - " + gLic.mLicCode;
				}
				MessageBox.Show(
					RsmText.GetString("msbText25").Replace("\\n", "\n") + "\n" +
					RsmText.GetString("msbText43").Replace("\\n", "\n") + guilics,
					"CYLADEX " + RsmPro.GetString("Domotic_System"));
			}
			FillCentralUnits(-1);
			SetCentralUnitToolStrip();
			SetTimeSoftOptions();
			tsbProsoft_Click(this, new EventArgs());
			Cursor = Cursors.Default;

		}

		/// <summary>
		/// Resets the view, the hierarchic list state and the collected duplicate GUI icons before
		/// another table is loaded.
		/// </summary>
		public void InitializeProsoftForNewTable()
		{
			tsbProsoft_Click(this, new EventArgs());
			HierarchicList.Checked = false;
			HList = false;
			mDuplicateGuiIcons.Clear();
		}

		/// <summary>
		/// Returns the parsed table, or null after showing a message. The loader's events are wired
		/// to this form's handlers for duplicate IR and OLED entries, version-1 GUI buttons,
		/// duplicate images and protected files.
		/// </summary>
		internal DoipTable TableFromFile(string filename, bool fromCentral)
		{
			DoipTable doip;
			nbtLezer loader = new nbtLezer(WorkFolderService.WorkFolderPath);
			try
			{
				loader.IRDB_Duplicates_Read += new IRDB_Duplicates_Read_Handler(File_IRDB_Duplicates_Read);
				loader.OLED_Duplicates_Read += new OLED_Duplicates_Read_Handler(File_OLED_Duplicates_Read);
				loader.GUI_Button_V1_Read += new GUI_Button_V1_Read_Handler(nbtl_GUI_Button_V1_Read);
				loader.GUI_Duplicate_Image_Read += new be.cyladex.guitable.guitable.GUI_Duplicate_Image_Read_Handler(nbtl_GUI_Duplicate_Image_Read);
				loader.Protected_File_Read += new Protected_File_Handler(GetRoot);
				//Check system type
				int ts = 3;
				try
				{
					// If CheckSystem throws, the system type stays at 3, the same value NewNBT
					// uses for MICROS.
					ts = loader.CheckSystem(filename);
				}
				catch (Exception)
				{
				}
				mNew = false;
				TDSSystem = ts;

				//Check file version
				int[] v = null;
				try
				{
					v = loader.CheckFileVersion(filename);
				}
				catch (Exception)
				{
				}
				// A file without a readable version that comes from a central unit is read
				// directly from the work folder with IniReader. Its system type comes from the
				// current table's first central unit.
				if (v == null & fromCentral)
				{
					TDSSystem = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values[0].Type;
					IniReader ini = new IniReader(WorkFolderService.WorkFolderPath);
					ini.IRDB_Duplicates_Read += new IRDB_Duplicates_Read_Handler(File_IRDB_Duplicates_Read);
					ini.OLED_Duplicates_Read += new OLED_Duplicates_Read_Handler(File_OLED_Duplicates_Read);
					ini.GUI_Button_V1_Read += new GUI_Button_V1_Read_Handler(nbtl_GUI_Button_V1_Read);
					ini.GUI_Duplicate_Image_Read += new be.cyladex.guitable.guitable.GUI_Duplicate_Image_Read_Handler(nbtl_GUI_Duplicate_Image_Read);
					DoipTable table = ini.ReadFiles(false, WorkspaceContext.Current.DoipTableManager.CoolingSystemTypeService, WorkspaceContext.Current.DoipTableManager.HeatingSystemTypeService);
					if (table == null) MessageBox.Show(RsmText.GetString("CouldNotReceive"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
					return table;
				}
				if (v == null) return null;
				// Two version forms are accepted: a single marker L, K or P, which needs
				// confirmation and sets mOldFile, or four numbers. Anything else is rejected with
				// msbText7.
				if ((v.Length == 1 && (v[0] == 'L' || v[0] == 'K' || v[0] == 'P')) || v.Length == 4)
				{
					if (v.Length == 1)
					{
						if (MessageBox.Show(RsmText.GetString("msbText5"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
						{
							return null;
						}
						mOldFile = true;
					}
					else
					{
						ProsoftClass.Version = v;
						int ProsoftFileMinorVersion = Int32.Parse(Application.ProductVersion.Split('.')[1]);
						if (v[1] < ProsoftFileMinorVersion)
						{
							if (MessageBox.Show(RsmText.GetString("msbText66").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
							{
								return null;
							}
							mOldFile = true;
						}
					}

					IniReader ini = new IniReader(WorkFolderService.WorkFolderPath);
					WorkspaceContext.Current.AddLogStream(ini.LogStream);
					DoipTable table = loader.readTables(filename, ini, WorkspaceContext.Current.DoipTableManager.CoolingSystemTypeService, WorkspaceContext.Current.DoipTableManager.HeatingSystemTypeService);
					WorkspaceContext.Current.WriteLog(new LogEntry(Origin.PROSOFT_323, "Open nbt", ToString(), "successfully parsed Nbt file", EventLogEntryType.Information));
					if (table != null)
					{
						if (table.clocks != null) table.RecalculateClocks();
						doip = table;
						// Replaces null entries with empty strings in the first 50 DTMF door and
						// talk slots.
						for (int i = 0; i < 50; i++)
						{
							if (doip.cameras.dtmfdoor[i] == null) doip.cameras.dtmfdoor[i] = "";
							if (doip.cameras.dtmftalk[i] == null) doip.cameras.dtmftalk[i] = "";
						}
						if (!mDuplicateGuiIcons.IsEmty())
							ShowDuplicateGuiIconsForm(false);
						// A freshly loaded table counts as saved. ForceSaveOnTransmit still makes
						// SaveCurrentConfiguration ask with msbText95 before transmitting.
						Saved = true;
						ForceSaveOnTransmit = true;
					}
					else
					{
						return null;
					}
					ini.Dispose();
				}
				else
				{
					MessageBox.Show(RsmText.GetString("msbText7"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					return null;
				}
				return doip;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
			finally
			{
				// The loader is disposed on every exit, including the early returns and the
				// exception path.
				loader.Dispose();
			}
			return null;
		}

		public void SetTitle(string title)
		{
			Text = title;
		}

		/// <summary>
		/// System 6 gives PICOS.nbt, 5 gives NANOS.nbt, and any other value sets TDSSystem to 3
		/// with MICROS.nbt. The connections are stopped and the workspace is cleaned before the new
		/// table is built.
		/// </summary>
		public void NewNBT(int system)
		{
			mConnector.StopAndClear(true);
			WorkspaceContext.Current.CleanWorkspace();
			ReadingFiles = true;
			mPassWord = "";
			WorkFolderService.ClearWorkFolder();
			SetTechGuiInvisible();
			Cursor = Cursors.WaitCursor;
			tsbProsoft_Click(this, new EventArgs());
			// DoEvents lets the wait cursor and the switched view repaint before the table is
			// built.
			Application.DoEvents();
			if (system == 6)
			{
				TDSSystem = 6;
				mFilename = "PICOS.nbt";
			}
			else if (system == 5)
			{
				TDSSystem = 5;
				mFilename = "NANOS.nbt";
			}
			else
			{
				TDSSystem = 3;
				mFilename = "MICROS.nbt";
			}
			WorkspaceContext.Current.ConnectionMode = ConnectionMode.Offline;
			WorkspaceContext.Current.DoipTableManager.DoipTable = new DoipTable(system);
			mOldFile = false;
			WorkspaceContext.Current.DoipTableManager.DoipTable.InitTabel();
			SetTimeSoftOptions();
			ReadingFiles = false;
			FillCentralUnits(-1);
			SetCentralUnitToolStrip();
			Text = Application.ProductName + " - " + mFilename;
			// Setting Saved to true also clears mNew in the setter, so mNew has to be set to true
			// after it. This makes the next Save go through Save As.
			Saved = true;
			ForceSaveOnTransmit = false;
			mNew = true;
			saveToolStripButton.Enabled = false;
			saveToolStripMenuItem.Enabled = false;
			Cursor = Cursors.Default;
		}

		private void mICROSToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ReadyToOpen()) NewNBT(3);
		}

		private void dOIPToolStripMenuItem_Click(object sender, EventArgs e)
		{
		    if (ReadyToOpen()) NewNBT(5);
		}

		private void PicosToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ReadyToOpen()) NewNBT(6);
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Yes saves, and a cancelled or failed Save As cancels the close through e. Cancel keeps
		/// the form open. Only when closing proceeds are the work folder, workspace, updater,
		/// tester thread and connections shut down.
		/// </summary>
		private void FormMain_FormClosing(object sender, CancelEventArgs e)
		{
			if (!Saved)
			{
				DialogResult res = MessageBox.Show(mFilename + "\n" + RsmText.GetString("msbText2"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				if (res == DialogResult.Yes)
				{
					saveToolStripMenuItem_Click(sender, e);
				}
				else if (res == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
			if (!e.Cancel)
			{
				try
				{
					Visible = false;
				}
				catch (Exception) { }
				try
				{
					// Errors are ignored, so a locked or missing work folder does not block
					// closing.
					Directory.Delete(WorkFolderService.WorkFolderPath, true);
				}
				catch (Exception) { }
				WorkspaceContext.Current.Close();
				if (mDevUpdater != null && mDevUpdater.IsAlive())
				{
					mDevUpdater.stop();
				}
				if (mITester != null && IntThread.IsAlive)
				{
					mITester.mStopRunning = true;
					IntThread.Interrupt();
					// Waits at most 3000 ms for the interrupted tester thread to end.
					IntThread.Join(3000);
				}
				if (mConnector != null)
				{
					mConnector.StopAndClear(false);
				}
			}
		}

		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string suffix = null;
			prosoft.Classes.TaggedEventArgs<string, string> tEvtArgs = e as prosoft.Classes.TaggedEventArgs<string, string>;
			// A TaggedEventArgs tagged "suffix" supplies a suffix for the proposed name. For
			// example, "house.nbt" with suffix "x" becomes "house_x.nbt".
			if (tEvtArgs != null && tEvtArgs.TagMetaData == "suffix")
				suffix = tEvtArgs.Tag;

			DlgSave.Filter = "PROSOFT " + RsmPro.GetString("files") + "(*.nbt)|*.nbt";
			DlgSave.FileName = mFilename;
			string newname = null;
			if (suffix != null)
			{
				newname = string.Format("{0}_{1}.nbt", DlgSave.FileName.Replace(".nbt", ""), suffix);
				DlgSave.FileName = newname;
			}
			DialogResult res = DlgSave.ShowDialog();
			if (res == DialogResult.OK)
			{
				//save nbt file
				string filename = DlgSave.FileName;
				if (!filename.EndsWith(".nbt")) filename += ".nbt";
				// mSaved is cleared so a success can be recognised afterwards, because SaveNBT
				// sets Saved only when the write succeeds. On failure the earlier value is
				// restored.
				bool wasSaved = mSaved;
				mSaved = false;
				SaveNBT(filename);
				if (!mSaved)
				{
					// A failed save during form closing cancels the close, as a cancelled Save As does.
					mSaved = wasSaved;
					if (e != null && e.GetType() == new FormClosingEventArgs(CloseReason.None, false).GetType()) ((CancelEventArgs)e).Cancel = true;
					return;
				}
				mFilename = filename;
				Text = Application.ProductName + " - " + mFilename;
				Saved = true;
				ForceSaveOnTransmit = false;
			}
			else if (res == DialogResult.Cancel)
			{
				// The runtime type of e is compared with FormClosingEventArgs, so only a close in
				// progress is cancelled when the dialog is dismissed.
				if (e != null && e.GetType() == new FormClosingEventArgs(CloseReason.None, false).GetType()) ((CancelEventArgs)e).Cancel = true;
			}
		}
		public void SaveCurrentConfiguration()
		{
			// Offers to save a copy whose name ends with today's date in yyyyMMdd form. msbText95
			// is asked when the file is saved but still marked for a save before transmitting.
			TaggedEventArgs<string, string> eventArgs = new TaggedEventArgs<string, string>(DateTime.Now.ToString("yyyyMMdd"), "suffix");
			string questionString = null;
			if (ForceSaveOnTransmit && Saved)
				questionString = RsmText.GetString("msbText95");
			else
				questionString = RsmText.GetString("msbText2");

			if (TTMessageBox.Show(questionString, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				saveAsToolStripMenuItem_Click(this, eventArgs);
		}
		public void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// New files, received files, files marked mHalfOldFile and old-format files (after
			// confirmation) go through Save As. Otherwise the table is overwritten at mFilename.
			if (mNew) saveAsToolStripMenuItem_Click(sender, e);
			else if (mOldFile)
			{
				if (TTMessageBox.Show(RsmText.GetString("msbText5"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK) saveAsToolStripMenuItem_Click(sender, e);
			}
			else if (mHalfOldFile) saveAsToolStripMenuItem_Click(sender, e);
			else if (mReceivedFile)
			{
				saveAsToolStripMenuItem_Click(sender, e);
			}
			else SaveNBT(mFilename);

		}

		/// <summary>
		/// Writes the table through IniWriter using the current password. On success, the old and
		/// received flags are cleared and Saved is set. A false result or an exception only shows a
		/// message and leaves Saved untouched, and Save As relies on that.
		/// </summary>
		private void SaveNBT(string filename)
		{
			Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			try
			{
				IniWriter ini = new IniWriter(WorkFolderService.WorkFolderPath);
				ini.mPwd = mPassWord;

				if (ini.WriteToDisk(filename, WorkspaceContext.Current.DoipTableManager))
				{
					mOldFile = false;
					mHalfOldFile = false;
					mReceivedFile = false;
					Saved = true;
					ForceSaveOnTransmit = false;
				}
				else
				{
					Cursor = Cursors.Default;
					Application.DoEvents();
					MessageBox.Show("Error writing nbt file", "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}
			catch (UnauthorizedAccessException)
			{
				Cursor = Cursors.Default;
				Application.DoEvents();
				MessageBox.Show(RsmText.GetString("msbText10"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			catch (Exception)
			{
				Cursor = Cursors.Default;
				Application.DoEvents();
				MessageBox.Show(RsmText.GetString("msbText11"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			Cursor = Cursors.Default;
			Application.DoEvents();
		}

		private void saveToolStripButton_Click(object sender, EventArgs e)
		{
			saveToolStripMenuItem_Click(sender, e);
		}

		public void AutoTransmitFileToCentralUnit()
		{
			// A communication form that is already open is reused to transmit. Otherwise a modal
			// one is shown, and mFrmSsh refers to it while it is open.
			if (mFrmSsh != null)
				mFrmSsh.TransmiteFile();
			else
			{
				SetTechGuiInvisible();
				mFrmSsh = new FormCom(WorkspaceContext.Current.DoipTableManager, this, true, true);
				try
				{
					mFrmSsh.ShowDialog(this);
				}
				catch (Exception) { }
				mFrmSsh = null;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Called from another thread, it re-posts itself with BeginInvoke, so the value is applied
		/// later on the UI thread. A true value also clears ForceSaveOnTransmit.
		/// </summary>
		public void SetSaved(bool saved)
		{
			if (InvokeRequired)
			{
				SaveEventHandler sefh = new SaveEventHandler(SetSaved);
				BeginInvoke(sefh, new object[] { saved });
			}
			else
			{
				Saved = saved;
				//If Saved is true then the new file doesn't have to be saved
				//on next transmit
				if (saved) ForceSaveOnTransmit = false;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The setter keeps the save button and menu item in step, and true also clears mNew. When
		/// a change happens while the form lacks focus, the hierarchic list refresh is deferred
		/// through mUpdateList.
		/// </summary>
		public bool Saved
		{
			get
			{
				return mSaved;
			}
			private set
			{
				mSaved = value;
				if (mSaved)
				{
					saveToolStripButton.Enabled = false;
					saveToolStripMenuItem.Enabled = false;
					mNew = false;
					if (HList) FillHList();
				}
				else
				{
					saveToolStripMenuItem.Enabled = true;
					saveToolStripButton.Enabled = true;
					if (HList && this.Focused) FillHList();
					else if (HList) mUpdateList = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// After an information message and an optional save, the settings from the chosen zip are
		/// imported into the current table. The main form then closes.
		/// </summary>
		private void ImportLibrariestoolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(RsmText.GetString("msbText67"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
			if (!Saved)
			{
				DialogResult res = MessageBox.Show(mFilename + "\n" + RsmText.GetString("msbText2"), "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				if (res == DialogResult.Yes)
				{
					saveToolStripMenuItem_Click(sender, e);
				}
				else if (res == DialogResult.Cancel)
				{
					return;
				}
			}
			DlgOpen.Filter = "ZIP " + RsmPro.GetString("files") + "(*.zip)|*.zip";
			if (DlgOpen.ShowDialog() == DialogResult.OK)
			{
				IniReader ini = new IniReader(WorkFolderService.WorkFolderPath);
				ini.IRDB_Duplicates_Read += new IRDB_Duplicates_Read_Handler(File_IRDB_Duplicates_Read);
				ini.OLED_Duplicates_Read += new OLED_Duplicates_Read_Handler(File_OLED_Duplicates_Read);
				ini.ImportSettings(DlgOpen.FileName, WorkspaceContext.Current.DoipTableManager.DoipTable);
				Close();
			}
		}

		/// <summary>
		/// Exports the settings to a zip file, proposing a default name and appending .zip if the
		/// user left it out.
		/// </summary>
		private void ExportLibrariestoolStripMenuItem_Click(object sender, EventArgs e)
		{
			DlgSave.Filter = "ZIP " + RsmPro.GetString("files") + "(*.zip)|*.zip";
			DlgSave.FileName = "PROSOFT LIBRARY";
			DialogResult res = DlgSave.ShowDialog();
			if (res == DialogResult.OK)
			{
				string filename = DlgSave.FileName;
				if (!filename.EndsWith(".zip")) filename += ".zip";
				IniWriter ini = new IniWriter(WorkFolderService.WorkFolderPath);
				ini.ExportSettings(filename);
			}
		}
	}
}
