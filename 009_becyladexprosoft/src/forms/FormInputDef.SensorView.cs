/*
 * Builds and refreshes the sensor part of the input definition form: which sensor types can be
 * picked, which preset and external-sensor controls show, and which values they hold.
 * InitializeSensorVisuals fills the static lists for the current interface kind. setPanelOptions
 * then reads the chosen sensor type, looks up the sensor for the current input number in
 * InputInterface.Sensors and sensorzones, fills its presets through InitSensorPresets, and shows
 * or hides panels for that type. SetSensorDefaults writes starting values into a sensor, partly
 * from the interface definition's HVAC configuration. The mInitializingSensorPresets and mBusy
 * flags are raised while controls are filled in code.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;


using NbtFile.doip;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtfile.win;
using be.cyladex.prosoft.Controllers;
using be.cyladex.prosoft.HVACSensDriver;
using be.cyladex.prosoft.windows;
using be.cyladex.nbtbase.constants;
using NbtBase;
using be.cyladex.nbtbase.classes;
using be.cyladex.prosoft.topics;
using be.cyladex.nbtfile.interfaces;
using Guitable;



namespace be.cyladex.prosoft.forms
{
    public partial class FormInputDef : Form
    {
        #region Init Sensor UI

        /// <summary>
        /// Initializes the presets user controls on the input definition form
        /// </summary>
        /// <param name="sens"></param>
        private void InitSensorPresets(TTSensor sens)
        {
            // A missing sensor leaves every preset control as it was, so a later setPanelOptions
            // call with no sensor keeps the previous lists.
            if (sens == null) return;

            // The flag stays true until the presets, including the two leave handlers below, have
            // been filled and selected, and is lowered as the last step.
            mInitializingSensorPresets = true;

            // Mono's DomainUpDown keeps its old selection through Clear and then fails to select.
            txtMaxTemperature.SelectedIndex = -1;
            txtMaxTemperature.Items.Clear();
            // Only temperature sensors get a maximum temperature list; for other sensors the list
            // stays empty after the clear above.
            if (sens.IsTemperatureSensor())
            {
                // StepSize is divided by ten to get the spacing between entries; for example
                // StepSize 5 gives a step of 0.5.
                float step = (float)sens.StepSize/10f;

                if (InputInterface.Kind == Interfaces.HVAC_SENS)
                {
					// The list runs downwards from the configured HVAC maximum to 20 inclusive, so
					// the largest value comes first; with a maximum of 30 and a step of 0.5 that
					// is 21 entries: 30, 29.5, …, 20.
					for (float i = this._interfaceTypeDefinition.HVACConfiguration.MaximumTemperature; i >= 20; i -= step)
                    {
                        txtMaxTemperature.Items.Add(new DudObject(i, 1, true));
                    }                    
                }
                else
                {
                    // Other interfaces use a fixed range of 40 down to 20; with a step of 0.5 this
                    // gives 41 entries.
                    for (float i = 40; i >= 20; i -= step)
                    {
                        txtMaxTemperature.Items.Add(new DudObject(i, 1, true));
                    }
                }                

                // The selected entry is the one whose float value equals the sensor's stored
                // maximum exactly. It is also kept in Tag and shown as text, so all three agree
                // after initialization.
                txtMaxTemperature.SelectedItem = txtMaxTemperature.Items.OfType<DudObject>().First(x => x.GetFloatIndex() == sens.SensMaxTemp);
                txtMaxTemperature.Tag = txtMaxTemperature.SelectedItem;
                txtMaxTemperature.Text = txtMaxTemperature.SelectedItem.ToString();

                // For IR sensors the maximum is still selected and shown, but the user cannot
                // change it.
                if (sens.GetSensType() == (int)Sensors.IR_SENSOR)
                    txtMaxTemperature.Enabled = false;
            }


            udPresetDay.Tag = "DAY";
            udPresetNight.Tag = "NIGHT";
            // Runs before the Get calls below, so the values selected in the controls are the ones
            // left after the sensor has checked them against this interface.
            sens.CheckAndUpdatePresetValues(InputInterface);

            // Each preset control is first filled by the sensor and then set to the sensor's
            // value. The standby value goes into udPresetHysteris, not into udPresetStandby.
            InitPresetUpDownControl(udPresetCoolingNight, Presets.COOLNIGHT, sens, sens.GetCoolingNight());
            InitPresetUpDownControl(udPresetHysteris, Presets.STANDY, sens, sens.GetStandby());
            InitPresetUpDownControl(udPresetDay, Presets.DAY, sens, sens.GetDay());
            InitPresetUpDownControl(udPresetNight, Presets.NIGHT, sens, sens.GetNight());
            InitPresetUpDownControl(udCompensation, Presets.COMPENSATION, sens, sens.GetCompensation());

            // The leave handlers are called with null sender and arguments to run their logic once
            // on the freshly selected day and night values, while the initializing flag is still
            // set.
            udPresetDay_Leave(null, null);
            udPresetNight_Leave(null, null);
            mInitializingSensorPresets = false;
        }

        /// <summary>
        /// The order matters: the sensor must fill the control's items before a value can be
        /// searched among them.
        /// </summary>
        private void InitPresetUpDownControl(DomainUpDown dud, Presets prst,TTSensor sens,float val)
        {
            sens.InitPresetUpDownControl(dud, prst, InputInterface);
            SelectValueFromUpDownControl(dud, val);
        }

        /// <summary>
        /// Picks the item equal to val, or else the nearest one. Every item in the list is cast to
        /// DudObject in the exact search.
        /// </summary>
        private void SelectValueFromUpDownControl(DomainUpDown dud, float val)
        {
            for (int i = 0; i < dud.Items.Count; i++)
            {
                // An exact float comparison; the first equal item wins and the search ends.
                if (((DudObject)dud.Items[i]).GetFloatIndex() == val)
                {
                    dud.SelectedIndex = i;
                    return;
                }
            }

            // Fallback when there is no exact match: the item with the smallest absolute
            // difference is chosen. For items 20, 20.5 and 21 and val 20.7 the differences are
            // 0.7, 0.2 and 0.3, so 20.5 is selected. OrderBy keeps list order on ties, so the
            // earlier item wins. An empty list yields null for SelectedItem.
            dud.SelectedItem = (dud.Items.OfType<DudObject>()
                                                  .Select(item => new { item, floatValue = item.GetFloatIndex() })
                                                  .OrderBy(b => Math.Abs(b.floatValue - val))
                                                  .Select(b => b.item)).FirstOrDefault();
        }

        /// <summary>
        /// Initializes all sensor user controls before filling them with values
        /// </summary>
        private void InitializeSensorVisuals()
        {
            // Every function selector gets the shared DOIP table and parent function 20; the
            // heating selectors share option 95, the cooling selectors option 96, and their index
            // 0 to 2 tells the three stages apart.
            InitFncSelectorHeatCool(fncSelectorSens, 1, 0);
            InitFncSelectorHeatCool(fncSelH1, 95, 0);
            InitFncSelectorHeatCool(fncSelH2, 95, 1);
            InitFncSelectorHeatCool(fncSelH3, 95, 2);
            InitFncSelectorHeatCool(fncSelC1, 96, 0);
            InitFncSelectorHeatCool(fncSelC2, 96, 1);
            InitFncSelectorHeatCool(fncSelC3, 96, 2);

            // Group and zone lists are filled before the sensor type list; that method does
            // nothing for most interface kinds.
            InitGroupAndZoneData();

            cmbSensorType.ClearItems();
            // Every kind starts with a no-sensor entry. The Daikin, HVAC, Mitsubishi, Modbus and
            // IP/Aurus branches clear the list again, so for those kinds no such entry remains.
            cmbSensorType.AddItem(new CmbObject((int)(int)Sensors.NO_SENSOR, RsmInt.GetString("NoSensor")));

            if (InputInterface.Kind == Interfaces.AIRZONE)
            {
                cmbSensorType.AddItem(new CmbObject(6, RsmInt.GetString("AirzoneSensor")));
            }
            else if (InputInterface.Kind == Interfaces.PROSOFT_DAIKIN305)
            {
                cmbSensorType.ClearItems();
                cmbSensorType.AddItem(new CmbObject(101, RsmInt.GetString("DaikinSensor")));
            }
            else if (InputInterface.Kind == Interfaces.HVAC_SENS)
            {
                cmbSensorType.ClearItems();
                // For HVAC_SENS the single entry's text comes from the resource location and
                // translation id in the interface definition's HVAC configuration, not from
                // RsmInt.
                cmbSensorType.AddItem(new CmbObject(101, WorkspaceContext.Current.TranslationResourceService.GetResourceManager(this._interfaceTypeDefinition.HVACConfiguration.SensorTypeResourceLocation)
                                                                                                                                        .GetString(this._interfaceTypeDefinition.HVACConfiguration.SensorTypeTranslationId)));                
            }
			else if (InputInterface.Kind == Interfaces.PROSOFT_MITSUBISHI)
            {
                cmbSensorType.ClearItems();
                cmbSensorType.AddItem(new CmbObject(101, RsmInt.GetString("MitsubishiSensor")));
            }
            else if (InputInterface.Kind == Interfaces.AURUS_MODBUS)
            {
                cmbSensorType.ClearItems();
                cmbSensorType.AddItem(new CmbObject(104, RsmInt.GetString("ModbusSensor")));
            }
            else if ( InputInterface.Kind == Interfaces.PROSOFT_IR_RADIO)
            {
                cmbSensorType.AddItem(new CmbObject(106, RsmInt.GetString("IR_COOKIE_SENSOR")));
            }
            else if ((InputInterface.Kind == Interfaces.SMART_CONTROL) ||
                     (InputInterface.Kind == Interfaces.SMART_CONTROL_PULSE) ||
                     (InputInterface.Kind == Interfaces.SMART_CONTROL_MG) ||
                     (InputInterface.Kind == Interfaces.PROSOFT_AURUS_CONTROL) ||
                     (InputInterface.Kind == Interfaces.PROSOFT_SMART_CONTROL) ||
                     (InputInterface.Kind == Interfaces.PROSOFT_AURUS_FT) ||
                     (InputInterface.Kind == Interfaces.PROSOFT_MINIAURUS))
            {
                cmbSensorType.AddItem(new CmbObject(1, RsmInt.GetString("AURUS_TEMPSENS")));
            }
            else if (InputInterface.Kind == Interfaces.PROSOFT_AURUST)
            {
                // Only input numbers 0 and 1 get a second entry here: temperature for 0, light for
                // 1. Any other input on this interface offers only the no-sensor entry.
                if (mInputNr == 0)
                    cmbSensorType.AddItem(new CmbObject(1, RsmInt.GetString("AURUS_TEMPSENS")));
                else if (mInputNr == 1)
                    cmbSensorType.AddItem(new CmbObject(4, RsmInt.GetString("AURUS_LIGHTSENS")));
            }
            else if (InputInterface.Kind == Interfaces.PROSOFT_IP_INTERFACE || InputInterface.Kind == Interfaces.AURUS_INTERFACE || InputInterface.Kind == Interfaces.PROSOFT_AURUS10K)
            {
                // These interfaces offer three entries: digital input use, power and pulse.
                cmbSensorType.ClearItems();
                
                cmbSensorType.AddItem(new CmbObject(0, RsmInt.GetString("UseAsDigInput")));
                cmbSensorType.AddItem(new CmbObject(9, RsmInt.GetString("PowerSensor")));
                cmbSensorType.AddItem(new CmbObject(8, RsmInt.GetString("PulseSensor")));
            }
            else
            {
                // The default list offers temperature, underfloor, humidity and three light sensor
                // kinds; the HomKit gateway adds sun, analog and wind on top.
                cmbSensorType.AddItem(new CmbObject(1, RsmInt.GetString("TempSensor")));
                cmbSensorType.AddItem(new CmbObject(105, RsmInt.GetString("UnderfloorSensor")));
                cmbSensorType.AddItem(new CmbObject(2, RsmInt.GetString("HumSensor")));
                cmbSensorType.AddItem(new CmbObject(3, RsmInt.GetString("LightSensDark")));
                cmbSensorType.AddItem(new CmbObject(4, RsmInt.GetString("LightSensNormal")));
                cmbSensorType.AddItem(new CmbObject(5, RsmInt.GetString("LightSensSun")));
                if (InputInterface.Kind == Interfaces.PROSOFT_HOMKIT_GW)
                {
                    cmbSensorType.AddItem(new CmbObject(11, RsmInt.GetString("SunAnalogSensor")));
                    cmbSensorType.AddItem(new CmbObject(7, RsmInt.GetString("AnalogSensor")));
                    cmbSensorType.AddItem(new CmbObject(102, RsmInt.GetString("WindSensor")));
                }
                
            }

            // The four signal types get indexes 0 to 3 in the order shown.
            cmbSignalType.Items.Clear();
            cmbSignalType.Items.Add(new CmbObject(0, RsmInt.GetString("ZeroToFiveV")));
            cmbSignalType.Items.Add(new CmbObject(1, RsmInt.GetString("ZeroToTenV")));
            cmbSignalType.Items.Add(new CmbObject(2, RsmInt.GetString("ZeroToTwentymA")));
            cmbSignalType.Items.Add(new CmbObject(3, RsmInt.GetString("FourToTwentymA")));

            // Heating and cooling arrangement lists get the same eight control methods, so an
            // index means the same in both boxes.
            FillCmbControlMethod(cmbArrangementH);
            FillCmbControlMethod(cmbArrangementC);

            FillCoolHeatControlMode();
        }

        /// <summary>
        /// Clears the box first, so repeated calls do not pile up entries.
        /// </summary>
        private void FillCmbControlMethod(ComboBox cmb)
        {
            cmb.Items.Clear();
            cmb.Items.Add(new CmbObject(0, RsmInt.GetString("None")));
            cmb.Items.Add(new CmbObject(1, RsmInt.GetString("StandardRelay")));
            cmb.Items.Add(new CmbObject(2, RsmInt.GetString("AnalogControl")));
            cmb.Items.Add(new CmbObject(((int)Funcs.FUNC_STEPED_OR), RsmInt.GetString("StepsOR")));
            cmb.Items.Add(new CmbObject(((int)Funcs.FUNC_STEPED_AND), RsmInt.GetString("StepsAND")));
            cmb.Items.Add(new CmbObject((int)Funcs.FUNC_FANCOIL, RsmInt.GetString("FanCoilUnit")));
            cmb.Items.Add(new CmbObject((int)Funcs.FUNC_OPMODE, RsmInt.GetString("LocalMood")));
            cmb.Items.Add(new CmbObject((int)Funcs.FUNC_MEMFLAG, RsmInt.GetString("Flag")));
        }

        private void InitFncSelectorHeatCool(FncSelector fncsel, int parentopt, int parentindex)
        {
            fncsel.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
            fncsel.setParentFnc(20);
            fncsel.setParentOpt(parentopt);
            fncsel.setParentIndex(parentindex);
        }

        /// <summary>
        /// Fills the group and zone comboboxes with the bounds of the external sensor interface
        /// </summary>
        private void InitGroupAndZoneData()
        {
            // Only Airzone and Modbus interfaces have group and zone addresses; for other kinds
            // both boxes keep their current contents.
            if (InputInterface.Kind != Interfaces.AIRZONE && InputInterface.Kind != Interfaces.AURUS_MODBUS)
                return;

            // The cast depends on the kind check above. The bounds array is read as minimum group,
            // maximum group, minimum zone, maximum zone, in that order.
            byte[] bounds = ((HVACInputInterface)InputInterface).GetGroupZoneBounds();

            int minGroup = bounds[0];
            int maxGroup = bounds[1];
            int minZone = bounds[2];
            int maxZone = bounds[3];

            cmbSystemAdr.ClearItems();
            // Both ends are inclusive: bounds 1 and 4 produce the items 1, 2, 3 and 4.
            for (int group = minGroup; group <= maxGroup; group++)
            {
                cmbSystemAdr.AddItem(new CmbObject(group, group.ToString()));
            }
            // With a single possible group it is selected and locked, since there is nothing to
            // choose; a minimum above the maximum gives an empty, enabled box.
            if (cmbSystemAdr.ItemCount == 1)
            {
                cmbSystemAdr.SelectedIndex = 0;
                cmbSystemAdr.Enabled = false;
            }
            else
                cmbSystemAdr.Enabled = true;

            cmbZoneNr.ClearItems();
            for (int zone = minZone; zone <= maxZone; zone++)
            {
                cmbZoneNr.AddItem(new CmbObject(zone, zone.ToString()));
            }
            // Same rule as for groups: bounds 2 and 2 give one zone, which is selected and
            // disabled.
            if (cmbZoneNr.ItemCount == 1)
            {
                cmbZoneNr.SelectedIndex = 0;
                cmbZoneNr.Enabled = false;
            }
            else
                cmbZoneNr.Enabled = true;
        }

        private void SetSensorDefaults(int senstype, TTSensor tempsens)
        {
            // The cooling and heating mode is set first for every sensor type, before the
            // type-specific defaults.
            SetCoolHeatMode(tempsens);

            // Temperature, Airzone and underfloor sensors share day 20, night 10, standby 2.5 and
            // cooling night 30; only the plain temperature sensor also gets a compensation of −2.
            if (senstype == (int)Sensors.TEMP_SENSOR || senstype == (int)Sensors.AIRZONE_SENSOR || senstype == (int)Sensors.UnderfloorSensor)
            {
                if (senstype == (int)Sensors.TEMP_SENSOR)
                    tempsens.SetCompensation(-2f);
                tempsens.SetDay(20f);
                tempsens.SetNight(10f);
                tempsens.SetStandby(2.5f);
                tempsens.SetCoolingNight(30f);
            }
            else if (senstype == (int)Sensors.IR_SENSOR)
            {
                // The cast assumes an IR sensor only occurs on the IR cookie interface. Fan
                // speeds, auto speed, allowed modes and swing are copied from it.
                IR_Cookie_HVAC irInterface = (IR_Cookie_HVAC)InputInterface;

                tempsens.SetDay(20f);
                tempsens.SetNight(16f);
                tempsens.SpeedCount = irInterface.SupportedFanSpeeds;
                tempsens.mExternalAutoSpeed = irInterface.HasAutoSpeed;
                tempsens.AllowCooling = irInterface.AllowCooling;
                tempsens.AllowDry = irInterface.AllowDry;
                tempsens.AllowHeating = irInterface.AllowHeating;
                tempsens.AllowVentilation = irInterface.AllowVentilation;
                tempsens.HasSwing = irInterface.HasSwing;
                tempsens.SetStandby(2f);
                tempsens.SetCoolingNight(30f);
            }
            else if (senstype == (int)Sensors.IP_SENSOR || senstype == (int)Sensors.MODBUS_SENSOR)
            {
                tempsens.SetDay(20f);
                // For HVAC_SENS the configured minimum and maximum are stored on the sensor and
                // the minimum is also the night value; Daikin uses night 16 and the rest 17.
                if (InputInterface.Kind == Interfaces.HVAC_SENS)
                {
                    tempsens.mMaximum = this._interfaceTypeDefinition.HVACConfiguration.MaximumTemperature;
                    tempsens.mMinimum = this._interfaceTypeDefinition.HVACConfiguration.MinimumTemperature;
                    tempsens.SetNight((float)this._interfaceTypeDefinition.HVACConfiguration.MinimumTemperature);
                }
                else if (InputInterface.Kind == Interfaces.PROSOFT_DAIKIN305)
                    tempsens.SetNight(16f);
                else
                    tempsens.SetNight(17f);

                // Speed count is 3 except for HVAC_SENS, which takes the configured default. It
                // may be overwritten again by the copy from the previous sensor below.
                if (InputInterface.Kind == Interfaces.PROSOFT_MITSUBISHI)
                    tempsens.SpeedCount = 3;
                else if (InputInterface.Kind == Interfaces.HVAC_SENS)
                    tempsens.SpeedCount = this._interfaceTypeDefinition.HVACConfiguration.DefaultdefaultSensorSpeed;
                else
                    tempsens.SpeedCount = 3;

                tempsens.SetStandby(2.5f);
                tempsens.SetCoolingNight(30f);

                // Sensors maps zone keys to input numbers. If input mInputNr − 1 already has a
                // sensor, its mode permissions, speed count and auto speed are copied. For
                // example, with mInputNr 3 and a key 7 holding value 2, sensorzones[7] is the
                // source.
                if (InputInterface.Sensors.ContainsValue(mInputNr - 1))
                {
                    TTSensor parSens = sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr - 1)]];
                    tempsens.AllowCooling = parSens.AllowCooling;
                    tempsens.AllowDry = parSens.AllowDry;
                    tempsens.AllowHeating = parSens.AllowHeating;
                    tempsens.AllowVentilation = parSens.AllowVentilation;
                    tempsens.SpeedCount = parSens.SpeedCount;
                    tempsens.mExternalAutoSpeed = parSens.mExternalAutoSpeed;
                }
            }
            else
            {
                // Any other sensor type starts with day and night at zero; only power and pulse
                // sensors get the extra metering defaults below.
                tempsens.SetDay(0f);
                tempsens.SetNight(0f);
                if (senstype == (int)Sensors.POWER_SENSOR)
                {
                    // Power: totals in kWh, real time in W, 1000 pulses and 1000 real-time units
                    // per total unit, time base 4, real-time value hidden.
                    tempsens.mUnit = "kWh";
                    tempsens.mSignalType = 4;
                    tempsens.mRTUnit = "W";
                    tempsens.PulseCountPerTotalUnit = 1000f;
                    tempsens.RTUnitsPerTotalUnit = 1000f;
                    tempsens.TimeBase = 4;
                    tempsens.ShowRealTime = false;
                }
                else if (senstype == (int)Sensors.PULSE_SENSOR)
                {
                    // Pulse: totals in m³, real time in L/h, the same 1000 ratios, time base 3,
                    // and the real-time value is shown.
                    tempsens.mUnit = "m³";
                    tempsens.mSignalType = 4;
                    tempsens.mRTUnit = "L/h";
                    tempsens.PulseCountPerTotalUnit = 1000f;
                    tempsens.RTUnitsPerTotalUnit = 1000f;
                    tempsens.TimeBase = 3;
                    tempsens.ShowRealTime = true;
                }
            }
        }


        /// <summary>
        /// Updates the preset panel for the selected sensor type. It reads the type from the combo
        /// box and fills the current sensor's presets before changing visibility.
        /// </summary>
        private void setPanelOptions()
        {
            int senstype = 0;

            if (cmbSensorType.SelectedItem != null)
            {
                senstype = (cmbSensorType.SelectedItem).Index;
            }
            else
            {
                // When nothing is selected, the first entry is selected but senstype stays 0 for
                // the rest of this call.
                cmbSensorType.SelectedIndex = 0;
            }
            TTSensor tempsens = GetCurrentSensor();

            // Presets are filled for the current sensor even when its type turns out to hide the
            // panel.
            InitSensorPresets(tempsens);

            switch (senstype)
            {
                case (int)Sensors.NO_SENSOR:
                    pnlPresets.Visible = false;
                    break;
                case (int)Sensors.AIRZONE_SENSOR:

                    SetUIForTemperaturePresetsVisible();
                    SetExternalSensVisibility(true, false, false,false);
                    break;
                case (int)Sensors.MODBUS_SENSOR:
                    SetUIForTemperaturePresetsVisible();
                    SetExternalSensVisibility(false, true, false,true);
                    break;
                case (int)Sensors.IR_SENSOR:
                    SetUIForTemperaturePresetsVisible();
                    // The shared helper makes the maximum temperature visible, so it must run
                    // before these lines hide it again for IR sensors.
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false ;
                    SetExternalSensVisibility(false, false, false, false);

                    break;
                case (int)Sensors.IP_SENSOR:
                    SetUIForTemperaturePresetsVisible();
                    SetExternalSensVisibility(false, false, true, true);
                    // The zone number label is retitled only for Daikin and Mitsubishi; other
                    // interfaces keep its current text.
                    if (InputInterface.Kind == Interfaces.PROSOFT_DAIKIN305)
                        lblDaikinZoneNr.Text = RsmInt.GetString("lblDaikinZoneNr");
                    else if (InputInterface.Kind == Interfaces.PROSOFT_MITSUBISHI)
                        lblDaikinZoneNr.Text = RsmInt.GetString("MitsubishiZoneNr");
                    break;
                case (int)Sensors.LIGHT_SENS_DARK:
                case (int)Sensors.LIGHT_SENS_NORMAL:
                case (int)Sensors.LIGHT_SENS_SUN:
                case (int)Sensors.HUM_SENSOR:
                    // The panel is shown only when there is a sensor whose first function is used.
                    if (tempsens == null || tempsens.GetFnc(0) == (int)Funcs.FUNC_NOTUSED)
                        pnlPresets.Visible = false;
                    else
                        pnlPresets.Visible = true;
                    SetExternalSensVisibility(false, false, false, false);
                    lblPresetD.Text = RsmInt.GetString("PresetDay");
                    lblPresetN.Text = RsmInt.GetString("PresetNight");
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    SetPresetVisibility(true, true, false, false);
                    break;
                case (int)Sensors.ANALOG_SENSOR:
                case (int)Sensors.SUN_ANALOG_SENSOR:
                case (int)Sensors.WIND_SENSOR:
                    if (tempsens == null || tempsens.GetFnc(0) == (int)Funcs.FUNC_NOTUSED)
                        pnlPresets.Visible = false;
                    else
                        pnlPresets.Visible = true;
                    SetExternalSensVisibility(false, false, false, false);
                    lblPresetD.Text = RsmInt.GetString("PresetDay");
                    lblPresetN.Text = RsmInt.GetString("PresetNight");
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    SetPresetVisibility(true,true,false,false);
                    break;
                case (int)Sensors.PULSE_SENSOR:
                case (int)Sensors.POWER_SENSOR :
                    if (tempsens == null || tempsens.GetFnc(0) == (int)Funcs.FUNC_NOTUSED)
                        pnlPresets.Visible = false;
                    else
                        pnlPresets.Visible = true;
                    // The total unit box is read-only for power sensors and editable for pulse
                    // sensors.
                    if (senstype == (int)Sensors.POWER_SENSOR)
                        txbTotalUnit.ReadOnly = true;
                    else
                        txbTotalUnit.ReadOnly = false;
                    SetExternalSensVisibility(false, false, false, false);
                    lblPresetD.Text = RsmInt.GetString("PresetDay");
                    lblPresetN.Text = RsmInt.GetString("PresetNight");
                    lblMaxTemp.Visible = false;
                    txtMaxTemperature.Visible = false;
                    SetPresetVisibility(true,true,false,false);
                    break;
                case (int)Sensors.TEMP_SENSOR:
                case (int)Sensors.UnderfloorSensor:
                    // A null sensor makes the function checks throw; the catch treats that case as
                    // no presets and hides the panel.
                    try
                    {
                        SetExternalSensVisibility(false, false, false, false);

                        // The panel is hidden only when both the first and second functions are
                        // unused; one used function is enough to show the temperature presets.
                        if (tempsens.GetFnc(0) == (int)Funcs.FUNC_NOTUSED && tempsens.GetFnc(1) == (int)Funcs.FUNC_NOTUSED)
                        {
                            pnlPresets.Visible = false;
                            return;
                        }

                        SetUIForTemperaturePresetsVisible();
                        return;
                    }
                    catch (NullReferenceException)
                    {
                        pnlPresets.Visible = false;
                        return;
                    }
                // Digital and analog inputs return without touching the panel, as does any type
                // value not listed here.
                case (int)Sensors.DIGIT_INP:
                    return;
                case (int)Sensors.ANALOG_INP:
                    return;
            }
        }

        /// <summary>
        /// Shows the panel with the maximum temperature and all four preset groups, and gives the
        /// labels temperature texts; callers hide parts afterwards where needed.
        /// </summary>
        private void SetUIForTemperaturePresetsVisible()
        {
            pnlPresets.Visible = true;
            lblMaxTemp.Visible = true;
            txtMaxTemperature.Visible = true;
            lblPresetD.Text = RsmInt.GetString("DayTemp");
            lblPresetN.Text = RsmInt.GetString("NightTemp");
            lblPresetSB.Text = RsmInt.GetString("StandbyPreset");
            SetPresetVisibility(true, true, true, true);
        }

        /// <summary>
        /// Returns the sensor linked to the current input number, or null when none is linked or
        /// the lookup throws.
        /// </summary>
        private TTSensor GetCurrentSensor()
        {
            try
            {
                int senszone = 0;
                if (InputInterface.Sensors.ContainsValue(mInputNr))
                {
                    // The zone key is the key whose value equals mInputNr; that key indexes
                    // sensorzones.
                    senszone = InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)];
                    return sensorzones[senszone];
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The first flag toggles whether the type label and name box are enabled; the second
        /// toggles whether compensation is visible.
        /// </summary>
        private void SetSensDefinitionsVisibility(bool enabled, bool compensation)
        {
            lblSensorType.Enabled = enabled;
            txbSensorName.Enabled = enabled;
            lblCompensation.Visible = compensation;
            udCompensation.Visible = compensation;
        }

        private void SetExternalSensVisibility(bool airzone, bool modbus, bool ipsens,bool SpeedAndMode)
        {
            lblModbusGroupNr.Visible = modbus;
            lblModbusZone.Visible = modbus;

            lblSystemAdr.Visible = airzone;
            lblZoneNr.Visible = airzone;

            // Airzone and Modbus share the group and zone boxes but each shows its own pair of
            // labels.
            cmbSystemAdr.Visible = airzone | modbus;
            cmbZoneNr.Visible = airzone | modbus;

            lblDaikinZoneNr.Visible = ipsens;
            txbDaikinZoneNr.Visible = ipsens;
            // One flag drives every speed, mode and resolution control as a group.
            lblSpeedMode.Visible = SpeedAndMode;
            cmbSpeedMode.Visible = SpeedAndMode;
            chbModes.Visible = SpeedAndMode;
            lblModes.Visible = SpeedAndMode;
            chbAutoSpeed.Visible = SpeedAndMode;
            chbAutoMode.Visible = SpeedAndMode;
            cmbHVACResolution.Visible = SpeedAndMode;
            lblHVACResolution.Visible = SpeedAndMode;
        }

        /// <summary>
        /// The standby flag also drives the equals label and udPresetHysteris; the cool flag drives
        /// the cooling night control and its two labels.
        /// </summary>
        private void SetPresetVisibility(bool day, bool night, bool standby, bool cool)
        {
            lblPresetD.Visible = day;
            lblPresetN.Visible = night;
            lblPresetSB.Visible = standby;
            lblEquals.Visible = standby;
            lblCoolD.Visible = cool;
            udPresetCoolingNight.Visible = cool;
            lblCoolSB.Visible = cool;
            udPresetHysteris.Visible = standby;
            udPresetDay.Visible = day;
            udPresetNight.Visible = night;
            udPresetStandby.Visible = standby;
        }
        #endregion

        /// <summary>
        /// Fills up the items inside the External sensors listbox
        /// </summary>
        private void FillLsbExternalSensors()
        {
            // Each entry in Sensors becomes one list item whose index is the input number and
            // whose text is an external id, a space and the sensor name.
            lsbExternalSensors.Items.Clear();
            for (int i = 0; i < InputInterface.Sensors.Count; i++)
            {
                if (this.InputInterface.GetKind() == (int)Interfaces.HVAC_SENS)
                {
                    // For HVAC_SENS the id converter is chosen by the driver name in the HVAC
                    // configuration and is fetched again on every pass.
                    IExternalHvacSensorIdConverter iezhsic = WorkspaceContext.Current.DoipTableManager.ExternalHvacSensorIdConverterService.GetExternalHvacSensorIdConverter(this._interfaceTypeDefinition.HVACConfiguration.DriverName);
                    TTSensor parsens = this.sensorzones[InputInterface.Sensors.Keys[i]];

                    lsbExternalSensors.Items.Add(new CmbObject(InputInterface.Sensors.Values[i], iezhsic.GetExternalSensorId(parsens) + " " +
                        sensorzones[(InputInterface.Sensors.Keys[i])].Name));
                }
                else
                {
                    // Other kinds take the zone text from the sensor itself, passing the interface
                    // kind.
                    lsbExternalSensors.Items.Add(new CmbObject(InputInterface.Sensors.Values[i],
                    sensorzones[InputInterface.Sensors.Keys[i]].GetExternalSensZoneStr(this.InputInterface.GetKind()) + " " + sensorzones[InputInterface.Sensors.Keys[i]].Name));
                }
            }
        }

        private void FillLsbExternalSensors(int nr)
        {
            // mBusy is true while the list is refilled and selected, and lowered only after the
            // selection.
            mBusy = true;
            FillLsbExternalSensors();

            for (int i = 0; i < lsbExternalSensors.Items.Count; i++)
            {
                // Selects the item for the current input number; if none matches, the refill
                // leaves nothing selected.
                if (((CmbObject)lsbExternalSensors.Items[i]).Index == mInputNr)
                {
                    lsbExternalSensors.SelectedIndex = i;
                    break;
                }
            }

            mBusy = false;
        }
    }
}
