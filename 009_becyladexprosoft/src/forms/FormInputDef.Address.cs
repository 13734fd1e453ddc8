/*
 * Configures the input-interface editor form for the interface kind picked in cmbInterfaces, and
 * keeps address, bus, address-count, IR, zone and name edits in step with the edited interface
 * object. SetInterfaceOptions first hides the optional controls, then switches on the kind to show
 * and enable only what that kind uses, and finally adds or removes the advanced tab. Address edits
 * go through CheckAdres, which looks up the shared DoipTable of WorkspaceContext.Current with help
 * from GetICount and AddressFromInterface, and records the accepted key in mKey. Several handlers
 * return at once while InitForm is true. Code that changes a selection itself sets InitForm around
 * the change, so the handler does not run its checks again.
 */
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.Daikin;
using be.cyladex.nbtfile.doip.Definitions;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.prosoft.service;
using be.cyladex.nbtfile.doip.Mitsubishi.Enum;
using System.Linq;

namespace be.cyladex.prosoft.forms
{
    public partial class FormInputDef : Form
    {
        #region Methods - Private
        /// <summary>
        /// Rebuilds the zone combo as a "None" entry followed by every named device in list, then
        /// selects the entry whose Index equals IRzone, or "None" if there is no match. Example:
        /// keys {3:"Hall", 5:""} give the items None and Hall; IRzone 3 selects Hall, while IRzone
        /// 5 falls back to None because the unnamed device was never added.
        /// </summary>
        private void FillCmbIRZones<T>(ComboBox cmbIRzone, TTDeviceList<int, T> list, int IRzone) where T : TTScreenDevice
        {
            // "None" toevoegen
            cmbIRzone.Items.Clear();
            // Key 0 stands for "no zone", so an interface holding zone 0 matches this first item.
            cmbIRzone.Items.Add(new CmbObject(0, RsmInt.GetString("None")));

            // De lijst van IRScreens
            for (int i = 0; i < list.Count; i++)
            {
                // Devices with an empty name are skipped, so a zone that points at one of them
                // shows as None.
                if (!list.Values[i].Name.Equals(""))
                {
                    cmbIRzone.Items.Add(new CmbObject(list.Keys[i], list.Values[i].Name));
                }
            }

            // De IRzone van het desbetreffende knopje
            for (int j = 0; j < cmbIRzone.Items.Count; j++)
            {
                // The search includes the None item, so IRzone 0 is found at position 0.
                if (IRzone == ((CmbObject)cmbIRzone.Items[j]).Index)
                {
                    cmbIRzone.SelectedIndex = j;
                    // Returning here skips the fallback below, which would otherwise overwrite the
                    // match.
                    return;
                }
            }

            // Als het knopje nog geen IRzone heeft
            cmbIRzone.SelectedIndex = 0;
        } // END: FillCmbIRZones

