/*
 * Handles the sensor part of the input setup form: checking preset limits and external zone
 * numbers, choosing HVAC interface and Modbus slave types, and reacting when the sensor type,
 * function selectors or heating and cooling combos change. Sensors are held in two parallel
 * collections keyed by the same hash code: sensorzones maps the key to the TTSensor, and
 * InputInterface.Sensors maps the key to the input number it sits on. Most handlers find the
 * sensor of the input being edited by looking up mInputNr among the values of
 * InputInterface.Sensors, then taking the matching key into sensorzones. After a change,
 * setPanelOptions, ToonDataSensor and FillTabsFunctions are called to refresh the form from that
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.Harmony.HarmonyCenter;
using be.cyladex.nbtfile.doip.Definitions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.nbtDoipTableManagement;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtfile.util;
using Log_DataNet;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Formulier waarin men de eigenschappen van inputs varieert (Setup)
    /// </summary>
    public partial class FormInputDef : Form
    {
        private bool CheckPresetLimits(TTSensor sens)
        {
            float Default, WinterSummer;
            // While the presets are being loaded into the controls, no check is made and the
            // values count as valid.
            if (mInitializingSensorPresets)
                return true;
            // With no list item selected, the value is read from the typed text instead of from a
            // DudObject.
            if (udPresetDay.SelectedItem == null)
            {
                try
                {
                    // Text such as "21.5 L" is cut at the first space or L, giving "21.5", and the
                    // dot becomes a comma; under a culture that uses a comma as decimal separator
                    // this parses to 21.5.
                    Default = float.Parse(udPresetDay.Text.Split(new[] {' ', 'L', 'l'})[0].Replace('.', ','));
                }
                catch (Exception)
                {
                    // Text that cannot be parsed is not rejected here; the check is skipped and
                    // treated as passing.
                    return true;
                }
            }
            else
            {
                Default = ((DudObject)udPresetDay.SelectedItem).GetFloatIndex();
            }
            if (udPresetHysteris.SelectedItem == null)
            {
                try
                {
                    WinterSummer = float.Parse(udPresetHysteris.Text.Split(new[] { ' ', 'L', 'l' })[0].Replace('.', ','));
                }
                catch (Exception)
                {
                    return true;
                }
            }
            else
            {
                WinterSummer = ((DudObject)udPresetHysteris.SelectedItem).GetFloatIndex();
            }
            // Each interface kind has its own window: Default minus hysteresis must not drop below
            // the lower bound, and Default plus hysteresis plus the global delta temperature must
            // not exceed the upper bound. Kinds not listed here pass without a check.
            if (InputInterface.Kind == Interfaces.IT45_16)
            {
                // Example: Default 21, hysteresis 2, delta 3 gives 19 and 26, which fits 16..32;
                // Default 17 with hysteresis 2 gives 15 and fails.
                if (Default - WinterSummer < 16.0 || Default + WinterSummer + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getDeltaTempVal() > 32)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText10"));
                    // On failure the presets are reloaded from the sensor, so the rejected values
                    // do not stay in the controls.
                    InitSensorPresets(sens);
                    return false;
                }
            }
            else if (InputInterface.Kind == Interfaces.IT49_8)
            {
                if (Default - WinterSummer < 17.0 || Default + WinterSummer + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getDeltaTempVal() > 30)
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText12"));
                    InitSensorPresets(sens);
                    return false;
                }
            }
            else if (InputInterface.Kind == Interfaces.HVACC)
            {
                // For this kind the bounds come from the sensor's own mMinimum and mMaximum, and
                // they are also filled into the message text.
                if (Default - WinterSummer < sens.mMinimum || Default + WinterSummer + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getDeltaTempVal() > sens.mMaximum)
                {
                    TTMessageBox.Show(string.Format(RsmInt.GetString("msbText100"), sens.mMinimum, sens.mMaximum));
                    InitSensorPresets(sens);
                    return false;
                }
            }
            else if (InputInterface.Kind == Interfaces.ITTHEO_4)
            {
                // On top of the 16..30 window, when auto mode is on, Default plus the delta must
                // reach at least 21; Default 17 with delta 3 gives 20 and is rejected.
                if ((Default - WinterSummer < 16.0)
                    || (Default + WinterSummer + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getDeltaTempVal() > 30
                    || (Default + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.getDeltaTempVal() < 21 && WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.AutoModeEnabled)
                    )
                    )
                {
                    TTMessageBox.Show(RsmInt.GetString("msbText16"));
                    InitSensorPresets(sens);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Controle of groupnr en zonenr reeds bestaan in een van de sensoren
        /// </summary>
        /// <param name="groupnr"></param>
        /// <param name="zonenr"></param>
        /// <returns></returns>
        private bool CheckExternalSensorAvailable(int groupnr, int zonenr)
        {
            // Checks every sensor on the interface except the one on the input being edited.
            for (var x = 0; x < InputInterface.Sensors.Count; x++)
            {
                // The comparison is between the input number of the sensor at x and mInputNr. A
                // match is a sensor with the same external zone number, either in the same group or
                // in any group when groupnr is -1.
                if (InputInterface.Sensors.Values[x] != mInputNr)
                {
                    // Both the zone number and the group number are read from the TTSensor that
                    // sensorzones holds under the sensor's key.
                    if ((sensorzones[InputInterface.Sensors.Keys[x]].mExternalZoneNr == zonenr &&
                        (groupnr == sensorzones[InputInterface.Sensors.Keys[x]].mSystemNr || (groupnr == -1))))
                    {
                        string name= null;
                        // If reading the name throws, the exception is ignored and the message
                        // shows a placeholder instead of a name.
                        try
                        {
                            name = sensorzones[InputInterface.Sensors.Keys[x]].Name;
                        }
                        catch (Exception)
                        {
                        }
                        if (name != null)
                            TTMessageBox.Show(RsmInt.GetString("msbText8") + " (" + name + ")");
                        else
                            TTMessageBox.Show(RsmInt.GetString("msbText8") + " (sensor ?)");
                        // Stops at the first clash found; true is returned only when no other
                        // sensor uses the zone.
                        return false;
                    }
                }
            }
            return true;
        }
        private void FillInterfaceTypesInCmbModbusSlave(List<TdsInterfaceTypeDefinition> supportedInterfaceTypes)
        {
            // Items are added to cmbModbusSlave without clearing it first.
            FillInterfaceTypeDefinitions(supportedInterfaceTypes);
            // Selects the first item whose DataObject equals the current _interfaceTypeDefinition;
            // when none match, the selection is set to null.
            cmbModbusSlave.SelectedItem = cmbModbusSlave.Items.OfType<ResourceCmbObjectT<TdsInterfaceTypeDefinition>>().Where(item => item.DataObject == _interfaceTypeDefinition).FirstOrDefault();            
        }

        /// <summary>
        /// Asks the user for an interface type from those the given interface id supports, then
        /// creates the interface with it. Cancelling throws CancelInterfaceCreationException, so
        /// callers have to handle that instead of a null result.
        /// </summary>
        private InputInterface CheckHVACCSelected(int interfaceId)
        {
            InputInterface result = null;
            var supportedInterfaceTypes = WorkspaceContext.Current.DoipTableManager.TdsInterfaceService.GetTdsInterfaceDefinition(interfaceId).PossibleTdsInterfaceTypes;

            var hvac = new FormSelectInterfaceItem(supportedInterfaceTypes, RsmInt.GetString("msbText17"), null);

            if (hvac.ShowDialog() == DialogResult.OK)
            {
                // _interfaceTypeDefinition must be set before the combo is filled, because the
                // fill selects its item by comparing with this field.
                _interfaceTypeDefinition = hvac.GetInterfaceType();
                result = WorkspaceContext.Current.DoipTableManager.CreateInterface(mType, mCentrale, _interfaceTypeDefinition);
                FillInterfaceTypesInCmbModbusSlave(supportedInterfaceTypes);
                lblModbusSlaveType.Text = RsmInt.GetString("msbText18");
            }
            else
            {
                throw new CancelInterfaceCreationException();
            }

            return result;
        }

        private void FillInterfaceTypeDefinitions(List<TdsInterfaceTypeDefinition> interfaceTypes)
        {
            // Items are added in ascending Order, and each one keeps its definition as DataObject
            // so a selection can be mapped back to it.
            foreach (var type in interfaceTypes.OrderBy(x => x.Order))
                cmbModbusSlave.Items.Add(new ResourceCmbObjectT<TdsInterfaceTypeDefinition>(type.Id, type.Alias, type, WorkspaceContext.Current.TranslationResourceService));

        }

        /// <summary>
        /// Offers a fixed list of Modbus slave ids in three groups and stores the chosen id in
        /// inputInterface.Option. Cancelling throws CancelInterfaceCreationException, the same as
        /// CheckHVACCSelected.
        /// </summary>
        private void CheckModbusSlaveSelected(InputInterface inputInterface)
        {
            var interfaceTypes = new List<InterfaceGroup>();

            // The ids inside each group are added in this set order, not in numeric order; each
            // label comes from HVACInputInterface.GetModbusSlaveName.
            var firstGroup = new InterfaceGroup(true, "TDS20061");
            firstGroup.AddData(1, HVACInputInterface.GetModbusSlaveName(1));
            firstGroup.AddData(8, HVACInputInterface.GetModbusSlaveName(8));
            firstGroup.AddData(5, HVACInputInterface.GetModbusSlaveName(5));
            firstGroup.AddData(9, HVACInputInterface.GetModbusSlaveName(9));
            firstGroup.AddData(2, HVACInputInterface.GetModbusSlaveName(2));
            firstGroup.AddData(3, HVACInputInterface.GetModbusSlaveName(3));
            interfaceTypes.Add(firstGroup);

            var secondGroup = new InterfaceGroup(true, "TDS20062");
            secondGroup.AddData(10, HVACInputInterface.GetModbusSlaveName(10));
            secondGroup.AddData(7, HVACInputInterface.GetModbusSlaveName(7));
            secondGroup.AddData(6, HVACInputInterface.GetModbusSlaveName(6));
            secondGroup.AddData(11, HVACInputInterface.GetModbusSlaveName(11));
            interfaceTypes.Add(secondGroup);

            var thirdGroup = new InterfaceGroup(true, "TDS20063");
            thirdGroup.AddData(4, HVACInputInterface.GetModbusSlaveName(4));
            interfaceTypes.Add(thirdGroup);
                            
            var hvac = new FormSelectInterface(interfaceTypes,RsmInt.GetString("SelectModbusSlave"), RsmInt.GetString("ModbusSlaveTypes"));
            if (hvac.ShowDialog() == DialogResult.OK)
            {
                // The value returned by the dialog is written straight into Option.
                inputInterface.Option = hvac.GetInterfaceType();
            }
            else
            {
                throw new CancelInterfaceCreationException();
            }
        }

        private void FillModes()
        {
            // The entries are added in a fixed order, heat, cool, ventilation and dry, so their
            // positions are 0 to 3 in that order.
            chbModes.Items.Add(RsmInt.GetString("ModeHeat"));
            chbModes.Items.Add(RsmInt.GetString("ModeCool"));
            chbModes.Items.Add(RsmInt.GetString("ModeVentilation"));
            chbModes.Items.Add(RsmInt.GetString("ModeDry"));
        }

        #region Presence detector
        private void AURUS_Motion_Detector1_SensorAdded(TTSensor sens, int index)
        {
            // A sensor from the presence detector control is registered the same way as one
            // created on this form.
            AddSensor(sens, index);
        }
        #endregion

        #region dropdowns
        /// <summary>
        /// The handler has three cases, based on the newly selected key and on whether the current
        /// input already has a sensor (nr): clear the type to remove the sensor, pick a type to
        /// create one, or change the type of the existing one.
        /// </summary>
        private void cmbSensType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index, nr = 0;
            int sensType;
            int oldsens;
            //index bepalen van huidige sensor
            for (int x = 0; x < InputInterface.Sensors.Count; x++)
            {
                // nr stays 0 when no sensor is found on mInputNr, and the branches below treat 0
                // as "no sensor".
                if (InputInterface.Sensors.Values[x] == mInputNr)
                {
                    nr = InputInterface.Sensors.Keys[x];
                    break;
                }
            }
            sensType = cmbSensorType.SelectedKey;

            if ((sensType == 0) && (nr != 0))//sensortype '---' geselecteerd
            {                
                // The old type is read before the sensor is removed, because after that the sensor
                // is no longer in sensorzones.
                oldsens = sensorzones[nr].GetSensType();
                sensorzones.Remove(nr);
                InputInterface.Sensors.Remove(nr);
                // For old types 8 and 9 the input gets a button again and the form switches to the
                // button view, instead of only refreshing the sensor panels.
                if (oldsens == 8 || oldsens == 9)
                {
                    InputInterface.CreateAndAddButtonForKey(mInputNr);
                    SetActiveInput(mInputNr, DefForm.PartialButton);
                }
                else
                {
                    setPanelOptions();
                    ToonDataSensor();
                    dualFncSelectorButton.SensorZones = sensorzones;
                    FillCmbIRZones(cmbSensorZone, sensorzones, InputInterface.mSensorzone);
                }
                FillTabsFunctions();
            }
            else if ((sensType != 0) && (nr == 0))//sensortype veranderd naar cyladex-type
            {
                // The sensor number is the interface's SensStart plus the input number; for
                // example, SensStart 10 and input 2 give "Sensor 12".
                index = (InputInterface.SensStart + mInputNr);
                if (!CheckSensorFree())
                    cmbSensorType.SelectedKey = 0;
                else
                {
                    var sens = new TTSensor(RsmInt.GetString("Sensor") + " " + index, InputInterface.Address.CentralUnit, (short)index);
                    // The sensor must be in both collections before its type and defaults are set,
                    // because those steps and the refreshes that follow look it up there.
                    AddSensor(sens, mInputNr);
                    sens.SetType(sensType);
                    SetSensorDefaults(sensType, sens);
                    if (sensType == 6)//SC
                    {
                        mBusy = true;
                        // System address 1 is selected and stored in the sensor as mSystemNr, one
                        // higher than the combo index.
                        cmbSystemAdr.SelectedIndex = 0;
                        sens.mSystemNr = cmbSystemAdr.SelectedIndex + 1;

                        int ppinputinterfaceoption = InputInterface.Option;
                        // An Option of 0 on this interface means the Option is taken from an
                        // earlier interface: the loop goes down from mKey one step at a time until
                        // it finds a non-zero Option.
                        if (ppinputinterfaceoption == 0)
                        {
                            int i = 0;
                            while (ppinputinterfaceoption == 0)
                            {
                                i++;
                                ppinputinterfaceoption = WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[mKey - i].Option;
                            }
                        }

                        // For example, option 2 on input 3 selects index 11, and mExternalZoneNr
                        // becomes 12.
                        cmbZoneNr.SelectedIndex = (ppinputinterfaceoption - 1) * 8 + mInputNr;
                        sens.mExternalZoneNr = cmbZoneNr.SelectedIndex + 1;
                        mBusy = false;
                    }
                    else if (sensType == 104)
                    {
                        mBusy = true;
                        // The sensor takes the external zone and group numbers that were held in
                        // the tmp fields.
                        sens.mExternalZoneNr = tmpExternalzoneNr;
                        sens.mSystemNr = tmpExternalGroupNr;
                        FillLsbExternalSensors(mInputNr);
                        mBusy = false;
                    }
                    else if (sensType == 101)
                    {
                        mBusy = true;
                        if (InputInterface.Kind == Interfaces.HVACC)
                        {
                            var converter = WorkspaceContext.Current.DoipTableManager.ExternalHvacSensorIdConverterService.GetExternalHvacSensorIdConverter(_interfaceTypeDefinition.HVACConfiguration.DriverName);
                            // With only the new sensor on the interface, the converter is asked
                            // for a first id. Otherwise it gets the sensor at the second-to-last
                            // key in Sensors.
                            if (InputInterface.Sensors.Count <= 1)
                                txbDaikinZoneNr.Text = converter.GetNextSensorId(null);
                            else
                            {
                                var lastsensor = InputInterface.Sensors.Keys[(InputInterface.Sensors.Keys.Count - 2)];
                                var sensortemp = sensorzones[lastsensor];
                                txbDaikinZoneNr.Text = converter.GetNextSensorId(sensortemp);                                
                            }
                            // Picks the resolution item whose Index is ten times the driver's
                            // default resolution. If no item matches, the sensor's StepSize is
                            // left as it is.
                            var selectedResolutionItem = cmbHVACResolution.Items.OfType<CmbObject>().FirstOrDefault(x => x.Index == _interfaceTypeDefinition.HVACConfiguration.DefaultResolution * 10);
                            if (selectedResolutionItem != null)
                                sens.StepSize = selectedResolutionItem.Index;
                            // The leave handler is called by hand so that the generated zone id is
                            // processed the same way as one the user typed.
                            txbDaikinZoneNr_Leave(this, new EventArgs());

                        }
                        else
                        {
                            sens.mExternalZoneNr = tmpExternalzoneNr;
                            txbDaikinZoneNr.Text = sens.GetExternalSensZoneStr(InputInterface.GetKind());
                        }

                        FillLsbExternalSensors(mInputNr);
                        mBusy = false;
                    }
                    else if (sensType == 106)
                    {
                        mBusy = true;
                        mBusy = false;
                    }
                    // The refresh runs after the type-specific setup, so the panels show the
                    // defaults and zone numbers set above.
                    setPanelOptions();
                    ToonDataSensor();
                    txbSensorName.SelectAll();
                    txbSensorName.Focus();
                    dualFncSelectorButton.SensorZones = sensorzones;
                    dualFncSelectorExtra.SensorZones = sensorzones;
                    FillCmbIRZones(cmbSensorZone, sensorzones, InputInterface.mSensorzone);
                    FillTabsFunctions();
                }
            }
            else if ((sensType != 0) && (nr != 0))//sensortype gewijzigd
            {
                // Picking the same type again changes nothing.
                if (sensType != sensorzones[nr].GetSensType())
                {
                    sensorzones[nr].SetType(sensType);
                    // Type 1 gets a compensation of -2 and every other type gets 0.
                    // SetSensorDefaults then applies the defaults for the new type.
                    if (sensType == 1)
                        sensorzones[nr].SetCompensation(-2);
                    else
                        sensorzones[nr].SetCompensation(0);
                    SetSensorDefaults(sensType, sensorzones[nr]);
                    setPanelOptions();
                    ToonDataSensor();
                    FillTabsFunctions();
                }
            }
        }
        private void AddSensor(TTSensor sens, int index)
        {
            // The same hash-code key goes into both collections; the lookups through Sensors.Keys
            // elsewhere in the form depend on these keys matching.
            sensorzones.Add(sens.GetHashCode(), sens);
            InputInterface.Sensors.Add(sens.GetHashCode(), index);
        }
        private bool CheckSensorFree()
        {
            // SensorFree is asked about the whole table for this central unit; when it says no,
            // the user is told and false is returned.
            if (!WorkspaceContext.Current.DoipTableManager.DoipTable.SensorFree(mCentrale, sensorzones))
            {
                TTMessageBox.Show(RsmInt.GetString("msbtext5"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else
                return true;
        }
        #endregion

        #region FuncSelectors
        #region HeatSelString

        private void fncSelH1_Changed(object sender)
        {
            // Heating edits slot 0 of the sensor's loads; the cooling combo and selector are
            // passed as the other side, which a fan-coil choice may mirror into.
            fncSelHC1_Changed(0, cmbArrangementC, fncSelH1, fncSelC1);
        }

        private void fncSelH2_Changed(object sender)
        {
            // Writes the second heating load into slot 0 of the sensor on the current input.
            sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].SetLd2(0, fncSelH2.GetFncSet().GetLd());
        }

        private void fncSelH3_Changed(object sender)
        {
            sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].SetLd3(0, fncSelH3.GetFncSet().GetLd());
        }

        #endregion

        #region CoolSelString

        private void fncSelC1_Changed(object sender)
        {
            // Cooling edits slot 1 and passes the heating side as the other side, mirroring the
            // heating handler.
            fncSelHC1_Changed(1, cmbArrangementH, fncSelC1, fncSelH1);
        }

        private void fncSelC2_Changed(object sender)
        {
            sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].SetLd2(1, fncSelC2.GetFncSet().GetLd());
        }

        private void fncSelC3_Changed(object sender)
        {
            sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]].SetLd3(1, fncSelC3.GetFncSet().GetLd());
        }
        /// <summary>
        /// Writes the primary load for slot index (0 heating, 1 cooling) into the current sensor.
        /// For function 22 the load number selects a fan-coil function from the table, and that
        /// function is stored together with the load.
        /// </summary>
        private void fncSelHC1_Changed(int index, ComboBox cmTo, FncSelector ldFrom, FncSelector ldTo)
        {
            TTSensor currentsens;
            currentsens = sensorzones[InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)]];
            if (currentsens == null)
                return;
            
            if (ldFrom.GetTTFncSet().mFnc == 22)
            {
                var ventilation = WorkspaceContext.Current.DoipTableManager.DoipTable.fanCoilFunctions[(int)ldFrom.GetTTFncSet().Load];
                currentsens.SetFanCoilLd(index, ldFrom.GetFncSet().GetLd(), ventilation);
                // Only when the fan coil supports both fan speed and up/down control is the other
                // side set to function 22 and given a copy of this setting, so heating and cooling
                // share it.
                if(ventilation.SupportsMode(FanCoilMode.FanSpeed) && ventilation.SupportsMode(FanCoilMode.Up_Down))
                {
                    SetKeySelected(cmTo, 22);
                    // A clone is passed, so later changes on one selector do not change the other
                    // side's object.
                    ldTo.setFncSet(ldFrom.GetTTFncSet().Clone(),-1);
                }
            }
            else if (ldFrom.GetTTFncSet().mFnc == 24) //HC_ControlIPCOptions
            {
                
                // This branch writes the same load as the default branch below.
                currentsens.SetLd1(index, ldFrom.GetFncSet().GetLd());
            }
            else
                currentsens.SetLd1(index, ldFrom.GetFncSet().GetLd());
        }
        #endregion

        private void fncSelectorSens_Changed(object sender)
        {
            // The general sensor selector always writes slot 0: the function, the load as Ld1, and
            // the option value as Ld2.
            int nr = InputInterface.Sensors.Keys[InputInterface.Sensors.IndexOfValue(mInputNr)];
            FncSet tmpfnclist = fncSelectorSens.GetFncSet();
            sensorzones[nr].SetFnc(0, tmpfnclist.GetFnc());
            sensorzones[nr].SetLd1(0, tmpfnclist.GetLd());
            sensorzones[nr].SetLd2(0, tmpfnclist.GetOpt());
            // The set is written back into the selector, and then the panels are refreshed because
            // the function may change which options are shown.
            fncSelectorSens.setFncSet(tmpfnclist);
            setPanelOptions();
        }
        #endregion

        #region DualFncSelector events
        private void fncSelectorSens_TableChanged(object sender)
        {
            // Both dual selectors are pointed at the table that is current now, so they stay in
            // step with the function selector's table.
            dualFncSelectorButton.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            dualFncSelectorExtra.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;
        }
        #endregion

        #region Sensorvelden
        private void cmbCooling_SelectedValueChanged(object sender, EventArgs e)
        {
            // Does nothing while the current input has no sensor.
            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;
            if (cmbCooling.SelectedItem == null)
                sensor.CoolingSystemType = null;
            // Any selection that is not a typed CoolingSystemType item, including no selection,
            // means the sensor uses the global default cooling type.
            var cmbObjectSelected = !(cmbCooling.SelectedItem is ResourceCmbObjectT<CoolingSystemType>);
            sensor.UseDeafultCoolingType = cmbObjectSelected;
            if (sensor.UseDeafultCoolingType)
            {
                // The label shows the item whose id matches the global cooling type; if there is
                // no such item, the label is hidden.
                var item = cmbCooling.Items.OfType<ResourceCmbObjectT<CoolingSystemType>>().FirstOrDefault(x => WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.koeling.Id == x.DataObject.Id);
                if (item != null)
                {
                    lblCurrentDefaultCoolingType.Text = item.ToString();
                    lblCurrentDefaultCoolingType.Visible = true;
                }
                else
                    lblCurrentDefaultCoolingType.Visible = false;
            }
            else
            {
                // An explicit choice is stored on the sensor, and the default label is cleared and
                // hidden.
                sensor.CoolingSystemType = ((ResourceCmbObjectT<CoolingSystemType>)cmbCooling.SelectedItem).DataObject;
                lblCurrentDefaultCoolingType.Text = "";
                lblCurrentDefaultCoolingType.Visible = false;
            }
        }

        private void cmbHeating_SelectedValueChanged(object sender, EventArgs e)
        {
            var sensor = GetCurrentSensor();
            if (sensor == null)
                return;
            if (cmbHeating.SelectedItem == null)
                sensor.HeatingSystemType = null;
            // Works like the cooling handler: anything other than a typed HeatingSystemType item
            // switches the sensor to the global default heating type.
            var cmbObjectSelected = !(cmbHeating.SelectedItem is ResourceCmbObjectT<HeatingSystemType>);
            sensor.UseDefaultHeatingType = cmbObjectSelected;
            if (sensor.UseDefaultHeatingType)
            {
                // The global heating type is looked up by id among the combo items so that its
                // text can be shown in the label.
                var item = cmbHeating.Items.OfType<ResourceCmbObjectT<HeatingSystemType>>().FirstOrDefault(x => WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.verwarming.Id == x.DataObject.Id);
                if (item != null)
                {
                    lblCurrentDefaultHeatingType.Text = item.ToString();
                    lblCurrentDefaultHeatingType.Visible = true;
                }
                else
                    lblCurrentDefaultHeatingType.Visible = false;
            }
            else
            {
                sensor.HeatingSystemType = ((ResourceCmbObjectT<HeatingSystemType>)cmbHeating.SelectedItem).DataObject;
                lblCurrentDefaultHeatingType.Text = "";
                lblCurrentDefaultHeatingType.Visible = false;
            }
         
        }


        private void cmbArrangementH_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Heating uses slot 0 with the H selectors and labels; the shared handler sets up
            // those controls for the chosen arrangement.
            cmbControlMethod_SelectedIndexChanged(cmbArrangementH, 0, fncSelH1, fncSelH2, fncSelH3, lblH1, lblH2, lblH3);
            // Index 0 is treated as "no heating arrangement" and hides the heating-type controls;
            // any higher index shows them.
            if (cmbArrangementH.SelectedIndex > 0)
            {
                lblHeating.Visible = true;
                cmbHeating.Visible = true;
                lblCurrentDefaultHeatingType.Visible = true;
            }
            else
            {
                lblHeating.Visible = false;
                cmbHeating.Visible = false;
                lblCurrentDefaultHeatingType.Visible = false;
            }
        }

        private void cmbArrangementC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cooling uses slot 1 with the C controls; index 0 hides the cooling-type controls,
            // the same as on the heating side.
            cmbControlMethod_SelectedIndexChanged(cmbArrangementC, 1, fncSelC1, fncSelC2, fncSelC3, lblC1, lblC2, lblC3);
            if (cmbArrangementC.SelectedIndex > 0)
            {
                lblCooling.Visible = true;
                cmbCooling.Visible = true;
                lblCurrentDefaultCoolingType.Visible = true;
            }
            else
            {
                lblCooling.Visible = false;
                cmbCooling.Visible = false;
                lblCurrentDefaultCoolingType.Visible = false;
            }
        }
        #endregion
    }
}
