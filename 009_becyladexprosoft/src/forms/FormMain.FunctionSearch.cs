/*
 * Traces one output address, given as function number, load and central, back to every item in the
 * current DoipTable that drives it, and grows a TreeView subtree of the results. Tables are
 * scanned in a fixed order. Each match becomes a child node whose Tag starts with its function
 * number, and most matches continue the search through ZoekFunctie or helper searches that receive
 * the incremented steps. The visit counter mZoekFuncties, the header mMainNodeText and the flags
 * mOverFlowError and mSearchError are form state shared by the whole search. The caller's
 * noOutputs and notUsed lists collect which functions drive something and which end with no
 * children.
 */
using System;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DATANET = be.cyladex.communication.doip.datanet;
using be.cyladex.prosoft.helpers;
using be.cyladex.prosoft.forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using COM = be.cyladex.communication.doip;
using be.cyladex.communication.doip;
using System.Runtime.CompilerServices;
using be.cyladex.prosoft.usercontrols;
using be.cyladex.nbtfile.doip;
using System.Reactive.Linq;
using be.cyladex.presence.model;
using System.Web;
using PRESENCE = be.cyladex.presence;
using be.cyladex.nbtfile.constants;
using be.cyladex.prosoft.forms.addresse.actieknop;
using be.cyladex.nbtfile.doip.motiondetector;
using be.cyladex.doipserver;
using be.cyladex.prosoft.interfaces;
using be.cyladex.prosoft.ee.eebase;