        /// <summary>
        /// Resets the optional groups, then turns on per kind only the controls that kind needs. A
        /// kind that no case handles keeps the reset state and gets no advanced tab. The reset must
        /// come first, because each case only shows things and never hides what an earlier kind
        /// left visible.
        /// </summary>
        private void SetInterfaceOptions()
        {
            // The kind is the Index of the selected CmbObject. It is compared as an int against
            // the Interfaces enum values in the cases below.
            int iKind = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            // Everything hidden in this block is shown again only by the cases that need it.
            inputDescription.chbPulse.Visible = false; // andere posities op design
            grbFeedback.Visible = false;
            grbDisplay.Visible = false;
            grbInterfaceOrientation.Visible = false;
            grbMitsubishiSpeed.Visible = false;

            pnlIDCode.Visible = false;
            pnlMotionDetectorFeedBackOnIRLed.Visible = false;
            grbPorta.Visible = false;

            // Cases set this flag. The tab page itself is added or removed once, after the switch.
            bool bAdvancedTabVisible = false;

            // IP address fields start hidden. The Daikin family turns them back on, and
            // Gateway_ID_Unit uses a three-argument overload instead.
            SetIpAddressVisibility(false, false);

            //verwijder andere panels die jou niet aangaan. HACK: daikin pnl eerst verbergen.
            if (iKind != (int)Interfaces.Daikin_HVAC_Direct && iKind != (int)Interfaces.Daikin_HVAC_Asci && iKind != (int)Interfaces.DK_HVAC_P1P2_1)
                SetPanelDaikinVisibility(false);

            // Before this switch, the Daikin panel is hidden for every kind outside the three
            // Daikin cases. This is why the TdsHvac case has to show it again explicitly.
            switch (iKind)
            {
                // Output kinds without a user-editable address: the address box, its label and the
                // bus selector are all hidden.
                case (int)Interfaces.Blind_Up_Down_Outputs: // ROLO
                case (int)Interfaces.Switch: // relais
                case (int)Interfaces.Light: // Light
                case (int)Interfaces.IrLed: // Ir
                case (int)Interfaces.Servus: // 6302S
                case (int)Interfaces.DigLightAdd: // Dig. Light Add
                case (int)Interfaces.DigLightMulti: // Dig. Light Multi
                case (int)Interfaces.Philips_Multisingle: //Philips_Universal
                    txbAdress.Visible = false;
                    lblAdress.Visible = false;
                    cmbBusNr.Visible = false;

                    SetInterfaceOptionsVisibility(false);
                    SetInputPropertiesPanelsVisibility();

                    // The box is also disabled and given a white background, so if another path
                    // makes it visible it cannot be edited.
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = System.Drawing.Color.White;
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    break;

                case (int)Interfaces.ZoneLightRs232: //ZoneLight Rs232
                case (int)Interfaces.Airco_Visteon: // Airco met sturing Visteon
                    SetInterfaceOptionsVisibility(true);
                    txbAdress.Enabled = true;
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    // The remote-control checkbox can only be used while IR is enabled, the same
                    // rule that chbIREnable_CheckedChanged applies when the box is toggled.
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // The address and bus stay visible but locked. AddressFromInterface lets these
                // kinds keep their own address or the one just below it.
                case (int)Interfaces.IrOut232A:
                case (int)Interfaces.IrOut232B: // 251037, An IR output interface, expanded by an extra RS232-part to secure settings compatible with the IP become a standard IR one.
                    SetInterfaceOptionsVisibility(false, true, true, false, false, false);

                    txbAdress.Enabled = false;
                    txbAdress.BackColor = System.Drawing.Color.White;

                    cmbBusNr.Enabled = false;
                    cmbBusNr.BackColor = System.Drawing.Color.White;

                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // These kinds use the six-flag interface options with only the first two flags
                // set, and leave the address state as it was.
                case (int)Interfaces.Rgb_Ge3: //RGB
                case (int)Interfaces.Audio_Ge3: //Audio
                case (int)Interfaces.Ctrl_dmx_ge3: //CTRL DMX
                case (int)Interfaces.Lumitech: // Lumitech
                case (int)Interfaces.IRANGE_RGB_MODBUS:
                    SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // These kinds can change address. CheckAdres moves their servussen table entry
                // when the address changes.
                case (int)Interfaces.RgbSplit:
                case (int)Interfaces.N22RgbWc: // N22-RGB-WC
                case (int)Interfaces.N22:
                    SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    txbAdress.Enabled = true;
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, false, true, false);
                    break;

                // Shows the advanced tab with the display and feedback groups, but hides the OLED
                // display, LED brightness and LEDs-off panels inside those groups.
                case (int)Interfaces.IR_Samsung_e: // IR Samsung e.
                    bAdvancedTabVisible = true;
                    SetInterfaceOptionsVisibility(true);
                    txbAdress.Enabled = true;
                    SetInputPropertiesPanelsVisibility();

                    SetAdvancedOptionGroupBoxVisible(grbDisplay, 0, 0, 1, 1);
                    pnlOledDisplay.Visible = false;
                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 1);
                    pnlFeedBackLedsBrightnes.Visible = false;
                    pnlLedsOffIfOledDisplayOFF.Visible = false;

                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // IR output panels: the feedback group is shown on the advanced tab, with the
                // LEDs-off-with-display panel hidden.
                case (int)Interfaces.NAOS_4B: // IR output NAOS-4B
                case (int)Interfaces.NAOS_16C_fw090105_or_higher: // IR output NAOS-16C
                case (int)Interfaces.LARGO_5C_fw101208_or_higher: // Largo 5c
                case (int)Interfaces.MIDO_2_5C: //MIDO 2,5C
                case (int)Interfaces.AURUS_2: //IR output AURUS_2

                    bAdvancedTabVisible = true;

                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 1);
                    pnlLedsOffIfOledDisplayOFF.Visible = false;

                    // The orientation group is shown only for interfaces that report rotation.
                    // Orientation 0 selects vertical and any other value selects horizontal.
                    if (InputInterface.HasRotation())
                    {
                        SetAdvancedOptionGroupBoxVisible(grbInterfaceOrientation, 0, 0, 1, 1);

                        if (InputInterface.Orientation == 0)
                        {
                            btnVertical.Checked = true;
                        }
                        else
                        {
                            btnHorizontal.Checked = true;
                        }
                    }

                    // Only AURUS_2 casts InputInterface to AURUS_SENSE_Interface. It hands that,
                    // together with the shared doip table, to the motion detector control and
                    // shows its feedback panel.
                    if (iKind == ((int)Interfaces.AURUS_2))
                    {
                        AURUS_Motion_Detector1.SetData((AURUS_SENSE_Interface)InputInterface, WorkspaceContext.Current.DoipTableManager.DoipTable);
                        pnlMotionDetectorFeedBackOnIRLed.Visible = true;
                    }

                    SetInputPropertiesPanelsVisibility();

