/*
 * Handles several FormMain tasks: resolving duplicates found while a file is read, resizing, Help
 * windows, switching between module views, and choosing a central unit. When a file is read,
 * duplicate IR serial types and OLED icons are merged into SerialLibrary and OLEDLibrary. Device
 * and button references in the current DoipTable are then updated to follow any renamed entries.
 * Each mode button handler runs the same sequence: it checks CanChangeMode, hides the technical
 * GUI, and marks its button as active. It then rebuilds the toolbars with SetToolBars and calls
 * every Set*Controls helper in a fixed order. Later helpers can override menu visibility set by
 * earlier ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.guitable.guitable;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.prosoft.forms
{
    public partial class FormMain : Form, INotifyPropertyChanged
    {
        /// <summary>
        /// Handles each duplicate serial type with its own dialog. Every brand and type in
        /// duplicates is expected to exist already in SerialLibrary under the same names, because
        /// they are looked up by indexer. Depending on the user's choices, the import is skipped,
        /// replaces the existing type, or is kept alongside it under a new name.
        /// </summary>
        private void File_IRDB_Duplicates_Read(SortedList<string, SerialBrand> duplicates, DoipTable doipTable)
        {
            foreach (SerialBrand brand in duplicates.Values)
            {
                foreach (SerialType type in brand.mTypes.Values)
                {
                    // The dialog receives the imported type, the library's current type with the
                    // same name, and the brand name.
                    avsoft.FormDuplicateSerialType FormDST = new avsoft.FormDuplicateSerialType(type, SerialLibrary.mSerialBrands[brand.mName].mTypes[type.mName], brand.mName);
                    FormDST.ShowDialog(this);
                    // If the user does not keep the file, nothing changes and the library keeps
                    // its existing type.
                    if (FormDST.getKeepFile())
                    {
                        // Keeping a copy means both the imported and the existing type stay in the
                        // library under different keys.
                        if (FormDST.getKeepCopy())
                        {
                            SerialType oldType = SerialLibrary.mSerialBrands[brand.mName].mTypes[type.mName];//Old File
                            // A type flagged mCyladex keeps its name, and the imported type is
                            // renamed instead. For any other type the existing entry is renamed to
                            // a backup and the import takes the original name.
                            if (oldType.mCyladex)
                            {
                                // Example: an imported "Remote" becomes "Remote User Version". The
                                // rename is applied to the imported object before any lookup, so
                                // it is added under its new name.
                                string name = type.mName + " User Version";
                                type.mName = name;
                                // If the user-version name already holds an entry equal to the
                                // import, nothing is added, and devices are re-pointed to that
                                // existing entry.
                                if (SerialLibrary.mSerialBrands[brand.mName].mTypes.ContainsKey(name))
                                {
                                    if (!SerialLibrary.mSerialBrands[brand.mName].mTypes[name].Equals(type))
                                    {
                                        // Numbering starts at 2. For example, if "Remote User
                                        // Version" and "Remote User Version 2" both hold different
                                        // types, the loop ends on "Remote User Version 3" and adds
                                        // the import there. The loop also stops on a name whose
                                        // entry equals the import, and then nothing is added.
                                        int counter = 2;
                                        type.mName = oldType.mName + " User Version " + counter;
                                        while (SerialLibrary.mSerialBrands[brand.mName].mTypes.ContainsKey(type.mName)
                                            && !SerialLibrary.mSerialBrands[brand.mName].mTypes[type.mName].Equals(type))
                                        {
                                            counter++;
                                            type.mName = oldType.mName + " User Version " + counter;
                                        }
                                        if (!SerialLibrary.mSerialBrands[brand.mName].mTypes.ContainsKey(type.mName))
                                        {
                                            SerialLibrary.mSerialBrands[brand.mName].mTypes.Add(type.mName, type);
                                        }
                                    }
                                }
                                else
                                {
                                    // No entry has the user-version name yet, so the import is
                                    // added under it directly.
                                    SerialLibrary.mSerialBrands[brand.mName].mTypes.Add(type.mName, type);
                                }

                                // Devices on AV interfaces that used the original type name now
                                // use the renamed import. The other branch reaches the same end
                                // state, because there the import takes over the original name. In
                                // both cases existing devices end up on the imported definition.
                                foreach (InputInterface inputInterface in WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values)
                                {
                                    if (inputInterface.IsAVSoftInterface())
                                    {
                                        // Interfaces without an IR table have no outputs to update
                                        // and are skipped.
                                        if(inputInterface.mIRtable != null)
                                        {
                                            foreach (be.cyladex.irtable.irtable.SerialOutput serialOutput in inputInterface.mIRtable.mOutputs)
                                            {
                                                foreach (TTSerialDevice device in serialOutput.mDevices)
                                                {
                                                    if (device.mBrand == brand.mName && device.mType == oldType.mName)
                                                        device.mType = type.mName;
                                                }
                                            }
                                        }
                                        
                                    }                            
                                }
                                                                                          
                            }
                            else
                            {
                                //Old File 
                                SerialLibrary.mSerialBrands[brand.mName].mTypes.Remove(type.mName);
                                // The original entry was removed just above, so the import can
                                // later be added under its original key without a duplicate-key
                                // error. The backup name uses the current culture's short date. If
                                // that name is taken, " (2)", " (3)" and so on are tried until one
                                // is free.
                                String backupTypeName = oldType.mName + " Back-up " + DateTime.Now.ToShortDateString();
                                if (SerialLibrary.mSerialBrands[brand.mName].mTypes.ContainsKey(backupTypeName))
                                {
                                    int counter = 2;
                                    while (SerialLibrary.mSerialBrands[brand.mName].mTypes.ContainsKey(backupTypeName + " (" + counter + ")"))
                                    {
                                        counter++;
                                    }
                                    backupTypeName = backupTypeName + " (" + counter + ")";
                                }
                                // The object is renamed before it is re-added, so its mName
                                // matches its new backup key.
                                oldType.mName = backupTypeName;
                                // oldType is the same object that was removed, so its contents are
                                // preserved under the backup name.
                                SerialLibrary.mSerialBrands[brand.mName].mTypes.Add(backupTypeName, oldType);

                                //New File
                                SerialLibrary.mSerialBrands[brand.mName].mTypes.Add(type.mName, type);
                            }

                        }
                        else //just keep new file
                        {
                            // Replaces the entry in place by key. Devices that refer to the type
                            // by name now resolve to the imported definition.
                            SerialLibrary.mSerialBrands[brand.mName].mTypes[type.mName] = type;
                        }
                    }
                }             
            }
        }
        /// <summary>
        /// Handles all duplicate OLED icons with a single dialog. KEEP_FILE overwrites the library
        /// entries and saves them. KEEP_BOTH adds the imports under suffixed names and re-points
        /// buttons. Any other result leaves the library untouched.
        /// </summary>
        private void File_OLED_Duplicates_Read(SortedList<string, OLEDIcon> duplicates, DoipTable doipTable)
        {
            FormReplaceOLEDIcons replaceIcons = new FormReplaceOLEDIcons(duplicates);
            replaceIcons.ShowDialog();
            if (replaceIcons.mResult == FormReplaceOLEDIcons.KEEP_FILE)
            {
                foreach (string icon_name in duplicates.Keys)
                {
                    OLEDIcon icon = duplicates[icon_name];
                    // Indexer assignment replaces the existing library icon under the same name.
                    OLEDLibrary.mOledIcons[icon_name] = icon;
                    icon.Save();
                }
            }
            else if (replaceIcons.mResult == FormReplaceOLEDIcons.KEEP_BOTH)
            {
                // Maps each original icon name to the name its imported copy received. The button
                // pass below uses it.
                SortedList<string, string> renamed = new SortedList<string, string>();
                foreach (string icon_name in duplicates.Keys)
                {
                    // The suffix starts at 1 for each icon. For example, if "Lamp_1" is already
                    // taken, an imported "Lamp" becomes "Lamp_2".
                    int copy = 1;
                    while (true)
                    {
                        string new_name = icon_name + "_" + copy;
                        if (!OLEDLibrary.mOledIcons.ContainsKey(new_name))
                        {
                            // The icon is renamed before it is added and saved, so its own name
                            // matches its new library key.
                            renamed.Add(icon_name, new_name);
                            OLEDIcon icon = duplicates[icon_name];
                            icon.mName = new_name;
                            OLEDLibrary.mOledIcons.Add(new_name, icon);
                            icon.Save();
                            break;
                        }
                        else
                        {
                            copy++;
                        }
                    }
                }
                // Every OLED button in the current workspace that referenced an original name is
                // switched to the renamed import. As a result, those buttons now show the imported
                // icon, while the older library icon keeps the original name.
                foreach (InputInterface inputInterface in WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values)
                {
                    if (inputInterface is AURUS_OLED_Interface)
                    {
                        if (((AURUS_OLED_Interface)inputInterface).mOledTable != null)
                        {
                            for (int i = 0; i < ((AURUS_OLED_Interface)inputInterface).mOledTable.mPages.Length; i++)
                            {
                                OLEDPage page = ((AURUS_OLED_Interface)inputInterface).mOledTable.mPages[i];
                                for (int k = 0; k < page.mButtons.Length; k++)
                                {
                                    // Null image names are skipped because SortedList.ContainsKey
                                    // throws on a null key.
                                    if (page.mButtons[k].mImageName != null)
                                        if (renamed.ContainsKey(page.mButtons[k].mImageName))
                                            page.mButtons[k].mImageName = renamed[page.mButtons[k].mImageName];
                                }
                            }
                        }
                        else
                        {
                            ((AURUS_OLED_Interface)inputInterface).mOledTable = new OLEDTable();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Called for each GUI button read from a file; it only checks the button's pop-up size for
        /// the given skin.
        /// </summary>
        private void nbtl_GUI_Button_V1_Read(int skin, GuiButton gb, DoipTable tabel)
        {
            CheckGuiButtonPopUpSize(skin, gb, tabel);
        }

        /// <summary>
        /// Records the duplicate image with its button in mDuplicateGuiIcons, which handles it
        /// later.
        /// </summary>
        private void nbtl_GUI_Duplicate_Image_Read(GuiButton gb, string dir, string name, bool motor, string ImageIcon)
        {
            mDuplicateGuiIcons.AddDuplicateImage(dir, name, motor, ImageIcon, gb);
        }

        #region ActiveListIst Events
        /// <summary>
        /// The hierarchical list is rebuilt only when it is shown and marked stale. The flag is
        /// cleared first, so each request causes one refresh. While HList is false, the flag stays
        /// set until the list is shown and the form is activated again.
        /// </summary>
        private void FormMain_Activated(object sender, System.EventArgs e)
        {
            if (HList)
            {
                if (mUpdateList)
                {
                    mUpdateList = false;
                    FillHList();
                }
            }
        }

        #endregion

        #region Resize code

        /// <summary>
        /// During a user drag in TimeSoft mode, mResizeBusy stays raised until ResizeEnd.
        /// </summary>
        private void FormMain_ResizeBegin(object sender, EventArgs e)
        {
            if (tsbTimesoft.Checked)
            {
                mResizeBusy = true;
            }
        }
        private void FormMain_ResizeEnd(object sender, EventArgs e)
        {
            if (tsbTimesoft.Checked)
            {
                mResizeBusy = false;

                // Called directly with null arguments, so the week layout is redone once after the
                // drag ends.
                tlpWeek_Resize(null, null);
            }
            if (tsbGuisoft.Checked)
            {
                RecalculateScrollbars();
            }
        }
        /// <summary>
        /// Maximizing or restoring the window does not raise ResizeBegin or ResizeEnd, so GuiSoft
        /// scrollbars are also recalculated here.
        /// </summary>
        private void FormMain_SizeChanged(object sender, System.EventArgs e)
        {
            if (tsbGuisoft.Checked)
            {
                RecalculateScrollbars();
            }
        }
        #endregion

        #region Menu clicks
        #region File
        /// <summary>
        /// The technical GUI is hidden before any modal dialog opens from the menus.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            FormPrint f = new FormPrint(this);
            f.ShowDialog();
        }
        #endregion
        #region Communication
        #endregion
        #region Help
        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetTechGuiInvisible();
            AboutBox f = new AboutBox();
            f.ShowDialog();
        }
        private void technicalHandbookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each documentation window runs on its own thread with its own message loop. This
            // keeps it independent of the main form's modal dialogs. As a background thread, it
            // does not keep the process alive after the main form exits.
            Thread t = new Thread(() =>
            {
                // Reads the document reference from the Docs resource set by key. The number
                // passed to FormDocumentation selects the kind of document shown.
                ResourceManager rm = new ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(resources.Resources.ProsoftNames).Assembly);
                FormDocumentation f = new FormDocumentation(2, rm.GetString("Tech_HBook"));
                Application.Run(f);
            });
            // WinForms controls require a single-threaded apartment, and the apartment state must
            // be set before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
        }
        private void dataSheetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(() =>
            {
                ResourceManager rm = new ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(resources.Resources.ProsoftNames).Assembly);
                FormDocumentation f = new FormDocumentation(1, rm.GetString("Data_Sheets"));
                Application.Run(f);
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
        }
        private void releaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(() =>
            {
                ResourceManager rm = new ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(resources.Resources.ProsoftNames).Assembly);
                FormDocumentation f = new FormDocumentation(3, rm.GetString("Release_Notes"));
                Application.Run(f);
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
        }
        private void releaseNotesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(() =>
            {
                // Unlike the other Help items, this one passes a file name directly instead of
                // reading it from resources.
                FormDocumentation f = new FormDocumentation(4, "Release notes.pdf");
                Application.Run(f);
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
        }
        #endregion
        #endregion

        #region SetControls
        /// <summary>
        /// Removes every strip from the toolbar container except tstGeneral and the strips
        /// belonging to the given mode, then adds those mode strips if they are missing. Mode
        /// strings are compared exactly. Any other string leaves the mode strips as they are, but
        /// the central-unit strip is still updated. Layout is suspended so the container lays out
        /// only once.
        /// </summary>
        private void SetToolBars(string mode)
        {
            SuspendLayout();
            if (mode.Equals("prosoft"))
            {
                // ToList copies the matching controls first, because removing from Controls while
                // enumerating it would throw.
                List<Control> a = flpModuleToolStripContainer.Controls.OfType<Control>().Where(x => x != tstGeneral && x != tstProsoft).ToList();
                foreach (Control control in a)
                    flpModuleToolStripContainer.Controls.Remove(control);
                // Set visible in case the strip was hidden earlier. It is re-added only if it was
                // removed.
                tstProsoft.Visible = true;

                if (!flpModuleToolStripContainer.Controls.OfType<Control>().Any(x => x == tstProsoft))
                    flpModuleToolStripContainer.Controls.Add(tstProsoft);
            }
            else if (mode.Equals("timesoft"))
            {
                List<Control> a = flpModuleToolStripContainer.Controls.OfType<Control>().Where(x => x != tstGeneral && x != tstTimesoft).ToList();
                foreach (Control control in a)
                    flpModuleToolStripContainer.Controls.Remove(control);
                tstTimesoft.Visible = true;

                if (!flpModuleToolStripContainer.Controls.OfType<Control>().Any(x => x == tstTimesoft))
                    flpModuleToolStripContainer.Controls.Add(tstTimesoft);
            }
            else if (mode.Equals("cardsoft"))
            {
                List<Control> a = flpModuleToolStripContainer.Controls.OfType<Control>().Where(x => x != tstGeneral && x != tstCardSoft).ToList();
                foreach (Control control in a)
                    flpModuleToolStripContainer.Controls.Remove(control);
                tstCardSoft.Visible = true;

                if (!flpModuleToolStripContainer.Controls.OfType<Control>().Any(x => x == tstCardSoft))
                    flpModuleToolStripContainer.Controls.Add(tstCardSoft);
            }
            else if (mode.Equals("guisoft"))
            {
                // GuiSoft keeps two strips: the main GuiSoft strip and the raster strip.
                List<Control> a = flpModuleToolStripContainer.Controls.OfType<Control>().Where(x => x != tstGeneral && x != tstGuisoft && x != tstGuiRaster).ToList();
                foreach (Control control in a)
                    flpModuleToolStripContainer.Controls.Remove(control);
                tstGuisoft.Visible = true;
                tstGuiRaster.Visible = true;

                if (!flpModuleToolStripContainer.Controls.OfType<Control>().Any(x => x == tstGuisoft))
                    flpModuleToolStripContainer.Controls.Add(tstGuisoft);
                if (!flpModuleToolStripContainer.Controls.OfType<Control>().Any(x => x == tstGuiRaster))
                    flpModuleToolStripContainer.Controls.Add(tstGuiRaster);
            }
            else if (mode.Equals("irsoft") || mode.Equals("dalisoft"))
            {
                // IR and DALI modes have no strip of their own, so only tstGeneral remains.
                List<Control> a = flpModuleToolStripContainer.Controls.OfType<Control>().Where(x => x != tstGeneral).ToList();
                foreach (Control control in a)
                    flpModuleToolStripContainer.Controls.Remove(control);
            }
            // Each filter above also removed tstCentralUnit, so if it is added back here it ends
            // up last in the flow.
            SetCentralUnitToolStrip();
            ResumeLayout();
        }

        /// <summary>
        /// Shows the central-unit strip only in the ProSoft, TimeSoft or AvSoft module, and only
        /// when the loaded table has more than one centrale. With one centrale, or with no table
        /// loaded, the strip is removed.
        /// </summary>
        private void SetCentralUnitToolStrip()
        {

            if ((GetActiveModule() == Modules.ProSoft || (GetActiveModule() == Modules.TimeSoft || GetActiveModule() == Modules.AvSoft)) && WorkspaceContext.Current.DoipTableManager != null && WorkspaceContext.Current.DoipTableManager.DoipTable != null && WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count > 1)
            {
                if (!flpModuleToolStripContainer.Controls.OfType<Control>().Any(x => x == tstCentralUnit))
                    flpModuleToolStripContainer.Controls.Add(tstCentralUnit);
            }
            else
                flpModuleToolStripContainer.Controls.Remove(tstCentralUnit);
        }

        private void tsbProsoft_Click(object sender, EventArgs e)
        {
            if (!CanChangeMode())
                return;
            SetTechGuiInvisible();
            ClearModeButtonsBackground();
            tsbProsoft.BackgroundImage = (Image)RsmPic.GetObject("ProsoftSuiteButtonOn");
            SetToolBars("prosoft");
            SetProSoftControls(true);
            SetTimeSoftControls(false);
            SetCardSoftControls(false);
            SetGuiSoftControls(false);
            SetAVSoftControls(false);
            SetDaliSoftControls(false);

            picLogo.BackgroundImage = null;
            picLogo.BackColor = Color.White;
            // The production and large-project menus appear in ProSoft mode only when
            // ClsGlb.AT_CYLADEX is set.
            if (ClsGlb.AT_CYLADEX)
            {
                productionToolStripMenuItem.Visible = true;
                hUGEPROJECTToolStripMenuItem.Visible = true;
            }
            else
            {
                productionToolStripMenuItem.Visible = false;
                hUGEPROJECTToolStripMenuItem.Visible = false;
            }
            ShowAndEnableTransmit(true, true);
            tsmCentralUnits.Visible = true;
        }

        /// <summary>
        /// Even when active is true, this hides the hierarchical list, its tree and the monitor
        /// entries, and clears HList. Entering any mode therefore starts with the list closed.
        /// </summary>
        private void SetProSoftControls(bool active)
        {
            tsbProsoft.Checked = active;
            editToolStripMenuItem.Visible = active;
            inputsOtherToolStripMenuItem.Visible = active;
            roomsToolStripMenuItem.Visible = active;

            outputsToolStripMenuItem.Visible = active;
            functionsToolStripMenuItem.Visible = active;
            technicalGUIToolStripMenuItem.Visible = active;
            picLogo.Visible = active;
            hierarchiclistToolStripMenuItem.Visible = active;
            LicensestoolStripMenuItem.Visible = active;
            iPCamerasToolStripMenuItem.Visible = active;
            usersToolStripMenuItem.Visible = active;
            HierarchicList.Checked = false;
            monitorToolStripMenuItem.Visible = false;
            tsbMonitor.Visible = false;
            trvList.Visible = false;
            HList = false;
        }

        private void SetTimeSoftControls(bool active)
        {
            tsbTimesoft.Checked = active;
            editClocksToolStripMenuItem.Visible = active;
            viewToolStripMenuItem.Visible = active;
            spcTimesoft.Visible = active;
            importClocksToolStripMenuItem.Visible = active;
        }

        /// <summary>
        /// The users menu is set visible regardless of active. Each mode handler calls this after
        /// SetProSoftControls, so the users menu ends up visible in every mode. The card edit and
        /// import menus are always hidden.
        /// </summary>
        private void SetCardSoftControls(bool active)
        {
            tsbCardsoft.Checked = active;
            usersToolStripMenuItem.Visible = true;
            editCardsToolStripMenuItem.Visible = false;
            pnlCardSoft.Visible = active;
            importCardsToolStripMenuItem.Visible = false;
        }
        private void SetGuiSoftControls(bool active)
        {
            tsbGuisoft.Checked = active;
            editGuiToolStripMenuItem1.Visible = active;
            spcGuisoft.Visible = active;
            importGUIImagesgifToolStripMenuItem.Visible = active;
            createGUIFilesforActiveGUIToolStripMenuItem.Visible = active;
        }
        /// <summary>
        /// The IRDB import menu is always hidden here. When the AV mode is left, the panel's
        /// controls are cleared.
        /// </summary>
        private void SetAVSoftControls(bool active)
        {
            tsbAVsoft.Checked = active;
            tsmEditIrdb.Visible = active;
            pnlAVsoft.Visible = active;
            importIrdbToolStripMenuItem.Visible = false;
            if (!active)
                pnlAVsoft.ClearControls();
        }
        /// <summary>
        /// The extra menu is hidden only while DALI mode is active.
        /// </summary>
        private void SetDaliSoftControls(bool active)
        {
            tsbDaliSoft.Checked = active;
            extraToolStripMenuItem.Visible = !active;
            ucDaliAddressing1.Visible = active;
        }

        /// <summary>
        /// Blocks mode changes while DALI addressing is inside a critical section. Each mode
        /// handler returns before changing anything when this is false.
        /// </summary>
        private bool CanChangeMode()
        {
            return !ucDaliAddressing1.IsExecutingCriticalSection;
        }

        /// <summary>
        /// Each mode handler clears all button images and then sets only its own, so exactly one
        /// button looks active.
        /// </summary>
        private void ClearModeButtonsBackground()
        {
            tsbProsoft.BackgroundImage = null;
            tsbTimesoft.BackgroundImage = null;
            tsbCardsoft.BackgroundImage = null;
            tsbGuisoft.BackgroundImage = null;
            tsbAVsoft.BackgroundImage = null;
            tsbDaliSoft.BackgroundImage = null;

        }
        #endregion

        #region Modules

        private void tsbTimesoft_Click(object sender, System.EventArgs e)
        {
            if (!CanChangeMode())
                return;
            SetTechGuiInvisible();
            ClearModeButtonsBackground();
            tsbTimesoft.BackgroundImage = (Image)RsmPic.GetObject("ProsoftSuiteButtonOn");
            SetToolBars("timesoft");
                      
            // The date is reset to today and the week recalculated before the TimeSoft controls
            // are shown.
            this.dateTimePicker1.Value = System.DateTime.Now.Date;
            WeekChanged();
            SetProSoftControls(false);
            SetTimeSoftControls(true);
            SetCardSoftControls(false);
            SetGuiSoftControls(false);
            SetAVSoftControls(false);
            SetDaliSoftControls(false);
            // mInitTimeSoft is raised only while SetTimeSoftOptions runs.
            mInitTimeSoft = true;
            Cursor = Cursors.WaitCursor;

            SetTimeSoftOptions();

            // Assumes a loaded DoipTable. Clocks are created only if missing, so existing clocks
            // are kept.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.clocks == null) WorkspaceContext.Current.DoipTableManager.DoipTable.clocks =
                    new SortedList<int, TTClockLine>();
            mInitTimeSoft = false;
            tsbAllClocks.Checked = true; // show all clocks
            SetViewMode(0);
            UpdateAll();
            Cursor = Cursors.Default;
            ShowAndEnableTransmit(true, true);
            tsmCentralUnits.Visible = true;
        }

        private void tsbCardsoft_Click(object sender, EventArgs e)
        {
            if (!CanChangeMode())
                return;
            SetTechGuiInvisible();
            ClearModeButtonsBackground();
            tsbCardsoft.BackgroundImage = (Image)RsmPic.GetObject("ProsoftSuiteButtonOn");
            SetToolBars("cardsoft");
            SetProSoftControls(false);
            SetTimeSoftControls(false);
            SetCardSoftControls(true);
            SetGuiSoftControls(false);
            SetAVSoftControls(false);
            SetDaliSoftControls(false);
            // Cards are initialised before a missing card list is created. The list is created
            // only if it is null.
            InitCardSoft();
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.cards == null)
                WorkspaceContext.Current.DoipTableManager.DoipTable.cards = new List<TTCard>();
            ShowAndEnableTransmit(true,true);
            tsmCentralUnits.Visible = true;
        }

        private void tsbGuisoft_Click(object sender, EventArgs e)
        {
            if (!CanChangeMode())
                return;
            SetTechGuiInvisible();
            // Blocks the UI thread until GuiThread finishes. The wait cursor is shown only if the
            // thread is still running.
            if (GuiThread.IsAlive) Cursor = Cursors.WaitCursor;
            GuiThread.Join();
            Cursor = Cursors.Default;

            bool showNew = false;
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.guis == null)
                WorkspaceContext.Current.DoipTableManager.DoipTable.guis = new SortedList<int, DoipGuiTable>();
            // With no GUIs defined, the user is asked whether to create one. Cancel leaves before
            // any mode state changes, although the technical GUI has already been hidden.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.guis.Count == 0)
            {
                DialogResult dr = MessageBox.Show(RsmText.GetString("msbText17"), "CYLADEX " +
                        RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.OK)
                    showNew = true;
                else
                    return;
            }
            if (showNew)
                NewGuitoolStripButton_Click(sender, e);
            // If GUI creation produced nothing, the mode is not switched.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.guis.Count == 0)
                return;

            ClearModeButtonsBackground();
            tsbGuisoft.BackgroundImage = (Image)RsmPic.GetObject("ProsoftSuiteButtonOn");
            SetToolBars("guisoft");
            SetProSoftControls(false);
            SetTimeSoftControls(false);
            SetCardSoftControls(false);
            SetGuiSoftControls(true);
            SetAVSoftControls(false);
            SetDaliSoftControls(false);
            iPCamerasToolStripMenuItem.Visible = true;
            LicensestoolStripMenuItem.Visible = true;
            InitGui();
            // This makes the communication menu and the Transmit button visible. The next line
            // hides the button again, so only the menu remains.
            ShowAndEnableTransmit(true,false);
            Transmit.Visible = false;
            tsmCentralUnits.Visible = false;
        }


        private void tsbIRsoft_Click(object sender, EventArgs e)
        {
            if (!CanChangeMode())
                return;
            SetTechGuiInvisible();
            ClearModeButtonsBackground();
            tsbAVsoft.BackgroundImage = (Image)RsmPic.GetObject("ProsoftSuiteButtonOn");
            SetToolBars("irsoft");
            SetProSoftControls(false);
            SetTimeSoftControls(false);
            SetCardSoftControls(false);
            SetGuiSoftControls(false);
            // Set after SetProSoftControls(false) has hidden it, so the edit menu stays visible in
            // IR mode.
            editToolStripMenuItem.Visible = true;
            SetAVSoftControls(true);
            SetDaliSoftControls(false);
            ShowAndEnableTransmit(true, false);
            // When called with a null sender from GotoAVSoft, activation is left to the caller,
            // which passes a specific interface. This avoids activating twice.
            if(sender != null) pnlAVsoft.ActivateIRsoft(null,GetTdsPortList());
            tsmCentralUnits.Visible = false;
        }

        private void tsbDaliSoft_Click(object sender, EventArgs e)
        {
            if (!CanChangeMode())
                return;
            SetTechGuiInvisible();
            ClearModeButtonsBackground();
            tsbDaliSoft.BackgroundImage = (Image)RsmPic.GetObject("ProsoftSuiteButtonOn");
            SetToolBars("dalisoft");
            SetProSoftControls(false);
            SetTimeSoftControls(false);
            SetCardSoftControls(false);
            SetGuiSoftControls(false);
            SetAVSoftControls(false);
            SetDaliSoftControls(true);
            // DALI mode hides the communication menu and the Transmit button completely.
            ShowAndEnableTransmit(false, false);
            tsmCentralUnits.Visible = false;
        }

        public SortedList<int, TdsPortWrapper> GetTdsPortList()
        {
            return mConnector.GetTdsPortList();
        }

        /// <summary>
        /// Switches to AV mode and opens the given interface in the AV panel, within one suspended
        /// layout pass.
        /// </summary>
        internal void GotoAVSoft(InputInterface mIInterface)
        {
            SuspendLayout();
            tsbIRsoft_Click(null, null);
            pnlAVsoft.ActivateIRsoft(mIInterface, GetTdsPortList());
            ResumeLayout();
        }
        #endregion
        
        #region ListCentralUnits Event

        /// <summary>
        /// Hides the menu and button only when both flags are false. Otherwise Transmit is always
        /// shown and enabled, and only the Receive entry follows showReceive.
        /// </summary>
        private void ShowAndEnableTransmit(bool showTransmit, bool showReceive)
        {
            if (!showTransmit && !showReceive)
            {
                communicationToolStripMenuItem1.Visible = false;
                Transmit.Visible = false;
            }
            else
            {
                communicationToolStripMenuItem1.Visible = true;
                transmitToolStripMenuItem.Visible = true;
                receiveToolStripMenuItem.Visible = showReceive;

                Transmit.Visible = true;
                transmitToolStripMenuItem.Enabled = true;
                Transmit.Enabled = true;
            }
        }

        private void ListCentralUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetTechGuiInvisible();
            if (this.ListCentralUnits.SelectedItem != null)
            {

                // CmbObject.Index is the position in Centrales, not the centrale's number. The
                // number then becomes the active centrale for FncSelector.
                int index = ((CmbObject)ListCentralUnits.SelectedItem).Index;
                ActiveCentrale = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[index];
                FncSelector.mCentrale = ActiveCentrale.Nr;
                FillThermostatViewMenu();
                // TimeSoft reloads its view for the new centrale. Otherwise the hierarchical list
                // is refilled if it is shown.
                if (tsbTimesoft.Checked)
                {
                    SetViewMode(0);
                }
                else if (HList)
                {
                    FillHList();
                }
            }
        }
        #endregion

        #region Technical GUI -- Diagnostic

        private void tsmCentralUnits_Click(object sender, EventArgs e)
        {
            SetTechGuiInvisible();
            // The previous centrale number is kept so FillCentralUnits can reselect it after the
            // hardware dialog changes the list.
            int lastLastCentraleNr = ActiveCentrale.Nr;
            FormHardware f = new FormHardware(this);
            f.ShowDialog();
            Cursor = Cursors.WaitCursor;
            // Processes pending messages so the wait cursor is drawn before the list is refilled.
            Application.DoEvents();
            FillCentralUnits(lastLastCentraleNr);
            SetCentralUnitToolStrip();
            // The workspace is marked unsaved after the dialog, whatever the user did in it.
            Saved = false;
            Cursor = Cursors.Default;
            Application.DoEvents();
        }

        #endregion

        #region new Diagnose options
        private void technicalGUIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggling is ignored while diagnostics are disabled.
            if (diagnosticIsDisabled) return;
            ChangeTechGuiVisible();
        }

        /// <summary>
        /// Only sets the checked state. The menu item and toolbar button are kept in step, and
        /// MonitorClosed clears both.
        /// </summary>
        private void tsbMonitor_Click(object sender, EventArgs e)
        {
            monitorToolStripMenuItem.Checked = true;
            tsbMonitor.Checked = true;
        }
        private void monitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbMonitor_Click(sender, e);
        }
        #endregion
        public void MonitorClosed()
        {
            tsbMonitor.Checked = false;
            monitorToolStripMenuItem.Checked = false;
        }

        private void tsmEditIrdb_Click(object sender, EventArgs e)
        {
            pnlAVsoft.tsmEditIrdb_Click();
        }

        private void importIrdbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pnlAVsoft.importIrdbToolStripMenuItem_Click();
        }

        /// <summary>
        /// Raised by the AV panel when its data changes, so the workspace counts as unsaved.
        /// </summary>
        private void pnlAVsoft_SaveNeeded()
        {
            Saved = false;
        }
    }
}