namespace be.cyladex.prosoft.forms
{
	public partial class FormMain : System.Windows.Forms.Form, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds the tree of everything that drives output (fnc, ld) on central cen, adding one
        /// child node per driver under trnode and recursing into each driver. A cen of -1 matches
        /// any central in the checks that test for it. noOutputs must hold a list for every
        /// function number it is indexed with below (10, 9, 118, 8, 217, 220, 7, 60, 4, 3, 12, 5,
        /// 11), or Remove throws.
        /// </summary>
        public void ZoekFunctieInFunctions(int fnc, int ld, int steps, int icon, int room, TreeNode trnode, int cen, SortedList<int, List<int>> notUsed, SortedList<int, List<int>> noOutputs)
        {
            // steps is 0 only on the root call. That call resets the visit counter and the header
            // text used in the depth warning, so trnode must have a Parent at that point.
            if (steps == 0)
            {
                // Without this reset, visit counts from an earlier search would carry over and
                // show up in the depth warning of this one.
                mZoekFuncties.Clear();
                // For example, a parent text of "Kitchen" and a node text of "Light 3" give the
                // header "Kitchen, Light 3". Deeper calls never change it.
                mMainNodeText = trnode.Parent.Text + ", " + trnode.Text;
            }

            // Combined key for the visit counter, for example fnc 2, ld 5 gives 2 * 65535 + 5 =
            // 131075. The third array element counts visits after the first, so a value above 0
            // means the function was reached again along some path.
            int c = fnc * 65535 + ld;
            // On the first visit the entry stores fnc, ld and a count of 0. Later visits with the
            // same pair only raise the count, so a pair reached three times ends with a count of
            // 2.
            if (!mZoekFuncties.ContainsKey(c))
                mZoekFuncties.Add((fnc * 65535 + ld), new int[] { fnc, ld, 0 });
            else
                mZoekFuncties[c][2]++;

            // Incremented before any recursion, so every child search runs one level deeper than
            // this call.
            steps++;

            // Past depth 20 the chain is treated as a probable reference loop: the flag is set and
            // the node is coloured red. Past depth 30 the search stops.
            if (steps > 20)
            {
                // This method only ever sets the flag and never clears it, so once set it stays
                // true for the rest of the search.
                mOverFlowError = true;

                // Worked example: the root call turns steps 0 into 1. A call handed 20 turns it
                // into 21 and colours its node red. A call handed 30 turns it into 31 and returns
                // here.
                if (steps > 30)
                {
                    // mSearchError alternates. A call past depth 30 while it is set clears it and
                    // returns silently. Otherwise it is set and the warning is shown once before
                    // returning.
                    if (mSearchError)
                    {
                        // This path returns without a message and without adding any child nodes
                        // to trnode.
                        mSearchError = false;
                        return;
                    }

                    // The flag is set before the message box opens. The next call past depth 30
                    // therefore takes the silent branch above.
                    mSearchError = true;

                    // The short names for the warning come from a fresh ShortNames instance, while
                    // node texts elsewhere use GlbVar.FncShort.
                    ShortNames sn = new ShortNames();
                    // The warning text starts with the root header and puts each looping function
                    // on its own line below it.
                    String t = mMainNodeText + "\n";
                    // Only functions visited more than once are listed, because those are the ones
                    // taking part in the loop.
                    for (int i = 0; i < mZoekFuncties.Count; i++)
                    {
                        // a[0] is the function number, a[1] the load and a[2] the number of repeat
                        // visits.
                        int[] a = mZoekFuncties.Values[i];
                        if (a[2] > 0)
                        {
                            // The cen of the current call is passed on, so every listed line uses
                            // this call's central and not the central of the function it
                            // describes.
                            t += WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(a[0], a[1], sn.FncShort[a[0]], cen);
                            t += "\n";
                        }
                    }

                    // The body holds two resource strings, then the header and the list of
                    // repeated functions, under an exclamation icon.
                    MessageBox.Show(RsmText.GetString("msbText1") + "\n" + RsmText.GetString("msbText23") + " \n\n" + t, "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    // Returning here leaves trnode without children, so callers that test
                    // Nodes.Count will treat the function as unused.
                    return;
                }
                else
                {
                    // A red node still gets children. The search goes on below it until depth 30
                    // is passed.
                    trnode.ForeColor = Color.Red;
                    trnode.EnsureVisible();
                }
            }

            // The global start and alarm functions share tag function 53. The second tag value, 0
            // or 1, tells them apart.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.outpStart.mFnc == fnc && WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.outpStart.Load == ld && (WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.outpStart.mCentrale == cen || cen == -1))
            {
                // Both the start node and the alarm node can be added if both global settings
                // point to the same output.
                TreeNode tb = new TreeNode(GlbVar.FncShort[53] + " " + RsmText.GetString("START_FNC"));
                // The global entries have no table key, so the second tag value only marks which
                // of the two it is.
                tb.Tag = new int[] { 53, 0 };
                trnode.Nodes.Add(tb);

            }
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.service.mAlarm.mFnc == fnc && WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.service.mAlarm.Load == ld && (WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.service.mAlarm.mCentrale == cen || cen == -1))
            {
                TreeNode tb = new TreeNode(GlbVar.FncShort[53] + " " + RsmText.GetString("ALARM_FNC"));
                tb.Tag = new int[] { 53, 1 };
                trnode.Nodes.Add(tb);
            }

            // Clock matches are leaf nodes. They are not searched further and do not change
            // noOutputs or notUsed.
            foreach (KeyValuePair<int, TTClockLine> clock in WorkspaceContext.Current.DoipTableManager.DoipTable.clocks)
            {
                // AddresEquals receives cen as given, including -1.
                if (clock.Value.mOutput.AddresEquals(cen, fnc, ld))
                {
                    // The two image indexes are the normal and the selected image of the node,
                    // both set to 4 for clocks.
                    TreeNode tc = new TreeNode(GlbVar.FncShort[69] + " " + clock.Value.MakeNodeText(WorkspaceContext.Current.DoipTableManager.DoipTable), 4, 4);
                    // The second tag value is the clock's dictionary key, so the node can be
                    // traced back to its entry in clocks.
                    tc.Tag = new int[] { 69, clock.Key };
                    trnode.Nodes.Add(tc);
                }
            }

            // Users and groups are searched by a separate method with the same arguments. Their
            // nodes therefore appear after the global and clock nodes, because child order follows
            // the order of these blocks.
            ZoekFunctieInUsersAndGroups(fnc, ld, steps, icon, room, trnode, cen, notUsed, noOutputs);

            // Sensors are scanned by index, so ts.Keys[i] and ts.Values[i] always refer to the
            // same sensor.
            TTDeviceList<int, TTSensor> ts = WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors;
            for (int i = 0; i < ts.Count; i++)
            {
                TTSensor b = ts.Values[i];

                // Temperature sensors use the two-slot rules below. Other sensors fall through to
                // the single-slot check, except humidity, general pulse, air quality and fill
                // level sensors, which are skipped.
                if (b.IsCyladexTemperatureSensor())
                {
                    // Matches are collected first and turned into child nodes only after both
                    // slots have been checked.
                    List<TreeNode> ar = new List<TreeNode>();

                    // Temperature sensors carry two function slots, 0 and 1. Both are checked, so
                    // one sensor can add two nodes.
                    for (int j = 0; j < 2; j++)
                    {
                        // Only output functions 1, 2, 8 and 15 can match a temperature sensor. Any
                        // other fnc adds nothing here.
                        switch (fnc)
                        {
                            // For output function 1, slot functions 1 and 2 match on the first
                            // load only, while 56 and 57 match on any of the three loads.
                            case 1:
                                // The slot function tells which of the slot's loads is compared
                                // with ld.
                                switch (b.GetFnc(j))
                                {
                                    case 1:
                                    case 2:
                                        // The sensor's own Centrale is compared with cen. Its slot
                                        // does not carry a separate central.
                                        if (b.GetLd1(j) == ld && (b.Centrale == cen || cen == -1))
                                            ar.Add(new TreeNode(GlbVar.FncShort[20] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(20, ts.Keys[i], ts.Values[i].Centrale), 2, 2));
                                        break;
                                    case 56:
                                    case 57:
                                        // A match on any of the three loads adds just one node per
                                        // slot, because the loads are joined with OR.
                                        if ((b.GetLd1(j) == ld || b.GetLd2(j) == ld || b.GetLd3(j) == ld) && (b.Centrale == cen || cen == -1))
                                            ar.Add(new TreeNode(GlbVar.FncShort[20] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(20, ts.Keys[i], ts.Values[i].Centrale), 2, 2));
                                        break;
                                }
                                break;
                            // For output function 2, only slot function 2 counts, and it is
                            // matched on the second load rather than the first.
                            case 2:
                                // Slot function 2 is compared against the second load here, while
                                // under output function 1 it was compared against the first.
                                if (b.GetFnc(j) == 2 && b.GetLd2(j) == ld && (b.Centrale == cen || cen == -1))
                                    ar.Add(new TreeNode(GlbVar.FncShort[20] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(20, ts.Keys[i], ts.Values[i].Centrale), 2, 2));
                                break;
                            case 8:
                            case 15:
                                // For functions 8 and 15 the slot function must equal the output
                                // function itself, and only the first load counts.
                                if (b.GetFnc(j) == fnc && b.GetLd1(j) == ld && (b.Centrale == cen || cen == -1))
                                    ar.Add(new TreeNode(GlbVar.FncShort[20] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(20, ts.Keys[i], ts.Values[i].Centrale), 2, 2));
                                break;
                        }
                    }

                    // Each matching slot gets its own node, and the search continues into
                    // functions 21 to 26 under the sensor's key and central.
                    foreach (TreeNode tl in ar)
                    {
                        // Every node in ar gets the same tag, so a sensor matching in both slots
                        // shows two identical children.
                        TreeNode tn = tl;
                        tn.Tag = new int[] { 20, ts.Keys[i] };
                        trnode.Nodes.Add(tn);

                        // These searches pass the sensor's key as load and its own central instead
                        // of -1. Their results hang under the sensor node in the order 21 to 26.
                        ZoekFunctie(21, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(22, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(23, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(24, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(25, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(26, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
					}
                }
                else if (b.GetSensType() != (int)SensType.HUMIDITY_SENSOR && b.GetSensType() != (int)SensType.GENERAL_PULSE && b.GetSensType() != (int)SensType.AIR_QUALITY_SENSOR && (b.GetSensType() != (int)SensType.FILLLEVEL_SENSOR))
                {
                    // Non-temperature sensors only look at slot 0 and at the first load, and the
                    // slot function must equal fnc.
                    if (b.GetFnc(0) == fnc && b.GetLd1(0) == ld && (b.Centrale == cen || cen == -1))
                    {
                        // Node text and tag are built just as for a temperature sensor match, so
                        // both kinds of sensor look alike in the tree.
                        TreeNode tn = new TreeNode(GlbVar.FncShort[20] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(20, ts.Keys[i], ts.Values[i].Centrale), 2, 2);
						tn.Tag = new int[] { 20, ts.Keys[i] };
						trnode.Nodes.Add(tn);
						ZoekFunctie(21, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(22, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(23, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(24, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(25, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
						ZoekFunctie(26, ts.Keys[i], steps, tn, ts.Values[i].Centrale, notUsed, noOutputs);
					}
				}
            }

            // General moods are matched by their level tables for relays and dimmers and by their
            // extended slots for everything else.
            TTDeviceList<int, TTGeneralMood> gm = WorkspaceContext.Current.DoipTableManager.DoipTable.generalmoods;
            for (int i = 0; i < gm.Count; i++)
            {
                // q records whether this mood addresses the output in any of the ways checked
                // below.
                bool q = false;

                // Relay and dimmer outputs are found through the mood's level for that load and
                // central. Any level other than the invalid marker means the mood sets this
                // output.
                if (fnc == 1)
                {
                    // GetRlvl returns an unsigned level, so the marker is cast to uint for the
                    // compare. The dimmer check below casts it to int instead.
                    if (gm.Values[i].GetRlvl(ld, cen) != (uint)TTGeneralMood.Levels.NotUsed)
                        q = true;
                }
                else if (fnc == 2)
                {
                    if (gm.Values[i].GetDlvl(ld, cen) != (int)TTGeneralMood.Levels.NotUsed)
                        q = true;
                }
                else
                {
                    // Other functions are found in the five extended slots, which are compared
                    // without the central.
                    for (int j = 0; j < 5; j++)
                        if (gm.Values[i].GetExtFncs(j).mFnc == fnc && gm.Values[i].GetExtFncs(j).Load == ld)
                        {
                            // The first matching extended slot is enough, so the loop stops there.
                            q = true;
                            break;
                        }
                }


                if (q)
                {
                    // A function found driving something is removed from the no-outputs list.
                    // Removing a key that is absent is harmless.
                    noOutputs[10].Remove(gm.Keys[i]);
                    // General moods are shown with their own central, unlike timed and local
                    // moods, whose MakeString call omits it.
                    TreeNode tn = new TreeNode(GlbVar.FncShort[10] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(10, gm.Keys[i], gm.Values[i].Centrale), 2, 2);
                    tn.Tag = new int[] { 10, gm.Keys[i] };
                    trnode.Nodes.Add(tn);
                    // This call passes the mood's Icon and Room and its own Centrale, where the
                    // local mood tables further down pass -1.
                    ZoekFunctie(10, gm.Keys[i], steps, gm.Values[i].Icon, gm.Values[i].Room, tn, gm.Values[i].Centrale, notUsed, noOutputs);
                    // If the recursion found nothing driving this function, it is recorded as
                    // unused.
                    if (tn.Nodes.Count == 0) AddToNotUsed(10, gm.Keys[i], notUsed);
                }
            }

            // Timed local moods have ten output slots. A mood matches as soon as one slot
            // addresses fnc, ld and cen.
            TTDeviceList<int, TTLocalMood> tm = WorkspaceContext.Current.DoipTableManager.DoipTable.timedlmoods;
            for (int i = 0; i < tm.Count; i++)
            {
                bool q = false;

                // With cen -1 the central of each slot is ignored, so any slot addressing fnc and
                // ld matches.
                for (int j = 0; j < 10; j++)
                {
                    // Controle om te kijken of de output activeert of de nodes printen
                    if (tm.Values[i].mOutput[j].mFnc == fnc && tm.Values[i].mOutput[j].Load == ld && (tm.Values[i].mOutput[j].mCentrale == cen || cen == -1))
                    {
                        q = true;
                        break;
                    }
                }

                if (q) //Print alle functies die gelinkt zijn met het outputknop
                {
                    // If this timed mood is already an ancestor of trnode, it is shown in orange
                    // without recursing. This keeps a mood that drives itself from expanding
                    // again.
                    if (!FunctionIsParent(trnode, 9, tm.Keys[i]))
                    {
                        // noOutputs is changed only when the mood is expanded. The orange branch
                        // below leaves noOutputs and notUsed untouched.
                        noOutputs[9].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.timedlmoods.Keys[i]);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[9] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(9, tm.Keys[i]), 2, 2);
                        tn.Tag = new int[] { 9, tm.Keys[i] };
                        // The node is attached before the deeper search runs, so FunctionIsParent
                        // checks made further down will find this mood as an ancestor.
                        trnode.Nodes.Add(tn);
                        // Searches below a mood pass cen -1, so the mood's own users match on any
                        // central.
                        ZoekFunctie(9, tm.Keys[i], steps, tm.Values[i].Icon, tm.Values[i].Room, tn, -1, notUsed, noOutputs); //centraal default -1
                        if (tn.Nodes.Count == 0) AddToNotUsed(9, tm.Keys[i], notUsed);
                    }
                    else
                    {
                        // The orange node has no children and marks a mood that is already on the
                        // path above trnode.
                        TreeNode tn = new TreeNode(GlbVar.FncShort[9] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(9, tm.Keys[i]), 2, 2);
                        tn.ForeColor = Color.Orange;
                        tn.Tag = new int[] { 9, tm.Keys[i] };
                        trnode.Nodes.Add(tn);
                    }
                }
            }

            // Step functions use the same ten-slot match as timed moods but have no ancestor
            // check, so a match is always expanded.
            TTDeviceList<int, TTLocalMood> sf = WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties;
            for (int i = 0; i < sf.Count; i++)
            {
                bool q = false;

                for (int j = 0; j < 10; j++)
                    if (sf.Values[i].mOutput[j].mFnc == fnc && sf.Values[i].mOutput[j].Load == ld && (sf.Values[i].mOutput[j].mCentrale == cen || cen == -1))
                    {
                        q = true;
                        break;
                    }

                if (q)
                {
                    noOutputs[118].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[118] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(118, sf.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 118, sf.Keys[i] };
                    trnode.Nodes.Add(tn);
                    // Icon and Room are read again from the table by index i, which is the same
                    // entry as sf.Values[i].
                    ZoekFunctie(118, sf.Keys[i], steps, WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties.Values[i].Icon, WorkspaceContext.Current.DoipTableManager.DoipTable.stepfuncties.Values[i].Room, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(118, sf.Keys[i], notUsed);
                }
            }

            // Local moods follow the same pattern as step functions: ten slots, no ancestor check,
            // and cen -1 for the deeper search.
            TTDeviceList<int, TTLocalMood> lm = WorkspaceContext.Current.DoipTableManager.DoipTable.localmoods;
            for (int i = 0; i < lm.Count; i++)
            {
                bool q = false;

                for (int j = 0; j < 10; j++)
                    if (lm.Values[i].mOutput[j].mFnc == fnc && lm.Values[i].mOutput[j].Load == ld && (lm.Values[i].mOutput[j].mCentrale == cen || cen == -1))
                    {
                        q = true;
                        break;
                    }

                if (q)
                {
                    // The key is removed from the list for function 8, which is also the function
                    // number used in this node's tag.
                    noOutputs[8].Remove(lm.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[8] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(8, lm.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 8, lm.Keys[i] };
                    trnode.Nodes.Add(tn);
                    ZoekFunctie(8, lm.Keys[i], steps, lm.Values[i].Icon, lm.Values[i].Room, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(8, lm.Keys[i], notUsed);
                }
            }

            // The whole dictionary is walked for every fnc, but matches are only looked for when
            // fnc is 2.
            TTDeviceList<int, TTRGBDimmerBase> rgbDimmers = WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers;
            foreach (KeyValuePair<int, TTRGBDimmerBase> kvp in rgbDimmers)
            {
                // Only dimmer outputs can be driven by an RGB dimmer function set.
                if (fnc == 2)
                {
                    bool q = false;

                    // Unlike the other tables, this match requires the exact central, so cen -1
                    // never matches here.
                    q = kvp.Value.GetAllFunctionSets().Any(x => x.mFnc == fnc && x.mCentrale == cen && x.Load == ld);

                    if (q)
                    {
                        noOutputs[217].Remove(kvp.Key);
                        // Text comes from GetDisplayString with the dimmer's Centrale and Load,
                        // not from MakeString with the key.
                        TreeNode tn = new TreeNode(GlbVar.FncShort[217] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((int)kvp.Value.Centrale, 217, (int)kvp.Value.Load), 2, 2);
                        tn.Tag = new int[] { 217, kvp.Key };
                        trnode.Nodes.Add(tn);
                        // The recursion uses the dimmer's Load, while the tag and the unused list
                        // use the dictionary key.
                        ZoekFunctie(217, (int)kvp.Value.Load, steps, kvp.Value.Icon, kvp.Value.Room, tn, -1, notUsed, noOutputs);
                        if (tn.Nodes.Count == 0) AddToNotUsed(217, kvp.Key, notUsed);
                    }
                }
            }

            // Tunable dimmers are searched just like RGB dimmers, only against their own table and
            // under function number 220.
            TTDeviceList<int, TTCDimmerBase> tcDimmers = WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers;
            foreach (KeyValuePair<int, TTCDimmerBase> kvp in tcDimmers)
            {
                if (fnc == 2)
                {
                    bool q = false;

                    q = kvp.Value.GetAllFunctionSets().Any(x => x.mFnc == fnc && x.mCentrale == cen && x.Load == ld);

                    if (q)
                    {
                        // The entry is removed from list 220 and the tag uses 220, while the
                        // display text is built from the dimmer's central and load.
                        noOutputs[220].Remove(kvp.Key);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[220] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((int)kvp.Value.Centrale, 220, (int)kvp.Value.Load), 2, 2);
                        tn.Tag = new int[] { 220, kvp.Key };
                        trnode.Nodes.Add(tn);
                        ZoekFunctie(220, (int)kvp.Value.Load, steps, kvp.Value.Icon, kvp.Value.Room, tn, -1, notUsed, noOutputs);
                        if (tn.Nodes.Count == 0) AddToNotUsed(220, kvp.Key, notUsed);
                    }
                }
            }

            // CLC functions are checked for every fnc. Only a sensor lookup changes what is
            // searched for.
            TTDeviceList<int, TTCLCFunction> clcFunctions = WorkspaceContext.Current.DoipTableManager.DoipTable.clcFunctions;
            foreach (KeyValuePair<int, TTCLCFunction> kvp in clcFunctions)
            {
                bool q = false;
                // The casts are unchecked, so cen -1 becomes byte 255.
                byte centralToSearch = (byte)cen;
                // The same unchecked cast applies to ld. A load of 32768 would become -32768.
                short loadToSearch = (short)ld;

                //Om de censor te vinden op een CLC functie te vinden, moet je naar de de centrale en load van de sensor zoeken ipv deze van de CLC
                if (fnc == (int)Functions.SENSOR)
                {
                    // The indexer expects a sensor with key ld to exist.
                    var sensorDevice = WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors[ld];
                    // For a sensor search, both cen and ld are replaced with the sensor's stored
                    // central and load, so the cen passed in plays no part in this match.
                    centralToSearch = sensorDevice.Centrale;
                    loadToSearch = sensorDevice.Load;
                }

                // Any of the CLC function's sets may match. The lookup is done again for each CLC
                // entry because the variables are set inside the loop.
                q = kvp.Value.GetAllFunctionSets().Any(x => x.mFnc == fnc && x.mCentrale == centralToSearch && x.Load == loadToSearch);


                if (q)
                {
                    // CLC matches are shown under function 25 and are neither recursed into nor
                    // marked unused.
                    TreeNode tn = new TreeNode(GlbVar.FncShort[25] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString((int)kvp.Value.Centrale, 25, (int)kvp.Value.Load), 2, 2);
                    // The tag keeps the CLC dictionary key, although the text uses function number
                    // 25.
                    tn.Tag = new int[] { 25, kvp.Key };
                    trnode.Nodes.Add(tn);
                }
            }

            // Motors are searched by a separate method with the same arguments, after the CLC
            // block.
            ZoekFunctieInMotors(fnc, ld, steps, icon, room, trnode, cen, notUsed, noOutputs);

            // A fan function matches through its light output or its fan output. Either one is
            // enough.
            TTDeviceList<int, TTFanFnc> fanfncs = WorkspaceContext.Current.DoipTableManager.DoipTable.fanfncs;
            for (int i = 0; i < fanfncs.Count; i++)
            {
                if ((fanfncs.Values[i].mOutplight.mFnc == fnc && fanfncs.Values[i].mOutplight.Load == ld && (fanfncs.Values[i].mOutplight.mCentrale == cen || cen == -1))
                 || (fanfncs.Values[i].mOutpfan.mFnc == fnc && fanfncs.Values[i].mOutpfan.Load == ld && (fanfncs.Values[i].mOutpfan.mCentrale == cen || cen == -1)))
                {
                    // The fan function's key is removed from list 7 whichever of the two outputs
                    // matched.
                    noOutputs[7].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.fanfncs.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[7] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(7, fanfncs.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 7, fanfncs.Keys[i] };
                    trnode.Nodes.Add(tn);
                    // This overload takes no icon or room, and the central is -1.
                    ZoekFunctie(7, fanfncs.Keys[i], steps, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(7, fanfncs.Keys[i], notUsed);
                }
            }

            // Multi-speed fan and fan-coil tables are only searched for relay outputs.
            if (fnc == (int)Functions.RELAY)
            {
                // The same helper handles both tables. Each receives the current depth and both
                // result lists.
                this.SearchRelayInMultiSpeedFans(WorkspaceContext.Current.DoipTableManager.DoipTable.ventfncs, ld, steps, (TreeNode)trnode, cen, notUsed, noOutputs);
                this.SearchRelayInMultiSpeedFans(WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions, ld, steps, (TreeNode)trnode, cen, notUsed, noOutputs);
            }

            // A condition has five outputs, read with GetOutput(0) to GetOutput(4). Any one
            // matching is enough.
            TTDeviceList<int, TTCondition> conditions = WorkspaceContext.Current.DoipTableManager.DoipTable.conditions;
            for (int i = 0; i < conditions.Count; i++)
            {
                if ((conditions.Values[i].GetOutput(0).mFnc == fnc && conditions.Values[i].GetOutput(0).Load == ld && (conditions.Values[i].GetOutput(0).mCentrale == cen || cen == -1)) ||
                    (conditions.Values[i].GetOutput(1).mFnc == fnc && conditions.Values[i].GetOutput(1).Load == ld && (conditions.Values[i].GetOutput(1).mCentrale == cen || cen == -1)) ||
                    (conditions.Values[i].GetOutput(2).mFnc == fnc && conditions.Values[i].GetOutput(2).Load == ld && (conditions.Values[i].GetOutput(2).mCentrale == cen || cen == -1)) ||
                    (conditions.Values[i].GetOutput(3).mFnc == fnc && conditions.Values[i].GetOutput(3).Load == ld && (conditions.Values[i].GetOutput(3).mCentrale == cen || cen == -1)) ||
                    (conditions.Values[i].GetOutput(4).mFnc == fnc && conditions.Values[i].GetOutput(4).Load == ld && (conditions.Values[i].GetOutput(4).mCentrale == cen || cen == -1)))
                {
                    // The condition's key is removed from list 60 before its node is built.
                    noOutputs[60].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.conditions.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[60] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(60, conditions.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 60, conditions.Keys[i] };
                    trnode.Nodes.Add(tn);
                    ZoekFunctie(60, conditions.Keys[i], steps, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(60, conditions.Keys[i], notUsed);
                }
            }

            // If/else functions are found through their condition and their true and false
            // branches.
            TTDeviceList<int, TTIfElseFnc> ifelsefncs = WorkspaceContext.Current.DoipTableManager.DoipTable.ifelsefncs;
            for (int i = 0; i < ifelsefncs.Count; i++)
            {
                // An if/else function counts when the output is its condition or either of its
                // branches.
                if ((ifelsefncs.Values[i].mCondition.mFnc == fnc && ifelsefncs.Values[i].mCondition.Load == ld && (ifelsefncs.Values[i].mCondition.mCentrale == cen || cen == -1)) ||
                    (ifelsefncs.Values[i].mConfalse.mFnc == fnc && ifelsefncs.Values[i].mConfalse.Load == ld && (ifelsefncs.Values[i].mConfalse.mCentrale == cen || cen == -1)) ||
                    (ifelsefncs.Values[i].mContrue.mFnc == fnc && ifelsefncs.Values[i].mContrue.Load == ld && (ifelsefncs.Values[i].mContrue.mCentrale == cen || cen == -1)))
                {
                    // The if/else function's key is removed from list 4 before its node is built.
                    noOutputs[4].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.ifelsefncs.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[4] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(4, ifelsefncs.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 4, ifelsefncs.Keys[i] };
                    trnode.Nodes.Add(tn);
                    ZoekFunctie(4, ifelsefncs.Keys[i], steps, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(4, ifelsefncs.Keys[i], notUsed);
                }
            }

            // Items reachable through the searchable interface are handled by a helper, given
            // FUNC_CLOCK as the function to search.
            ZoekFunctieInISearchables(Functions.FUNC_CLOCK, fnc, ld, steps, (TreeNode)trnode, cen, notUsed, noOutputs);

            // A process function matches through its check address or its output address, and the
            // two cases are handled differently below.
            TTDeviceList<int, TTProcesFnc> procesfncs = WorkspaceContext.Current.DoipTableManager.DoipTable.procesfncs;
            for (int i = 0; i < procesfncs.Count; i++)
            {
                bool q1 = false;
                bool q2 = false;

                // Because of the else-if, q1 wins when both the check and the output match.
                if (procesfncs.Values[i].mChk.mFnc == fnc && procesfncs.Values[i].mChk.Load == ld && (procesfncs.Values[i].mChk.mCentrale == cen || cen == -1))
                    q1 = true;
                else if (procesfncs.Values[i].mOutp.mFnc == fnc && procesfncs.Values[i].mOutp.Load == ld && (procesfncs.Values[i].mOutp.mCentrale == cen || cen == -1))
                    q2 = true;

                // Both flags are false when neither address matches, and then nothing is added.
                if (q1 || q2)
                {
                    // A match on the check value always expands. A match on the output value only
                    // expands when this function is not already an ancestor; otherwise it is shown
                    // in orange without children.
                    if (q1 || !FunctionIsParent(trnode, 3, procesfncs.Keys[i])) //wanneer het de chk waarde is wordt de variabele q1 true en moeten alle functies gelinkt met die waarde zich printen zoals onder procesfnc. Wanneer het de out waarde is moet die alleen procesfnc vermelden op zijn positie
                    {
                        // List 3 is updated only on the expanding path. The orange path below
                        // leaves both lists as they are.
                        noOutputs[3].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.procesfncs.Keys[i]);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[3] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(3, procesfncs.Keys[i]), 2, 2);
                        tn.Tag = new int[] { 3, procesfncs.Keys[i] };
                        trnode.Nodes.Add(tn);
                        ZoekFunctie(3, procesfncs.Keys[i], steps, tn, -1, notUsed, noOutputs);
                        if (tn.Nodes.Count == 0) AddToNotUsed(3, procesfncs.Keys[i], notUsed);
                    }

                    else //het gaat hier dus om procesfnc out te printen op die positie
                    {
                        // Example: a process function whose output drives an output already
                        // searched above trnode ends here as an orange leaf.
                        TreeNode tn = new TreeNode(GlbVar.FncShort[3] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(3, procesfncs.Keys[i]), 2, 2);
                        tn.ForeColor = Color.Orange;
                        tn.Tag = new int[] { 3, procesfncs.Keys[i] };
                        trnode.Nodes.Add(tn);
                    }
                }
            }

            // The table is read for every call, but it is only used when fnc is 100.
            TTDeviceList<int, TTMessage> messages = WorkspaceContext.Current.DoipTableManager.DoipTable.messages;
            // Messages are only listed under a wall interface. The message must be visible on that
            // interface, and the interface or GUI must support messages.
            if (fnc == 100)
            {
                for (int i = 0; i < messages.Count; i++)
                {
                    // ContainsKey is tested before the indexer, so a message without an entry for
                    // this interface is skipped.
                    if (messages.Values[i].mInterfaces.ContainsKey(ld) && messages.Values[i].mInterfaces[ld].mVisible)
                    {
                        // An interface key may be found in InputInterfaces or in guis. Each
                        // dictionary is checked before it is indexed.
                        if ((WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.ContainsKey(ld) && WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[ld].IsMessageTP())
                         || (WorkspaceContext.Current.DoipTableManager.DoipTable.guis.ContainsKey(ld) && WorkspaceContext.Current.DoipTableManager.DoipTable.guis[ld].SupportsMessages()))
                        {
                            TreeNode tn = new TreeNode(GlbVar.FncShort[54] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(54, messages.Keys[i]), 2, 2);
                            tn.Tag = new int[] { 54, messages.Keys[i] };
                            trnode.Nodes.Add(tn);
                            // A message found this way is searched further under function 54 with
                            // cen -1.
                            ZoekFunctie(54, messages.Keys[i], steps, tn, -1, notUsed, noOutputs);
                            if (tn.Nodes.Count == 0) AddToNotUsed(54, messages.Keys[i], notUsed);
                        }
                    }
                }
            }

            // Timed functions have one output, which must address fnc, ld and cen.
            TTDeviceList<int, TTTimedFnc> timedfncs = WorkspaceContext.Current.DoipTableManager.DoipTable.timedfncs;
            for (int i = 0; i < timedfncs.Count; i++)
            {
                if ((timedfncs.Values[i].mOutput.mFnc == fnc && timedfncs.Values[i].mOutput.Load == ld && (timedfncs.Values[i].mOutput.mCentrale == cen || cen == -1)))
                {
                    // The timed function's key is removed from list 5 before its node is built.
                    noOutputs[5].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.timedfncs.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[5] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(5, timedfncs.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 5, timedfncs.Keys[i] };
                    trnode.Nodes.Add(tn);
                    ZoekFunctie(5, timedfncs.Keys[i], steps, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(5, timedfncs.Keys[i], notUsed);
                }
            }

            // A motion detector counts when its output, light condition or extra condition
            // addresses the current output.
            foreach (KeyValuePair<int, TTMotionDetector> kvp in WorkspaceContext.Current.DoipTableManager.DoipTable.motionDetectors)
            {
                if ((kvp.Value.Output.mFnc == fnc && kvp.Value.Output.Load == ld && (kvp.Value.Output.mCentrale == cen || cen == -1)) ||
                    (kvp.Value.LightCondition.mFnc == fnc && kvp.Value.LightCondition.Load == ld && (kvp.Value.LightCondition.mCentrale == cen || cen == -1)) ||
                    (kvp.Value.ExtraCondition.mFnc == fnc && kvp.Value.ExtraCondition.Load == ld && (kvp.Value.ExtraCondition.mCentrale == cen || cen == -1)))
                {
                    // The detector's dictionary key is removed from list 12, the function number
                    // also used in its tag and in the deeper search.
                    noOutputs[12].Remove(kvp.Key);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[12] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(12, kvp.Key), 2, 2);
                    tn.Tag = new int[] { 12, kvp.Key };
                    trnode.Nodes.Add(tn);
                    ZoekFunctie(12, kvp.Key, steps, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(12, kvp.Key, notUsed);
                }
            }

            // Transition functions are matched on their single output, as timed functions are.
            TTDeviceList<int, TTTransFnc> transfncs = WorkspaceContext.Current.DoipTableManager.DoipTable.transfncs;
            for (int i = 0; i < transfncs.Count; i++)
            {
                if ((transfncs.Values[i].mOutput.mFnc == fnc && transfncs.Values[i].mOutput.Load == ld && (transfncs.Values[i].mOutput.mCentrale == cen || cen == -1)))
                {
                    // The transition function's key is removed from list 11 before its node is
                    // built.
                    noOutputs[11].Remove(WorkspaceContext.Current.DoipTableManager.DoipTable.transfncs.Keys[i]);
                    TreeNode tn = new TreeNode(GlbVar.FncShort[11] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(11, transfncs.Keys[i]), 2, 2);
                    tn.Tag = new int[] { 11, transfncs.Keys[i] };
                    trnode.Nodes.Add(tn);
                    ZoekFunctie(11, transfncs.Keys[i], steps, tn, -1, notUsed, noOutputs);
                    if (tn.Nodes.Count == 0) AddToNotUsed(11, transfncs.Keys[i], notUsed);
                }
            }

            // Video door phones are matched with AddresEquals on their function set, as clocks
            // are.
            foreach (KeyValuePair<int, TTVideoDoorPhone> vvdp in WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones)
            {
                if (vvdp.Value.mFncSet.AddresEquals(cen, fnc, ld))
                {
                    // The display string is built from the whole phone object, not from a function
                    // number and key.
                    TreeNode tn = new TreeNode(WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(vvdp.Value, true, true), 2, 2);
                    // The tag holds the phone's own address function and number, not the
                    // dictionary key.
                    tn.Tag = new int[] { vvdp.Value.mAdres.mFnc, vvdp.Value.mAdres.mNr };
                    trnode.Nodes.Add(tn);
                    // The search continues at the current depth, so the visit counter and the
                    // warning header are kept below each video door phone.
                    ZoekFunctie(vvdp.Value.mAdres.mFnc, vvdp.Value.mAdres.mNr, steps, 12, vvdp.Value.Room, tn, vvdp.Value.mAdres.Centrale, notUsed, noOutputs);
                    // Unlike the tag, the entry added to notUsed uses the dictionary key together
                    // with the address function.
                    if (tn.Nodes.Count == 0)
                        AddToNotUsed(vvdp.Value.mAdres.mFnc, vvdp.Key, notUsed);
                }
            }

            // Input interfaces are scanned by index. The same index i is later passed to GetText.
            TTSortedList<int, InputInterface> iin = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces;
            for (int i = 0; i < iin.Count; i++)
            {
                // Interface buttons are leaves. Button matches are neither searched further nor
                // written to either list.
                InputInterface ib = iin.Values[i];
                // A button matches if any of its short, long, extra short or extra long function
                // sets addresses this output. Null button slots are skipped.
                for (int j = 0; j < ib.GetButtonCount(); j++)
                {
                    // A slot index can return null, so each button is checked before its function
                    // sets are read.
                    TTButton bb = ib.GetButtonAtIndex(j);
                    if (bb != null &&
                        ((bb.getSFncSet().mFnc == fnc && bb.getSFncSet().Load == ld && (bb.getSFncSet().mCentrale == cen || cen == -1)) ||
                        (bb.getLFncSet().mFnc == fnc && bb.getLFncSet().Load == ld && (bb.getLFncSet().mCentrale == cen || cen == -1)) ||
                        (bb.ExtraShort.mFnc == fnc && bb.ExtraShort.Load == ld && (bb.ExtraShort.mCentrale == cen || cen == -1)) ||
                        (bb.ExtraLong.mFnc == fnc && bb.ExtraLong.Load == ld && (bb.ExtraLong.mCentrale == cen || cen == -1))))
                    {
                        // GetText receives the interface index and the button index. Its result is
                        // appended to the node text.
                        String s = GetText(i, j);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, iin.Keys[i], iin.Values[i].Address.CentralUnit) + s, 1, 1);
                        // The tag carries the absolute input number, the interface start plus the
                        // button index, together with the central.
                        tn.Tag = new int[] { 100, ib.mInpStart + j, ib.Address.CentralUnit };
                        // Example: an interface with mInpStart 16 and a match on button 3 gets the
                        // tag 100, 19 and its central.
                        trnode.Nodes.Add(tn);
                    }
                }

                // For sensor zones (20), audio zones (31) and RGB zones (217), the second argument
                // of GetText selects the suffix text. Zone-level nodes are tagged with key * 8,
                // while the node for an interface's sensor list gets no tag.
                if (fnc == 20)
                {
                    // The interface's own sensor list is checked by key. This node has no tag.
                    if (ib.Sensors.ContainsKey(ld))
                    {
                        String s = GetText(i, 254);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, iin.Keys[i], iin.Values[i].Address.CentralUnit) + s, 1, 1);
                        trnode.Nodes.Add(tn);
                    }

                    if (iin.Values[i].mSensorzone == ld)
                    {
                        String s = GetText(i, 253);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, iin.Keys[i], iin.Values[i].Address.CentralUnit) + s, 1, 1);
                        // For example, an interface key of 5 is tagged as 40.
                        tn.Tag = new int[] { 100, iin.Keys[i] * 8 };
                        trnode.Nodes.Add(tn);
                    }
                }

                // Audio zones follow the same two checks as sensor zones, with suffixes 254 and
                // 255.
                if (fnc == 31)
                {
                    if (ib.mAudZones.ContainsKey(ld))
                    {
                        String s = GetText(i, 254);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, iin.Keys[i], iin.Values[i].Address.CentralUnit) + s, 1, 1);
                        trnode.Nodes.Add(tn);
                    }

                    if (iin.Values[i].mAudiozone == ld)
                    {
                        String s = GetText(i, 255);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, iin.Keys[i], iin.Values[i].Address.CentralUnit) + s, 1, 1);
                        tn.Tag = new int[] { 100, iin.Keys[i] * 8 };
                        trnode.Nodes.Add(tn);
                    }
                }

                // RGB zones only have the zone check. Its node is also tagged with key * 8.
                if (fnc == 217)
                {
                    if (iin.Values[i].mRgbZone == ld)
                    {
                        String s = GetText(i, 252);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, iin.Keys[i], iin.Values[i].Address.CentralUnit) + s, 1, 1);
                        tn.Tag = new int[] { 100, iin.Keys[i] * 8 };
                        trnode.Nodes.Add(tn);
                    }
                }
            }

            // Rooms have one audio zone and five sensor zones. A room whose sensor zone equals ld
            // in several slots adds one node per slot.
            if (fnc == 20 || fnc == 31)
            {
                // Here i indexes rooms, and that room index is what GetText receives.
                for (int i = 0; i < WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Count; i++)
                {
                    // A room has one audio zone, so at most one audio node is added per room.
                    if (fnc == 31 && WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Values[i].GetAudioZone() == ld)
                    {
                        String s = GetText(i, 255);
                        TreeNode tn = new TreeNode(GlbVar.FncShort[101] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(101, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Keys[i]) + s, 1, 1);
                        // Room nodes are tagged with function 101 and the room key, without any
                        // multiplication.
                        tn.Tag = new int[] { 101, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Keys[i] };
                        trnode.Nodes.Add(tn);
                    }

                    if (fnc == 20)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            // The sensor zone is read through GetSensorZone(j) for j from 0 to 4.
                            if (WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Values[i].GetSensorZone(j) == ld)
                            {
                                String s = GetText(i, 253);
                                TreeNode tn = new TreeNode(GlbVar.FncShort[101] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(101, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Keys[i]) + s, 1, 1);
                                tn.Tag = new int[] { 101, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Keys[i] };
                                trnode.Nodes.Add(tn);
                            }
                        }
                    }
                }
            }

