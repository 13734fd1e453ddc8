/*
 * Builds TreeView branches that show where a function, given as a function code, load and central,
 * is referenced: in the searchable device lists, user groups, motors, multi-speed fans, touch
 * screens and GUI tables. It also keeps two lookup lists keyed by function code, and both are
 * passed down every search call. noOutputs starts with every key from FillNoOutpustList, and each
 * search removes the keys it finds. notUsed collects the keys whose node ended up with no
 * children. Most nodes carry an int[] Tag holding a function code and a key, which
 * FunctionIsParent reads back. The file also prompts for the password on the UI thread and handles
 * disconnecting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using be.cyladex.communication;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.users;
using be.cyladex.prosoft.connections;

namespace be.cyladex.prosoft.forms
{
	public partial class FormMain : Form, INotifyPropertyChanged
	{
        // Zoek gevonden functies
        private void ZoekFunctieInISearchables(Functions searchableType, int fnc, int ld, int steps, TreeNode treenode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // The list is fetched for the searchable type passed in, but each match is recorded
            // under the device's own Fnc in noOutputs and the node text.
            TTDeviceList<int, TTDevice> devices = WorkspaceContext.Current.DoipTableManager.DoipTable.GetFunctionList((byte)searchableType);
            foreach (var ttd in devices)
            {
                // An exception for one device is caught below and the loop moves on to the next
                // device. For example, noOutputs may have no entry for ttd.Value.Fnc, and the
                // indexer then throws KeyNotFoundException.
                try
                {
                    if (ttd.Value.SearchDeviceInFunctionSets(cen, fnc, ld))
                    {
                        // The device was found, so it leaves noOutputs. Remove is a no-op when the
                        // key has already gone.
                        noOutputs[ttd.Value.Fnc].Remove(ttd.Key);

                        TreeNode tn = new TreeNode(GlbVar.FncShort[(int)ttd.Value.Fnc] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(ttd.Value), 2, 2);
                        // The Tag holds { type, key }, the same layout FunctionIsParent reads as
                        // [0] and [1].
                        tn.Tag = new int[] { (int)searchableType, ttd.Key };
                        treenode.Nodes.Add(tn);

                        // Non-screen devices pass icon 0 and room 0 to the search.
                        int icon = 0;
                        int room = 0;
                        if (ttd.Value is TTScreenDevice)
                        {
                            icon = ((TTScreenDevice)ttd.Value).Icon;
                            room = ((TTScreenDevice)ttd.Value).Room;
                        }

                        // The new node is the parent for the nested search. Central -1 is used
                        // elsewhere in this file as a wildcard that matches any central.
                        ZoekFunctie((int)searchableType, ttd.Key, steps, icon, room, tn, -1, notUsed, noOutputs);

                        //if son dode tak, op de ongebruikte geheugenlijst zetten
                        if (tn.Nodes.Count == 0) AddToNotUsed((int)searchableType, ttd.Key, notUsed);
                    }
                }
                catch (Exception e)
                {
                    // geen main screen, geen interface ==>no point
                }
            }
        }

        // Zoek gevonden functies in CarbDsDssfot
        private void ZoekFunctieInUsersAndGroups(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // Each matching user group becomes a leaf node with no Tag. It is not searched further
            // and does not touch notUsed or noOutputs.
            List<UserGroupBase> usergroups = WorkspaceContext.Current.DoipTableManager.DoipTable.users.SearchDeviceInFunctionSets(cen, fnc, ld);
            foreach (var usergroup in usergroups)
            {
                TreeNode newNode = new TreeNode("CARDSOFT: " + usergroup.Name, 2, 2);
                trnode.Nodes.Add(newNode);
            }
        }

        // Zoek gevonden functies
        private void ZoekFunctieInMotors(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            TTDeviceList<int, TTMotorFnc> motorFuncties = WorkspaceContext.Current.DoipTableManager.DoipTable.motorfncs;
            for (int i = 0; i < motorFuncties.Count; i++)
            {
                // Motor functions are walked by index so that Keys[i] and Values[i] stay paired.
                if (motorFuncties.Values[i].SearchDeviceInFunctionSets(cen, fnc, ld))
                {
                    // Motor functions are always filed under function code 6, matching the entry
                    // that FillNoOutpustList seeds from motorfncs.Keys.
                    noOutputs[6].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.motorfncs.Keys[i]);

                    TreeNode tn = new TreeNode(GlbVar.FncShort[6] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(6, motorFuncties.Keys[i], (int)motorFuncties.Values[i].Centrale), 2, 2);
                    tn.Tag = new int[] { 6, motorFuncties.Keys[i] };
                    trnode.Nodes.Add(tn);

                    // The key is masked to its low 16 bits before the search, and the motor's own
                    // Centrale is passed explicitly. For example, key 0x00020005 is searched as
                    // load 5. The Tag above keeps the full key.
                    ZoekFunctie(6, motorFuncties.Keys[i] & 0xffff, steps, motorFuncties.Values[i].Icon, motorFuncties.Values[i].Room, tn, (int)motorFuncties.Values[i].Centrale, notUsed, noOutputs);
                    // Sun and wind nodes are added before the empty-branch check below. A motor
                    // whose only children are these nodes is therefore not put on notUsed.
                    AddSunAndWindNode(motorFuncties.Values[i], tn, notUsed, noOutputs);

                    //if son dode tak, op de ongebruikte geheugenlijst zetten
                    if (tn.Nodes.Count == 0) AddToNotUsed(6, motorFuncties.Keys[i], notUsed);
                }
            }

            // Physical motors on output interfaces are only listed as leaf nodes. They get no Tag
            // and no bookkeeping.
            foreach (OutputInterface intface in WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces.Values)
            {
                foreach (TTMotor motor in intface.mMotors.Values)
                {
                    if (motor.SearchDeviceInFunctionSets(cen, fnc, ld))
                    {
                        TreeNode tn = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(motor, true, true), 2, 2);
                        trnode.Nodes.Add(tn);
                    }
                }
            }
        }


        // Zoek gevonden functies
        private void AddSunAndWindNode(TTMotorBase motor, TreeNode trnode, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // GetDevice returns null when no device sits at the sun function-set address, and then
            // no node is added.
            TTDevice sunFunction = WorkspaceContext.Current.DoipTableManager.DoipTable.GetDevice(motor.FunctionSetSun.GetTTAdres());
            if (sunFunction != null)
            {
                TreeNode tn = new TreeNode("SUN:  " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(sunFunction, true, true), 2, 2);
                // Unlike the other nodes, this Tag holds the device's Fnc and Load rather than a
                // list key.
                tn.Tag = new int[] { sunFunction.Fnc, sunFunction.Load };
                trnode.Nodes.Add(tn);
            }
            TTDevice windFunction = WorkspaceContext.Current.DoipTableManager.DoipTable.GetDevice(motor.FunctionSetWind.GetTTAdres());
            if (windFunction != null)
            {
                TreeNode tn = new TreeNode("WIND:  " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(windFunction, true, true), 2, 2);
                tn.Tag = new int[] { windFunction.Fnc, windFunction.Load };
                trnode.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// Dispatches on the device's runtime type so that screen devices also pass their Icon and
        /// Room. Devices of any other type use the overload without icon and room. A null device
        /// adds nothing.
        /// </summary>
        private void ZoekFunctie(TTDevice dev, int steps, TreeNode node, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            if (dev == null)
                return;
            // TTMultiRoomScreenDevice is tested first, so it takes its own branch even when it
            // would also pass the TTScreenDevice test.
            if (dev is TTMultiRoomScreenDevice)
                ZoekFunctie(dev.Fnc, dev.Load, steps, ((TTMultiRoomScreenDevice)dev).Icon, ((TTMultiRoomScreenDevice)dev).Room, node, dev.Centrale, notUsed, noOutputs);
            else if (dev is TTScreenDevice)
                ZoekFunctie(dev.Fnc, dev.Load, steps, ((TTScreenDevice)dev).Icon, ((TTScreenDevice)dev).Room, node, dev.Centrale, notUsed, noOutputs);
            else
                ZoekFunctie(dev.Fnc, dev.Load, steps, node, dev.Centrale, notUsed, noOutputs);
        }

        // Zoek gevonden functies
        private void SearchRelayInMultiSpeedFans<T>(TTDeviceList<int, T> fans, int ld, int steps, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
           where T : TTMultiSpeedFanBase
        {
            foreach (var f in fans)
            {
                // Only fans on the requested central are considered. Within a fan, a function set
                // matches on its Load alone.
                if (f.Value.Centrale == cen)
                {
                    // There is no break after a match, so a fan with several matching function
                    // sets adds one node for each of them.
                    foreach (TTFncSet fnc in f.Value.FunctionSetList.Values)
                    {
                        if (fnc.Load == ld)
                        {
                            // noOutputs must already hold an entry for the fan's Fnc, otherwise
                            // this indexer throws KeyNotFoundException.
                            noOutputs[f.Value.Fnc].Remove(f.Key);

                            TreeNode tn = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(f.Value, true, true), 2, 2);
                            tn.Tag = new int[] { f.Value.Fnc, f.Key };
                            trnode.Nodes.Add(tn);

                            // The nested search passes central -1, which is the wildcard.
                            ZoekFunctie(f.Value.Fnc, f.Key, steps, tn, -1, notUsed, noOutputs);

                            //if son dode tak, op de ongebruikte geheugenlijst zetten
                            if (tn.Nodes.Count == 0) AddToNotUsed(f.Value.Fnc, f.Key, notUsed);
                        }
                    }
                }
            }
        }

        // Zoek gevonden functies
        private void ZoekFunctieInTouchScreens(int fnc, int ld, int steps, int icon, List<int> rooms, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            foreach (InputInterface intface in WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values)
            {
                // This is an exact type comparison, so subclasses of AURUS_TFT_Interface are
                // skipped.
                if (intface.GetType() != typeof(AURUS_TFT_Interface))
                    continue;
                if (((AURUS_TFT_Interface)intface).GetScreenTable() == null)
                    continue;

                foreach (int room in rooms)
                {
                    // The break below stops after the first matching room, so each interface adds
                    // at most one node.
                    if (SearchInScreenTable(((AURUS_TFT_Interface)intface).GetScreenTable(), fnc, ld, cen, room))
                    {
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, intface.Address.GetHashCode(), intface.Address.CentralUnit), 1, 1);
                        trnode.Nodes.Add(tn);
                        break;
                    }
                }
            }
            // guis is created on the shared table when it is missing, so the loop below never
            // iterates null.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.guis == null)
                WorkspaceContext.Current.DoipTableManager.DoipTable.guis = new SortedList<int, DoipGuiTable>();

            foreach (DoipGuiTable guitable in WorkspaceContext.Current.DoipTableManager.DoipTable.guis.Values)
            {
                if (guitable.TDS == 15101 && guitable.AutoGenerated)
                {
                    foreach (int room in rooms)
                    {
                        if (SearchInScreenTable(guitable, fnc, ld, cen, room))
                        {
                            string strDesc = "GUI: " + guitable.GetName();
                            TreeNode tn = new TreeNode(strDesc, 2, 2);
                            tn.Tag = null;
                            trnode.Nodes.Add(tn);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (GuiPage guipage in guitable.mPages)
                    {
                        foreach (GuiButton guibutton in guipage.mItems)
                        {
                            // A cen of -1 matches a button on any central.
                            if (guibutton.mFncSet.mFnc == fnc && guibutton.mFncSet.Load == ld && (guibutton.mFncSet.mCentrale == cen || cen == -1))
                            {
                                string strDesc = "GUI: " + guitable.GetName() + ", PAGE: " + guipage.mName;
                                TreeNode tn = new TreeNode(strDesc, 2, 2);
                                tn.Tag = null;
                                trnode.Nodes.Add(tn);
                                // This break leaves only the button loop. A table can therefore
                                // add one node per page that has a matching button.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tak bijvoegen bij ongebruikte lijst
        /// </summary>
        public void AddToNotUsed(int fnc, int key, SortedList<int, List<int>> notUsed)
        {
            // The list for a function code is created on first use.
            if (!notUsed.ContainsKey(fnc))
                notUsed.Add(fnc, new List<int>());
            // Duplicate keys are ignored, so a function reached along several branches is listed
            // once.
            if (!notUsed[fnc].Contains(key)) notUsed[fnc].Add(key);
        }

        /// <summary>
        /// Groups the given loads under one category node for their function code and attaches it
        /// to nuNode. Codes without a case, such as 220 or 26, return without adding anything.
        /// </summary>
        private void AddFncToNotUsedNode(int fnc, List<int> loads, TreeNode nuNode, bool searchChilds)
        {
            TreeNode functionNode = null;
            switch (fnc)
            {
                // General moods are handled inline because each one's own Centrale is looked up
                // and used. Every other code goes through AddFncLdToNotUsedNode with central -1.
                case 10:
                    // zoek globale functies
                    functionNode = new TreeNode(RsmPS.GetString("IDS_GMD"));
                    foreach (int ld in loads)
                    {
                        TreeNode tn = new TreeNode(GlbVar.FncShort[fnc] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(fnc, ld, (int)((TTGeneralMood)WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods[ld]).Centrale));
                        tn.Tag = new int[] { fnc, ld };
                        functionNode.Nodes.Add(tn);

                        if (searchChilds)
                        {
                            // A fresh noOutputs and a fresh notUsed are built for each load. The
                            // child search therefore never changes the caller's lists, at the cost
                            // of refilling every key list once per load.
                            SortedList<int, List<int>> noOutputs = new SortedList<int, List<int>>();
                            FillNoOutpustList(noOutputs);
                            ZoekFunctie(fnc, ld, 0, tn, (int)((TTGeneralMood)WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods[ld]).Centrale, new SortedList<int, List<int>>(), noOutputs);
                        }
                    }

                    // This case adds its node itself and returns early, skipping the shared call
                    // at the end.
                    nuNode.Nodes.Add(functionNode);
                    return;

                case 9:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_TLM"));   // zoek tijdlijnen
                    break;
                case 118:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_STEP"));   // zoek stappen
                    break;
                case 8:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_LMD"));   // zoek lokale functies
                    break;
                case 217:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_RGB"));   // RGB dimmers
                    break;
                case 6:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_Motor"));   // Motoren
                    break;
                case 7:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_FanFnc"));   // FanFncs
                    break;
                case 19:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_VENTILATION"));   // Vent
                    break;
                case 22:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_FANCOIL"));   // Fancoil
                    break;
                case 60:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_Cond"));   // condities
                    break;
                case 4:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_IfElseFnc"));   // IfElses
                    break;
                case 3:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_ProcesFnc"));   // Procesfuncties
                    break;
                case 23:
                    functionNode = new TreeNode(RsmPS.GetString("Calculation"));   // Calculations
                    break;
                case 54:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_TpDisp"));   // TemperatuurDisplays
                    break;
                case 5:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_Timer"));
                    break; // zoek countdown
                case 12:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_Motion"));
                    break; // zoek motiondetectors
                case 11:
                    functionNode = new TreeNode(RsmPS.GetString("IDS_Trans"));
                    break; // zoek TRANSFUNCS
                default:
                    return;
            }

            // Children are filled in before the category node is attached to nuNode.
            AddFncLdToNotUsedNode(fnc, loads, functionNode, searchChilds);
            nuNode.Nodes.Add(functionNode);
        }

        /// <summary>
        /// Adds one Tagged node { fnc, ld } per load under fncNode. When searchChilds is set, it
        /// searches each node's children with central -1, starting at step 0.
        /// </summary>
        private void AddFncLdToNotUsedNode(int fnc, List<int> loads, TreeNode fncNode, bool searchChilds)
        {
            foreach (int ld in loads)
            {
                // Central -1 is passed here, whereas the general-mood case above uses each mood's
                // own Centrale.
                TreeNode tn = new TreeNode(GlbVar.FncShort[fnc] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(fnc, ld, -1));
                tn.Tag = new int[] { fnc, ld };
                fncNode.Nodes.Add(tn);

                if (searchChilds)
                {
                    // Isolated lists are built per load, as in the general-mood case.
                    SortedList<int, List<int>> noOutputs = new SortedList<int, List<int>>();
                    FillNoOutpustList(noOutputs);
                    ZoekFunctie(fnc, ld, 0, tn, -1, new SortedList<int, List<int>>(), noOutputs);
                }
            }
        }

        /// <summary>
        /// Seeds noOutputs with every key of each function table, and searches later remove the
        /// keys they find. Add throws ArgumentException on a key that already exists, so noOutputs
        /// must be empty on entry.
        /// </summary>
        private void FillNoOutpustList(SortedList<int, List<int>> noOutputs)
        {
            // zoek lokale functies
            noOutputs.Add(8, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods.Keys));
            // zoek tijdlijnen
            noOutputs.Add(9, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.timedlmoods.Keys));
            // zoek globale functies
            noOutputs.Add(10, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods.Keys));
            // zoek countdown
            noOutputs.Add(5, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.timedfncs.Keys));
            // zoek motiondetectors
            noOutputs.Add(12, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.motionDetectors.Keys));
            // zoek STEPS
            noOutputs.Add(118, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties.Keys));
            // zoek conditions
            noOutputs.Add(60, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.conditions.Keys));
            // zoek fanfuncties
            noOutputs.Add(7, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.fanfncs.Keys));
            // zoek IfElses
            noOutputs.Add(4, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.ifelsefncs.Keys));
            // zoek motors
            noOutputs.Add(6, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.motorfncs.Keys));
            // Zoek Procesfuncties
            noOutputs.Add(3, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.procesfncs.Keys));
            // Zoek Calculations
            noOutputs.Add(23, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.calculations.Keys));
            // Zoek TC dimmers
            noOutputs.Add(220, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers.Keys));
            // Zoek rgbDimmers
            noOutputs.Add(217, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers.Keys));
            // zoek transfuncties
            noOutputs.Add(11, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.transfncs.Keys));
            //zoek daglicht sinus curves
            noOutputs.Add(26, new List<int>(WorkspaceContext.Current.DoipTableManager.DoipTable.daylightCurves.Keys));
            // zoek vents
            FillNoOutputMultiSpeedFansList<TTVentilation>(Functions.Ventilation, noOutputs, WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs);
            // zoek fancts
            FillNoOutputMultiSpeedFansList<TTFanCoil>(Functions.FanTemperaturController, noOutputs, WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions);
        }

        /// <summary>
        /// Adds under the fan's function code only the keys for which GetInterfaceFromMultiSpeedFan
        /// returns null. The entry is added even when that list is empty.
        /// </summary>
        private void FillNoOutputMultiSpeedFansList<T>(Functions fnc, SortedList<int, List<int>> noOutputs, TTDeviceList<int, T> functions)
            where T : TTMultiSpeedFanBase
        {
            List<int> lds = new List<int>();
            foreach (var kvp in functions)
            {
                if (WorkspaceContext.Current.DoipTableManager.DoipTable.GetInterfaceFromMultiSpeedFan(kvp.Key, fnc) == null)
                    lds.Add(kvp.Key);
            }
            noOutputs.Add((int)fnc, lds);
        }

        private bool SearchInServus(NBTTABLE.Servus serv, int fnc, int ld, int cen, int iconNr, int room)
        {
            bool foundInServus = false;
            // Only the first room entry whose load equals room and whose fnc is 101 is examined,
            // because the break below runs whether or not an icon matched.
            for (int r = 0; r < serv.rooms.count; r++)
            {
                if (serv.rooms.load[r] == room && serv.rooms.fnc[r] == 101)
                {
                    // Bit 0 of the room's options must be clear before its icons are searched. For
                    // example, options 2 lets the search go on, while options 3 does not.
                    if ((serv.rooms.options[r] & 1) == 0)
                    {
                        // room is 1-based here: room 1 reads icons[iconNr, 0]. A room below 1
                        // would index out of range.
                        for (int i = 0; i < serv.icons[iconNr, room - 1].count; i++)
                        {
                            // A cen of -1 matches an icon on any central.
                            if (serv.icons[iconNr, room - 1].fnc[i] == fnc && serv.icons[iconNr, room - 1].load[i] == ld && (serv.icons[iconNr, room - 1].mCen[i] == cen || cen == -1))
                            {
                                // The first matching icon decides the result. It counts only when
                                // bit 0 of its own options is clear, and no later icon is tried.
                                if ((serv.icons[iconNr, room - 1].options[i] & 1) == 0)
                                {
                                    foundInServus = true;
                                }

                                break;
                            }
                        }
                    }
                    break;
                }
            }
            return foundInServus;
        }

        private bool SearchInScreenTable(IScreenTable screen, int fnc, int ld, int cen, List<int> rooms)
        {
            // Returns true at the first room that matches. An empty list gives false.
            foreach (int room in rooms)
                if (SearchInScreenTable(screen, fnc, ld, cen, room))
                    return true;
            return false;
        }

        private bool SearchInScreenTable(IScreenTable screen, int fnc, int ld, int cen, int room)
        {
            // A cen of 0 or below, including the -1 wildcard, is sent as central 0. For example,
            // cen -1 becomes 0 and cen 3 stays 3.
            byte centraleNr = 0;
            if (cen > 0)
                centraleNr = (byte)cen;
            // fnc is narrowed to byte and ld to short to build the TTAdres.
            return screen.GetItemVisibleOnRoom(new TTAdres(centraleNr, (byte)fnc, (short)ld), room);
        }

        /// <summary>
        /// Stores the password in mPassWord, the same field GetRoot sets after a confirmed dialog.
        /// </summary>
        internal void SetPasswordFromCentral(string pass)
        {
            mPassWord = pass;
        }

        /// <summary>
        /// i is the attempt count. 0 opens the dialog without a warning, 1 and 2 warn first, and 3
        /// shows the lockout message without opening a dialog. Values above 3 take the dialog
        /// branch.
        /// </summary>
        internal void GetRoot(IPassWordRequester ipass, int i)
        {
            // when calling from thread: prefer using invoke/beginvoke to open the form
            if (this.InvokeRequired)
            {
                CentraleConnectionIndexedEventHandler cceh = GetRoot;
                // BeginInvoke queues the call on the UI thread and returns at once. The caller is
                // not blocked, and the same method then runs again on the UI thread.
                this.BeginInvoke(cceh, ipass, i);
            }
            else
            {
                // uitloggen bij 3de poging (door wachtwoord fout)
                if (i == 3)
                {
                    // The reader waits out the minute itself before it gives up.
                    TTMessageBox.Show("Too many failed attempts, please wait one minute");
                }
                else
                {
                    if (i > 0) TTMessageBox.Show("Invalid password, please try again");
                    CredentialDialog dlg = new CredentialDialog();
                    DialogResult dr = dlg.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        // stuur credentials door
                        mPassWord = dlg.mHash;
                        // The hash is kept in mPassWord and handed to ipass before ipass is
                        // resumed.
                        ipass.SetPwd(dlg.mHash);
                        ipass.Resume(false);
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        // sluit verbinding
                        if (WorkspaceContext.Current.ConnectionMode == ConnectionMode.Offline)
                        {
                            // When offline, only the protected action is cancelled and ipass
                            // carries on. When online, the connector is stopped and cleared and
                            // the start screen is shown. Any other dialog result leaves ipass
                            // untouched.
                            ipass.CancelProtectedAction();
                            ipass.Resume(false);
                        }
                        else
                        {
                            mConnector.StopAndClear(true);
                            ShowStartScreen();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the connector's tool-strip listeners, rebuilds the tool strip and returns to the
        /// start screen. Unlike the online cancel path in GetRoot, it does not call StopAndClear.
        /// </summary>
        public void DisconnectFromWorkspace()
        {
            mConnector.StopToolstripListeners();
            BuildToolStrip();
            ShowStartScreen();
        }

        /// <summary>
        /// Only function codes 9 and 3 are checked; every other code returns false.
        /// </summary>
        private bool FunctionIsParent(TreeNode trnode, int fnc, int ld)
        {
            if (fnc != 9 && fnc != 3)
                return false;
            // The walk moves to the parent before comparing, so trnode's own Tag is never checked.
            // Nodes with a null Tag are skipped, and the loop stops once it reaches a level-0
            // node. For example, fnc 9 and ld 4 return true when any ancestor carries Tag { 9, 4
            // }.
            while (trnode.Level != 0)
            {
                trnode = trnode.Parent;
                if (trnode.Tag != null)
                {
                    // This cast relies on every Tag set in this file being either null or int[].
                    int[] glob = (int[])trnode.Tag;
                    if (glob[0] == fnc && glob[1] == ld)
                        return true;
                }
            }
            return false;
        }
	}
}
