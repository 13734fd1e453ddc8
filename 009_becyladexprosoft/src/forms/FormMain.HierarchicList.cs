/*
 * Builds a tree of one central unit's configuration from the tables in
 * WorkspaceContext.Current.DoipTableManager.DoipTable. FillHList appends a fixed series of
 * category nodes to the given TreeView: relays, dimmers, motors, fans, fan coils, sensors, curves,
 * CLC functions, audio zones, flags, regimes, input interfaces, e-mail and others. It hangs one
 * child node under each category for every matching entry. For most entries it passes the new
 * node, a numeric function code, the entry's number, a central unit and the shared notUsed and
 * noOutputs lists to ZoekFunctie. Because the same two lists go to every helper, results from all
 * categories collect in them. Relays, dimmers and motors are inserted in ascending number order,
 * while the other categories keep their source collection's order. Sensors, audio zones, input
 * interfaces and the three output kinds are filtered by cen; curves, CLC functions, flags,
 * regimes, messages and others are not.
 */
namespace be.cyladex.prosoft.forms
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;
    using System.Reactive.Concurrency;
    using System.Reactive;
    using System.Reactive.Threading.Tasks;
    using System.Reactive.Linq;
    using System.Drawing;
    using Newtonsoft.Json;
    using RestSharp;
    using System.Media;
    using System.Security.Cryptography;
    using System.Net.NetworkInformation;
    using Equin.ApplicationFramework;
    using prosoft;
    using System.Management;
    using be.cyladex.nbtfile.doip;
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtbase.constants;
    using be.cyladex.guitable.guitable;

    public partial class FormMain : System.Windows.Forms.Form, INotifyPropertyChanged
    {
        /// <summary>
        /// cen is compared with each entry's Address.CentralUnit or Centrale. Nodes are only
        /// appended to trView and nothing here clears it, so calling this twice on the same view
        /// adds a second full set of categories. Relay, dimmer, motor, curve, CLC, e-mail and other
        /// nodes get an int[] Tag of { function code, number }; sensor, audio, flag, regime and
        /// input nodes get no Tag here. notUsed is written directly only through AddToNotUsed;
        /// otherwise both lists are just passed on to the helpers.
        /// </summary>
        public void FillHList(int cen, TreeView trView, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            TreeNode relayList = new TreeNode(RsmText.GetString("LIST_REL"));
            trView.Nodes.Add(relayList);
            // Walks every output interface and skips those that belong to another central unit, so
            // only cen's relays are listed.
            foreach (OutputInterface relayInterface in WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces.Values)
            {
                if (relayInterface.Address.CentralUnit != cen)
                {
                    continue;
                }
                foreach (KeyValuePair<int, TTRelay> relayPair in relayInterface.mRelays)
                {
                    // Relay slots with an empty name get no node and are not passed to
                    // ZoekFunctie.
                    if (!relayPair.Value.Name.Equals(""))
                    {
                        // On interfaces whose Kind casts to 0xf9, only relays with Option set are
                        // skipped; that interface's other named relays are still listed.
                        if (((int)relayInterface.Kind == 0xf9) && relayPair.Value.Option)
                        {
                            continue;
                        }
                        // A special relay interface contributes no relays. The check sits inside
                        // the relay loop, so it runs once per named relay, with the same answer
                        // each time.
                        if (relayInterface.IsSpecialRelayInterface())
                        {
                            continue;
                        }
                        // The two true flags go to GetDisplayString unchanged; image indexes 0,0
                        // give relay nodes the first image in both normal and selected state.
                        TreeNode itm = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)relayPair.Value, true, true), 0, 0);
                        // The global relay number is the interface's start plus the relay's key
                        // within it, e.g. mRelStart 16 and key 3 give relay 19.
                        int relayNr = relayInterface.mRelStart + relayPair.Key;
                        // Element [1] of this tag is what the insertion scan below compares
                        // against, so every node this loop adds to relayList carries an int[] tag.
                        itm.Tag = new int[] { 1, relayNr };
                        bool inserted = false;
                        // Keeps relayList sorted by number even though interfaces are visited in
                        // dictionary order. The scan stops at the first sibling whose number is
                        // not smaller and inserts before it. With siblings 3, 7, 12 and relayNr 9
                        // it stops at index 2 and inserts between 7 and 12. With relayNr 15
                        // nothing stops it and the node is appended below. An equal number is
                        // placed before the existing one.
                        for (int i = 0; i < relayList.GetNodeCount(false); i++)
                        {
                            if ((((int[])relayList.Nodes[i].Tag)[1]) < relayNr)
                            {
                                continue;
                            }
                            inserted = true;
                            relayList.Nodes.Insert(i, itm);
                            break;
                        }
                        if (!inserted)
                        {
                            relayList.Nodes.Add(itm);
                        }
                        // Uses the overload that also takes the relay's icon and room. The central
                        // unit passed equals cen because of the filter above.
                        this.ZoekFunctie(1, relayNr, 0, ((TTScreenDevice)relayPair.Value).Icon, ((TTScreenDevice)relayPair.Value).Room, itm, relayInterface.Address.CentralUnit, notUsed, noOutputs);
                    }
                }
            }
            TreeNode dimmerList = new TreeNode(RsmText.GetString("LIST_DIM"));
            trView.Nodes.Add(dimmerList);
            foreach (OutputInterface dimmerInterface in WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces.Values)
            {
                // Interfaces without dimmers (count zero or negative) and interfaces of other
                // central units are skipped before mDimmers is read.
                if ((dimmerInterface.mDimCount <= 0) || (dimmerInterface.Address.CentralUnit != cen))
                {
                    continue;
                }
                foreach (KeyValuePair<int, TTDimmer> dimmerPair in dimmerInterface.mDimmers)
                {
                    if (dimmerPair.Value.Name.Equals(""))
                    {
                        continue;
                    }
                    TreeNode dimmerItem = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)dimmerPair.Value, true, true), 0, 0);
                    // Numbered like relays: mDimStart plus the key within the interface.
                    int dimmerNr = dimmerInterface.mDimStart + dimmerPair.Key;
                    dimmerItem.Tag = new int[] { 2, dimmerNr };
                    bool inserted = false;
                    // Same ordered insertion as for relays, comparing tag element [1], so the
                    // dimmer list ascends by dimmerNr.
                    for (int j = 0; j < dimmerList.GetNodeCount(false); j++)
                    {
                        if ((((int[])dimmerList.Nodes[j].Tag)[1]) < dimmerNr)
                        {
                            continue;
                        }
                        inserted = true;
                        dimmerList.Nodes.Insert(j, dimmerItem);
                        break;
                    }
                    if (!inserted)
                    {
                        dimmerList.Nodes.Add(dimmerItem);
                    }
                    // Function code 2 matches the first element of the dimmer node's tag.
                    this.ZoekFunctie(2, dimmerNr, 0, ((TTScreenDevice)dimmerPair.Value).Icon, ((TTScreenDevice)dimmerPair.Value).Room, dimmerItem, dimmerInterface.Address.CentralUnit, notUsed, noOutputs);
                }
            }
            TreeNode motorList = new TreeNode(RsmText.GetString("LIST_MOTOR"));
            trView.Nodes.Add(motorList);
            foreach (OutputInterface motorInterface in WorkspaceContext.Current.DoipTableManager.DoipTable.ointerfaces.Values)
            {
                // Interfaces with no motors or of another central unit are skipped.
                if ((motorInterface.mMotCount <= 0) || (motorInterface.Address.CentralUnit != cen))
                {
                    continue;
                }
                foreach (KeyValuePair<int, be.cyladex.nbtfile.doip.motors.TTMotor> motorPair in motorInterface.mMotors)
                {
                    if (!motorPair.Value.Name.Equals(""))
                    {
                        TreeNode motorItem = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)motorPair.Value, true, true), 0, 0);
                        // Numbered like relays and dimmers: mMotStart plus the key within the
                        // interface.
                        int motorNr = motorInterface.mMotStart + motorPair.Key;
                        motorItem.Tag = new int[] { 6, motorNr };
                        bool inserted = false;
                        // Same ordered insertion by tag element [1], keeping motors ascending by
                        // motorNr.
                        for (int k = 0; k < motorList.GetNodeCount(false); k++)
                        {
                            if ((((int[])motorList.Nodes[k].Tag)[1]) < motorNr)
                            {
                                continue;
                            }
                            inserted = true;
                            motorList.Nodes.Insert(k, motorItem);
                            break;
                        }
                        if (!inserted)
                        {
                            motorList.Nodes.Add(motorItem);
                        }
                        this.ZoekFunctie(6, motorNr, 0, ((TTScreenDevice)motorPair.Value).Icon, ((TTScreenDevice)motorPair.Value).Room, motorItem, motorInterface.Address.CentralUnit, notUsed, noOutputs);
                        // Runs after ZoekFunctie for the same motor and receives the same
                        // motorItem and lists.
                        this.AddSunAndWindNode(motorPair.Value, motorItem, notUsed, noOutputs);
                    }
                }
            }
            TreeNode fanList = new TreeNode(RsmText.GetString("LIST_FAN"));
            trView.Nodes.Add(fanList);
            // Fans are filled by the shared multi-speed helper under fanList.
            this.FillMultiSpeedFansHList<TTVentilation>(WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs, Functions.VENTCONTROL, cen, fanList, notUsed, noOutputs);

            TreeNode fanCoilList = new TreeNode(RsmText.GetString("LIST_FANCOIL"));
            trView.Nodes.Add(fanCoilList);
            // Fan coils are filled by the same helper, but into fanCoilList.
            this.FillMultiSpeedFansHList<TTFanCoil>(WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions, Functions.FANCOILCONTROL, cen, fanCoilList, notUsed, noOutputs);

            TreeNode sensorList = new TreeNode(RsmText.GetString("LIST_SENSOR"));
            trView.Nodes.Add(sensorList);
            // Walks the sensor list by position; Keys[m] and Values[m] address the same entry, and
            // the key is the sensor number passed on. Sensor nodes get no Tag and no sort step, so
            // they keep the collection's order; image index 2 is used.
            for (int m = 0; m < ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Count; m++)
            {
                if (((int)((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale) == cen)
                {
                    TreeNode itm = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]), true, true), 2, 2);
                    sensorList.Nodes.Add(itm);
                    // Eight ZoekFunctie calls follow for each sensor, with the same key and
                    // central unit and only the function code differing. They use the overload
                    // without icon and room.
                    this.ZoekFunctie(0x15, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(0x16, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(0x17, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(0x18, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(0x19, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(0x1a, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(20, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                    this.ZoekFunctie(0x41, ((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Keys[m], 0, itm, ((TTSensor)((TTSortedList<int, TTSensor>)WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors).Values[m]).Centrale, notUsed, noOutputs);
                }
            }
            TreeNode ctcList = new TreeNode(RsmText.GetString("LIST_CTC"));
            trView.Nodes.Add(ctcList);
            // Every daylight curve is visited regardless of cen. Its matching controlled dimmers
            // are those whose Fnc, Load and Centrale all equal one of the curve's function sets.
            // The curve itself gets no node; a dimmer that matches two curves appears twice in
            // ctcList. ToList materialises the matches before the nodes are built.
            foreach (KeyValuePair<int, TTDaylightSinusCurveFunction> curvs in (TTSortedList<int, TTDaylightSinusCurveFunction>)WorkspaceContext.Current.DoipTableManager.DoipTable.daylightCurves)
            {
                foreach (KeyValuePair<int, TTCDimmerBase> ctrlDimmer in WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers.Where(tw => curvs.Value.GetAllFunctionSets().Any(x => x.mFnc == tw.Value.Fnc && x.Load == tw.Value.Load && x.mCentrale == tw.Value.Centrale)).ToList())
                {
                    // The label is the short name for code 220 followed by the display string
                    // built from the dimmer's central unit, code 220 and Load. The tag stores the
                    // same code and Load.
                    TreeNode ctcItem = new TreeNode(GlbVar.FncShort[220] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((int)ctrlDimmer.Value.Centrale, 220, ctrlDimmer.Value.Load), 2, 2);
                    ctcItem.Tag = new int[] { 220, ctrlDimmer.Value.Load };
                    ctcList.Nodes.Add(ctcItem);
                }
            }
            TreeNode clcList = new TreeNode(RsmText.GetString("LIST_CLC"));
            trView.Nodes.Add(clcList);
            // Each CLC function gets a node tagged { 25, Load }, regardless of cen, with its
            // linked controlled dimmers and plain dimmers as children.
            foreach (KeyValuePair<int, TTCLCFunction> clc in (TTSortedList<int, TTCLCFunction>)WorkspaceContext.Current.DoipTableManager.DoipTable.clcFunctions)
            {
                var itm = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(clc.Value, true, true), 0, 0);
                itm.Tag = new int[] { 25, clc.Value.Load };
                clcList.Nodes.Add(itm);

                // Same three-field match on Fnc, Load and Centrale as for the curves, against this
                // CLC's function sets.
                foreach (KeyValuePair<int, TTCDimmerBase> ctrlDimmer in WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers.Where(tw => clc.Value.GetAllFunctionSets().Any(x => x.mFnc == tw.Value.Fnc && x.Load == tw.Value.Load && x.mCentrale == tw.Value.Centrale)).ToList())
                {
                    TreeNode ctrlDimmerNode = new TreeNode(GlbVar.FncShort[220] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((int)ctrlDimmer.Value.Centrale, 220, ctrlDimmer.Value.Load), 2, 2);
                    ctrlDimmerNode.Tag = new int[] { 220, ctrlDimmer.Value.Load };
                    itm.Nodes.Add(ctrlDimmerNode);
                }

                // Plain dimmers from GetDimmers(false) are matched the same way. Their tag number
                // is the dimmer's Load, not the start-plus-key number used in the dimmer list.
                foreach (TTDimmer dimmer in WorkspaceContext.Current.DoipTableManager.GetDimmers(false).Where(dimmer => clc.Value.GetAllFunctionSets().Any(x => x.mFnc == dimmer.Fnc && x.Load == dimmer.Load && x.mCentrale == dimmer.Centrale)).ToList())
                {
                    TreeNode dimmerNode = new TreeNode(GlbVar.FncShort[2] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((int)dimmer.Centrale, 2, dimmer.Load), 2, 2);
                    dimmerNode.Tag = new int[] { 2, dimmer.Load };
                    itm.Nodes.Add(dimmerNode);
                }

                // A CLC node with no children at this point is reported with code 26 and the CLC's
                // dictionary key, not its Load.
                if (itm.Nodes.Count == 0)
                    AddToNotUsed(26, clc.Key, notUsed);
            }
            TreeNode audioList = new TreeNode(RsmText.GetString("LIST_AUDIO"));
            trView.Nodes.Add(audioList);
            // Audio zones are filtered by their Centrale; zone nodes get no Tag.
            foreach (TTAudioZone zone in ((TTSortedList<int, TTAudioZone>)WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones).Values)
            {
                if (((int)zone.Centrale) != cen)
                {
                    continue;
                }
                TreeNode itm = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(zone, true, true), 0, 0);
                audioList.Nodes.Add(itm);
                // Twenty-four ZoekFunctie calls follow, all with the zone's Load as number and its
                // Centrale, differing only in function code.
                this.ZoekFunctie(0x20, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x21, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x22, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x24, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x25, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x26, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x27, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(40, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x29, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x2a, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x47, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x48, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x49, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(90, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x5b, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x5c, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x5d, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x5e, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x5f, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x60, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x61, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x2c, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x1f, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
                this.ZoekFunctie(0x42, (int)zone.Load, 0, itm, (int)zone.Centrale, notUsed, noOutputs);
            }
            TreeNode flagList = new TreeNode(RsmText.GetString("LIST_FLAG"));
            trView.Nodes.Add(flagList);
            // Every flag is listed regardless of cen. Central unit -1 is passed together with the
            // flag's key, icon and room.
            for (int n = 0; n < ((TTSortedList<int, TTFlag>)WorkspaceContext.Current.DoipTableManager.DoipTable.flags).Count; n++)
            {
                TreeNode itm = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)((TTFlag)((TTSortedList<int, TTFlag>)WorkspaceContext.Current.DoipTableManager.DoipTable.flags).Values[n]), true, true), 0, 0);
                flagList.Nodes.Add(itm);
                this.ZoekFunctie(15, ((TTSortedList<int, TTFlag>)WorkspaceContext.Current.DoipTableManager.DoipTable.flags).Keys[n], 0, ((TTFlag)((TTSortedList<int, TTFlag>)WorkspaceContext.Current.DoipTableManager.DoipTable.flags).Values[n]).Icon, ((TTFlag)((TTSortedList<int, TTFlag>)WorkspaceContext.Current.DoipTableManager.DoipTable.flags).Values[n]).Room, itm, -1, notUsed, noOutputs);
            }
            TreeNode regimeList = new TreeNode(RsmText.GetString("LIST_REGIMES"));
            trView.Nodes.Add(regimeList);
            // The six regimes 0 to 5 are fixed, not read from a table; each is labelled through
            // MakeString(14, regime, -1) and passed with code 14 and central unit -1.
            for (int regime = 0; regime < 6; regime++)
            {
                TreeNode itm = new TreeNode(GlbVar.FncShort[14] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(14, regime, -1), 0, 0);
                regimeList.Nodes.Add(itm);
                this.ZoekFunctie(14, regime, 0, itm, -1, notUsed, noOutputs);
            }
            TreeNode inputInterfaceList = new TreeNode(RsmText.GetString("BUZ_DISP"));
            trView.Nodes.Add(inputInterfaceList);
            // Only input interfaces of cen are listed. Codes 0x33 and 100 use the interface's key,
            // while code 0xd8 uses the number from its Address.GetHashCodeNC().
            for (int interfaceIndex = 0; interfaceIndex < WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Count; interfaceIndex++)
            {
                if (((InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values[interfaceIndex]).Address.CentralUnit == cen)
                {
                    TreeNode itm = new TreeNode(GlbVar.FncShort[100] + " " + ((InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values[interfaceIndex]).Name, 0, 0);
                    inputInterfaceList.Nodes.Add(itm);
                    this.ZoekFunctie(0x33, WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Keys[interfaceIndex], 0, itm, ((InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values[interfaceIndex]).Address.CentralUnit, notUsed, noOutputs);
                    this.ZoekFunctie(100, WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Keys[interfaceIndex], 0, itm, ((InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values[interfaceIndex]).Address.CentralUnit, notUsed, noOutputs);
                    this.ZoekFunctie(0xd8, ((InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values[interfaceIndex]).Address.GetHashCodeNC(), 0, itm, ((InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Values[interfaceIndex]).Address.CentralUnit, notUsed, noOutputs);
                }
            }
            // GUI tables whose TDS equals 0x3b01 go into the same input list without a cen filter.
            // They pass central unit 0 and use the GUI key for both codes 100 and 0xd8.
            foreach (KeyValuePair<int, DoipGuiTable> gui in WorkspaceContext.Current.DoipTableManager.DoipTable.guis)
            {
                if (gui.Value.TDS == 0x3b01)
                {
                    TreeNode itm = new TreeNode(GlbVar.FncShort[100] + " " + gui.Value.GetName(), 0, 0);
                    inputInterfaceList.Nodes.Add(itm);
                    this.ZoekFunctie(100, gui.Key, 0, itm, 0, notUsed, noOutputs);
                    this.ZoekFunctie(0xd8, gui.Key, 0, itm, 0, notUsed, noOutputs);
                }
            }
            // Called only after both loops, so interface and GUI nodes are handled together. The
            // relay, dimmer, motor, sensor, curve, CLC, audio, flag and regime lists get no such
            // call.
            this.RemoveEmptyNodes(inputInterfaceList);
            TreeNode emailList = new TreeNode(RsmText.GetString("Email"));
            trView.Nodes.Add(emailList);
            for (int messageIndex = 0; messageIndex < ((TTSortedList<int, TTMessage>)WorkspaceContext.Current.DoipTableManager.DoipTable.messages).Count; messageIndex++)
            {
                // Only messages whose mMessageType is 2 are listed; each is tagged { 0x36, key }
                // and passed with central unit -1.
                if (((TTMessage)((TTSortedList<int, TTMessage>)WorkspaceContext.Current.DoipTableManager.DoipTable.messages).Values[messageIndex]).mMessageType == 2)
                {
                    TreeNode itm = new TreeNode(GlbVar.FncShort[0x36] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(0x36, ((TTSortedList<int, TTMessage>)WorkspaceContext.Current.DoipTableManager.DoipTable.messages).Keys[messageIndex], -1), 2, 2);
                    itm.Tag = new int[] { 0x36, ((TTSortedList<int, TTMessage>)WorkspaceContext.Current.DoipTableManager.DoipTable.messages).Keys[messageIndex] };
                    emailList.Nodes.Add(itm);
                    this.ZoekFunctie(0x36, ((TTSortedList<int, TTMessage>)WorkspaceContext.Current.DoipTableManager.DoipTable.messages).Keys[messageIndex], 0, itm, -1, notUsed, noOutputs);
                }
            }
            this.RemoveEmptyNodes(emailList);
            TreeNode otherList = new TreeNode(RsmText.GetString("Others"));
            trView.Nodes.Add(otherList);
            // Audio sources come first in this list, then other devices. Both are read in full
            // without a cen filter, tagged { code, key } and passed with central unit -1.
            foreach (KeyValuePair<int, TTAudioSource> source in (TTSortedList<int, TTAudioSource>)WorkspaceContext.Current.DoipTableManager.DoipTable.Audsources)
            {
                TreeNode itm = new TreeNode(GlbVar.FncShort[0x77] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)source.Value), 2, 2);
                itm.Tag = new int[] { 0x77, source.Key };
                otherList.Nodes.Add(itm);
                this.ZoekFunctie(0x77, source.Key, 0, itm, -1, notUsed, noOutputs);
            }
            foreach (KeyValuePair<int, TTOtherDevice> device in (TTSortedList<int, TTOtherDevice>)WorkspaceContext.Current.DoipTableManager.DoipTable.otherdevices)
            {
                TreeNode itm = new TreeNode(GlbVar.FncShort[0x81] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((TTDevice)device.Value), 2, 2);
                itm.Tag = new int[] { 0x81, device.Key };
                otherList.Nodes.Add(itm);
                this.ZoekFunctie(0x81, device.Key, 0, itm, -1, notUsed, noOutputs);
            }
            // One call after both loops covers audio sources and other devices together.
            this.RemoveEmptyNodes(otherList);
        }
    }
}