            // The servus key is also used to index InputInterfaces, so an interface with that key
            // has to exist whenever a node is added.
            foreach (KeyValuePair<int, NBTTABLE.Servus> svs in WorkspaceContext.Current.DoipTableManager.DoipTable.servussen)
            {
                // Each servus entry can add at most one node, whichever case of the switch
                // applies.
                NBTTABLE.Servus s = svs.Value;

                switch (fnc)
                {
                    //Temp sensor
                    case 20:
                        {
                            // found becomes true after the first successful SearchInServus, and
                            // both loops then stop.
                            bool found = false;
                            for (int i = 0; i < WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Count; i++)
                            {
                                // The search stops at the first room whose sensor zone matches and
                                // whose servus entry for category 2 is found.
                                int[] a = WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Values[i].GetSensorZones();

                                for (int j = 0; j < a.Length; j++)
                                    if (a[j] == ld)
                                    {
                                        // Category 2 is searched under the key of the room whose
                                        // sensor zone matched.
                                        if (SearchInServus(s, fnc, ld, cen, 2, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Keys[i])) found = true;
                                        // This break only leaves the inner loop. The check after
                                        // it leaves the room loop.
                                        if (found) break;
                                    }

                                if (found) break;
                            }

                            if (found)
                            {
                                // The servus node has no tag, uses image 1 and shows the central
                                // of the interface that shares its key.
                                TreeNode newNode = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, svs.Key, WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[svs.Key].Address.CentralUnit), 1, 1);
                                trnode.Nodes.Add(newNode);
                            }
                        }
                        break;

