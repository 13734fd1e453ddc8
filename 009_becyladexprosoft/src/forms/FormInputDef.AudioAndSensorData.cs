/*
 * Creates, renames and deletes the audio zone of one input, and loads a sensor's stored settings
 * into the sensor tab controls. Audio zones are kept in two collections that must stay in step:
 * InputInterface.mAudZones maps a zone key to an input number, and audiozones maps the same key to
 * the TTAudioZone. Each audio handler finds this input's zone by scanning mAudZones for mInputNr,
 * and key 0 means the input has no zone. A zone's mParam holds the input number plus one in its
 * low five bits and a system number in bits 5 to 7. txbAudio_Leave, ToonDataAudio and
 * cmbSystemNumber_SelectedIndexChanged each read or rewrite those bits. ToonDataSensor branches on
 * sensor type to fill the controls, and FillCoolHeatControlMode builds the lists that
 * SetCoolHeatMode selects from.
 */
using be.cyladex.prosoft.Classes;
using be.cyladex.prosoft.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile;
using be.cyladex.nbtbase;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.prosoft.Utils;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.bus;
using be.cyladex.nbtfile.doip.bus.addresses;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.prosoft.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// When the name box loses focus, it creates a zone (non-empty name, no zone yet), renames
        /// the existing zone (non-empty name) or deletes it (empty name).
        /// </summary>
        private void txbAudio_Leave(object sender, EventArgs e)
        {
            // -1 means no zone number has been found yet; each later step only tries to fill it
            // while it is still -1.
            int iAudioZoneNr = -1;
            int iAudIndex = 0;
            // Positional Keys[l] and Values[l] access treats mAudZones as an indexed sorted list.
            // The first entry whose value is this input wins.
            for (int l = 0; l < InputInterface.mAudZones.Count; l++)
            {
                if (InputInterface.mAudZones.Values[l] == mInputNr)
                {
                    iAudIndex = InputInterface.mAudZones.Keys[l];
                    break;
                }
            }
            if (!txbAudio.Text.Equals(""))
            {
                if (iAudIndex == 0)
                {
                    // If the central unit has no audio zone left, the typed name is dropped and
                    // nothing is created.
                    if (!WorkspaceContext.Current.DoipTableManager.DoipTable.AudioFree(mCentrale, audiozones))
                    {
                        txbAudio.Text = "";
                    }
                    else
                    {
                        var bOneAddress = true;
                        // When the interface has a reserved zone range (AudZoneStart above -1),
                        // the next number is taken from that range. Only if that yields -1 does
                        // the code ask the DOIP table.
                        if (InputInterface.AudZoneStart > -1)
                        {
                            iAudioZoneNr = GetNextReservedAudioZoneLoad(InputInterface);
                            bOneAddress = false;
                        }
                        if (iAudioZoneNr == -1)
                        {
                            // Function type 31 is asked for its next free addresses on this
                            // central unit. Without a reserved range, mAudZoneCount addresses are
                            // requested; otherwise one is. Only the first is used in both cases.
                            if (bOneAddress)
                                iAudioZoneNr = (int)WorkspaceContext.Current.DoipTableManager.DoipTable
                                    .GetNextFunctionAdresses(31, (byte)InputInterface.Address.CentralUnit, InputInterface.mAudZoneCount, true)[0];
                            else
                                iAudioZoneNr = (int)WorkspaceContext.Current.DoipTableManager.DoipTable
                                    .GetNextFunctionAdresses(31, (byte)InputInterface.Address.CentralUnit, 1, true)[0];

                        }
                        mAudioZone = new TTAudioZone(txbAudio.Text, InputInterface.Address.CentralUnit, (short)iAudioZoneNr);
                        // The zone's hash code becomes the key in both collections, so both Add
                        // calls throw if that key is already present.
                        iAudIndex = mAudioZone.GetHashCode();
                        InputInterface.mAudZones.Add(iAudIndex, mInputNr);
                        audiozones.Add(iAudIndex, mAudioZone);
                        // mKind is set from the interface kind. Except for TTGUARD, mParam is the
                        // one-based input number; for example, input 2 gets mParam 3. Kinds not
                        // listed keep the values the TTAudioZone constructor gave them.
                        switch (InputInterface.Kind)
                        {
                            case Interfaces.TTAUD4IN:
                            case Interfaces.TTAUD4INB:
                                audiozones[iAudIndex].mKind = 3; // LowTech everything allowed                                
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTGUARD:
                                audiozones[iAudIndex].mKind = 1; // AV-door
                                int iTel = 0;
                                // The loop reads the first zone that belongs to another input of
                                // this interface. With no other zone present, iTel stays zero.
                                for (int l = 0; l < InputInterface.mAudZones.Count; l++)
                                {
                                    if (InputInterface.mAudZones.Values[l] != mInputNr)
                                    {
                                        iTel = audiozones[InputInterface.mAudZones.Keys[l]].mParam;
                                        break;
                                    }
                                }
                                // The other zone's bits 5 to 7 are kept and this input's number is
                                // added below them, so all zones on a guard interface share one
                                // system number. Example: other mParam 0b01000011 (67) and input 2
                                // give 64 + 3 = 67.
                                audiozones[iAudIndex].mParam = (iTel & 0b11100000) + mInputNr + 1;
                                break;
                            case Interfaces.TTG128MP:
                                audiozones[iAudIndex].mKind = 4;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTG192MP:
                                audiozones[iAudIndex].mKind = 5;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTTEGMED4:
                            case Interfaces.TTTEGMED6:
                                audiozones[iAudIndex].mKind = 6;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTG128TV:
                                audiozones[iAudIndex].mKind = 2;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                        }
                        // Redraws the audio controls from the new zone so that the system-number
                        // combo is filled and selected.
                        ToonDataAudio();
                    }
                }
                else
                {
                    audiozones[iAudIndex].Name = txbAudio.Text;
                }
            }
            else
            {
                // When the name is cleared, the entry is removed from both collections so the maps
                // stay in step. With no zone, nothing is done.
                if (iAudIndex != 0)
                {
                    InputInterface.mAudZones.Remove(iAudIndex);
                    audiozones.Remove(iAudIndex);
                }
            }
        }

        /// <summary>
        /// The OK handler runs first. Only when it leaves the form's DialogResult at OK is the list
        /// form closed and the AV editor opened for this interface.
        /// </summary>
        private void btnGoToIRSoft_Click(object sender, EventArgs e)
        {
            btnOK_Click(sender, e);
            if (DialogResult == DialogResult.OK)
            {
                FrmList.Close();
                FrmList.FrmMain.GotoAVSoft(InputInterface);
            }
        }

        /// <summary>
        /// Returns the lowest key from 1 to 50 that audiozones does not hold, or -1 when all fifty
        /// are taken. For example, with keys 1 and 2 used, it returns 3.
        /// </summary>
        int GetNextAudioZone()
        {
            for (int i = 1; i <= 50; i++)
            {
                if (!audiozones.ContainsKey(i)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Shows the audio zone of the current input and normalises its kind and parameter bits for
        /// the interface kind, so loading an input can also change the stored zone.
        /// </summary>
        private void ToonDataAudio()
        {
            int iAudIndex = 0;
            // AV editor interfaces and inputs numbered 8 and above get no audio controls set here;
            // the controls keep whatever state they had.
            if (InputInterface.IsAVSoftInterface()) return;
            if (mInputNr < 8)
            {
                for (int l = 0; l < InputInterface.mAudZones.Count; l++)
                {
                    if (InputInterface.mAudZones.Values[l] == mInputNr)
                    {
                        iAudIndex = InputInterface.mAudZones.Keys[l];
                        break;
                    }
                }
                if (iAudIndex == 0)
                {
                    // With no zone on this input, the name box is only enabled when the central
                    // unit still has a free audio zone.
                    if (!WorkspaceContext.Current.DoipTableManager.DoipTable.AudioFree(mCentrale, audiozones))
                    {
                        grbAudioZone.Enabled = false;
                        txbAudio.Enabled = false;
                        txbAudio.Text = "";
                        grbSystemNumber.Visible = false;                        
                    }
                    else
                    {
                        grbAudioZone.Enabled = true;
                        txbAudio.Enabled = true;
                        txbAudio.Text = "";
                        // For guard and TEGMED interfaces the system number combo is shown but
                        // disabled until a zone exists; other kinds hide it.
                        switch (InputInterface.Kind)
                        {
                            case Interfaces.TTGUARD:
                            case Interfaces.TTTEGMED6:
                            case Interfaces.TTTEGMED4:
                                lblSystemNumber.Enabled = false;
                                cmbSystemNumber.Enabled = false;
                                cmbSystemNumber.Visible = true;
                                break;
                            default:
                                cmbSystemNumber.Visible = false;
                                break;
                        }
                    }
                }
                else
                {
                    grbAudioZone.Enabled = true;
                    txbAudio.Enabled = true;

                    try
                    {
                        // TrimEnd with a null array trims trailing white space from the stored
                        // name.
                        txbAudio.Text = audiozones[iAudIndex].Name.TrimEnd((char[])null);
                        int iTel;
                        switch (InputInterface.Kind)
                        {
                            case Interfaces.TTAUD4IN:
                            case Interfaces.TTAUD4INB:
                                audiozones[iAudIndex].mKind = 3;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTGUARD:
                                audiozones[iAudIndex].mKind = 1; // AV-door
                                iTel = audiozones[iAudIndex].mParam;
                                // Only the low five bits are rewritten; the system number in bits
                                // 5 to 7 survives.
                                audiozones[iAudIndex].mParam = (iTel & 0b11100000) + mInputNr + 1;
                                break;
                            case Interfaces.TTG128MP:
                                audiozones[iAudIndex].mKind = 4;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTG192MP:
                                audiozones[iAudIndex].mKind = 5;
                                audiozones[iAudIndex].mParam = mInputNr + 1;
                                break;
                            case Interfaces.TTTEGMED4:
                                audiozones[iAudIndex].mKind = 6;
                                audiozones[iAudIndex].mParam = (audiozones[iAudIndex].mParam & 0b11100000) + mInputNr + 1;
                                break;
                            case Interfaces.TTTEGMED6:
                                audiozones[iAudIndex].mKind = 6;
                                // TTTEGMED6 adds eight to the low bits: input 1 gives 1 + 1 + 8 =
                                // 10, plus the kept system bits.
                                audiozones[iAudIndex].mParam = (audiozones[iAudIndex].mParam & 0b11100000) + mInputNr + 1 + 8;
                                break;
                            case Interfaces.TTG128TV:
                                audiozones[iAudIndex].mKind = 2;
                                // TTG128TV zones get parameter 0 here, while txbAudio_Leave gives
                                // new ones the input number plus one.
                                audiozones[iAudIndex].mParam = 0;
                                break;
                        }
                        // Only guard and TEGMED interfaces offer a system number. Guard offers 0
                        // to 6 and the TEGMED kinds 0 to 1.
                        switch (InputInterface.Kind)
                        {
                            case Interfaces.TTGUARD:
                            case Interfaces.TTTEGMED6:
                            case Interfaces.TTTEGMED4:
                                cmbSystemNumber.Items.Clear();
                                int iMax;
                                if (InputInterface.Kind == Interfaces.TTGUARD)
                                    iMax = 7; else iMax = 2;
                                for (int l = 0; l < iMax; l++)
                                {
                                    cmbSystemNumber.Items.Add(new CmbObject(l, l.ToString()));
                                }
                                grbSystemNumber.Visible = true;
                                for (int l = 0; l < cmbSystemNumber.Items.Count; l++)
                                {
                                    // Bits 5 to 7 are shifted down by division by 32: mParam
                                    // 0b01000011 (67) gives 64 / 32 = 2. If no item matches, the
                                    // selection stays as it was.
                                    if (((CmbObject)cmbSystemNumber.Items[l]).Index == (audiozones[iAudIndex].mParam & 0b11100000) / 32)
                                        cmbSystemNumber.SelectedIndex = l;
                                }
                                grbAudioZone.Enabled = true;
                                cmbSystemNumber.Enabled = true;
                                grbSystemNumber.Enabled = true;
                                break;
                        }

                    }
                    catch (KeyNotFoundException)
                    {
                        // A key present in mAudZones but not in audiozones ends up here; the name
                        // box is cleared and the rest of the redraw is skipped.
                        txbAudio.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// The system number can only be changed while the zone has a name.
        /// </summary>
        private void txbAudio_TextChanged(object sender, EventArgs e)
        {
            if (txbAudio.Text.Equals(""))
            {
                lblSystemNumber.Enabled = false;
                cmbSystemNumber.Enabled = false;
            }
            else
            {
                cmbSystemNumber.Enabled = true;
                lblSystemNumber.Enabled = true;
            }
        }

        /// <summary>
        /// Writes the selected system number into bits 5 to 7 of the zone parameter. It is skipped
        /// while InitForm is set, so filling the combo during load does not rewrite zones.
        /// </summary>
        private void cmbSystemNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InitForm)
            {
                int iAudIndex = 0;
                for (int l = 0; l < InputInterface.mAudZones.Count; l++)
                {
                    if (InputInterface.mAudZones.Values[l] == mInputNr)
                    {
                        iAudIndex = InputInterface.mAudZones.Keys[l];
                        break;
                    }
                }
                // On guard interfaces every zone of the interface gets the new system number,
                // keeping the shared value that txbAudio_Leave copies into new zones.
                if (InputInterface.Kind == Interfaces.TTGUARD)
                {
                    for (int l = 0; l < InputInterface.mAudZones.Count; l++)
                    {
                        iAudIndex = InputInterface.mAudZones.Keys[l];
                        var iTel = audiozones[iAudIndex].mParam;
                        var iTemp = ((CmbObject)cmbSystemNumber.SelectedItem).Index * 32;
                        // Clearing bits 5 to 7 before OR-ing prevents the old system number from
                        // mixing with the new one. Index 3 gives 96, and 0b00000101 becomes
                        // 0b01100101 (101).
                        iTel &= 0b00011111;
                        iTel |= iTemp;
                        audiozones[iAudIndex].mParam = iTel;
                    }
                }
                else
                {
                    // For other kinds only this input's zone changes; this path indexes audiozones
                    // with the key found above.
                    var iTel = audiozones[iAudIndex].mParam;
                    var iTemp = ((CmbObject)cmbSystemNumber.SelectedItem).Index * 32;
                    iTel = (iTel & 0b00011111) | iTemp;
                    audiozones[iAudIndex].mParam = iTel;
                }
            }
        }

        /// <summary>
        /// Fills the sensor tab for the sensor returned by GetCurrentSensor, choosing which
        /// controls to fill by sensor type. With no sensor, it resets the page instead.
        /// </summary>
        private void ToonDataSensor()
        {
            TTSensor currentTTSensor;
            // External HVAC interfaces get the tab and group titles formatted with the brand name.
            // For TTEXTSENSOR, both the brand and the zone label come from the interface type
            // definition.
            if (InputInterface.IsExternalHvacInterface())
            {
                string brandName;
                if (InputInterface.GetKind() == (int)Interfaces.TTEXTSENSOR)
                {
                    brandName = _interfaceTypeDefinition.HVACConfiguration.BrandName;
                    lblDaikinZoneNr.Text = WorkspaceContext.Current.TranslationResourceService.GetResourceManager(_interfaceTypeDefinition.HVACConfiguration.ZoneResourceLocation).GetString(_interfaceTypeDefinition.HVACConfiguration.ZoneTranslationId);
                }
                else
                    brandName = ((HVACInputInterface)InputInterface).GetHVACBrandName();
                tab_hvac.Text = String.Format(RsmInt.GetString("HVACIndoorUnitProperties"), brandName);
                grbExternalSensor.Text = String.Format(RsmInt.GetString("HVACZones"), brandName);

            }
            currentTTSensor = GetCurrentSensor();
            if (currentTTSensor != null)
            {
                pnlSensorDefinition.Enabled = true;
                cmbSensorType.SelectedKey = currentTTSensor.GetSensType();
                try
                {
                    txbSensorName.Text = currentTTSensor.Name.TrimEnd(null);
                }
                catch (KeyNotFoundException)
                {
                    // If reading the name throws KeyNotFoundException, a default name is built
                    // from the translated word for sensor and the sensor's address number.
                    txbSensorName.Text = RsmInt.GetString("Sensor") + " " + currentTTSensor.mAdres.mNr;
                }
                FncSet fncSet;
                switch (currentTTSensor.GetSensType())
                {
                    // Types 1 and 105 show both definition areas and select the two arrangement
                    // combos from function 0 and function 1.
                    case 1:
                    case 105:
                        SetSensDefinitionsVisibility(true, true);
                        SetKeySelected(cmbArrangementH, currentTTSensor.GetFnc(0));
                        SetKeySelected(cmbArrangementC, currentTTSensor.GetFnc(1));
                        break;
                    case 106:
                        SetSensDefinitionsVisibility(true, false);
                        setPanelOptions();
                        break;
                    case 6:
                        SetSensDefinitionsVisibility(true, false);
                        // mBusy is true only while the system and zone combos are being set from
                        // the sensor.
                        mBusy = true;
                        // Stored numbers are one-based and combo indexes are zero-based, so system
                        // number 1 selects index 0. Type 104 below selects by key instead.
                        cmbSystemAdr.SelectedIndex = currentTTSensor.mSystemNr - 1;
                        cmbZoneNr.SelectedIndex = currentTTSensor.mExternalZoneNr - 1;
                        mBusy = false;
                        setPanelOptions();
                        break;
                    case 104:
                        SetSensDefinitionsVisibility(true, false);
                        mBusy = true;
                        cmbSystemAdr.SelectedKey = currentTTSensor.mSystemNr;
                        cmbZoneNr.SelectedKey = currentTTSensor.mExternalZoneNr;
                        ToonDataSpeedAndMode(currentTTSensor);
                        mBusy = false;
                        setPanelOptions();
                        break;
                    case 101:
                        SetSensDefinitionsVisibility(true, false);
                        // For TTEXTSENSOR, the zone text comes from a converter chosen by the HVAC
                        // driver name; other interfaces let the sensor format its own zone string.
                        if ((int)InputInterface.Kind == (int)Interfaces.TTEXTSENSOR)
                        {
                            var keyWrapper = WorkspaceContext.Current.DoipTableManager.ExternalHvacSensorIdConverterService.GetExternalHvacSensorIdConverter(_interfaceTypeDefinition.HVACConfiguration.DriverName);

                            txbDaikinZoneNr.Text = keyWrapper.GetExternalSensorId(currentTTSensor);

                        }
                        else
                            txbDaikinZoneNr.Text = currentTTSensor.GetExternalSensZoneStr(InputInterface.GetKind());
                        cmbSpeedMode.SelectedKey = currentTTSensor.SpeedCount;
                        mBusy = true;
                        ToonDataSpeedAndMode(currentTTSensor);
                        mBusy = false;
                        setPanelOptions();
                        break;
                    case 7:
                    case 11:
                    case 102:
                        SetSensDefinitionsVisibility(true, false);
                        tab_humidity.Text = RsmInt.GetString("LowAction");
                        // The signal type is selected by matching the sensor's mSignalType to each
                        // item's Index; if none matches, the selection stays unchanged.
                        for (int l = 0; l < cmbSignalType.Items.Count; l++)
                        {
                            if (currentTTSensor.mSignalType == ((CmbObject)cmbSignalType.Items[l]).Index)
                            {
                                cmbSignalType.SelectedIndex = l;
                                break;
                            }
                        }
                        txbUnit.Text = currentTTSensor.mUnit.Trim();
                        txbMinimum.Text = TotaalOverbodigeFloatToString(currentTTSensor.mMinimum);
                        txbMaximum.Text = TotaalOverbodigeFloatToString(currentTTSensor.mMaximum);
                        udDecimals.Value = currentTTSensor.mDecimals;
                        UpdateMaxPreview(currentTTSensor.GetSensType());
                        UpdateMinPreview(currentTTSensor.GetSensType());
                        UpdateResolution();
                        fncSelectorSens.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
                        // The function selector is bound to the DOIP table and given parent
                        // function 20, then loaded from the sensor's first function, its two load
                        // values and the central unit that GetCentrale resolves.
                        fncSelectorSens.setParentFnc(20);
                        fncSet = new FncSet();
                        fncSet.SetFnc(currentTTSensor.GetFnc(0));
                        fncSet.SetLd(currentTTSensor.GetLd1(0));
                        fncSet.SetOpt(currentTTSensor.GetLd2(0));
                        fncSet.mCen = GetCentrale(fncSet.GetFnc(), currentTTSensor.Centrale);
                        fncSelectorSens.setFncSet(fncSet);
                        setPanelOptions();
                        break;
                    case 9:
                    case 8:
                        SetSensDefinitionsVisibility(true, false);
                        tab_humidity.Text = RsmInt.GetString("HighAction");
                        tab_pulse.Text = tab_settings.Text;
                        txbTotalUnit.Text = currentTTSensor.mUnit.Trim();
                        // Pulses per unit is truncated to an integer, and values of zero or below
                        // leave the box empty.
                        if (currentTTSensor.PulseCountPerTotalUnit > 0)
                            txbPulsesPerUnit.Text = (int)currentTTSensor.PulseCountPerTotalUnit + "";
                        else
                            txbPulsesPerUnit.Text = "";

                        // The handler is detached while Checked is set from the sensor and
                        // attached again afterwards, so loading does not raise
                        // chbShowRealTime_CheckedChanged.
                        chbShowRealTime.CheckedChanged -= chbShowRealTime_CheckedChanged;
                        chbShowRealTime.Checked = currentTTSensor.ShowRealTime;
                        chbShowRealTime.CheckedChanged += chbShowRealTime_CheckedChanged;

                        // The time-base list is filled for the real-time setting before a time
                        // base is selected from it.
                        FillCmbTimeBase(currentTTSensor.ShowRealTime);

                        // Type 9 in real-time mode has time base 3 written to the sensor and the
                        // combo locked. Other real-time sensors show the real-time unit fields;
                        // non-real-time sensors hide them.
                        if (currentTTSensor.GetSensType() == 9 && currentTTSensor.ShowRealTime)
                        {
                            cmbTimeBase.Enabled = false;
                            currentTTSensor.TimeBase = 3;
                            lblRealTimeUnit.Visible = false;
                            txbRealTimeUnit.Visible = false;
                            lblRTUnitsPerUnit.Visible = false;
                            txbRTUnitsPerUnit.Visible = false;
                        }
                        else if (currentTTSensor.ShowRealTime)
                        {
                            lblRealTimeUnit.Visible = true;
                            txbRealTimeUnit.Visible = true;
                            lblRTUnitsPerUnit.Visible = true;
                            txbRTUnitsPerUnit.Visible = true;
                            cmbTimeBase.Enabled = true;
                        }
                        else
                        {
                            cmbTimeBase.Enabled = true;
                            lblRealTimeUnit.Visible = false;
                            txbRealTimeUnit.Visible = false;
                            lblRTUnitsPerUnit.Visible = false;
                            txbRTUnitsPerUnit.Visible = false;
                        }
                        txbRTUnitsPerUnit.Text = (int)currentTTSensor.RTUnitsPerTotalUnit + "";
                        txbRealTimeUnit.Text = currentTTSensor.mRTUnit;

                        // The time-base search runs after the possible forced value of 3, so that
                        // value is what gets selected.
                        for (int l = 0; l < cmbTimeBase.Items.Count; l++)
                        {
                            if (currentTTSensor.TimeBase == ((CmbObject)cmbTimeBase.Items[l]).Index)
                            {
                                cmbTimeBase.SelectedIndex = l;
                                break;
                            }
                        }
                        udDecimalPlacesPulse.Value = currentTTSensor.mDecimals;
                        UpdateMaxPreview(currentTTSensor.GetSensType());
                        fncSelectorSens.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
                        fncSelectorSens.setParentFnc(20);
                        fncSet = new FncSet();
                        fncSet.SetFnc(currentTTSensor.GetFnc(0));
                        fncSet.SetLd(currentTTSensor.GetLd1(0));
                        fncSet.SetOpt(currentTTSensor.GetLd2(0));
                        fncSet.mCen = GetCentrale(fncSet.GetFnc(), currentTTSensor.Centrale);
                        fncSelectorSens.setFncSet(fncSet);
                        setPanelOptions();
                        break;
                    default:
                        // In the remaining types, 2 titles the tab as a humidity sensor and every
                        // other type as a light sensor.
                        if (currentTTSensor.GetSensType() == 2)
                            tab_humidity.Text = RsmInt.GetString("HumiditySensor");
                        else
                            tab_humidity.Text = RsmInt.GetString("LightSensor");
                        SetSensDefinitionsVisibility(true, false);
                        fncSelectorSens.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
                        fncSelectorSens.setParentFnc(20);
                        fncSet = new FncSet();
                        fncSet.SetFnc(currentTTSensor.GetFnc(0));
                        fncSet.SetLd(currentTTSensor.GetLd1(0));
                        fncSet.SetOpt(currentTTSensor.GetLd2(0));
                        fncSet.mCen = GetCentrale(fncSet.GetFnc(), currentTTSensor.Centrale);
                        fncSelectorSens.setFncSet(fncSet);
                        setPanelOptions();
                        break;
                }

            }
            else
            {
                // With no sensor, external HVAC interfaces have the definition panel disabled;
                // other interfaces have the sensor type reset to key 0.
                if (InputInterface.IsExternalHvacInterface())
                {
                    pnlSensorDefinition.Enabled = false;
                }
                else
                {
                    cmbSensorType.SelectedKey = 0;
                }
                pnlPresets.Visible = false;
                FillTabsFunctions();
                txbSensorName.Enabled = false;
                txbSensorName.Text = "";
                lblCompensation.Visible = false;
                udCompensation.Visible = false;
            }
        }

        /// <summary>
        /// Selects the first item whose CmbObject Index equals fnc. If none matches, the current
        /// selection is kept; every item must be a CmbObject or the cast throws.
        /// </summary>
        private void SetKeySelected(ComboBox cmbArrangement, int fnc)
        {
            for (int i = 0; i < cmbArrangement.Items.Count; i++)
            {
                if (((CmbObject)(cmbArrangement.Items[i])).Index == fnc)
                {
                    cmbArrangement.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the sensor's speed count, auto speed, step size, auto mode and allowed modes into
        /// the HVAC controls.
        /// </summary>
        private void ToonDataSpeedAndMode(TTSensor sensor)
        {
            cmbSpeedMode.SelectedKey = sensor.SpeedCount;
            chbAutoSpeed.Checked = sensor.mExternalAutoSpeed;
            cmbHVACResolution.SelectedKey = sensor.StepSize;

            // Auto mode is only offered when the workspace's global variables enable it; otherwise
            // the box is shown unchecked whatever the sensor stores.
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.AutoModeEnabled)
            {
                chbAutoMode.Enabled = true;
                chbAutoMode.Checked = sensor.mExternalAutoMode;
            }
            else
            {
                chbAutoMode.Enabled = false;
                chbAutoMode.Checked = false;
            }
            // The checked-list positions 0 to 3 must stay in this order: heating, cooling,
            // ventilation and dry.
            chbModes.SetItemChecked(0, sensor.AllowHeating);
            chbModes.SetItemChecked(1, sensor.AllowCooling);
            chbModes.SetItemChecked(2, sensor.AllowVentilation);
            chbModes.SetItemChecked(3, sensor.AllowDry);
        }

        /// <summary>
        /// Selects the heating and cooling entries for the sensor from the lists built by
        /// FillCoolHeatControlMode, which must run first.
        /// </summary>
        private void SetCoolHeatMode(TTSensor sensor)
        {
            // The only ResourceKeyWrapper item in the heating list is the DEFAULT entry added
            // first by FillCoolHeatControlMode.
            var defaultItem = cmbHeating.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault();

            // A sensor using the default heating gets the DEFAULT entry and has the global heating
            // type copied into it. Otherwise its type is matched by Id, and the match is null when
            // no listed type has that Id.
            if (sensor.UseDefaultHeatingType)
            {
                cmbHeating.SelectedItem = defaultItem;
                sensor.HeatingSystemType = WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.verwarming;
            }
            else
                cmbHeating.SelectedItem = cmbHeating.Items.OfType<ResourceCmbObjectT<HeatingSystemType>>().FirstOrDefault(x => x.DataObject.Id == sensor.HeatingSystemType.Id);

            // Cooling follows the same steps, using the global cooling type.
            if (sensor.UseDeafultCoolingType)
            {
                cmbCooling.SelectedItem = defaultItem;
                sensor.CoolingSystemType = WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.koeling;
            }
            else
                cmbCooling.SelectedItem = cmbCooling.Items.OfType<ResourceCmbObjectT<CoolingSystemType>>().FirstOrDefault(x => x.DataObject.Id == sensor.CoolingSystemType.Id);
        }

        /// <summary>
        /// Rebuilds both lists, each starting with a DEFAULT entry under key -1 followed by the
        /// system types sorted by their Order value.
        /// </summary>
        private void FillCoolHeatControlMode()
        {
            cmbHeating.Items.Clear();
            cmbCooling.Items.Clear();

            var keyWrapper = new ResourceKeyWrapper("be.cyladex.resources.Resources.ListValues","List_FormInputDef_Type_Link");
            // The DEFAULT entry uses a translation resource key rather than a system type, which
            // lets SetCoolHeatMode find it by its item type.
            var defaultItem = new ResourceCmbObjectT<ResourceKeyWrapper>(-1, "DEFAULT", keyWrapper, WorkspaceContext.Current.TranslationResourceService);
            cmbHeating.Items.Add(defaultItem);
            foreach(var heatingSysteType in WorkspaceContext.Current.DoipTableManager.HeatingSystemTypeService.GetHeatingSystemTypes().OrderBy(x => x.Order))
                cmbHeating.Items.Add(new ResourceCmbObjectT<HeatingSystemType>(heatingSysteType.Value, heatingSysteType.Alias, heatingSysteType, WorkspaceContext.Current.TranslationResourceService));

            // Cooling gets its own DEFAULT item built from the same resource key.
            cmbCooling.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(-1, "DEFAULT", keyWrapper, WorkspaceContext.Current.TranslationResourceService));
            foreach (var item in WorkspaceContext.Current.DoipTableManager.CoolingSystemTypeService.GetCoolingSystemTypes().OrderBy(x => x.Order))
                cmbCooling.Items.Add(new ResourceCmbObjectT<CoolingSystemType>(item.Value, item.Alias, item,  WorkspaceContext.Current.TranslationResourceService));
        }
    }
}
