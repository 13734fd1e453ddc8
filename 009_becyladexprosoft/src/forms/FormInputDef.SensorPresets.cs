/*
 * Event handlers and helpers of the input definition form that edit the sensor the form is
 * showing. The current sensor is found by looking up mInputNr among the values of
 * InputInterface.Sensors, taking the matching key and indexing sensorzones with it; several
 * handlers use GetCurrentSensor for the same job. Preset controls write the day, night, standby
 * and cooling values to that sensor and refresh the labels derived from them. Leave handlers check
 * typed text and put the stored value back when it is rejected. External-sensor handlers add,
 * renumber and delete zones, using mBusy to skip work while the form refills its own controls.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.constants.decodeencode;
using be.cyladex.nbtbase.exceptions;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.managers;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.constants.decodeencode;
using be.cyladex.nbtfile.doip.interfaces.hvacmodbus;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.workspace;
using be.cyladex.nbtfile.system;
using be.cyladex.nbtfile.communcation.hvac;
using be.cyladex.nbtfile.constants.decodeencode.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.interfaces.imax;
using be.cyladex.nbtfile.doip.interfaces.imax8;
using be.cyladex.nbtfile.doip.interfaces.imax9;
using be.cyladex.nbtfile.newinterfaces;
using be.cyladex.resources;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.managers.calcmanagement.interfaces;
using System.Linq;
using be.cyladex.nbtbase.languages.resources;
using be.cyladex.nbtfile.doip.classes.sensor;
using be.cyladex.nbtfile.helpers;
using be.cyladex.nbtfile.validation;
using be.cyladex.nbtfile.doip.iodevices.classes;
using be.cyladex.nbtfile.doip.helpers;
using be.cyladex.nbtfile.doip.interfaces.hvac;
using be.cyladex.nbtfile.extensions;
using be.cyladex.nbtfile.doip.interfaces.hvac.save.loadnodes;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.newinterfaces.hvac;
using be.cyladex.nbtfile.usercontrols;
using NBtFile.Core.Workspace.AvTester.Manager;

#endregion

namespace be.cyladex.prosoft.forms
{
  public partial class FormInputDef : Form
  {
    /// <summary>
    /// Shared handler for one load slot. It stores the chosen function on the zone for loadIndex,
    /// then sets up to three function selectors and their labels for that function.
    /// </summary>
    private void cmbControlMethod_SelectedIndexChanged(ComboBox cmb, int loadIndex, FncSelector fncSel1, FncSelector fncSel2, FncSelector fncSel3, Label lbl1, Label lbl2, Label lbl3)
    {
      var SensType = ((CmbObject) cmb.SelectedItem).Index;
      var SensorId = InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)];
      // The Centrale value comes from the chosen function and the zone's own Centrale; the
      // ventilation cases below replace it.
      var Centrale = GetCentrale(SensType, sensorzones[SensorId].Centrale);

      // The zone is updated before setPanelOptions runs and before the selectors read the load
      // values back with GetLd1/2/3.
      sensorzones[SensorId].SetFnc(loadIndex, SensType);
      setPanelOptions();
      switch (SensType)
      {
        // NONE clears all three selectors with an empty TTFncSet at index -1 and hides every
        // selector and label.
        case SensorFunction.NONE:
          fncSel1.setFncSet(new TTFncSet(), -1);
          fncSel2.setFncSet(new TTFncSet(), -1);
          fncSel3.setFncSet(new TTFncSet(), -1);
          fncSel1.Visible = false;
          fncSel2.Visible = false;
          fncSel3.Visible = false;
          lbl1.Visible = false;
          lbl2.Visible = false;
          lbl3.Visible = false;
          break;
          
        // Single-output functions use only selector 1, bound to load 1 with the function itself.
        // The label is FanCoilUnit, a literal "IR Cookie:" or OnOff.
        case SensorFunction.ONOFF:
        case SensorFunction.SCENARIO:
        case SensorFunction.DEROGATION:
        case SensorFunction.FANCOILUNIT:
        case SensorFunction.IR_COOKIE:
          fncSel1.setFncSet(new FncSet(SensType, sensorzones[SensorId].GetLd1(loadIndex), Centrale));
          fncSel1.Visible = true;
          fncSel2.Visible = false;
          fncSel3.Visible = false;
          if (SensType == SensorFunction.FANCOILUNIT)
            lbl1.Text = RsmInt.GetString("FanCoilUnit");
          else if (SensType == SensorFunction.IR_COOKIE)
            lbl1.Text = @"IR Cookie:";
          else
            lbl1.Text = RsmInt.GetString("OnOff");
          lbl1.Visible = true;
          lbl2.Visible = false;
          lbl3.Visible = false;
          break;
          
        // Selector 1 gets the ON command on load 1, and selector 2 gets the ONANALOG command on
        // load 2.
        case SensorFunction.ONOFFANALOG:
          fncSel1.setFncSet(new FncSet(OnOffCommands.ON, sensorzones[SensorId].GetLd1(loadIndex), Centrale));
          fncSel2.setFncSet(new FncSet(OnOffCommands.ONANALOG, sensorzones[SensorId].GetLd2(loadIndex), Centrale));
          fncSel1.Visible = true;
          fncSel2.Visible = true;
          fncSel3.Visible = false;
          lbl1.Text = RsmInt.GetString("OnOff");
          // The label shows 50 divided by the analog delta value, rounded to a whole number with
          // Math.Round's default to-even midpoint rule. With a delta of 4, 50/4 = 12.5 gives 12;
          // with a delta of 5 it gives 10.
          lbl2.Text = RsmInt.GetString("AnalogOutput") + Math.Round((50F / (WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getAnalogDeltaVal())), 0) + RsmInt.GetString("percentage") + ")";
          lbl1.Visible = true;
          lbl2.Visible = true;
          lbl3.Visible = false;
          break;
          
        // Each ventilation speed is driven as a plain on/off output, so Centrale is recomputed for
        // ONOFF and loads 1, 2 and 3 get one speed each.
        case SensorFunction.THREESTEPSVENTILATION:
        case SensorFunction.THREESTEPSVENTILATIONAUTO:
          Centrale = GetCentrale(SensorFunction.ONOFF, sensorzones[SensorId].Centrale);
          fncSel1.setFncSet(new FncSet(SensorFunction.ONOFF, sensorzones[SensorId].GetLd1(loadIndex), Centrale));
          fncSel2.setFncSet(new FncSet(SensorFunction.ONOFF, sensorzones[SensorId].GetLd2(loadIndex), Centrale));
          fncSel3.setFncSet(new FncSet(SensorFunction.ONOFF, sensorzones[SensorId].GetLd3(loadIndex), Centrale));
          fncSel1.Visible = true;
          fncSel2.Visible = true;
          fncSel3.Visible = true;
          lbl1.Text = RsmInt.GetString("SpeedLow");
          // Medium speed is labelled with minus half the delta and high speed with minus the full
          // delta. A delta of 4 gives " -2" and " -4".
          lbl2.Text = RsmInt.GetString("SpeedMed") + @" -" + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getAnalogDeltaVal() / 2f + RsmInt.GetString("SpeedEnd");
          lbl3.Text = RsmInt.GetString("SpeedHigh") + @" -" + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getAnalogDeltaVal() + RsmInt.GetString("SpeedEnd");
          lbl1.Visible = true;
          lbl2.Visible = true;
          lbl3.Visible = true;
          break;
          
        // Unlisted functions hide the selectors but leave the labels' visibility and text as they
        // were.
        default:
          fncSel1.Visible = false;
          fncSel2.Visible = false;
          fncSel3.Visible = false;
          break;
      }

      // Both dual selector controls get the sensorzones collection again after the zone change.
      dualFncSelectorButton.SensorZones = sensorzones;
      dualFncSelectorExtra.SensorZones = sensorzones;
    }

    /// <summary>
    /// Day setpoint changed. For thermostat-style types it stores the day value and recomputes the
    /// text derived from it. The standby field is day minus standby, the cooling label is day plus
    /// mDeltaTempVal, and cooling at standby adds the standby offset as well. For example, day 21,
    /// standby 3 and delta 2 give 18, 23 and 26.
    /// </summary>
    private void udPresetDay_SelectedItemChanged(object sender, EventArgs e)
    {
      if (udPresetDay.SelectedItem == null)
        return;

      var sensor = GetCurrentSensor();
      if (sensor == null) return;

      // DudObject.GetFloatIndex supplies the numeric value behind the selected item.
      var dayval = ((DudObject) udPresetDay.SelectedItem).GetFloatIndex();

      switch ((cmbSensorType.SelectedItem).Index)
      {
        case SensorType.THERM: 
        case SensorType.TOUCH96X96: 
        case SensorType.STSNOTIMER:                
          try
          {  
            // Any exception in these four steps is caught and ignored, so the steps that ran
            // before it stay applied.
            udPresetStandby.Text = @"" + (dayval - sensor.GetStandby()) + RsmInt.GetString("degreeC");
            sensor.SetDay(dayval);
            lblCoolD.Text = RsmInt.GetString("AtCooling") + @" " + (dayval + mDeltaTempVal) + RsmInt.GetString("degreeC");
            lblCoolSB.Text = RsmInt.GetString("AtCooling") + @" " + (dayval + mDeltaTempVal + sensor.GetStandby()) + RsmInt.GetString("degreeC");
          }
          catch (Exception exc)
          { }
          break;
          
        case SensorType.HERTIG_IMX: 
        case SensorType.INSELEKTRO: 
        case SensorType.DG_LCDM4:        
          // For these types the day value is applied only when CheckPresetLimits passes; otherwise
          // the sensor keeps its previous day value and nothing is updated.
          if (CheckPresetLimits(sensor))
          {
            try
            {  
              udPresetStandby.Text = @"" + (dayval - sensor.GetStandby()) + RsmInt.GetString("degreeC");
              sensor.SetDay(dayval);
              lblCoolD.Text = RsmInt.GetString("AtCooling") + @" " + (dayval + mDeltaTempVal) + RsmInt.GetString("degreeC");
              lblCoolSB.Text = RsmInt.GetString("AtCooling") + @" " + (dayval + mDeltaTempVal + sensor.GetStandby()) + RsmInt.GetString("degreeC");
            }
            catch (Exception exc)
            { }
          }
          break;
          
        // Other sensor types store the day value without touching the derived labels.
        default:
          sensor.SetDay(dayval);
          break;
      }
      
    }

    /// <summary>
    /// Night setpoint changed. The zone is resolved straight from mInputNr without a null check,
    /// and no derived label depends on the night value.
    /// </summary>
    private void udPresetNight_SelectedItemChanged(object sender, EventArgs e)
    {
      if (udPresetNight.SelectedItem == null)
        return;

      var sensorId = InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)];
      var nightval = ((DudObject) udPresetNight.SelectedItem).GetFloatIndex();
        
      switch ((cmbSensorType.SelectedItem).Index)
      {            
        case SensorType.THERM: 
        case SensorType.TOUCH96X96: 
        case SensorType.STSNOTIMER:
        case SensorType.HERTIG_IMX: 
        case SensorType.INSELEKTRO: 
        case SensorType.DG_LCDM4: 
          // For the thermostat-style types an exception from SetNight is ignored; for other types
          // it propagates. The night value is not checked against CheckPresetLimits.
          try
          {  
            sensorzones[sensorId].SetNight(nightval);
          }
          catch (Exception exc)
          { }
          break;
          
        default:
          sensorzones[sensorId].SetNight(nightval);
          break;
      }
      
    }

    /// <summary>
    /// Hysteresis sets the standby offset. The standby field becomes day minus the offset and the
    /// cooling standby label becomes day plus mDeltaTempVal plus the offset; day 21, offset 2 and
    /// delta 2 give 19 and 25.
    /// </summary>
    private void udPresetHysteris_SelectedItemChanged(object sender, EventArgs e)
    {
      if (udPresetHysteris.SelectedItem == null)
        return;

      var sensor = GetCurrentSensor();
      if (sensor == null) return;
      
      var hysval = ((DudObject) udPresetHysteris.SelectedItem).GetFloatIndex();    
        
      // STSPROX and T25WITHAIR are listed but do nothing. Types with no case at all are also left
      // unchanged, because this switch has no default.
      switch ((cmbSensorType.SelectedItem).Index)
      {            
        case SensorType.THERM: 
        case SensorType.TOUCH96X96: 
        case SensorType.STSNOTIMER:                
          try
          {  
            sensor.SetStandby(hysval);
            udPresetStandby.Text = @"" + (sensor.GetDay() - hysval) + RsmInt.GetString("degreeC");          
            lblCoolSB.Text = RsmInt.GetString("AtCooling") + @" " + (sensor.GetDay() + mDeltaTempVal + hysval) + RsmInt.GetString("degreeC");
          }
          catch (Exception exc)
          { }
          break;
          
        case SensorType.HERTIG_IMX: 
        case SensorType.INSELEKTRO: 
        case SensorType.DG_LCDM4:         
          if (CheckPresetLimits(sensor))
          {
            try
            {  
              sensor.SetStandby(hysval);
              udPresetStandby.Text = @"" + (sensor.GetDay() - hysval) + RsmInt.GetString("degreeC");          
              lblCoolSB.Text = RsmInt.GetString("AtCooling") + @" "  + (sensor.GetDay() + mDeltaTempVal + hysval) + RsmInt.GetString("degreeC");
            }
            catch (Exception exc)
            { }
          }
          break;
          
        case SensorType.STSPROX: 
          break;
          
        case SensorType.T25WITHAIR: 
          break;
      }
    }


    /// <summary>
    /// Cooling-night setpoint changed. It is stored directly for the thermostat types, only after
    /// CheckPresetLimits passes for the second group, and ignored for all other types.
    /// </summary>
    private void udPresetCoolingNight_SelectedItemChanged(object sender, EventArgs e)
    {
      if (udPresetCoolingNight.SelectedItem == null)
        return;

      var sensor = GetCurrentSensor();
      if (sensor == null) return;
      
      switch ((cmbSensorType.SelectedItem).Index)
      {
        case SensorType.THERM: 
        case SensorType.TOUCH96X96: 
        case SensorType.STSNOTIMER:                
          sensor.SetCoolingNight(((DudObject) udPresetCoolingNight.SelectedItem).GetFloatIndex());
          break;
          
        case SensorType.HERTIG_IMX: 
        case SensorType.INSELEKTRO: 
        case SensorType.DG_LCDM4:         
          if (CheckPresetLimits(sensor)) 
            sensor.SetCoolingNight(((DudObject)udPresetCoolingNight.SelectedItem).GetFloatIndex());
          break;
          
        case SensorType.STSPROX: 
          break;
          
        case SensorType.T25WITHAIR: 
          break;
      }
    }

    private void udPresetDay_Leave(object sender, EventArgs e)
    {
      udPreset_Leave(udPresetDay);
    }    

    /// <summary>
    /// Runs when a preset control loses focus. It acts only when the typed text matches no item
    /// (SelectedIndex -1): it parses the text and tries to select the matching item. If parsing
    /// fails, no item matches, or the limit check fails, InitSensorPresets resets the presets from
    /// the sensor.
    /// </summary>
    private void udPreset_Leave(DomainUpDown dud)
    {
      var sensor = GetCurrentSensor();
      if (sensor == null) return;
      
      if (dud.SelectedIndex == -1)
      {
        float val = 0;
        try
        {
          // For HERTIG_IMX a failed limit check throws, which sends control to the catch block and
          // so resets the presets.
          if (sensor.GetSensType() == SensorType.HERTIG_IMX)
          {
            if (CheckPresetLimits(sensor) == false)
              throw new InvalidValueException();
          }
                    
          var text = dud.Text.Trim();
          val = (float)NumberHelper.GetDoubleFromText(text);
          SelectValueFromUpDownControl(dud, val);
          // SelectValueFromUpDownControl may leave nothing selected; that case is treated like bad
          // input.
          if (dud.SelectedIndex == -1)
            throw new InvalidValueException();
        }
        catch (Exception exc)
        {
          InitSensorPresets(sensor);
        } 
      }
    }

    /// <summary>
    /// The night and cooling-night controls share the same leave check as the day control.
    /// </summary>
    private void udPresetNight_Leave(object sender, EventArgs e)
    {
      udPreset_Leave(udPresetNight);
    }

    private void udPresetCoolingNight_Leave(object sender, EventArgs e)
    {
      udPreset_Leave(udPresetCoolingNight);
    }


    /// <summary>
    /// Tag holds the DudObject last accepted for the maximum temperature. Without it the handler
    /// does nothing.
    /// </summary>
    private void txtMaxTemperature_Leave(object sender, EventArgs e)
    {
      var sensor = GetCurrentSensor();
      if (sensor == null) return;
      
      if (txtMaxTemperature.Tag == null)
        return;
      
      // The "°C" suffix is removed before parsing.
      var text = txtMaxTemperature.Text.Replace("°C", "").Trim();
      
      float newValue;
      // Only a decimal point is allowed by the number style, and the invariant culture is used.
      // "25.5" parses, while "25,5" or "-3" fail, and failing text shows the last accepted item
      // again.
      var res = Single.TryParse(text, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out newValue);
      if (!res)
      {
        txtMaxTemperature.Text = ((DudObject)txtMaxTemperature.Tag).ToString();        
      }
      else
      {
        // If the value did not change, only the text is reformatted from the last accepted item.
        if (newValue == sensor.SensMaxTemp)
        {
          txtMaxTemperature.Text = ((DudObject)txtMaxTemperature.Tag).ToString();
        }
        else
        {
          var objCollection = txtMaxTemperature.Items.OfType<DudObject>();
          // The typed value snaps to the item with the smallest absolute difference. With items
          // 25, 26 and 27, typing 26.4 picks 26; on a tie the stable OrderBy keeps the earlier
          // item in the list.
          var expectedMinOrMaxObject =  objCollection.OrderBy(x => Math.Abs(x.GetFloatIndex() - newValue)).First();
          sensor.SensMaxTemp = expectedMinOrMaxObject.GetFloatIndex();
          
          txtMaxTemperature.Tag = expectedMinOrMaxObject;
          txtMaxTemperature.Text = expectedMinOrMaxObject.ToString();
          // Presets are re-initialised after the new maximum is stored on the sensor and in Tag.
          InitSensorPresets(sensor);
        }
      }
    }


    /// <summary>
    /// Stores the compensation offset on the current sensor. Only NullReferenceException is caught;
    /// other exceptions propagate.
    /// </summary>
    private void udSensorCompensation_SelectedItemChanged(object sender, EventArgs e)
    {
      if (udCompensation.SelectedItem == null)
        return;
      try
      {
        var sel = ((DudObject)udCompensation.SelectedItem).GetFloatIndex();
        var sensor = GetCurrentSensor();
        if (sensor == null) return;
        
        sensor.SetCompensation(sel);
      }
      catch (NullReferenceException exc)
      { }
    }

    private void txbSensName_Leave(object sender, EventArgs e)
    {
      // An empty name is not accepted: the stored zone name is written back, if the sensor exists.
      if (txbSensorName.Text.Equals(""))
      {
        if (InputInterface.Sensors.ContainsValue(mInputNr))
          txbSensorName.Text = sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].Name;
      }
      else
      {
        if (!InputInterface.Sensors.ContainsValue(mInputNr))
          return;
        
        // A new name is saved, then every list that shows zone names is refilled: the external
        // sensor list for external HVAC interfaces, both selector controls and the IR zone combo.
        sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].Name = txbSensorName.Text;

        if (InputInterface.IsExternalHvacInterface())
        {
          FillLsbExternalSensors(mInputNr);
        }
        dualFncSelectorButton.SensorZones = sensorzones;
        dualFncSelectorExtra.SensorZones = sensorzones;
        FillCmbIRZones(cmbSensorZone, sensorzones, InputInterface.mSensorzone);
      }
    }

    /// <summary>
    /// System address changed by the user; mBusy skips programmatic changes. The system/zone pair
    /// is saved only when CheckExternalSensorAvailable accepts it, otherwise the combo goes back to
    /// the stored system number.
    /// </summary>
    private void cmbSystemAdr_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (mBusy)
        return; 

      try
      {
        if (!CheckExternalSensorAvailable(cmbSystemAdr.SelectedKey, cmbZoneNr.SelectedKey))
        {
          cmbSystemAdr.SelectedKey = sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].mSystemNr;
          return;
        }

        sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].mSystemNr = cmbSystemAdr.SelectedKey;

        // Only the remote-sensor interface lists entries by system address, so only it refills the
        // list.
        if (InputInterface.Kind == Interfaces.EXTERNALHVACREMOTESENSORINTERFACE)
          FillLsbExternalSensors(mInputNr);

      }
      catch (Exception exc)
      { }
    }
    
    /// <summary>
    /// Zone number changed by the user. It is checked together with the current system address, and
    /// on success it is saved as mExternalZoneNr.
    /// </summary>
    private void cmbZoneNr_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (mBusy)
        return;
      
      try
      {
        if (!CheckExternalSensorAvailable(cmbSystemAdr.SelectedKey, cmbZoneNr.SelectedKey))
        {
          cmbSystemAdr.SelectedKey = sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].mSystemNr;
          return;
        }

        sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].mExternalZoneNr = cmbZoneNr.SelectedKey;
        
        if (InputInterface.Kind == Interfaces.EXTERNALHVACREMOTESENSORINTERFACE)
          FillLsbExternalSensors(mInputNr);
      }
      catch (Exception exc)
      { }
    }
    
    
    /// <summary>
    /// Adds an external sensor. It picks the lowest free sensor id, then the first free group and
    /// zone pair, and then opens the new id in the form.
    /// </summary>
    private void btnAddExternalSensor_Click(object sender, EventArgs e)
    {
      var newSensorId = -1;
      // The limit is mSensCount by default. The remote-sensor interface allows 64, or 50 when its
      // Option is 5 or 6.
      var maxNrSatelliteSensors = InputInterface.mSensCount;
      if (InputInterface.Kind == Interfaces.EXTERNALHVACREMOTESENSORINTERFACE)
      {
        maxNrSatelliteSensors = 64;
        if (InputInterface.Option == 5 || InputInterface.Option == 6)
        {
          maxNrSatelliteSensors = 50;
        }
      }
      
      // The first id not already used as a value in Sensors is taken; if values 0, 1 and 3 are
      // used, the new id is 2.
      for (var i = 0; i < maxNrSatelliteSensors; i++)
      {
        if (!InputInterface.Sensors.ContainsValue(i))
        {
          newSensorId = i;
          break;
        }
      }
      
      if (newSensorId == -1)
      {
        // When no id is free, the message shown depends on the interface kind.
        if (InputInterface.Kind == Interfaces.HEATINGEQUIPMENT)
          TTMessageBox.Show(RsmInt.GetString("msbText6"));
        else if (InputInterface.Kind == Interfaces.DAIKIN)
          TTMessageBox.Show(RsmInt.GetString("msbText13"));
        else if (InputInterface.Kind == Interfaces.EXTERNALHVACREMOTESENSORINTERFACE)
          TTMessageBox.Show(RsmInt.GetString("msbText15"));
        else
          TTMessageBox.Show(RsmInt.GetString("msbtext5"));
      }
      else
      {
        if (!CheckSensorFree())
          return;
        
        var groupNr = -1;
        var zoneNr = -1;
        
        // Maps each group (system number) to the zone numbers already used in it. It is seeded
        // with the first group number so that group is always present.
        var existingDevices = new SortedList<int,List<int>>();
        existingDevices.Add(InputInterface.GetFirstGroupNr(), new List<int>());

        if (InputInterface.Kind == Interfaces.EXTERNALHVACREMOTESENSORINTERFACE)
        {
          for (var s = 0; s < InputInterface.Sensors.Count; s++)
          {
            var systemNr = sensorzones[InputInterface.Sensors.Keys[s]].mSystemNr;
            if (!existingDevices.ContainsKey(systemNr))
              existingDevices.Add(systemNr, new List<int>());
            
            existingDevices[systemNr].Add(sensorzones[InputInterface.Sensors.Keys[s]].mExternalZoneNr);
          }
        }
        else
        {
          // Other interface kinds collect every zone under key 0, so key 0 must be present in the
          // map, which here means the first group number is 0.
          for (var s = 0; s < InputInterface.Sensors.Count; s++)
          {
            existingDevices[0].Add(sensorzones[InputInterface.Sensors.Keys[s]].mExternalZoneNr);    
          }
        }
        
        
        // The bounds array is read in this order: minimum group, maximum group, minimum zone,
        // maximum zone.
        var values = ((HVACInputInterface) InputInterface).GetGroupZoneBounds();
        var minG = values[0];
        var maxG = values[1];
        var minZ = values[2];
        var maxZ = values[3];
        // Groups are scanned from the lowest. A group missing from the map is entirely free and
        // takes the minimum zone; otherwise its lowest unused zone is taken. For example, group 0
        // using zones {0, 1} with a zone range of 0 to 3 gives group 0, zone 2.
        for (int a = minG; a <= maxG; a++)
        {
          if (!existingDevices.ContainsKey(a))
          {
            groupNr = a;
            zoneNr = minZ;
            break;
          }
          bool found = false;
          for (int b = minZ; b <= maxZ; b++)
          {
            if (!existingDevices[a].Contains(b))
            {
              found = true;
              groupNr = a;
              zoneNr = b;
              break;
            }
          }

          if (found)
          {
            break;
          }
        }

        
        // Every group in range is full.
        if (groupNr == -1 || zoneNr == -1)
        {
          TTMessageBox.Show(RsmInt.GetString("msbText15"));
          return;
        }
          
        // The chosen pair is kept in the tmp fields, and mInputNr moves to the new id before the
        // sensor-type handler runs.
        tmpExternalzoneNr = zoneNr;
        tmpExternalGroupNr = groupNr;

        mInputNr = newSensorId;
        // Setting SelectedIndex to the value it already has raises no SelectedIndexChanged event,
        // so in that case the handler is called directly.
        if (cmbSensorType.SelectedIndex == 0)
          cmbSensType_SelectedIndexChanged(sender, e);
        else
          cmbSensorType.SelectedIndex = 0;
      }
    }
    
    /// <summary>
    /// Makes the chosen list entry the current sensor by its Index, then redisplays its data and
    /// panel options; mBusy skips refills.
    /// </summary>
    private void lsbExternalSensor_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (mBusy)
        return;
      mInputNr = ((CmbObject) lsbExternalSensors.SelectedItem).Index;
      ToonDataSensor();
      setPanelOptions();
    }

    private void txbIpAdres_Leave(object sender, EventArgs e)
    {
      try
      {
        // If the assignment fails, the field goes back to the stored address.
        InputInterface.Address.IpAddress = txbIpAdres.Text;
      }
      catch (Exception exc)
      {
        txbIpAdres.Text = InputInterface.Address.IpAddress;
      }
    }

    private void txbPortNr_Leave(object sender, EventArgs e)
    {
      try
      {
        // Int32.Parse throws on text that is not a number or is out of range, and the catch block
        // then restores the stored port.
        var port = Int32.Parse(txbPortNr.Text);
        InputInterface.Address.IpPort = port;
      }
      catch (Exception exc)
      {
        txbPortNr.Text = @"" + InputInterface.Address.IpPort;
      }
    }

    /// <summary>
    /// Sets the external id of the current sensor. DARKLAN_BT_GW uses a converter chosen by the
    /// driver name; heating equipment uses a three-part code; other kinds use a plain integer.
    /// Rejected input shows the stored value again.
    /// </summary>
    private void txbDaikinZoneNr_Leave(object sender, EventArgs e)
    {
      var sensorid = InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)];
      var tSensor = sensorzones[sensorid];
      if (InputInterface.Kind == Interfaces.DARKLAN_BT_GW)
      {
        var converter = WorkspaceContext.Current.DoipTableManager.ExternalHvacSensorIdConverterService.GetExternalHvacSensorIdConverter(_interfaceTypeDefinition.HVACConfiguration.DriverName);
        
        if (!converter.IsSensorIdValid(txbDaikinZoneNr.Text))
        {
          txbDaikinZoneNr.Text = converter.GetExternalSensorId(tSensor);
        }
        else
          converter.SetExternalSensorId(txbDaikinZoneNr.Text, tSensor);
      }
      else
      {
        var text = txbDaikinZoneNr.Text;
        int zoneNr = -1;
        if (InputInterface.Kind == Interfaces.HEATINGEQUIPMENT)
        {
          try
          {
            // A five-character code gets a '0' inserted at position 4, so "1-2-5" becomes
            // "1-2-05". Only characters 0 and 2 and the pair at 4–5 are read; characters 1 and 3
            // are not checked.
            if (text.Length == 5)
              text = text.Insert(4, "0");
            if (text.Length != 6)
            {
              txbDaikinZoneNr.Text = tSensor.GetExternalSensZoneStr(InputInterface.GetKind());
              return;
            }

            var firstPart = Int32.Parse(text.Substring(0, 1));
            var secondPart = Int32.Parse(text.Substring(2, 1));
            var thirdPart = Int32.Parse(text.Substring(4, 2));
            if (firstPart >= 1 && firstPart <= 2 && secondPart >= 1 && secondPart <= 4 && thirdPart >= 0 && thirdPart <= 15)
            {
              // Parts must be 1–2, 1–4 and 0–15, and they map to 64*(first-1) + 16*(second-1) +
              // third, a range of 0 to 127. For example, "2-3-07" gives 64 + 32 + 7 = 103.
              zoneNr = 64 * (firstPart - 1) + 16 * (secondPart - 1) + thirdPart;
            }
            else
            {
              txbDaikinZoneNr.Text = tSensor.GetExternalSensZoneStr(InputInterface.GetKind());
              return;
            }
          }
          catch (Exception exc)
          {
            txbDaikinZoneNr.Text = tSensor.GetExternalSensZoneStr(InputInterface.GetKind());
            return;
          }
        }
        else
        {
          try
          {
            zoneNr = Int32.Parse(text);
          }
          catch (Exception exc)
          {
            txbDaikinZoneNr.Text = tSensor.GetExternalSensZoneStr(InputInterface.GetKind());
          }
        }

        try
        {
          // The zone is checked with -1 as the system argument before it is stored and the list
          // refilled.
          if (!CheckExternalSensorAvailable(-1, zoneNr))
          {
            txbDaikinZoneNr.Text = tSensor.GetExternalSensZoneStr(InputInterface.GetKind());
            return;
          }

          tSensor.mExternalZoneNr = zoneNr;
          FillLsbExternalSensors(mInputNr);
        }
        catch (Exception exc)
        {
          txbDaikinZoneNr.Text = tSensor.GetExternalSensZoneStr(InputInterface.GetKind());
        }
      }
    }

    /// <summary>
    /// Deletes the current sensor from both sensorzones and InputInterface.Sensors under the same
    /// key. It then refills the list and selects the first entry, whose selection handler makes
    /// that entry current; with no entries left, the form is redisplayed.
    /// </summary>
    private void btnDeleteDaikin_Click(object sender, EventArgs e)
    {
      if (InputInterface.Sensors.Count == 0)
        return;
      if (lsbExternalSensors.SelectedItem == null)
        return;

      var sensorNr = InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)];
      sensorzones.Remove(sensorNr);
      InputInterface.Sensors.Remove(sensorNr);
      FillLsbExternalSensors();
      if (lsbExternalSensors.Items.Count > 0)
        lsbExternalSensors.SelectedIndex = 0;
      else
      {
        ToonDataSensor();
      }
    }

    private void cmbSpeedMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Speed count is stored on the zone; auto speed cannot be enabled when the speed count key
      // is 1.
      sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].SpeedCount = cmbSpeedMode.SelectedKey;
      chbAutoSpeed.Enabled = !(cmbSpeedMode.SelectedKey == 1);
    }

    private void cmbHVACResolution_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Any exception, including a null current sensor, is ignored, so the step size stays
      // unchanged.
      try
      {
        var tSensor = GetCurrentSensor();
        tSensor.StepSize = cmbHVACResolution.SelectedKey;
      }
      catch (Exception exc)
      { }
    }  


#region ModBus
    
    /// <summary>
    /// Items appear in the combo in the order of these calls. Each key is the slave code and its
    /// text comes from GetModbusSlaveName for that code.
    /// </summary>
    private void FillModBusSlaveTypes()
    {
      cmbModbusSlave.AddItem( 1, HVACInputInterface.GetModbusSlaveName(1));
      cmbModbusSlave.AddItem( 8, HVACInputInterface.GetModbusSlaveName(8));
      cmbModbusSlave.AddItem( 5, HVACInputInterface.GetModbusSlaveName(5));
      cmbModbusSlave.AddItem( 9, HVACInputInterface.GetModbusSlaveName(9));
      cmbModbusSlave.AddItem( 2, HVACInputInterface.GetModbusSlaveName(2));
      cmbModbusSlave.AddItem( 3, HVACInputInterface.GetModbusSlaveName(3));
      cmbModbusSlave.AddItem(10, HVACInputInterface.GetModbusSlaveName(10));
      cmbModbusSlave.AddItem( 7, HVACInputInterface.GetModbusSlaveName(7));
      cmbModbusSlave.AddItem( 6, HVACInputInterface.GetModbusSlaveName(6));
      cmbModbusSlave.AddItem(11, HVACInputInterface.GetModbusSlaveName(11));
      cmbModbusSlave.AddItem( 4, HVACInputInterface.GetModbusSlaveName(4));
    }
    
#endregion
  }
  
  
}