                    SetInterfaceOptionsVisibility(true);
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // The feedback and display groups are shown, but within them the TFT display panel
                // is hidden and the LEDs-off-with-display panel is shown.
                case (int)Interfaces.Touch10_BT_43: // Touch10-BT-4.3 (Download als Touch-10-BT-4.3)
                    bAdvancedTabVisible = true;
                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 1);
                    SetAdvancedOptionGroupBoxVisible(grbDisplay, 0, 0, 1, 1);
                    pnlLedsOffIfOledDisplayOFF.Visible = true;
                    pnlTftDisplay.Visible = false;

                    SetInputPropertiesPanelsVisibility();

                    SetInterfaceOptionsVisibility(true);
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // The feedback and display groups are positioned with arguments that differ from
                // the other IR panels, and the TFT display panel is hidden.
                case (int)Interfaces.IP_POWER_IR_SAMSUNG_NORDIC:
                case (int)Interfaces.IP_POWER_IR:
                    bAdvancedTabVisible = true;
                    SetAdvancedOptionGroupBoxVisible(grbFeedback, 1, 0, 1, 2);
                    SetAdvancedOptionGroupBoxVisible(grbDisplay, 0, 1, 1, 1);
                    pnlTftDisplay.Visible = false;

                    SetInputPropertiesPanelsVisibility();

                    SetInterfaceOptionsVisibility(true);
                    // Here only the orientation group depends on HasRotation. The radio buttons
                    // are set from Orientation in every case.
                    if (InputInterface.HasRotation())
                        SetAdvancedOptionGroupBoxVisible(grbInterfaceOrientation, 0, 0, 1, 1);
                    if (InputInterface.Orientation == 0)
                    {
                        btnVertical.Checked = true;
                    }
                    else
                    {
                        // A horizontal orientation also marks the input description as rotated.
                        // Nothing in this case sets Rotated back to false.
                        btnHorizontal.Checked = true;
                        inputDescription.Rotated = true;
                    }
                    SetButtonGroupBoxVisibility(true, true, true, false);
                    inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                    break;

                // Touch_10 shows the ID code panel on the advanced tab and passes false for all
                // six interface options.
                case (int)Interfaces.Touch_10: // Touch-10 (Download als Touch-10-BT)
                    bAdvancedTabVisible = true;
                    SetInterfaceOptionsVisibility(false, false, false, false, false, false);
                    SetAdvancedOptionGroupBoxVisible(pnlIDCode, 0, 0, 1, 1);
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, false, true, false);
                    break;

                // The Porta kinds show the Porta group on the advanced tab and hide the first
                // button group.
                case (int)Interfaces.Porta_Save: // Interface bewaarknop
                case (int)Interfaces.Porta_Minus: // Interface lichthoeveelheid --
                    bAdvancedTabVisible = true;
                    SetAdvancedOptionGroupBoxVisible(grbPorta, 0, 0, 1, 1);
                    SetInterfaceOptionsVisibility(false);
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(false, true, true, false);
                    break;

                case (int)Interfaces.GALAXY_INTERFACE_RJ45:
                    SetInterfaceOptionsVisibility(false);
                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, false, true, false);
                    // The Galaxy tab caption comes from the localized resource "Galaxy".
                    tab_galaxy.Text = RsmInt.GetString("Galaxy");
                    break;
                // Input kinds. Beep-on-IR is hidden. Only IR_Receiver_MODBUS locks the address and
                // bus. Edge triggering is shown for all of these kinds, while invert, pulse and
                // remote control depend on the kind, as below.
                case (int)Interfaces.IO:
                case (int)Interfaces.Push:
                case (int)Interfaces.IR_in_EXT:
                case (int)Interfaces.IR_in_FOR:
                case (int)Interfaces.Switch_Task: // switch-task input
                case (int)Interfaces.IR_Receiver_MODBUS:
                case (int)Interfaces.OTA_EU1_KNX:
                case (int)Interfaces.ANALOOG_MODBUS_INPUT:
                    chbBeepOnIR.Visible = false;
                    if (iKind == (int)Interfaces.Push ||
                        iKind == (int)Interfaces.IR_in_FOR ||
                        iKind == (int)Interfaces.OTA_EU1_KNX)
                    {
                        SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    }
                    else
                    {
                        SetInterfaceOptionsVisibility(false);
                    }
                    if (iKind == (int)Interfaces.IR_Receiver_MODBUS)
                    {
                        txbAdress.Enabled = false;
                        txbAdress.BackColor = System.Drawing.Color.White;

                        cmbBusNr.Enabled = false;
                        cmbBusNr.BackColor = System.Drawing.Color.White;
                    }
                    else
                    {
                        txbAdress.Enabled = true;
                    }

                    SetInputPropertiesPanelsVisibility();
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    inputDescription.chbEdgeTriggered.Visible = true;

                    // Invert and pulse for IO, IR_Receiver_MODBUS and ANALOOG_MODBUS_INPUT; invert
                    // only for OTA_EU1_KNX and Switch_Task; neither for the rest. Pulse was hidden
                    // in the reset at the top.
                    if (iKind == (int)Interfaces.IO ||
                        iKind == (int)Interfaces.IR_Receiver_MODBUS ||
                        iKind == (int)Interfaces.ANALOOG_MODBUS_INPUT)
                    {
                        inputDescription.chbInvertInput.Visible = true;
                        inputDescription.chbPulse.Visible = true;
                    }
                    else if (iKind == (int)Interfaces.OTA_EU1_KNX || iKind == (int)Interfaces.Switch_Task)
                    {
                        inputDescription.chbInvertInput.Visible = true;
                    }
                    else
                    {
                        inputDescription.chbInvertInput.Visible = false;
                    }
                    inputDescription.chbButtonEnable.Enabled = true;
                    inputDescription.chbButtonEnable.Enabled = true;
                    // Remote control is offered only for Push, IR_in_FOR and OTA_EU1_KNX, which
                    // are the same kinds that get the two-flag interface options above. For them
                    // it follows the IR enable checkbox.
                    if (iKind == (int)Interfaces.Push || iKind == (int)Interfaces.IR_in_FOR || iKind == (int)Interfaces.OTA_EU1_KNX)
                    {
                        inputDescription.chbRemoteControl.Enabled = chbIREnable.Checked;
                        inputDescription.chbRemoteControl.Visible = true;
                    }
                    else
                    {
                        inputDescription.chbRemoteControl.Enabled = false;
                        inputDescription.chbRemoteControl.Visible = false;
                    }
                    break;

                // Hides the AVSOFT edit group, the system number group and the audio zone label.
                // When mInputType is ButtonOnDIGI2, only the sixth properties panel is shown and
                // every button group is hidden.
                case (int)Interfaces.HW_to_System_Number:
                    grbEditInAVSOFT.Visible = false;
                    grbSystemNumber.Visible = false;
                    lblAudioZone.Visible = false;

                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = true;
                    if (mInputType == DefForm.ButtonOnDIGI2)
                    {
                        SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, false);
                        SetButtonGroupBoxVisibility(false, false, false, false);
                    }
                    else
                    {
                        SetInputPropertiesPanelsVisibility();
                        SetButtonGroupBoxVisibility(false, true, true, false);
                    }
                    break;

                // Shows only the fifth properties panel and does not call
                // SetButtonGroupBoxVisibility, so the button groups keep whatever state they had
                // before.
                case (int)Interfaces.Gateway_ID_Unit:
                    SetInputPropertiesPanelsVisibility(false, false, false, false, true, false, false);
                    SetInterfaceOptionsVisibility(false);
                    SetIpAddressVisibility(false, false, false);

                    break;
                case (int)Interfaces.IR_OUT_PROT_SYST:
                case (int)Interfaces.IR_OUT_PROT_SYST_NO_RS232:
                    SetInputPropertiesPanelsVisibility(false, false, false, false, true, false, false);
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = true;
                    break;

                // Sensors have no button groups. The last panel flag is true only for humidity and
                // temperature sensors.
                case (int)Interfaces.DripSensor: // MeteoSensor
                case (int)Interfaces.WindSensor: // Wind sensor
                case (int)Interfaces.TemperatureSensor: // T-bus Sensor
                case (int)Interfaces.HumiditySensor: // Humidity sensor
                case (int)Interfaces.LightSensor: //Light sensor
                case (int)Interfaces.LightSensorSun: //Light sensor Sun
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = true;
                    SetButtonGroupBoxVisibility(false, false, false, false);
                    bool btn1IsSensor = false;
                    if (iKind == ((int)Interfaces.HumiditySensor) || iKind == ((int)Interfaces.TemperatureSensor))
                        btn1IsSensor = true;
                    SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, btn1IsSensor);
                    break;

                case (int)Interfaces.OutputModuleALLINONE: // All-in-One
                    SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, true);
                    SetInterfaceOptionsVisibility(false);
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = System.Drawing.Color.White;
                    cmbBusNr.Enabled = false;
                    cmbBusNr.BackColor = System.Drawing.Color.White;
                    break;

                case (int)Interfaces.IR_in_Prot_Syst: //IR_in_Prot
                case (int)Interfaces.IR_in_Prot_Syst_DVB: // IR-IN Prot. Syst. DVB
                    SetInputPropertiesPanelsVisibility();
                    SetInterfaceOptionsVisibility(true, true, false, false, false, false);
                    txbAdress.Enabled = false;
                    txbAdress.BackColor = System.Drawing.Color.White;
                    cmbBusNr.Enabled = false;
                    cmbBusNr.BackColor = System.Drawing.Color.White;
                    SetButtonGroupBoxVisibility(true, true, true, true);
                    break;

                // Viewer-style kinds hide the address-count selector by default and keep the bus
                // selectable. IR_Viewer and IR_Cookie_HVAC also hide the address and bus controls
                // entirely.
                case (int)Interfaces.IR_Viewer: // IRviewer
                case (int)Interfaces.IR_Viewer_DVB: // IRviewer DVB
                case (int)Interfaces.IR_Viewer_BT: // IRviewer BT
                case (int)Interfaces.IR_Viewer_Rs232:
                case (int)Interfaces.IR_Viewer_Ext:
                case (int)Interfaces.XAP:
                case (int)Interfaces.SMS_Gateway_Interface:
                case (int)Interfaces.IR_Cookie_HVAC://toegevoegd
                    SetInterfaceOptionsVisibility(false);
                    lblAantalAdr.Visible = false;
                    cmbAantalAdr.Visible = false;
                    cmbBusNr.Enabled = true;

                    if (iKind == (int)Interfaces.IR_Viewer ||
                        iKind == (int)Interfaces.IR_Cookie_HVAC)
                    {
                        txbAdress.Visible = false;
                        lblAdress.Visible = false;
                        cmbBusNr.Visible = false;
                    }

                    // For IR_Viewer_DVB, Option 0 locks the address. Any other Option is the
                    // number of addresses, from 1 to 4, shown through the count combo.
                    if (iKind == (int)Interfaces.IR_Viewer_DVB)
                    {
                        if (((Interface)InputInterface).Option == 0)
                        {
                            txbAdress.Enabled = false;
                            txbAdress.BackColor = System.Drawing.Color.White;
                            cmbBusNr.Enabled = false;
                            cmbBusNr.BackColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            cmbBusNr.Enabled = true;
                            cmbAantalAdr.Items.Clear();

                            for (int i = 1; i <= 4; i++)
                                cmbAantalAdr.Items.Add(i);

                            // The items are 1 to 4, so index Option - 1 shows the count. For
                            // example, Option 3 selects index 2, which shows "3". This requires
                            // Option to be between 1 and 4.
                            cmbAantalAdr.SelectedIndex = ((Interface)InputInterface).Option - 1;
                            // The count can be changed only while the interface is new.
                            cmbAantalAdr.Enabled = mNewII;

                            lblAantalAdr.Visible = true;
                            cmbAantalAdr.Visible = true;
                        }
                    }

                    // Through the three-argument overload this shows only the third properties
                    // panel, the sensor flag.
                    SetInputPropertiesPanelsVisibility(false, true, false);


                    break;
                case (int)Interfaces.Cookie_HVAC_2:
                    SetInterfaceOptionsVisibility(false, false, false, false, false, true);
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    // The HVAC type text is read from the interface after casting it to
                    // IR_Cookie_HVAC.
                    txbHvacType.Text = ((IR_Cookie_HVAC)InputInterface).GetBrandTypeString();
                    break;
                // TdsHvac sets the Modbus slave combo key from Option, with mBusy raised while it
                // does so. It also shows the Daikin panel that the step before the switch hid.
                case (int)Interfaces.TdsHvac:
                    SetInterfaceOptionsVisibility(false, false, false, false, true, false);
                    mBusy = true;
                    cmbModbusSlave.SelectedKey = ((Interface)InputInterface).Option;
                    mBusy = false;
                    cmbBusNr.Enabled = true;
                    SetPanelDaikinVisibility(true);
                    SetInputPropertiesPanelsVisibility(false, true, false);
                    break;

                // Daikin family: the Daikin panel and the IP address fields are shown. Only
                // Daikin_HVAC_Direct keeps a zone mask; the other two clear it.
                case (int)Interfaces.Daikin_HVAC_Direct:
                case (int)Interfaces.Daikin_HVAC_Asci:
                case (int)Interfaces.DK_HVAC_P1P2_1:
                    SetInterfaceOptionsVisibility(false);
                    SetPanelDaikinVisibility(true);
                    SetIpAddressVisibility(true, true);
                    if (iKind == (int)Interfaces.Daikin_HVAC_Direct)
                    {
                        txbDaikinZoneNr.Mask = "0:0-00";
                    }
                    else if (iKind == (int)Interfaces.DK_HVAC_P1P2_1)
                    {
                        // The type definition is loaded once and cached in the field. It is looked
                        // up by kind, then the entry whose Id equals Option is chosen. Its maximum
                        // sensor zones are copied into mSensCount and the slave combo is filled
                        // with the possible types. Later calls reuse the cache.
                        if (_interfaceTypeDefinition == null)
                        {
                            var definitions = WorkspaceContext.Current.DoipTableManager.TdsInterfaceService.GetTdsInterfaceDefinition(((Interface)InputInterface).GetKind())
                                .PossibleTdsInterfaceTypes;
                            // First throws InvalidOperationException when no possible type has an
                            // Id equal to Option.
                            _interfaceTypeDefinition = definitions.First(x => x.Id == ((Interface)InputInterface).Option);

                            ((Interface)InputInterface).mSensCount = _interfaceTypeDefinition.HVACConfiguration.MaximumSensorZones;

                            FillInterfaceTypesInCmbModbusSlave(definitions);
                        }

                        lblModbusSlaveType.Visible = true;
                        cmbModbusSlave.Visible = true;
                        // The slave type is shown but cannot be changed here.
                        cmbModbusSlave.Enabled = false;

                        txbDaikinZoneNr.Mask = "";

                        // The speed mapping group appears only when custom mapping is enabled and
                        // the device supports more speeds than the Cyladex speeds. For example, 5
                        // supported against 3 shows it; 3 against 3 does not.
                        if (_interfaceTypeDefinition
                            .HVACConfiguration.SupportedSpeeds.Count > _interfaceTypeDefinition.HVACConfiguration.CyladexSpeeds.Count && _interfaceTypeDefinition
                            .HVACConfiguration.EnableCustomMapping)
                        {
                            bAdvancedTabVisible = true;
                            SetAdvancedOptionGroupBoxVisible(grbMitsubishiSpeed, 0, 0, 1, 1);
                        }
                    }
                    else
                    {
                        // Daikin_HVAC_Asci clears the mask and shows the speed mapping group
                        // without conditions.
                        txbDaikinZoneNr.Mask = "";
                        bAdvancedTabVisible = true;
                        SetAdvancedOptionGroupBoxVisible(grbMitsubishiSpeed, 0, 0, 1, 1);
                    }

                    SetInputPropertiesPanelsVisibility(false, true, false);
                    break;
            } // END: switch iKind::Interfaces

            // The page is added or removed only when its presence differs from the flag, so
            // repeated calls never add it twice.
            if (bAdvancedTabVisible && !tbcInterface.TabPages.Contains(tabAdvanced))
            {
                tbcInterface.TabPages.Add(tabAdvanced);
            }
            else if (!bAdvancedTabVisible && tbcInterface.TabPages.Contains(tabAdvanced))
            {
                tbcInterface.TabPages.Remove(tabAdvanced);
            }
        } // END: SetInterfaceOptions

        /// <summary>
        /// Aantal adressen in te vullen op geselecteerd ge3 item
        /// </summary>
        /// <returns>Het aantal integers</returns>
        private int GetICount(bool Old)
        {
            // Returns how many consecutive bus addresses the interface occupies. Old uses mType
            // and the stored entry at OldKey; otherwise the edited interface is used. Daikin kinds
            // use 0, two-address kinds use 2, IR_Viewer_DVB uses its Option, and the
            // protocol-system kinds count the IR_in_Prot_Syst entries that follow. Everything else
            // uses 1.
            if (Old) // Adressen tonen/in te vullen van het OUD geselecteerde IO gedeelte
            {
                switch (mType) // door bvb. upgrade
                {
                    case (int)Interfaces.Daikin_HVAC_Direct:
                    case (int)Interfaces.Daikin_HVAC_Asci:
                    case (int)Interfaces.DK_HVAC_P1P2_1:
                        return 0;

                    case (int)Interfaces.IO:
                    case (int)Interfaces.ZoneLightRs232:
                    case (int)Interfaces.HumiditySensor:
                    case (int)Interfaces.Airco_Visteon:
                        return 2;

                    case (int)Interfaces.IR_Viewer_DVB:
                        // Reads Option from the table entry at OldKey, not from the interface
                        // being edited.
                        return ((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[OldKey]).Option;

                    case (int)Interfaces.HW_to_System_Number:
                    case (int)Interfaces.WindSensor:
                        int connectedItems = 1;
                        // Counts upward from OldKey + 1 until a key is missing or holds another
                        // kind. Example: OldKey 100 with keys 101 and 102 holding IR_in_Prot_Syst
                        // and 103 empty gives 3.
                        while (WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.ContainsKey(OldKey + connectedItems) && (
                            ((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[OldKey + connectedItems]).Kind == Interfaces.IR_in_Prot_Syst ||
                            ((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[OldKey + connectedItems]).Kind == Interfaces.IR_in_Prot_Syst_DVB)
                        )
                            connectedItems++;

                        return connectedItems;

                    default:
                        return 1;
                } // END: switch mType
            }
            else // Adressen tonen/in te vullen van de huidig geselecteerde io
            {
                switch (((Interface)InputInterface).Kind)
                {
                    case Interfaces.Daikin_HVAC_Direct:
                    case Interfaces.Daikin_HVAC_Asci:
                    case Interfaces.DK_HVAC_P1P2_1:
                        return 0;

                    case Interfaces.IO:
                    case Interfaces.ZoneLightRs232:
                    case Interfaces.HumiditySensor:
                    case Interfaces.Airco_Visteon:
                        return 2;

                    case Interfaces.IR_Viewer_DVB:
                        return ((Interface)InputInterface).Option;

                    case Interfaces.HW_to_System_Number:
                    case Interfaces.WindSensor:
                        int connectedItems = 1;
                        // A new interface reserves 4 addresses without scanning the table.
                        if (mNewII) return 4;

                        while (WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.ContainsKey(OldKey + connectedItems) &&
                            (((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[OldKey + connectedItems]).Kind == Interfaces.IR_in_Prot_Syst ||
                             ((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[OldKey + connectedItems]).Kind == Interfaces.IR_in_Prot_Syst_DVB)
                        )
                            connectedItems++;

                        return connectedItems;
                } // END: switch InputInterface::Kind
            }

            // Reached for current kinds that the second switch does not list.
            return 1;
        } // END: GetICount


        /// <summary>
        /// Uitvoeren van adres controle op IO's met IR
        /// </summary>
        /// <param name="ba">Te controleren adres</param>
        private bool CheckAdres(BusAdres ba, bool CountThis)
        {
            // Null is rejected at once. For a valid address, the table key is the hash code of the
            // BusAdres, and the checks below treat Key + i as the i-th following autobus address.
            if (ba == null) return false;

            int Key = ba.GetHashCode();

            // The interface's own address rule comes first and is the only check that shows a
            // message.
            if (!InputInterface.IsValidAddress(ba))
            {
                TTMessageBox.Show("This type of interface can not work on this address");

                return false;
            }

            // The address is accepted if the table has it free, if it is the key the form started
            // with, or if the interface already occupies it according to AddressFromInterface.
            if ((WorkspaceContext.Current.DoipTableManager.DoipTable.InterfaceFree(Key, CountThis) || Key == OldKey)
                || AddressFromInterface(ba))
            {
                switch (((Interface)InputInterface).Kind)
                {
                    case Interfaces.IO:
                    case Interfaces.ZoneLightRs232: //ZoneLight Rs232
                    case Interfaces.HumiditySensor:
                    case Interfaces.Airco_Visteon: // Airco met sturing Visteon
                        // Two-address kinds also need the next address to be free, unless it is
                        // the start key or an address this interface already holds.
                        if (!(WorkspaceContext.Current.DoipTableManager.DoipTable.NextInterfaceFree(Key, CountThis) || Key == OldKey)
                            && !AddressFromInterface(new BusAdres(ba.CentralUnit, ba.Autobus, ba.AutobusAddress + 1)))
                        {
                            return false;
                        }
                        break;
                    case Interfaces.HW_to_System_Number:
                    case Interfaces.WindSensor:
                    case Interfaces.IR_Viewer_DVB:
                        int icount = GetICount(false);
                        // Multi-address kinds must fit below 100. With 4 addresses, 97 + 4 = 101
                        // is rejected, while 96 + 3 = 99 passes. Each following key up to Key +
                        // icount - 1 must also be free.
                        if (ba.AutobusAddress + icount > 99) return false;
                        for (int i = 1; i < icount; i++)
                        {
                            if (!WorkspaceContext.Current.DoipTableManager.DoipTable.InterfaceFree(Key + i, CountThis))
                                return false;
                        }
                        break;
                    case Interfaces.RgbSplit:
                    case Interfaces.N22RgbWc:
                    case Interfaces.N22:
                        // Servus-type kinds keep an entry in servussen per address. Accepting a
                        // new address deletes any entry at the new key and moves the entry from
                        // mKey, or creates a fresh Servus. The table is therefore changed before
                        // true is returned.
                        if (Key == mKey && WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.ContainsKey(Key))
                            break;
                        if (WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.ContainsKey(Key))
                            WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.Remove(Key);
                        if (WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.ContainsKey(mKey))
                        { // remove server interface from old address to new (if server)
                            WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.Add(Key, WorkspaceContext.Current.DoipTableManager.DoipTable.servussen[mKey]);
                            WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.Remove(mKey);
                        }
                        else
                            WorkspaceContext.Current.DoipTableManager.DoipTable.servussen.Add(Key, new NBTTABLE.Servus());
                        break;
                }

                // mKey now points at the accepted address. Later calls, including the servussen
                // move above, use it as the current key.
                mKey = Key;
                return true;
            }

            return false;
        } // END: CheckAdres

        /// <summary>
        /// Reports whether ba is an address this interface itself occupies: same central unit and
        /// bus, and an autobus address equal to its own or one step away. With the interface at 10,
        /// IO-like kinds accept 10 and 11, while the IR_Receiver_MODBUS group accepts 9 and 10.
        /// Other kinds return false.
        /// </summary>
        private bool AddressFromInterface(BusAdres ba)
        {
            BusAdres adr = ((Interface)InputInterface).Address;
            switch (((Interface)InputInterface).Kind)
            {
                case Interfaces.IO:
                case Interfaces.ZoneLightRs232:
                case Interfaces.HumiditySensor:
                case Interfaces.Airco_Visteon:
                    if (ba.CentralUnit == adr.CentralUnit && ba.Autobus == adr.Autobus)
                        if (ba.AutobusAddress == adr.AutobusAddress + 1 || ba.AutobusAddress == adr.AutobusAddress)
                            return true;
                    break;
                case Interfaces.IR_Receiver_MODBUS:
                case Interfaces.IrOut232A:
                case Interfaces.OutputModuleALLINONE:
                case Interfaces.IrOut232B:
                    if (ba.CentralUnit == adr.CentralUnit && ba.Autobus == adr.Autobus)
                        if (ba.AutobusAddress == adr.AutobusAddress - 1 || ba.AutobusAddress == adr.AutobusAddress)
                            return true;
                    break;
            }

            return false;
        } // END: AddressFromInterface

        /// <summary>
        /// Skipped while the form is loading. Otherwise the IR flag is written to the interface
        /// first, and then the remote-control and beep checkboxes are enabled and checked to match
        /// it.
        /// </summary>
        private void chbIREnable_CheckedChanged(object sender, System.EventArgs e)
        {
            if (InitForm) return;
            InputInterface.SetIREnable(chbIREnable.Checked);

            // FIRST YOU NEEDS TO SET IR ENABLE, BECAUSE ITS AFFECTS THE SEPCIFIC FEATURES BEFOR STARTING THE FIRMWARE
            // Daarna IR_Enable setten, omdat IR_Enable mogelijk bepaalde featurez aanzet 

            if (chbIREnable.Checked)
            {
                inputDescription.chbRemoteControl.Enabled = true;
                chbBeepOnIR.Enabled = true;
            }
            else
            {
                inputDescription.chbRemoteControl.Enabled = false;
                chbBeepOnIR.Enabled = false;
            }

            // Turning IR off also unchecks both dependent boxes, and turning it on checks both.
            inputDescription.chbRemoteControl.Checked = chbIREnable.Checked;
            chbBeepOnIR.Checked = chbIREnable.Checked;
        } // END: chbIREnable_CheckedChanged

        private void chbBeepOnIR_CheckedChanged(object sender, System.EventArgs e)
        {
            // Wijzigingen onmiddellijk doorvoeren
            InputInterface.SetBeepOnIR(chbBeepOnIR.Checked);
        } // END: chbBeepOnIR_CheckedChanged

        /// <summary>
        /// Each zone combo writes the Index of its selected CmbObject into the matching zone field
        /// of the interface as soon as the selection changes.
        /// </summary>
        private void cmbAudioZone_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            InputInterface.mAudiozone = ((CmbObject)cmbAudioZone.SelectedItem).Index;
        }

        private void cmbSensorZone_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            InputInterface.mSensorzone = ((CmbObject)cmbSensorZone.SelectedItem).Index;
        }

        private void cmbRgbZone_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Wijzigingen onmiddellijk doorvoeren
            InputInterface.mRgbZone = ((CmbObject)cmbRgbZone.SelectedItem).Index;
        }

        /// <summary>
        /// Checks the typed autobus address when focus leaves the box. Text that is not a number,
        /// or a value outside 1 to 99, restores the interface's current address. Otherwise the
        /// address is checked on the selected central unit and bus.
        /// </summary>
        private void txbAdress_Leave(object sender, System.EventArgs e)
        {
            int a;
            try
            {
                a = int.Parse(txbAdress.Text);
            }
            catch (System.FormatException)
            {
                txbAdress.Text = ((Interface)InputInterface).Address.AutobusAddress + "";
                return;
            }

            if (a > 99 || a < 1)
            {
                txbAdress.Text = ((Interface)InputInterface).Address.AutobusAddress + "";
            }
            else
            {
                BusAdres ba = new BusAdres(((CmbObject)cmbCentrale.SelectedItem).Index, ((CmbObject)cmbBusNr.SelectedItem).Index, a);

                // CountThis is false here, while the bus handler passes true. A rejected address
                // restores the current one, and an accepted one only updates mKey.
                if (!CheckAdres(ba, false))
                {
                    txbAdress.Text = ((Interface)InputInterface).Address.AutobusAddress + "";
                }
            }
        }

        /// <summary>
        /// Keeps the central unit and autobus address and checks them on the newly chosen bus. If
        /// that fails, it tries up to 99 candidate addresses from GetNextIOAdress and takes the
        /// first one CheckAdres accepts.
        /// </summary>
        private void cmbBusNr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (InitForm) return;

            BusAdres ba = new BusAdres(((Interface)InputInterface).Address.CentralUnit, ((CmbObject)cmbBusNr.SelectedItem).Index, ((Interface)InputInterface).Address.AutobusAddress);

            if (!CheckAdres(ba, true))
            {
                int i = 1;
                ba = WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextIOAdress(((CmbObject)cmbCentrale.SelectedItem).Index, false, ((CmbObject)cmbBusNr.SelectedItem).Index, i);

                while (!CheckAdres(ba, true) && i < 99)
                {
                    i++;
                    ba = WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextIOAdress(((CmbObject)cmbCentrale.SelectedItem).Index, true, ((CmbObject)cmbBusNr.SelectedItem).Index, i);
                }

                // If no candidate is accepted, a message is shown and the combo goes back to the
                // interface's current bus.
                if (!CheckAdres(ba, true))
                {
                    MessageBox.Show(string.Format(RsmInt.GetString("msbText14"), txbAdress.Text, cmbBusNr.SelectedItem.ToString()), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    for (int j = 0; j < cmbBusNr.Items.Count; j++)
                    {
                        if (((CmbObject)cmbBusNr.Items[j]).Index == ((Interface)InputInterface).Address.Autobus)
                        {
                            // InitForm is raised around the reselect so that this handler returns
                            // immediately instead of searching again.
                            InitForm = true;
                            cmbBusNr.SelectedIndex = j;
                            InitForm = false;
                        }
                    }
                }
                else
                {
                    // A found address is written back into the address box.
                    txbAdress.Text = ba.AutobusAddress + "";
                }
            }
        }

        private void txbName_Leave(object sender, System.EventArgs e)
        {
            // An emptied name box gets the interface's name back; any other text becomes the new
            // name.
            if (txbName.Text.Equals("")) txbName.Text = ((NbtObject)InputInterface).Name;
            else ((NbtObject)InputInterface).Name = txbName.Text;
        }

        /// <summary>
        /// Aantal adressen wordt gewijzigd
        /// </summary>
        private void cmbAantalAdr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Checks whether the interface can grow to the chosen number of addresses starting at
            // mKey. Every occupied slot mKey + 1 to mKey + Ai - 1 must hold the same kind with
            // Option 0. Example: at address 20 with 3 chosen, slots 21 and 22 are checked.
            if (InitForm) return; // Gaat om een opstart van het form. Geen wijziging.

            int Ai = int.Parse(cmbAantalAdr.SelectedItem.ToString()); // Aantal adressen

            bool MoveToNext = true;
            int i = 1;
            for (; i < Ai; i++) // Volgende adressen controleren
            {
                // This overload of InterfaceFree takes only the key.
                if (!WorkspaceContext.Current.DoipTableManager.DoipTable.InterfaceFree(mKey + i))
                {
                    if (((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[mKey + i]).Kind != ((Interface)InputInterface).Kind
                        || ((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[mKey + i]).Option != 0)
                    {
                        MoveToNext = false;
                        break;
                    }
                }
            }

            if (!MoveToNext)
            {
                // The loop breaks with i still set to the blocking offset, so the message names
                // that address. In the example, a conflict at slot 22 reports 20 + 2.
                MessageBox.Show(RsmInt.GetString("msbtext3") + " " + (int.Parse(txbAdress.Text) + i)
                    + " " + RsmInt.GetString("msbtext4"), "CYLADEX " + RsmPro.GetString("Domotic_System"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Goes back to the previous count under InitForm so that this handler does not
                // check again.
                InitForm = true;
                cmbAantalAdr.SelectedIndex = ((Interface)InputInterface).Option - 1;
                InitForm = false;
            }
            else
            {
                ((Interface)InputInterface).Option = Ai;
            }
        }  // END: cmbAantalAdr_SelectedIndexChanged

        /// <summary>
        /// Shows either the Daikin panel or the interface picture. The column of tlpMainContent
        /// belonging to the shown side auto-sizes, and the other column is collapsed to zero width.
        /// </summary>
        private void SetPanelDaikinVisibility(bool visible)
        {
            pnlDaikin.Visible = visible;
            picInterface.Visible = !visible;

            //tableLayout bijwerken
            ColumnStyle invisibleColumnStyle = tlpMainContent.ColumnStyles[1];
            // ColumnStyle is a class, so changing these locals changes the styles in the layout
            // itself.
            ColumnStyle visibleColumnStyle = tlpMainContent.ColumnStyles[0];
            if (visible)
            {
                invisibleColumnStyle = tlpMainContent.ColumnStyles[0];
                visibleColumnStyle = tlpMainContent.ColumnStyles[1];
            }
            visibleColumnStyle.SizeType = SizeType.AutoSize;
            invisibleColumnStyle.SizeType = SizeType.Absolute;
            invisibleColumnStyle.Width = 0;
        }
        #endregion

        #region Methods - Private - Setting control visibility
        /// <summary>
        /// Zet de visibility van innputproperties panels 
        /// </summary>
        private void SetInputPropertiesPanelsVisibility()
        {
            // Default: the first two panel flags are on and the other five are off.
            SetInputPropertiesPanelsVisibility(true, true, false, false, false, false, false);
        }

        private void SetInputPropertiesPanelsVisibility(bool function, bool sensor, bool preset)
        {
            // Maps the three flags to positions one, three and four of the seven-flag overload.
            // For example, (false, true, false) becomes (false, false, true, false, false, false,
            // false).
            SetInputPropertiesPanelsVisibility(function, false, sensor, preset, false, false, false);
        }

        #endregion
    }
}
