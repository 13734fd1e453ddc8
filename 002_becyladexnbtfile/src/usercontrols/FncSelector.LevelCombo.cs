/*
 * Rebuilds the level combo of the function selector from the function set mFncset, the view and
 * the parent function, then selects the entry whose value matches the stored level. Early exits
 * handle the service layout, parent function 1000, a function set without a load, and the online
 * view. Otherwise a switch on mFncset.mFnc adds CmbObject, DudObject or CmbObjectIdT entries and
 * decides whether the combo is enabled; for colour functions it shows the colour button instead.
 * Device data comes from tabel and DoipTableManager, and for tunable white the method also writes
 * default data back into mFncset. The lvlbusy flag stops a nested call from rebuilding the combo
 * while a fill is in progress.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using be.cyladex.nbtbase.constants;
using System.Drawing;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.Extensions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.irtable.irtable;

namespace be.cyladex.nbtfile.usercontrols
{
    public partial class FncSelector : UserControl
    {
        /// <summary>
        /// Entry values are the level codes kept in the function set. Throughout, 255 goes with the
        /// ON texts and 0 with the OFF texts, while percentages, counts and raw readings use their
        /// own number. The value to preselect starts as mFncset.Lvl unless a branch below replaces
        /// it.
        /// </summary>
        public void fillcmbLvl(Views view)
        {
            // A call made while a fill is running returns at once. This way, changes the fill
            // itself makes to the combo, such as setting SelectedIndex, cannot start a second
            // rebuild of the same items.
            if (lvlbusy) return;

            lvlbusy = true;
            // Text and items are cleared before any branch runs. Even the early exits therefore
            // leave an empty combo instead of the entries of the previous function.
            cmbLevel.Text = string.Empty;
            cmbLevel.Items.Clear();
            // The service layout has no level. The combo and the colour controls are hidden and
            // the method ends here without adding items.
            if (LayOut == LAYOUT_SERVICE)
            {
                ColorVisible = false;
                cmbLevel.Visible = false;
                return;
            }
            // Colour controls start hidden. Only the colour peripheral and tunable white branches
            // below show them again.
            ColorVisible = false;
            // Parent function 1000 leaves the combo empty and disabled.
            if (mParentFnc == 1000)
            {
                cmbLevel.Enabled = false;
                lvlbusy = false;
                return;
            }

            // Without a load, the level combo, colour button and preview are all disabled, and the
            // combo is greyed with the Control colour.
            if (mFncset.Load == -1) //geen load = geen waarden...
            {
                cmbLevel.BackColor = SystemColors.Control;
                cmbLevel.Enabled = false;
                btnColor.Enabled = false;
                picColorPrev.Enabled = false;
                lvlbusy = false;
                return;
            }
            // The online view always shows one ON entry with value 255, selected and read-only,
            // whatever the function.
            if (view == Views.VIEW_ONLINE)
            {
                // Labels come from the RsmPSTxt resources, so the shown text follows the resource
                // culture while the value stays 255.
                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                cmbLevel.BackColor = SystemColors.Window;
                cmbLevel.SelectedIndex = 0;
                cmbLevel.Enabled = false;
                lvlbusy = false;
                return;
            }
            // Offline starts disabled. The branches below enable the combo again only where a
            // choice exists.
            if (view == Views.VIEW_OFFLINE) cmbLevel.Enabled = false;
            cmbLevel.Visible = true; //moet zichtbaar zijn!

            // Default value to preselect. The sensor branches may replace it with the result of
            // FillManualTargetLevel or with a value built from Lvl and mOpt.
            int index = mFncset.Lvl;
            // Each case fills the items and sets Enabled. The shared tail after the switch then
            // sets the background and the selection.
            switch (mFncset.mFnc)
            {
                // Function 0 offers no level.
                case 0:
                    cmbLevel.Enabled = false;
                    break;

                case 1://all = alle lichten
                case 4 //scenario
                    :
                case 9: //SHORTCUT
                    // Offline leaves these three functions empty and disabled. The toggle view
                    // labels the two entries with the toggle texts, and every other view uses
                    // plain ON and OFF.
                    if (view == Views.VIEW_OFFLINE) break;
                    if (view == Views.VIEW_TOGGLE)
                    {
                        // The toggle texts pair an on state with the off state of the toggle, both
                        // with the same values 255 and 0 as the plain labels.
                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                        cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                        cmbLevel.Enabled = true;
                    }
                    else
                    {
                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                        cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                        cmbLevel.Enabled = true;
                    }
                    break;

                // Case 2 lists dim levels as percentages.
                case 2:
                    var td = (TTDimmer) tabel.getBusOutput(2, mFncset.Load, mFncset.mCentrale);
                    // Lowest non-zero percentage listed. The loops add 100 down to this value and
                    // then a separate 0 entry, giving 101 entries when it is 1.
                    var startOutput = 1;
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // Offline content depends on the action. Action 2 gives one fixed
                            // ON_OFF entry, 40 and 41 give the percentage list, and any other
                            // action leaves the combo empty.
                            switch (mFncset.Act)
                            {
                                case 2: //on/off_on/off
                                    
                                    // One fixed entry, kept disabled so the level cannot be
                                    // changed offline for this action.
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    cmbLevel.Enabled = false;
                                    break;
                                case 40: //Dim
                                    
                                    cmbLevel.Enabled = true;
                                    
                                    // Entry values equal the percentage. A stored Lvl of 50
                                    // selects the entry labelled 50%, which is at position 50 of
                                    // the list.
                                    for (var j = 100; j >= startOutput; j--)
                                        cmbLevel.Items.Add(new CmbObject(j, j + "%"));
                                    cmbLevel.Items.Add(new CmbObject(0, "0%"));
                                    break;
                                case 41: //StepDim
                                    
                                    cmbLevel.Enabled = true;

                                    // Same values as action 40, but every label carries the
                                    // PRC_OFF suffix text.
                                    for (var j = 100; j >= startOutput; j--)
                                        cmbLevel.Items.Add(new CmbObject(j, j + RsmPSTxt.GetString("PRC_OFF")));
                                    cmbLevel.Items.Add(new CmbObject(0, 0 + RsmPSTxt.GetString("PRC_OFF")));
                                    break;
                            }
                            break;
                        // The toggle view uses the suffixed labels for every dim action, whatever
                        // mFncset.Act holds.
                        case Views.VIEW_TOGGLE: //ALL THE DIM FUNCTIONS...
                            
                            cmbLevel.Enabled = true;
                            for (var j = 100; j >= startOutput; j--)
                                cmbLevel.Items.Add(new CmbObject(j, j + RsmPSTxt.GetString("PRC_OFF")));
                            cmbLevel.Items.Add(new CmbObject(0, 0 + RsmPSTxt.GetString("PRC_OFF")));
                            break;
                        default:
                            
                            // Every other view gets the plain percentage labels, enabled.
                            cmbLevel.Enabled = true;
                            for (var j = 100; j >= startOutput; j--)
                                cmbLevel.Items.Add(new CmbObject(j, j + "%"));
                            cmbLevel.Items.Add(new CmbObject(0, "0%"));
                            break;
                    }
                    break;

                case 217: //pre-programmed color peripheral
                    // SetPicForOthers runs for every action of this function, before the
                    // action-specific choice below.
                    SetPicForOthers();

                    // These three actions store a colour rather than a level. Actions 16, 18 and
                    // 19 only disable the combo, and any other action keeps the combo as it is.
                    if (mFncset.Act == 2 /* ON_OFF */ || mFncset.Act == 231 /* ON_OFF_TOGGLEBRIGHT */
                        || mFncset.Act == 233 /* BRIGHT_TOAUTO_COLOR_ANIMATION */)
                    {
                        //This function was added extra:
                        //the color cube actuator has a pre-programmed color and a colorwheel, both working in a different way, therefore
                        // the function was separated!
                        // AurusTft pre-programmed lights...
                        if (ParentIsAurusTFT())
                        {
                            // When ParentIsAurusTFT reports true, the level combo stays visible
                            // and the colour button stays hidden. Otherwise the colour button
                            // replaces the combo and is enabled only when a load is set.
                            ColorVisible = false;
                            cmbLevel.Visible = true;
                        }
                        else
                        {
                            ColorVisible = true;
                            cmbLevel.Visible = false;

                            if (mFncset.Load == -1)
                            {
                                btnColor.Enabled = false;
                                picColorPrev.Enabled = false;
                            }
                            else
                            {
                                btnColor.Enabled = true;
                                picColorPrev.Enabled = true;
                            }
                        }
                        // The preview colour is opaque RGB taken from Data[0], Data[1] and
                        // Data[2], so Data must hold at least three bytes here. For example, Data
                        // {255, 128, 0} shows an orange preview.
                        var col = Color.FromArgb(255, mFncset.Data[0], mFncset.Data[1], mFncset.Data[2]);
                        picColorPrev.BackColor = col;
                    }
                    else
                        if (mFncset.Act == 18 || mFncset.Act == 19 || mFncset.Act == 16) //stand by auto
                        cmbLevel.Enabled = false;
                    break;

                case 220: //tunable white light
                    // Actions 2, 41, 42, 43 and 230 use the colour controls instead of the combo.
                    // Actions 16, 18 and 19 only disable the combo, and other actions leave it as
                    // it is.
                    if (mFncset.Act == 2 || mFncset.Act == 41 || /* StepON/OFF_ON/OFF */
                        mFncset.Act == 230 || mFncset.Act == 42 || mFncset.Act == 43)
                    {
                        ColorVisible = true;
                        cmbLevel.Visible = false;
                        if (mFncset.Load == -1)
                        {
                            btnColor.Enabled = false;
                            picColorPrev.Enabled = false;
                            break;
                        }
                        // The tunable white data is four bytes. When it is missing or has another
                        // length, it is rebuilt from the tunable white function and dimmer that
                        // share this function, load and central.
                        if (mFncset.Data == null || mFncset.Data.Length != 4)
                        {
                            // First throws InvalidOperationException when nothing matches, so a
                            // tunable white function with the same Fnc, Load and Centrale must
                            // already be registered.
                            var tcDimmer = DoipTableManager.GetTunableWhiteFunctions().First(x => x.Fnc == mFncset.mFnc && x.Load == mFncset.Load && x.Centrale == mFncset.mCentrale);
                            // The warm white Kelvin of the first tcDimmers entry with the same
                            // function, load and central becomes the default colour temperature.
                            // First throws here as well if no such dimmer exists.
                            var warmWhite = DoipTableManager.DoipTable.tcDimmers.Where(x => x.Value.Fnc == mFncset.mFnc && x.Value.Load == mFncset.Load && x.Value.Centrale == mFncset.mCentrale).Select(x => x.Value.GetWarmWhiteKelvin()).First();
                            // A new array replaces the old data before the Set calls below fill
                            // its bytes.
                            mFncset.Data = new byte[4];

                            // When the dimmer's default follows the daylight curve, this function
                            // set is added to that curve and the address of the resulting function
                            // is marked in the data. Otherwise the data holds the warm white
                            // temperature.
                            if (tcDimmer.IsDefaultUsedForDayLightCurve)
                            {
                                var newFunction = DoipTableManager.AddTunableWhiteFunctionSetToDayLightCurve(mFncset);
                                mFncset.SetMarkDaylightCurveTc(newFunction.mAdres);
                            }
                            else
                            {
                                // The warm white Kelvin found above is written into the data as
                                // its colour temperature.
                                mFncset.SetTemperatureColorTc(warmWhite);
                            }

                            // Data prefilled by the interface keeps its brightness. Otherwise
                            // actions 2, 42 and 43 start at 254 and the other actions at 100.
                            if (!mFncset.PrefilledByInterface)
                            {
                                if (mFncset.Act == 2 || mFncset.Act == 42 || mFncset.Act == 43) //ON_OFF_ON/OFF
                                    mFncset.SetBrightnessForTc(254);
                                else
                                    mFncset.SetBrightnessForTc(100);
                            }
                        }
                        // This runs on every fill, not only after a rebuild, so actions 2, 42 and
                        // 43 always end with brightness 254.
                        if (mFncset.Act == 2 || mFncset.Act == 42 || mFncset.Act == 43) //ON_OFF_ON/OFF
                            mFncset.SetBrightnessForTc(254);
                        // Action 41 cannot keep brightness 254 or 0. For example, a set switched
                        // from action 2 to 41 carries 254, which is changed to 100.
                        if (mFncset.Act == 41 && (mFncset.GetBrightnessForTc() == 254 || mFncset.GetBrightnessForTc() == 0)) // STEPON/OFF_ON/OFF
                            mFncset.SetBrightnessForTc(100);
                        // The prefilled flag is consumed here, so only the first fill after the
                        // interface set it skips the default brightness.
                        mFncset.PrefilledByInterface = false;
                        btnColor.Enabled = true;
                        picColorPrev.Enabled = true;
                        // The preview is drawn from the data as it stands after the adjustments
                        // above.
                        SetPicColorForTc();
                    }
                    else
                        if (mFncset.Act == 18 || mFncset.Act == 19 || mFncset.Act == 16) //stand by auto
                        cmbLevel.Enabled = false;
                    break;
                case 8:
                    // A load missing from tabel.localmoods leaves the combo empty and disabled.
                    if (!tabel.localmoods.ContainsKey(mFncset.Load))
                    {
                        cmbLevel.Enabled = false;
                        break;
                    }
                    // The mood's mToggle flag decides whether an off entry with value 0 is offered
                    // and whether the combo is enabled.
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // Offline shows one entry whose label tells whether the mood toggles.
                            // It stays disabled from the offline start.
                            if (tabel.localmoods[mFncset.Load].mToggle)
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            else
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        case Views.VIEW_LIST_TOGGLE:
                            // A toggling mood gets ON and OFF. A non-toggling mood offers only ON
                            // and stays disabled.
                            if (tabel.localmoods[mFncset.Load].mToggle)
                            {
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                cmbLevel.Enabled = true;
                            }
                            else
                            {
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                cmbLevel.Enabled = false;
                            }
                            break;
                        case Views.VIEW_TOGGLE:
                            if (tabel.localmoods[mFncset.Load].mToggle)
                            {
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                                cmbLevel.Enabled = true;
                            }
                            else
                            {
                                // A non-toggling mood in the toggle view gets a single ON/- entry
                                // and no off entry.
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                            }
                            break;
                        default:
                            // Views without their own case follow the same rule as the list toggle
                            // view.
                            if (tabel.localmoods[mFncset.Load].mToggle)
                            {
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                cmbLevel.Enabled = true;
                            }
                            else
                            {
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                cmbLevel.Enabled = false;
                            }
                            break;
                        // C# matches case labels regardless of their order, so the schedule view
                        // reaches this branch even though it follows default. It always offers ON
                        // and OFF, whatever mToggle holds.
                        case Views.VIEW_SCHEDULE:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            cmbLevel.Enabled = true;
                            break;
                    }
                    break;
                case 10:
                    // Function 10 enables the combo only in the schedule view. The other listed
                    // views get a single ON entry, and any view not listed gets none.
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE: //ALL THE DIM FUNCTIONS..
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        case Views.VIEW_TOGGLE: //ALL THE DIM FUNCTIONS..
                            // The toggle label ends in "/ -" to show that the second press has no
                            // off action.
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                            break;
                        case Views.VIEW_LIST_TOGGLE: //ALL THE DIM FUNCTIONS..
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        case Views.VIEW_SCHEDULE:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            cmbLevel.Enabled = true;
                            break;
                    }
                    break;
                case 118:// jalalouse
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // Offline, entries exist only under parent function 100. With any
                            // other parent the combo stays empty.
                            if (mParentFnc == 100)
                            {
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("STEP")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                cmbLevel.Enabled = true;
                            }
                            break;
                        case Views.VIEW_TOGGLE:
                            // In the toggle view the step entry has value 3 instead of 255, so a
                            // stored level of 3 selects it.
                            cmbLevel.Items.Add(new CmbObject(3, RsmPSTxt.GetString("STEP_OFF")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                            cmbLevel.Enabled = true;
                            break;
                        case Views.VIEW_LIST_TOGGLE:
                            // The list toggle view uses 255 for the step entry, like the offline
                            // view.
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("STEP")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            cmbLevel.Enabled = true;
                            break;
                    }
                    break;
                case 5:
                    // Function 5 always shows one ON entry. The toggle view adds "/Off" to its
                    // label, and Enabled is not changed here.
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        case Views.VIEW_TOGGLE:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/Off"));
                            break;
                        default:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                    }
                    break;
                case 12: //mirror
                    // Function 12 offers only ON in every view.
                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                    break;
                case 25: //systeem
                    // The system function starts disabled. Only actions 241 and 240 enable it, and
                    // action 242 shows a single TRIGGER entry with value 1.
                    cmbLevel.Enabled = false;
                    if (mFncset.Act == 242) cmbLevel.Items.Add(new CmbObject(1, RsmPSTxt.GetString("TRIGGER")));
                    else if (mFncset.Act == 241)
                    {
                        cmbLevel.Enabled = true;
                        // Action 241 in the toggle view offers the on/off toggle pair.
                        if (view == Views.VIEW_TOGGLE)
                        {
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                        }
                        else
                        {
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            // Outside the toggle view, action 241 can store three values: 255, 0
                            // and 0x67.
                            cmbLevel.Items.Add(new CmbObject(0x67, RsmPSTxt.GetString("ON_OFF"))); //0x67 = code...zie technical new bus versie 3.05 5.14)
                        }
                    }
                    else if (mFncset.Act == 240)
                    {
                        cmbLevel.Enabled = true;
                        // Action 240 lists codes 0 to 200 as DudObject entries of type 3. The
                        // final loop matches them through GetIndex, so a stored Lvl of 17 selects
                        // the entry at position 17.
                        for (var i = 0; i <= 200; i++) //Code
                            cmbLevel.Items.Add(new DudObject(i, 3));
                    }
                    break;

                case 19:
                    // The ventilation device at this function's address supplies
                    // SupportedFanSpeeds, which indexes FAN_SPEEDS to get the speeds to list.
                    var tv = (TTVentilation) tabel.GetDevice(mFncset.GetTTAdres());
                    var airSpeeds = TTMultiSpeedFanBase.FAN_SPEEDS[tv.SupportedFanSpeeds];
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // Offline content depends on the ventilation action.
                            switch (mFncset.Act)
                            {
                                case 15: //VENT_SPEED = 15...
                                    
                                    cmbLevel.Enabled = true;
                                    // Each speed becomes an entry whose value is the speed cast to
                                    // int and whose label also names the off state.
                                    foreach (var fanSpeed in airSpeeds)
                                        cmbLevel.Items.Add(
                                            new CmbObject(
                                                (int) fanSpeed,
                                                TTMultiSpeedFanBase.GetFanSpeedAndOffName(fanSpeed)));
                                    break;
                                // Action 3 shows one fixed ON_OFF entry and stays disabled.
                                case 3: //ON_OFF = 3...
                                    
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    cmbLevel.Enabled = false;
                                    break;
                                case 13: //Overnemen bereik gebruiker
                                    
                                    // Action 13 lists the same speeds, labelled with the speed
                                    // names only.
                                    cmbLevel.Enabled = true;
                                    airSpeeds = TTMultiSpeedFanBase.FAN_SPEEDS[tv.SupportedFanSpeeds];
                                    foreach (var fanSpeed in airSpeeds)
                                        cmbLevel.Items.Add(new CmbObject((int) fanSpeed,TTMultiSpeedFanBase.GetFanSpeedName(fanSpeed)));
                                    break;
                                // Actions 10, 11 and 12 leave the combo empty and disabled. Action
                                // 14 and unknown actions leave it empty without touching Enabled,
                                // which is still false offline.
                                case 10: //Status bereik = 10...
                                case 11://automatique toggle breik
                                case 12://autooff
                                    
                                    cmbLevel.Enabled = false;
                                    break;
                                case 14: //automode_speed = 14...
                                    break;
                            }
                            break;
                        case Views.VIEW_TOGGLE:
                            
                            cmbLevel.Enabled = true;
                            // The toggle view always lists speed-and-off names, whatever the
                            // action.
                            foreach (var fanSpeed in airSpeeds)
                                cmbLevel.Items.Add(
                                    new CmbObject((int) fanSpeed, TTMultiSpeedFanBase.GetFanSpeedAndOffName(fanSpeed)));
                            break;
                        default:
                            
                            cmbLevel.Enabled = true;
                            // Other views list plain speed names for every action.
                            airSpeeds = TTMultiSpeedFanBase.FAN_SPEEDS[tv.SupportedFanSpeeds];
                            foreach (var fanSpeed in airSpeeds)
                                cmbLevel.Items.Add(new CmbObject((int) fanSpeed,TTMultiSpeedFanBase.GetFanSpeedName(fanSpeed)));
                            break;
                    }
                    break;
                case 23: //Calculated value
                    var value = (TTCalculation) tabel.GetDevice(mFncset.GetTTAdres());
                    
                    // Calculated values get a level only in the schedule view, as DudObject
                    // entries 0 to 240 of type 1. In any other view the combo stays empty.
                    if (view == Views.VIEW_SCHEDULE)
                    {
                        for (var i = 0; i <= 240; i++)
                            cmbLevel.Items.Add(new DudObject(i, 1));
                        cmbLevel.Enabled = true;
                    }
                    break;
                case 3:
                case 7:
                case 15:
                case 60:
                    // Functions 3, 7, 15 and 60 share one pattern. Offline shows a single ON_OFF
                    // entry, toggle shows ON_OFF plus OFF_OFF, and any other view shows ON and
                    // OFF.
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // The single offline entry stays disabled.
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            break;
                        case Views.VIEW_TOGGLE:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                            cmbLevel.Enabled = true;
                            break;
                        default:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            cmbLevel.Enabled = true;
                            break;
                    }
                    break;
                case 30:
                    // Function 30 gets one entry per view and is never enabled in this branch.
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            break;
                        case Views.VIEW_TOGGLE:
                            // The toggle label ends in "/ -", so the second press has no off
                            // entry.
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                            break;
                        default:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                    }
                    break;
                case 51:
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // Offline, function 51 shows one entry with the literal label QM and
                            // value 255.
                            cmbLevel.Items.Add(new CmbObject(255, "QM"));
                            break;
                        case Views.VIEW_TOGGLE:
                            // Counts 1 to 255 are listed with value equal to the count, so a
                            // stored Lvl of 3 selects the third entry. The toggle labels end in "/
                            // -".
                            for (var i = 1; i <= 255; i++)
                                cmbLevel.Items.Add(new CmbObject(i, i + " " + RsmPSTxt.GetString("TIMES") + "/ -"));
                            cmbLevel.Enabled = true;
                            break;
                        default:
                            // Other views list the same counts without the suffix.
                            for (var i = 1; i <= 255; i++)
                                cmbLevel.Items.Add(new CmbObject(i, i + " " + RsmPSTxt.GetString("TIMES")));
                            cmbLevel.Enabled = true;
                            break;
                    }
                    break;
                case 54: // Messages
                    // User messages and technical messages are merged into one dictionary keyed by
                    // load. Union drops only identical key/value pairs, so a key that appears in
                    // both sources with different values makes ToDictionary throw
                    // ArgumentException.
                    var messages = tabel.messages.Union(tabel.GetTechnicalMessages()).ToDictionary(x => x.Key, x => x.Value);
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            // mMessageType 1 is treated as a toggle message, which adds an off
                            // entry in the toggle view and the other views. The load must be
                            // present in one of the two message sources.
                            if (messages[mFncset.Load].mMessageType == 1) //toggle?
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            else
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        case Views.VIEW_TOGGLE:
                            if (messages[mFncset.Load].mMessageType == 1) //toggle?
                            {
                                // A toggle message in the toggle view gets the toggle pair and is
                                // enabled. Other messages get a single ON/- entry.
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                                cmbLevel.Enabled = true;
                            }
                            else
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                            break;
                        default:
                            if (messages[mFncset.Load].mMessageType == 1) //toggle?
                            {
                                // A toggle message gets ON and OFF. Other messages get only ON.
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                cmbLevel.Enabled = true;
                            }
                            else
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                    }
                    break;
                case 6: // Motoren
                    // Motor levels are filled by FillLevelComboboxForMotor, which receives the
                    // same view. The shared tail below then selects the entry.
                    FillLevelComboboxForMotor(view);
                    break;
                case 53:
                    // Function 53 lists entries only for loads 2 and 3. Any other load leaves the
                    // combo empty.
                    if (mFncset.Load == 2) //MARQUIS
                    {
                        switch (view)
                        {
                            case Views.VIEW_OFFLINE:
                                // Action 0 shows the reset labels instead of on/off ones.
                                if (mFncset.Act == 0)
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("RESET_RESET")));
                                else
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                break;
                            case Views.VIEW_TOGGLE:
                                // In the toggle view action 0 keeps the single reset entry, while
                                // other actions get the toggle pair.
                                if (mFncset.Act == 0)
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("RESET_RESET")));
                                else
                                {
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                                }
                                break;
                            // The schedule view always adds OFF with value 0 after the first
                            // entry, so action 0 gives RESET and OFF.
                            case Views.VIEW_SCHEDULE:
                                cmbLevel.Enabled = true;
                                if (mFncset.Act == 0)
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("RESET")));
                                else
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                break;
                            default:
                                // Other views show RESET alone for action 0, and ON and OFF for
                                // other actions.
                                if (mFncset.Act == 0)
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("RESET")));
                                else
                                {
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                }
                                break;
                        }
                    }
                    else if (mFncset.Load == 3) //skypn
                    {
                        switch (view)
                        {
                            case Views.VIEW_OFFLINE:
                                // Load 3 gets a single ON entry offline, and the toggle view adds
                                // "/ -".
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                break;
                            case Views.VIEW_TOGGLE:
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                                break;
                            // The schedule view lists nothing for load 3.
                            case Views.VIEW_SCHEDULE:
                                break;
                            default:
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                break;
                        }
                    }
                    // Enabled is recomputed from the count and overrides the value set in the
                    // schedule branch, so a single entry is never selectable. For example, load 3
                    // offline gives one entry and a disabled combo.
                    cmbLevel.Enabled = cmbLevel.Items.Count > 1;
                    break;

                case 14: //klikitaki thermostats
                    // Function 14 picks the label from the load. Loads 0 to 4 have their own
                    // label, and every other load shows ON_OFF.
                    switch (view)
                    {
                        case Views.VIEW_OFFLINE:
                            switch (mFncset.Load)
                            {
                                    //0 = KIKILIBRE, 1 = WORK_AUTO, 2 = WEND_AUTO,3 = PRESS_AUTO,4 = NONE_AUTO, 5 = MAINTAIN_OFF)
                                case 0:
                                    // All offline labels have value 255, and the combo stays
                                    // disabled.
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    break;
                                case 1:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("WORK_AUTO")));
                                    break;
                                case 2:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("WEND_AUTO")));
                                    break;
                                case 3:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("PRESS_AUTO")));
                                    break;
                                case 4:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("NONE_AUTO")));
                                    break;
                                default:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    break;
                            }
                            break;
                        case Views.VIEW_TOGGLE:
                            switch (mFncset.Load)
                            {
                                    //0 = KIKILIBRE, 1 = WORK_AUTO, 2 = WEND_AUTO,3 = PRESS_AUTO,4 = NONE_AUTO, 5 = MAINTAIN_OFF)
                                case 0:
                                    // Load 0 in the toggle view ends its label in "/ -". Loads 1
                                    // to 4 keep the same labels as offline.
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                                    break;
                                case 1:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("WORK_AUTO")));
                                    break;
                                case 2:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("WEND_AUTO")));
                                    break;
                                case 3:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("PRESS_AUTO")));
                                    break;
                                case 4:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("NONE_AUTO")));
                                    break;
                                default:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    break;
                            }
                            // Only load 5 gets an off entry and an enabled combo in the toggle
                            // view.
                            if (mFncset.Load == 5) //maintain mode On..
                            {
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                                cmbLevel.Enabled = true;
                            }
                            break;
                        case Views.VIEW_SCHEDULE:
                            // The schedule view offers ON and OFF for every load.
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            cmbLevel.Enabled = true;
                            break;
                        default:
                            // Other views show ON, and only load 5 adds OFF and enables the combo.
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            if (mFncset.Load == 5) //maintain mode On..
                            {
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                cmbLevel.Enabled = true;
                            }
                            break;
                    }
                    break;

                case 31://central audio zone
                case 66://Encabled audio zone NEW CENTRAL AUDIO
                    TTAudioZone tazSource;
                    // Audio zone functions 31 and 66 pick their entries from the action.
                    switch (mFncset.Act)
                    {
                        case 32:
                        case 33:
                        case 35:
                        case 43:
                        case 47:
                        case 48:
                        case 49:
                        case 74:
                        case 75:
                        case 76:
                        case 77:
                        case 78:
                        case 79:
                        case 80:
                        case 81:
                        case 82:
                        case 83:
                        case 84:
                        case 85:
                        case 86:
                        case 87:
                            // These actions give a single entry, and the toggle view adds "/ -" to
                            // its label.
                            if (view == Views.VIEW_TOGGLE)
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON") + "/ -"));
                            else
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        case 60: //link
                            // The link action lists the zones that
                            // DoipTableManager.GetLinkableZones allows for the source zone at this
                            // address. A missing source zone leaves the combo empty.
                            tazSource = (TTAudioZone) tabel.GetDevice(mFncset.GetTTAdres());
                            if (tazSource == null) break;
                            var availableZones = DoipTableManager.GetLinkableZones(tazSource);
                            // In the offline and toggle views, labels end in "/" plus the OFF
                            // text. Other views show the zone name alone.
                            var offData = string.Empty;
                            if (view == Views.VIEW_OFFLINE || view == Views.VIEW_TOGGLE)
                                offData = "/" + RsmPSTxt.GetString("OFF");
                            // Each entry keeps its zone as the data object. The final loop selects
                            // by comparing mFncset.Data with the zone's
                            // GetFunctionSelectorLevelValue, not by the Load value the entry
                            // carries.
                            foreach (var tazSrc in availableZones)
                                cmbLevel.Items.Add(new CmbObjectIdT<int, TTAudioZone>((int) tazSrc.Load, tazSrc.Name + offData, tazSrc.GetHashCode(), tazSrc));
                            cmbLevel.Enabled = true;
                            break;
                        case 59: //volume
                            // Volume entries use the unit "%", or "%/ -" in the toggle view.
                            var unit = "%";
                            if (view == Views.VIEW_TOGGLE)
                                unit += "/ -";
                            tazSource = (TTAudioZone) tabel.GetDevice(mFncset.GetTTAdres());
                            if (tazSource == null) break;
                            // Zone, serial device and serial type must all exist. A missing one
                            // stops the branch with an empty combo and Enabled untouched.
                            var sd = DoipTableManager.GetSerialDeviceForAudioZone(tazSource);
                            if (sd == null) break;
                            var st = SerialLibrary.GetSerialTypeForDevice(sd);
                            if (st == null) break;
                            for (var i = 0; i <= 100; i++)
                            {
                                // A volume from 0 to 100 is listed only when the serial type has a
                                // "VOLUME SET n" code for the zone's position in sd.mZones. For
                                // example, a device with codes only for multiples of 10 shows 0%,
                                // 10% and so on up to 100%, eleven entries.
                                if (st.GetSerialCode("VOLUME SET " + i, sd.mZones.IndexOf(tazSource.GetHashCode()), true) != null)
                                    cmbLevel.Items.Add(new CmbObject(i, i + unit));
                            }
                            cmbLevel.Enabled = true;
                            break;

                        //Bitten boolean funcs
                        case 90:
                        case 91:
                        case 92:
                        case 93:
                        case 94:
                        case 95:
                        case 96:
                        case 97:
                            // Actions 90 to 97 enable the combo only in the schedule view, where
                            // OFF is added.
                            switch (view)
                            {
                                case Views.VIEW_OFFLINE:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    break;
                                case Views.VIEW_TOGGLE:
                                    // The toggle view shows one ON_OFF entry and leaves Enabled as
                                    // it was.
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    break;
                                case Views.VIEW_SCHEDULE:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                    cmbLevel.Enabled = true;
                                    break;
                                default:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    break;
                            }
                            break;
                        
                        //Selection
                        case 38:
                        case 39:
                        case 40:
                        case 41:
                        case 42:
                        case 71:
                        case 72:
                        case 73:
                            switch (view)
                            {
                                case Views.VIEW_OFFLINE:
                                    // Offline, the selection actions show ON_NEXT. As with the
                                    // boolean actions, only the schedule view is enabled.
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_NEXT")));
                                    break;
                                case Views.VIEW_TOGGLE:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                    break;
                                case Views.VIEW_SCHEDULE:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                    cmbLevel.Enabled = true;
                                    break;
                                default:
                                    cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                    break;
                            }
                            break;
                        
                        //All toggle
                        case 34:
                            // Action 34 shows ON_OFF in the offline and toggle views and ON
                            // elsewhere.
                            if (view == Views.VIEW_OFFLINE || view == Views.VIEW_TOGGLE)
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            else
                                cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            break;
                        default:
                            // For the remaining actions, 37 and 46 show an off label in every
                            // view. Action 36 gets entries only in the schedule view, where 36 and
                            // 37 get ON and OFF and 46 gets a single OFF. Any other action stays
                            // empty.
                            switch (view)
                            {
                                case Views.VIEW_OFFLINE:
                                    switch (mFncset.Act)
                                    {
                                        case 37:
                                        case 46:
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("OFF")));
                                            break;
                                    }
                                    break;
                                case Views.VIEW_TOGGLE:
                                    switch (mFncset.Act)
                                    {
                                        case 37:
                                        case 46:
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("OFF_OFF")));
                                            break;
                                    }
                                    break;
                                case Views.VIEW_SCHEDULE:
                                    switch (mFncset.Act)
                                    {
                                        case 36:
                                        case 37:
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                            cmbLevel.Enabled = true;
                                            break;
                                        case 46:
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("OFF")));
                                            break;
                                    }
                                    break;
                                default:
                                    switch (mFncset.Act)
                                    {
                                        case 37:
                                        case 46:
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("OFF")));
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }
                    break;

                case 20: //all sensors in one..
                case 65://climates
                    // The whole sensor branch runs inside a try block. A failing lookup or cast,
                    // or an exception from the fill helpers, is caught, and the entries added so
                    // far remain.
                    TTSensor ts = null;
                    try
                    {
                        // ts is the sensor at this function's address. The branches below use its
                        // type, step size and scaling.
                        ts = (TTSensor) tabel.GetDevice(mFncset.GetTTAdres());
                        switch (view)
                        {
                            case Views.VIEW_OFFLINE:
                                // Offline, each action gets one labelled entry with value 255.
                                // Actions 51, 87 and 255 are handled differently, and unknown
                                // actions show QM.
                                switch (mFncset.Act)
                                {
                                    case 21:
                                    case 22:
                                    case 24:
                                    case 25:
                                    case 26:
                                    case 93: //RESTORE_OFF
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        break;
                                    case 90:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY_STANDBY")));
                                        break;
                                    case 91:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("STANDBY_NIGHT")));
                                        break;
                                    case 23:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY_NIGHT")));
                                        break;
                                    case 95:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("HEAT_AUTO")));
                                        break;
                                    case 96:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("COOL_AUTO")));
                                        break;
                                    case 89: //cloud
                                    case 94: //AUTO_AUTO
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("AUTO_AUTO")));
                                        break;
                                    case 97: //Climate fan speed: slow
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("SLOW_AUTO")));
                                        break;
                                    case 98: //Climate fan speed: medium
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("MED_AUTO")));
                                        break;
                                    case 99: //Climate fan speed: fast
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("HIGH_AUTO")));
                                        break;
                                    case 0: //Swing-0
                                        // The swing directions 0 to 6 each show their own DIR
                                        // label, all with value 0xff.
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR0_SWING")));
                                        break;
                                    case 1: //Swing-1
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR1_SWING")));
                                        break;
                                    case 2: //Swing-2
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR2_SWING")));
                                        break;
                                    case 3: //Swing-3
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR3_SWING")));
                                        break;
                                    case 4: //Swing-4
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR4_SWING")));
                                        break;
                                    case 5: //Swing-5
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR5_SWING")));
                                        break;
                                    case 6: //Swing-6
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR6_SWING")));
                                        break;
                                    case 255: //Swing
                                        // Action 255 on sensor type 106 offers ON and OFF. Other
                                        // sensor types show a single SWING_SWING entry.
                                        if (ts.GetSensType() == 106) //system sensor
                                        {
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                        }
                                        else
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("SWING_SWING")));
                                        break;
                                    case 92:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("FROST_PREV")));
                                        break;
                                    case 104: //ON_OFF
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                        break;
                                    // Action 51 adds nothing, so the combo stays empty and is
                                    // disabled by the count check after the try.
                                    case 51:
                                        break;
                                    case 87: //TEMPERATURE
                                        // Action 87 is filled by FillManualTargetLevel, whose
                                        // return value replaces the level to preselect.
                                        index = FillManualTargetLevel(ts);
                                        break;
                                    default:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("QM")));
                                        break;
                                }
                                break;
                            case Views.VIEW_TOGGLE: //toggle
                                // The toggle view mirrors offline, except that type 106 with
                                // action 255 shows ToggleON_OFF and action 104 adds OFF_OFF.
                                switch (mFncset.Act)
                                {
                                    case 21:
                                    case 22:
                                    case 24:
                                    case 25:
                                    case 26:
                                    case 93: //RESTORE_OFF
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        break;
                                    case 90:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY_STANDBY")));
                                        break;
                                    case 91:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("STANDBY_NIGHT")));
                                        break;
                                    case 23:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY_NIGHT")));
                                        break;
                                    case 95:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("HEAT_AUTO")));
                                        break;
                                    case 96:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("COOL_AUTO")));
                                        break;
                                    case 89: //cloud
                                    case 94: //AUTO_AUTO
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("AUTO_AUTO")));
                                        break;
                                    case 97: //Climate fan speed: slow
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("SLOW_AUTO")));
                                        break;
                                    case 98: //Climate fan speed: medium
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("MED_AUTO")));
                                        break;
                                    case 99: //Climate fan speed: fast
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("HIGH_AUTO")));
                                        break;
                                    case 0: //Swing-0
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR0_SWING")));
                                        break;
                                    case 1: //Swing-1
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR1_SWING")));
                                        break;
                                    case 2: //Swing-2
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR2_SWING")));
                                        break;
                                    case 3: //Swing-3
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR3_SWING")));
                                        break;
                                    case 4: //Swing-4
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR4_SWING")));
                                        break;
                                    case 5: //Swing-5
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR5_SWING")));
                                        break;
                                    case 6: //Swing-6
                                        cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("DIR6_SWING")));
                                        break;
                                    case 255: //Swing
                                        if (ts.GetSensType() == 106) //system sensor
                                        {
                                            // A system sensor in the toggle view gets one toggle
                                            // entry instead of separate ON and OFF.
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ToggleON_OFF")));
                                        }
                                        else
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("SWING_SWING")));
                                        break;
                                    case 92:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("FROST_PREV")));
                                        break;
                                    case 104: //ON_OFF
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                                        // Action 104 is the only toggle action here with two
                                        // entries, so it is the only one the count check leaves
                                        // enabled.
                                        cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                                        cmbLevel.Enabled = true;
                                        break;
                                    case 51:
                                        break;
                                    case 87: //TEMPERATURE
                                        index = FillManualTargetLevel(ts);
                                        break;
                                    default:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("QM")));
                                        break;
                                }
                                break;
                            case Views.VIEW_SCHEDULE:
                                // In the schedule view, the listed actions get ON and OFF. Actions
                                // 21, 22, 23, 90 and 91 get one entry, and 28 and 87 get a value
                                // list.
                                switch (mFncset.Act)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 24:
                                    case 25:
                                    case 26:
                                    case 32: //EXTERNAL
                                    case 33: //EXTERNAL_inv
                                    case 89: //cloud
                                    case 93: //RESTORE_OFF
                                    case 94: //AUTO_AUTO
                                    case 95: //AUTO_HEAT
                                    case 96: //AUTO_COOL
                                    case 97: //Climate fan speed: slow
                                    case 98: //Climate fan speed: medium
                                    case 99: //Climate fan speed: fast
                                    case 104: //ON_OFF
                                    case 255: //SWING
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                        cmbLevel.Enabled = true;
                                        break;
                                    case 21: //OFF_C = :21...
                                    case 22: //OFF_V = :22...
                                        // Actions 21 and 22 get a single ON entry, which the count
                                        // check disables.
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        break;
                                    case 90:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY")));
                                        break;
                                    case 91:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("STANBY")));
                                        break;
                                    case 23: // standby night
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY")));
                                        break;
                                    case 51:
                                        break;
                                    case 28:
                                    case 87:
                                        // The preselect value combines two bytes: Lvl in the low
                                        // byte and mOpt shifted into the high byte, because <<
                                        // binds tighter than |. For example, Lvl 20 and mOpt 1
                                        // give 20 | 256 = 276, which is matched against the entry
                                        // indexes below.
                                        index = mFncset.Lvl | mFncset.mOpt << 8;
                                        // The list depends on the type of
                                        // tabel.Sensors[mFncset.Load], which is read from that
                                        // dictionary rather than through ts.
                                        switch (tabel.Sensors[mFncset.Load].GetSensType())
                                        {

                                            case 1:
                                            case 6:
                                            case 101:
                                            case 104:
                                            case 105:
                                            case 106:
                                                // Values run from 0 to 240 in steps of StepSize / 5.
                                                // For example, StepSize 10 gives steps of 2 and 121
                                                // DudObject entries of type 1.
                                                for (var j = 0; j <= 240; j += ts.StepSize / 5)
                                                    cmbLevel.Items.Add(new DudObject(j, 1));
                                                
                                                break;
                                            case 3:
                                            case 4:
                                            case 5:
                                            case 11:
                                                // Types 3, 4, 5 and 11 list 0 to 200, and the sensor
                                                // type is passed to DudObject for its label.
                                                for (var j = 0; j <= 200; j++)
                                                {
                                                    cmbLevel.Items.Add(new DudObject(j,tabel.Sensors[mFncset.Load].GetSensType()));
                                                }
                                                break;
                                            case 2: //percentage...
                                                // Type 2 lists 0 to 100, with value equal to the
                                                // percentage.
                                                for (var j = 0; j <= 100; j++)
                                                    cmbLevel.Items.Add(new CmbObject(j, j + " %"));
                                                break;
                                            case 7: //CO2 en RELATIVE HUMIDITY...
                                            case 102:
                                                // endf is the highest raw reading: 1023 by default,
                                                // 880 for signal type 2 and 704 for signal type 3.
                                                var endf = 1023d;
                                                var maxim = ts.mMaximum;
                                                var minim = (double) ts.mMinimum;
                                                switch (ts.mSignalType)
                                                {
                                                    case 2: //8 volt
                                                        endf = 880;
                                                        break;
                                                    case 3:
                                                        endf = 704;
                                                        break;
                                                }
                                                // step is the measured change per raw unit. For
                                                // example, minimum 0, maximum 100 and endf 1023 give
                                                // about 0.0978.
                                                var step = (maxim - minim)/endf;
                                                // trucje : extra decimalen nemen, dan afronden...
                                                for (var j = (int) endf; j >= 0; j--)
                                                {
                                                    // Raw value j maps linearly from mMinimum at 0 to
                                                    // mMaximum at endf. With the numbers above, j 1023
                                                    // gives 100 and j 512 gives about 50.05.
                                                    var val = maxim - step*(endf - j);
                                                    // The label keeps two decimals more than mDecimals.
                                                    val = Math.Round(val, ts.mDecimals + 2);
                                                    // For signal type 3 the entry index is the raw
                                                    // reading plus 0xB0. The stored level must therefore
                                                    // carry that offset to be found by the final loop.
                                                    if (ts.mSignalType == 3)
                                                        cmbLevel.Items.Add(new DudObject(j + 0xB0, 7, val + " " + ts.mUnit));
                                                    else //8 volt
                                                        cmbLevel.Items.Add(new DudObject(j, 7, val + " " + ts.mUnit));
                                                }
                                                break;

                                            case 8: //Elektrisch verbruik
                                            case 9:
                                                var rtunit = ts.mRTUnit;
                                                double pulsecount = ts.PulseCountPerTotalUnit;
                                                double rtmulunits = ts.RTUnitsPerTotalUnit;
                                                // mintosec converts one TimeBase unit to seconds: 1,
                                                // 60, 3600 or 86400. An unknown TimeBase keeps 1.
                                                var mintosec = 1d;
                                                switch (ts.TimeBase)
                                                {
                                                    case 1: //seconds
                                                        mintosec = 1; break;
                                                    case 2: //minutes
                                                        mintosec = 60; break;
                                                    case 3: //hours
                                                        mintosec = 3600; break;
                                                    case 4: //days
                                                        mintosec = 3600.0 * 24; break;
                                                }
                                                // ShowRealTime lists 18001 raw counts from 18000
                                                // down to 0, each labelled with a rate in mRTUnit.
                                                if (ts.ShowRealTime)
                                                {
                                                    // 5 uur = 5 * 3600 seconden = 18.000
                                                    for (var j = 18000; j >= 0; j--)
                                                    {
                                                        // The rate is j * RTUnitsPerTotalUnit * mintosec /
                                                        // (3600 * PulseCountPerTotalUnit). For example, j
                                                        // 3600, RTUnitsPerTotalUnit 1, a minutes time base
                                                        // (60) and 1000 pulses give 216000 / 3600000 = 0.06.
                                                        var val = j * rtmulunits * mintosec / (3600.0 * pulsecount);
                                                        val = Math.Round(val, ts.mDecimals + 2);
                                                        cmbLevel.Items.Add(new DudObject(j, ts.GetSensType(), val + " " + rtunit));
                                                    }
                                                }
                                                else //total units...
                                                {
                                                    // Without real time, counts run from 32000 down to 0
                                                    // in steps of 100, which is 321 entries. Each is
                                                    // labelled with the count divided by
                                                    // PulseCountPerTotalUnit, followed by mUnit.
                                                    for (var j = 32000; j >= 0; j-=100)
                                                    {
                                                        cmbLevel.Items.Add(new DudObject(j, ts.GetSensType(), (j/ts.PulseCountPerTotalUnit) + " " + ts.mUnit));
                                                    }
                                                }
                                                break;
                                                
                                            // Types 10 and 103, like unlisted types, add nothing,
                                            // yet the combo is enabled just below. The count check
                                            // after the try disables it again when it is empty.
                                            case 10:
                                                break;
                                            case 103:
                                                break;
                                        }
                                        cmbLevel.Enabled = true;
                                        break;
                                    default:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("QM")));
                                        break;
                                }
                                break;
                            default:
                                // Views without their own case give most actions a single ON
                                // entry. Action 104, and type 106 under action 255, get ON and
                                // OFF.
                                switch (mFncset.Act)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 89: //cloud
                                    case 93: //RESTORE_OFF
                                    case 94: //AUTO_AUTO
                                    case 95: //AUTO_HEAT
                                    case 96: //AUTO_COOL
                                    case 97: //Climate fan speed: slow
                                    case 98: //Climate fan speed: medium
                                    case 99: //Climate fan speed: fast
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        break;
                                    case 21: //OFF_C = :21...
                                    case 22: //OFF_V = :22...
                                    case 24:
                                    case 25:
                                    case 26:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        break;
                                    case 104: //ON_OFF
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                        cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                        cmbLevel.Enabled = true;
                                        break;
                                    case 255: //SWING
                                        if (ts.GetSensType() == 106) //system sensor
                                        {
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                        }
                                        else
                                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("SWING_SWING")));
                                        break;
                                    case 90:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY")));
                                        break;
                                    case 91:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("STANBY")));
                                        break;
                                    case 23: // standby night
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("DAY")));
                                        break;
                                    case 51:
                                        break;
                                    case 87: //TEMPERATURE
                                        index = FillManualTargetLevel(ts);
                                        break;
                                    default:
                                        cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("QM")));
                                        break;
                                }
                                break;
                        }
                    }
                    catch (Exception) { ts = null; } //UNKNOWN...
                    // For every sensor view, Enabled is decided by the count and overrides the
                    // branches: two or more entries enable the combo, while one or none disable
                    // it.
                    if (cmbLevel.Items.Count <= 1) cmbLevel.Enabled = false;
                    else cmbLevel.Enabled = true;
                    break;

                case 216: // NETWERK_DALI);
                    // Central 0 lists the category filter, with value 8 for No_Change first and 0
                    // for All last. Other centrals depend on the action.
                    if (mFncset.mCentrale == 0) //protocol cyladex
                    {
                        cmbLevel.Enabled = true;
                        cmbLevel.Items.Add(new CmbObject(8,
                            RsmGui.GetString("No_Change")));
                        cmbLevel.Items.Add(new CmbObject(1,
                            RsmGui.GetString("Lights")));
                        cmbLevel.Items.Add(new CmbObject(2,
                            RsmGui.GetString("Devices")));
                        cmbLevel.Items.Add(new CmbObject(3,
                            RsmGui.GetString("Moods")));
                        cmbLevel.Items.Add(new CmbObject(4,
                            RsmGui.GetString("Motors")));
                        cmbLevel.Items.Add(new CmbObject(5,
                            RsmGui.GetString("Sensors")));
                        cmbLevel.Items.Add(new CmbObject(6,
                            RsmGui.GetString("Audio")));
                        cmbLevel.Items.Add(new CmbObject(7,
                            RsmGui.GetString("Url")));
                        cmbLevel.Items.Add(new CmbObject(0, RsmGui.GetString("All")));
                    }
                    else
                    {
                        switch (mFncset.Act)
                        {
                            case 101: //DISPLAY_DOORPHONE:
                            case 109: //Video door phone request.
                                // Only video door phones with a camera are listed, keyed by their
                                // table key. Enabled is set only when more than one is found.
                                foreach (var kvp in tabel.videoDoorPhones)
                                {
                                    if (kvp.Value.HasCamera)
                                        cmbLevel.Items.Add(new CmbObject(kvp.Key, kvp.Value.Name));
                                }
                                if (cmbLevel.Items.Count > 1)
                                    cmbLevel.Enabled = true;
                                break;
                            case 125: //AURUSTFT_OLED_LANGUAGE
                                // The language pages come from the input interface of the load
                                // selected in cmbLoad. That interface is looked up by the hash of
                                // BusAdres(mCen, GetLd()).
                                var item = (SortItem) cmbLoad.SelectedItem;
                                var oledInt = tabel.InputInterfaces[new BusAdres(item.mCen, item.GetLd()).GetHashCode()];
                                // Only an AURUS_OLED_Interface supplies pages. Any other interface
                                // leaves the combo empty but enabled.
                                if (oledInt is AURUS_OLED_Interface)
                                {
                                    var amt = (AURUS_OLED_Interface) oledInt;
                                    foreach (var page in amt.mOledTable.mPages)
                                        cmbLevel.Items.Add(new CmbObject(page.Key, page.mName));
                                }
                                cmbLevel.Enabled = true;
                                break;
                            case 102: // SET_ADVANCE_AUTO_TIME:
                                // Action 102 offers ON (0xff) and OFF (0) and is always enabled.
                                cmbLevel.Items.Add(new CmbObject(0xff, RsmPSTxt.GetString("ON")));
                                cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                                cmbLevel.Enabled = true;
                                break;
                        }
                    }
                    break;

                // Any other function leaves the combo empty and disabled.
                default: //enable or disable = 0 of FF...?
                    cmbLevel.Enabled = false;
                    break;
            }
            // A combo with exactly one entry, or an enabled combo, gets the Window background.
            // Otherwise it keeps the colour it had before this call.
            if (cmbLevel.Items.Count == 1)
            {
                cmbLevel.BackColor = SystemColors.Window;
            }
            if (cmbLevel.Enabled) cmbLevel.BackColor = SystemColors.Window;
            // BringToFront puts the combo on top of the sibling controls in its container.
            cmbLevel.BringToFront();
            // for the combobox the parent function is not set correctly, it gets 20 from sensors and keeps it
            if (mParentFnc == 20)
            {
                // Hiding the combo here leaves its items and the selection below unchanged.
                LevelVisible = false;
            }

            // Preselection compares each entry with index. DudObject entries are compared through
            // GetIndex, linked audio zones through their data bytes, and everything else through
            // CmbObject.Index. The first match is selected and ends the method.
            for (var i = 0; i < cmbLevel.Items.Count; i++) //auto set selected value...
            {
                // dummy classes for all "unit" using combo boxes...
                if (cmbLevel.Items[i].GetType() == typeof (DudObject))
                {
                    if (((DudObject) cmbLevel.Items[i]).GetIndex() == index)
                    {
                        cmbLevel.SelectedIndex = i;
                        lvlbusy = false;
                        return;
                    }
                }
                else if (mFncset.Act == 60 && cmbLevel.Items[i] is CmbObjectIdT<int, TTAudioZone>)
                {
                    var taz = ((CmbObjectIdT<int, TTAudioZone>)cmbLevel.Items[i]).DataObject;
                    // A null Data skips the comparison, so no zone matches and the loop goes on.
                    if (mFncset.Data != null && mFncset.Data.SequenceEqual(taz.GetFunctionSelectorLevelValue()))
                    {
                        cmbLevel.SelectedIndex = i;
                        lvlbusy = false;
                        return;
                    }
                }
                else if (((CmbObject)cmbLevel.Items[i]).Index == index)
                {
                    // Only the first entry with a matching value is selected, so duplicate values
                    // such as the 255 entries never compete.
                    cmbLevel.SelectedIndex = i;
                    lvlbusy = false;
                    return;
                }
            }
            // Without a match, the first entry is selected; for example, a stored level of 42 in a
            // list of 255 and 0 selects 255. An empty combo stays without a selection.
            if (cmbLevel.Items.Count > 0) cmbLevel.SelectedIndex = 0;
            // The guard is released only after the selection has been set, so the selection
            // changes made above cannot start a new fill.
            lvlbusy = false;
        }   //fillLvl
    }
}