                    //Audio
                    case 31:
                        {
                            // Audio uses category 7 and the first room whose audio zone equals ld.
                            bool found = false;
                            for (int i = 0; i < WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Count; i++)
                            {
                                if (WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Values[i].GetAudioZone() == ld)
                                {
                                    if (SearchInServus(s, fnc, ld, cen, 7, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms.Keys[i])) found = true;
                                    // Rooms are scanned in index order, so the search stops at the
                                    // first room that matches.
                                    if (found) break;
                                }
                            }

                            if (found)
                            {
                                TreeNode newNode = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, svs.Key, WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[svs.Key].Address.CentralUnit), 1, 1);
                                trnode.Nodes.Add(newNode);
                            }
                        }
                        break;

                    // For all other functions, the category is chosen from the icon passed in and
                    // searched under the room passed in.
                    default:
                        {
                            // The icon picks the servus category to search. Icons 8 and 6 share
                            // category 1. Any other icon leaves the switch and skips this servus.
                            if (icon != 0 && room != 0)
                            {
                                // Both icon and room must be nonzero. Otherwise the block is
                                // skipped and no servus search runs.
                                int id;

                                // Inside a switch case, the final break leaves the switch itself,
                                // so this servus gets no node.
                                if (icon == 2)
                                    id = 0;
                                else if (icon == 1)
                                    id = 4;
                                else if (icon == 7)
                                    id = 5;
                                else if (icon == 8)
                                    id = 1;
                                else if (icon == 6)
                                    id = 1;
                                else
                                    break;

                                // Example: icon 7 with room 3 leads to SearchInServus(s, fnc, ld,
                                // cen, 5, 3).
                                if (SearchInServus(s, fnc, ld, cen, id, room))
                                {
                                    TreeNode newNode = new TreeNode(GlbVar.FncShort[100] + " " + WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(100, svs.Key, WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[svs.Key].Address.CentralUnit), 1, 1);
                                    trnode.Nodes.Add(newNode);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
