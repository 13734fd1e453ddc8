/*
 * Holds the visibility, tab-building and commit logic of the dialog that edits one input
 * interface. Helper methods show or hide groups of panels and controls, and the function tabs are
 * rebuilt either from the functions the interface supports or from the current sensor's type. On
 * OK, HandleOK validates the input and writes the edited interface and zone collections into the
 * shared table reached through WorkspaceContext.Current.DoipTableManager.DoipTable. It then
 * refreshes the list form's grid and marks the workspace unsaved. Cancel or any non-OK close puts
 * the table's sensors back to OriginalSensorZones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using be.cyladex.nbtfile;
using be.cyladex.nbtfile.enums;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.prosoft.functions;
using NBTTABLE;
using be.cyladex.nbtfile.others.Log;
using be.cyladex.nbtfile.tools;
using be.cyladex.prosoft.usercontrols;
using be.cyladex.prosoft.classes;
using be.cyladex.prosoft.avsoft;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtfile.datalogger.recordvalues;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtfile.misc;
using be.cyladex.nbtfile.doip.misc;


namespace be.cyladex.prosoft.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Sets each of the seven property panels to its own flag and changes nothing else.
        /// </summary>
        private void SetInputPropertiesPanelsVisibility(bool function, bool input, bool sensor, bool preset, bool avsoft, bool audio, bool systemnr)
        {
            pnlFunctions.Visible = function;
            pnlInputDescription.Visible = input;
            pnlSensorDefinition.Visible = sensor;
            pnlPresets.Visible = preset;
            pnlEditInAVSoft.Visible = avsoft;
            pnlAudioZone.Visible = audio;
            pnlSystemNumber.Visible = systemnr;
        }

        /// <summary>
        /// Bus controls are shown exactly when the IP field is hidden. For example, (false, true)
        /// hides IP, forces the port hidden and shows the bus address and bus number.
        /// </summary>
        private void SetIpAddressVisibility(bool ipVisible, bool portVisible)
        {
            SetIpAddressVisibility(ipVisible, portVisible, !ipVisible);
        }

        private void SetIpAddressVisibility(bool ipVisible, bool portVisible, bool busVisible)
        {
            lblIpAdres.Visible = ipVisible;
            txbIpAdres.Visible = ipVisible;
            // The port is only shown together with an IP address, so a hidden IP always hides the
            // port whatever portVisible says.
            if (!ipVisible) portVisible = false;
            lblPortNr.Visible = portVisible;
            txbPortNr.Visible = portVisible;
            txbAdress.Visible = busVisible;
            lblAdress.Visible = busVisible;
            cmbBusNr.Visible = busVisible;
        }

        private void SetInterfaceOptionsVisibility(bool IR_Related)
        {
            // When true, this shows the zone combos, the IR enable box and the beep box. Address
            // count, Modbus and HVAC controls are always hidden by this overload.
            SetInterfaceOptionsVisibility(IR_Related, IR_Related, IR_Related, false, false, false);
        }

        /// <summary>
        /// Each flag drives its own label/control group independently, and no flag affects another
        /// group.
        /// </summary>
        private void SetInterfaceOptionsVisibility(bool AudSensRGB, bool EnableIR, bool BeepOnIR, bool AdresCount, bool modbus, bool ircookiehvac)
        {
            cmbAudioZone.Visible = AudSensRGB;
            cmbSensorZone.Visible = AudSensRGB;
            cmbRgbZone.Visible = AudSensRGB;
            lblAudioZone.Visible = AudSensRGB;
            lblSensorZone.Visible = AudSensRGB;
            lblRgbZone.Visible = AudSensRGB;

            lblAantalAdr.Visible = AdresCount;
            cmbAantalAdr.Visible = AdresCount;

            chbBeepOnIR.Visible = BeepOnIR;
            chbIREnable.Visible = EnableIR;

            lblModbusSlaveType.Visible = modbus;
            cmbModbusSlave.Visible = modbus;

            lblHvacType.Visible = ircookiehvac;
            txbHvacType.Visible = ircookiehvac;
            btnEditHVACDevice.Visible = ircookiehvac;
        }

        private void SetPicture()
        {
            // Aurus72 uses the fixed "TDS12500" image from RsmPic. Every other kind asks the
            // interface for its own image.
            if (InputInterface.Kind == Interfaces.Aurus72) picInterface.Image = (System.Drawing.Image)RsmPic.GetObject("TDS12500");
            else picInterface.Image = InputInterface.GetImage(RsmPic);
        }

        /// <summary>
        /// Returns the given Centrale only for the listed function codes and 0 for any other code.
        /// For example, fnc 6 gives Centrale and fnc 7 gives 0.
        /// </summary>
        private int GetCentrale(int fnc, int Centrale)
        {
            switch (fnc)
            {
                case 1:
                case 2:
                case 6:
                case 10:
                case 20:
                case 22:
                case 24:
                case 31:
                case 55:
                case 65:
                case 103:
                    return Centrale;
            }
            return 0;
        }

        private string GetDeviceName(TTFncSet fs)
        {
            return WorkspaceContext.Current.DoipTableManager.DoipTable.GetName(fs);
        }

        private TTDevice GetDevice(TTFncSet fs)
        {
            // The device is found by the TT address of the function set, not by its name.
            return WorkspaceContext.Current.DoipTableManager.DoipTable.GetDevice(fs.GetTTAdres());
        }

        private InputStartOffsets GetNextLatch(int kind, bool addMInterface)
        {
            int[] mOffset;
            // Without an interface, addMInterface is ignored (false is passed) and the central
            // unit comes from mCentrale.Nr instead of the interface address.
            if (InputInterface != null)
                mOffset = WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextILatch(kind, addMInterface, InputInterface, InputInterface.Address.CentralUnit);
            else
                mOffset = WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextILatch(kind, false, null, mCentrale.Nr);

            return new InputStartOffsets(mOffset);

        }

        private void FillTabsFunctions()
        {
            // Removes all tabs first, so calling this again never duplicates tabs.
            TBC_functions.Controls.Clear();
            // Button-type inputs build their tabs from the interface's supported function list.
            // Other inputs build them from the current sensor's type.
            if (mInputType == DefForm.InputButton || mInputType == DefForm.InputAndInputButton)
            {
                pnlFunctions.MinimumSize = new Size(511, 235);
                List<ConfigurableInputFunctions> supportedFunctions = InputInterface.ConfigurableFunctionsForInput(mInputNr, mInputType);

                if (supportedFunctions.Contains(ConfigurableInputFunctions.GALAXY_IR))
                    TBC_functions.TabPages.Add(tab_galaxy);
                if (supportedFunctions.Contains(ConfigurableInputFunctions.AURUS_MD))
                    TBC_functions.TabPages.Add(tabAURUS_SENSE);
                if (supportedFunctions.Contains(ConfigurableInputFunctions.IR_BUTTON))
                    TBC_functions.TabPages.Add(tab_buttonFncs);
                // HVAC support always brings two tabs, settings plus mode and speed.
                if (supportedFunctions.Contains(ConfigurableInputFunctions.HVAC))
                {
                    TBC_functions.TabPages.Add(tab_hvac);
                    TBC_functions.TabPages.Add(tabHVACModeAndSpeed);
                }

                if (supportedFunctions.Contains(ConfigurableInputFunctions.HEATING))
                    TBC_functions.TabPages.Add(tab_heat);
                if (supportedFunctions.Contains(ConfigurableInputFunctions.HUMIDITY))
                    TBC_functions.TabPages.Add(tab_humidity);
                if (supportedFunctions.Contains(ConfigurableInputFunctions.COOLING))
                    TBC_functions.TabPages.Add(tab_cool);
                if (supportedFunctions.Contains(ConfigurableInputFunctions.INFO))
                {
                    TBC_functions.TabPages.Add(tab_settings);
                    // The unit box is only enabled here. Its text is left as it is.
                    txbUnit.Enabled = true;
                }

                if (supportedFunctions.Contains(ConfigurableInputFunctions.PULSE))
                    TBC_functions.TabPages.Add(tab_pulse);

                // Extra function tabs are handled separately after the standard ones.
                ShowHidExtraFunctionsTab();
            }
            else
            {
                TTSensor sensor = GetCurrentSensor();
                pnlFunctions.MinimumSize = new Size(511, 182);
                // A null sensor adds no tabs, so the panel ends up hidden below.
                if (sensor != null)
                {
                    switch (sensor.GetSensType())
                    {
                        // Type 106 adds no tabs, which leaves the function panel hidden.
                        case 106: break;
                        case 1:
                        case 105:
                            TBC_functions.TabPages.Add(tab_heat);
                            TBC_functions.TabPages.Add(tab_cool);
                            break;
                        case 6:
                        case 101:
                        case 104:
                            TBC_functions.TabPages.Add(tab_hvac);
                            TBC_functions.TabPages.Add(tabHVACModeAndSpeed);
                            break;
                        case 11:
                            TBC_functions.TabPages.Add(tab_settings);
                            TBC_functions.TabPages.Add(tab_humidity);
                            ShowDetailedSettings(false);
                            // Type 11 gets "L" as its unit when empty, written back to the sensor
                            // as well. The unit box is then locked.
                            if (String.IsNullOrEmpty(sensor.mUnit))
                            {
                                txbUnit.Text = "L";
                                sensor.mUnit = "L";
                            }
                            else txbUnit.Text = sensor.mUnit.Trim();
                            txbUnit.Enabled = false;
                            break;
                        case 7:
                        case 102:
                            TBC_functions.TabPages.Add(tab_settings);
                            TBC_functions.TabPages.Add(tab_humidity);
                            // Types 7 and 102 show the decimals, resolution and min/max previews
                            // and keep the unit editable.
                            ShowDetailedSettings(true);
                            txbUnit.Text = sensor.mUnit.Trim();
                            txbUnit.Enabled = true;
                            break;
                        case 8:
                        case 9:
                            TBC_functions.TabPages.Add(tab_pulse);
                            TBC_functions.TabPages.Add(tab_humidity);
                            break;
                        default:
                            TBC_functions.TabPages.Add(tab_humidity);
                            break;
                    }
                }
            }
            // The panel is shown only when at least one tab was added, and then the first tab is
            // selected.
            if (TBC_functions.TabCount == 0) pnlFunctions.Visible = false;
            else
            {
                TBC_functions.SelectedIndex = 0;
                pnlFunctions.Visible = true;
            }
        }

        /// <summary>
        /// Toggles the decimals, resolution and min/max preview controls as one group.
        /// </summary>
        private void ShowDetailedSettings(bool visible)
        {
            lblDecimals.Visible = visible;
            udDecimals.Visible = visible;
            lblResolution1.Visible = visible;
            lblResolution.Visible = visible;
            lblMinPreview1.Visible = visible;
            lblMinPreview.Visible = visible;
            lblMaxPreview1.Visible = visible;
            lblMaxPreview.Visible = visible;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Moving focus to OK and pumping pending messages lets the previously focused control
            // finish its leave/validation events before HandleOK reads the values.
            okCancelPanel.OKButton.Select();
            Application.DoEvents();
            // The dialog closes with OK only on success. A false result leaves it open for
            // correction.
            if (HandleOK())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private Boolean HandleOK()
        {
            Boolean resortTable = false; // boolean to know if we have to resort the table.
            // IP interfaces other than Basic_IP need a nonblank IP address. Without one, a message
            // is shown and nothing is written to the table.
            if (InputInterface.IsIPInterface())
            {
                if (InputInterface.Kind != Interfaces.Basic_IP
                    && InputInterface.Address.IpAddress.Trim().Equals(""))
                {
                    MessageBox.Show(RsmInt.GetString("msbText7"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
                    return false;
                }
            }

            // Function sets are checked for every input type except output buttons and read-only
            // inputs.
            if (mInputType != DefForm.OutputButton && mInputType != DefForm.ReadOnly)
                CheckFunctionSets();

            InputInterface.CheckRemoveExtraFunctions();

            // A new interface is keyed by the hash of its address, added under that key with its
            // extra interfaces, and OldKey is set to that key.
            if (mNewII)
            {
                OldKey = InputInterface.Address.GetHashCode();
                WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces.Add(OldKey, InputInterface);
                InputInterface.AddExtraInterfaces(WorkspaceContext.Current.DoipTableManager.DoipTable);
                resortTable = true;
            }
            // For AurusSense, the motion detector data is confirmed into the interface stored
            // under OldKey. For a new interface, that is the entry just added.
            if (InputInterface.GetKind() == (int)Interfaces.AurusSense)
            {
                AURUS_Motion_Detector1.ConfirmData((be.cyladex.nbtfile.doip.interfaces.AURUS_SENSE_Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.GetInputInterface(OldKey));
            }

            // When the key changed, the interface is first stored under the old key and then moved
            // by ChangeAddresForInputInterface. An existing interface with an unchanged key is
            // simply overwritten at mKey.
            if (mKey != OldKey)
            {
                WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[OldKey] = InputInterface;
                WorkspaceContext.Current.DoipTableManager.DoipTable.ChangeAddresForInputInterface(OldKey, mKey);
                resortTable = true;
            }
            else if (!mNewII) WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[mKey] = InputInterface;

            // Delta temperature is always written. Each zone collection replaces the table's only
            // when the dialog holds one.
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.SetDeltaTemp(mDeltaTempVal);
            if (audiozones != null) WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones = this.audiozones;
            if (sensorzones != null) WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors = this.sensorzones;
            if (seczones != null) WorkspaceContext.Current.DoipTableManager.DoipTable.seczones = this.seczones;

            // After an add or re-key, the grid is refilled with mKey, otherwise with a plain
            // refill. Either way the workspace is flagged as unsaved.
            if (resortTable) FrmList.FillDataGrid(mKey);
            else FrmList.FillDataGrid();
            FrmList.FrmMain.SetSaved(false);
            return true;
        }

        private void FormInputDef_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close without OK restores the table's sensors, undoing sensor-zone edits made in
            // this dialog.
            if (DialogResult != DialogResult.OK)
            {
                WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors = OriginalSensorZones;
            }
        }

        // Display an IR library serial device
        private void btnEditHVACDevice_Click(object sender, System.EventArgs e)
        {
            // Brand and type are looked up in the serial library using the device's mBrand and
            // mType. Those values must exist there for the lookups to succeed.
            TTSerialDevice tTSerialDevice = ((IR_Cookie_HVAC)InputInterface).GetHVACDevice();
            SerialBrand serialBrand = SerialLibrary.mSerialBrands[tTSerialDevice.mBrand];
            SerialType defaultType = serialBrand.mTypes[tTSerialDevice.mType];
            Flasher flasher = new Flasher(1, SerialOutputType.Output_3);
            FrmRecord frmRecord = new FrmRecord(defaultType, serialBrand, false, flasher, FrmList.FrmMain.GetTdsPortList());
            // When the record form asks for it, the IR database is saved through a new
            // SerialLibrary instance.
            frmRecord.SaveIRDBNeeded += new EventHandler((o, arg) =>
            {
                SerialLibrary lib = new SerialLibrary();
                lib.SaveIRDB("", false);
            });

            if (frmRecord.ShowDialog() == DialogResult.OK)
            {
                // After OK, the text box is refreshed from the interface, so any brand or type
                // change made in the record form shows up.
                txbHvacType.Text = ((IR_Cookie_HVAC)InputInterface).GetBrandTypeString();
            }
        }

        private void cmbSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TTSensor sensor = GetCurrentSensor();
            // Without a current sensor, the cool/heat mode is left unchanged.
            if (sensor == null) return;
            SetCoolHeatMode(sensor);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel restores the sensors directly, then hides and disposes the form rather than
            // closing it through DialogResult.
            WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors = OriginalSensorZones;
            this.Visible = false;
            Dispose();
        }

        private void okCancelPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container may be null when the form has no components, hence the check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
