/*
 * Handles the touch-panel parts of the input-definition form. It builds the working input
 * interface, asks which sensor an AURUS 4 TEMP display shows, and keeps OLED button coupling in
 * step: paired buttons share a function, and the partner is cleared when the pairing no longer
 * fits. It also switches, resizes and reorders OLED pages, and fills and applies the Galaxy zone
 * list. The remaining handlers write combo and checkbox values into InputInterface. Most of them
 * do nothing while InitForm is set, so filling the controls does not write back. Shared state is
 * InputInterface, mInputNr, mSwitchButtons and the selected tab of tbcAurusOLED.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.prosoft;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.interfaces;
using NBTTABLE;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.SSH;
using be.cyladex.nbtfile.userControls;
using System.Linq;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.prosoft.forms {
    public partial class FormInputDef : System.Windows.Forms.Form {

        /// <summary>
        /// For a new input, creates an interface of type mType on centrale mCentrale, routing some
        /// types through helper checks. For an existing input, returns a clone of the stored
        /// interface at key mKey rather than the stored object.
        /// </summary>
        InputInterface MakeTempIInterface() {
            if (mNewII) {
                InputInterface ii;
                // A new Modbus slave interface is passed to CheckModbusSlaveSelected right after
                // creation.
                if (mType == ((int)Interfaces.MODBUS_SLAVE)) {
                    ii = WorkspaceContext.Current.DoipTableManager.DoipTable.CreateInterface(mType, mCentrale);
                    CheckModbusSlaveSelected(ii);
                } else if (mType == ((int)Interfaces.VMCZONE20) || mType == ((int)Interfaces.VMCZONE10)) {
                    // VMCZONE10 goes through GetOrCreateHVACDeviceAndCreateInterface, while
                    // VMCZONE20 uses the plain CreateInterface call.
                    if (mType == ((int)Interfaces.VMCZONE10)) {
                        ii = GetOrCreateHVACDeviceAndCreateInterface(mType);
                    } else
                        ii = WorkspaceContext.Current.DoipTableManager.DoipTable.CreateInterface(mType, mCentrale);
                } else if (mType == ((int)Interfaces.DALI_2_0)) {
                    // The DALI 2.0 interface is whatever CheckHVACCSelected returns; the next line
                    // assumes it is not null.
                    ii = CheckHVACCSelected((int)Interfaces.DALI_2_0);
                } else
                    ii = WorkspaceContext.Current.DoipTableManager.DoipTable.CreateInterface(mType, mCentrale);

                // mKey becomes the address hash code, or -1 when the new interface has no address
                // yet.
                if (ii.Address == null) mKey = -1; else mKey = ii.Address.GetHashCode();
                return ii;
            } else
                return (InputInterface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[mKey].Clone();
        }

        /// <summary>
        /// The AURUS 4 TEMP display-sensor prompt runs only once the form is visible, and only for
        /// that kind.
        /// </summary>
        private void FormInputDef_Shown(object sender, EventArgs e) {
            if (InputInterface.Kind == Interfaces.AURUS_4_TEMP) CheckAURUS_4_TEMP();
        }

        private void CheckAURUS_4_TEMP() {
            // The kind check is repeated so the method is harmless when called for other
            // interfaces.
            if (!(InputInterface.Kind == Interfaces.AURUS_4_TEMP)) return;
            var aurus = (AURUS_4_TEMP_Interface)InputInterface;
            // The prompt is skipped when a display sensor is already set.
            if (aurus.HasDisplaySensor()) return;
            ShowFormAURUS_4_TEMP(aurus);
        }

        /// <summary>
        /// Shows a modal dialog listing the interface and sensorzones. Any result other than OK
        /// leaves the interface unchanged.
        /// </summary>
        private void ShowFormAURUS_4_TEMP(AURUS_4_TEMP_Interface aurus) {
            var f = new FormAURUS_4_TEMP(aurus, sensorzones);

            f.ShowDialog();
            if (f.DialogResult != DialogResult.OK) return;
            switch (f.GetResult()) {
                case FormAURUS_4_TEMP.SENSOR_SELECTION.INTERNAL:
                    // INTERNAL switches the form to sensor input 0. A sensor type key of 0 is
                    // raised to 1, and the first key in Sensors becomes the display sensor when
                    // the list is not empty.
                    SetActiveInput(0, DefForm.SENSOR);
                    if (cmbSensorType.SelectedKey == 0) {
                        cmbSensorType.SelectedKey = 1;
                    }
                    if (aurus.Sensors.Count > 0) aurus.SetDisplaySensor(aurus.Sensors.Keys[0]);
                    break;

                case FormAURUS_4_TEMP.SENSOR_SELECTION.NONE:
                    aurus.ClearDisplaySensor();
                    break;

                case FormAURUS_4_TEMP.SENSOR_SELECTION.OTHER:
                    aurus.SetDisplaySensor(f.GetSensorKey());
                    break;

            }
        }
        private int GetOledIcon(TTFncSet fs) {
            return WorkspaceContext.Current.DoipTableManager.DoipTable.GetOledIcon(fs);
        }
        /// <summary>
        /// Decides whether the current OLED button (mInputNr) is coupled to its partner from
        /// getOledCoupleNr. It then enables the coupling checkbox, removes a coupling that no
        /// longer fits, or copies the current button's function data to the partner. mCoupled
        /// values 0 to 3 are read as the code below tests them.
        /// </summary>
        private void CheckOLEDCoupling() {
            if (InputInterface is AURUS_OLED_Interface) {
                int coupleNr = getOledCoupleNr();
                bool canCouple = true;
                bool coupled = false;
                var aurustable = ((AURUS_OLED_Interface)InputInterface).mOledTable;

                // Horizontal pairs are even/odd neighbours, such as 4 and 5. The coupling flag is
                // read from the even member, so an odd mInputNr reads its partner.
                if (InputInterface.Orientation == 0) {//Horizontal
                    if (mInputNr % 2 == 0) {
                        if (aurustable.getButton(mInputNr).mCoupled == 1) coupled = true;
                    } else {
                        if (aurustable.getButton(coupleNr).mCoupled == 1) coupled = true;
                    }
                } else {
                    // Vertical: coupled if this button's flag is 1 or 2, the partner's flag is 2,
                    // or the partner's flag is 1 while this one is 3.
                    if (aurustable.getButton(mInputNr).mCoupled == 2 || aurustable.getButton(mInputNr).mCoupled == 1) coupled = true;
                    else if (aurustable.getButton(coupleNr).mCoupled == 2 || (aurustable.getButton(coupleNr).mCoupled == 1 && aurustable.getButton(mInputNr).mCoupled == 3)) coupled = true;
                }

                // An uncoupled pair can only be offered for coupling when both buttons still have
                // flag 0.
                if (!coupled) {
                    if (((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(mInputNr).mCoupled != 0 ||
                        ((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(coupleNr).mCoupled != 0) canCouple = false;
                }

                // The checkbox for the current orientation is enabled only if the assigned
                // function's device allows coupled OLED buttons.
                if (!coupled & canCouple) {
                    var b = ButtonCanCouple();
                    if (InputInterface.Orientation == 0) inputDescription.chbCoupleHorizontal.Enabled = b;
                    else inputDescription.chbCoupleVertical.Enabled = b;
                } else if (coupled) {
                    // A coupled pair whose function no longer allows coupling is split up.
                    if (!ButtonCanCouple()) {
                        RemoveOLEDCoupling(coupleNr);
                    } else {
                        // Compares the short press functions, or the long press ones when the
                        // short function is empty. The long pair is kept aside only when the short
                        // function is set, so it can be synced below.
                        TTFncSet fs = dualFncSelectorButton.ShortTTFncSet;
                        TTFncSet fs1 = InputInterface.GetFncSet(coupleNr, true);
                        TTFncSet fsl = null, fsl1 = null;
                        if (fs.mFnc == 0) {
                            fs = dualFncSelectorButton.LongTTFncSet;
                            fs1 = InputInterface.GetFncSet(coupleNr, false);
                        } else {
                            fsl = dualFncSelectorButton.LongTTFncSet;
                            fsl1 = InputInterface.GetFncSet(coupleNr, false);
                        }

                        // If the partner now has a different function, its function sets are
                        // cleared.
                        if (fs.mFnc != fs1.mFnc) RemoveOLEDCoupling(coupleNr);//other action

                        // Function 220 copies the first three Data bytes to the partner.
                        if (fs.mFnc == 220) { //Set color of coupled button
                            fs1.Data[0] = fs.Data[0];
                            fs1.Data[1] = fs.Data[1];
                            fs1.Data[2] = fs.Data[2];
                        } else if (fs.mFnc != 30) {//Normal Button
                            if (fs.Load != fs1.Load || !(fs.mCentrale == fs1.mCentrale)) {
                                fs1.mCentrale = fs.mCentrale;
                                fs1.Load = fs.Load;
                                if (fsl != null && fsl.GetTTAdres().Equals(fs.GetTTAdres())) {
                                    fsl1.mFnc = fsl.mFnc;
                                    fsl1.Load = fsl.Load;
                                    fsl1.mCentrale = fsl.mCentrale;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both the short and long function sets of the partner. The partner button loses
        /// its flag, image, arrow and text, and the current button loses its flag and arrow. Both
        /// are looked up on the selected tab at index modulo 8, so both must be on the displayed
        /// page.
        /// </summary>
        private void RemoveOLEDCoupling(int coupleNr) {
            //Set coupled LCD button empty  
            InputInterface.SetFncSet(coupleNr, true, new TTFncSet(), WorkspaceContext.Current.DoipTableManager.DoipTable);
            InputInterface.SetFncSet(coupleNr, false, new TTFncSet(), WorkspaceContext.Current.DoipTableManager.DoipTable);
            var button = ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[coupleNr % 8];
            button.mCoupled = 0;
            button.mImageName = null;
            button.mArrowName = null;
            if (button.mText != null) button.mText.Clear();

            button = ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8];
            button.mCoupled = 0;
            button.mArrowName = null;
            // Unchecks only the coupling checkbox that matches the current orientation.
            if (InputInterface.Orientation == 0) inputDescription.chbCoupleHorizontal.Checked = false;
            else inputDescription.chbCoupleVertical.Checked = false;
        }

        /// <summary>
        /// Returns the partner button number for mInputNr. Horizontal gives the other half of the
        /// even/odd pair, e.g. 5 gives 4 and 6 gives 7.
        /// </summary>
        private int getOledCoupleNr() {
            int result = 0;
            if (InputInterface.Orientation == 0) { //Horrizontal
                if (mInputNr % 2 == 0) {
                    result = mInputNr + 1;
                } else {
                    result = mInputNr - 1;
                }
            } else {
                // Vertical with flag 1 pairs with the next number up.
                if (((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(mInputNr).mCoupled == 1) {
                    result = mInputNr + 1;
                } else if (((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(mInputNr).mCoupled == 3) {
                    OLEDButton button = ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8];
                    for (int i = 0; i < 8; i++) {
                        if (((AURUS_OLED_Interface)InputInterface).mOledTable.getCoupledButton(tbcAurusOLED.SelectedIndex, i) == button) {
                            if (((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[i].mCoupled == 2) {
                                result = mInputNr - 4;
                            } else {
                                result = mInputNr - 1;
                            }
                            break;
                        }
                    }
                } else {
                    // Otherwise slots 0-3 of a page pair with the slot four higher and slots 4-7
                    // with the one four lower, e.g. 10 gives 14 and 13 gives 9.
                    if (mInputNr % 8 < 4) {
                        result = mInputNr + 4;
                    } else {
                        result = mInputNr - 4;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Takes the short function set first, then the long one. The first with a non-zero
        /// function and a Load other than -1 decides. It asks the device at that address whether
        /// the set's action allows coupled OLED buttons. The result is false when neither set
        /// qualifies or no device is found.
        /// </summary>
        private bool ButtonCanCouple() {
            var result = false;
            var fs1 = InputInterface.GetFncSet(mInputNr, true);
            var fs2 = InputInterface.GetFncSet(mInputNr, false);

            var address1 = fs1.GetTTAdres();
            var address2 = fs2.GetTTAdres();

            if ((fs1.mFnc != 0) && fs1.Load != -1) {
                TTDevice device = WorkspaceContext.Current.DoipTableManager.DoipTable.GetDevice(address1);
                if (device == null) return false;
                result = device.CanUseCoupledOledButtons((be.cyladex.nbtbase.constants.Actions)fs1.Act, true);
            } else if ((fs2.mFnc != 0) && fs2.Load != -1) {
                TTDevice device = WorkspaceContext.Current.DoipTableManager.DoipTable.GetDevice(address2);
                if (device == null) return false;
                result = device.CanUseCoupledOledButtons((be.cyladex.nbtbase.constants.Actions)fs2.Act, true);
            }
            return result;
        }
        /// <summary>
        /// Returns a copy of fs for the coupled button. Only function 30 changes: its Load is
        /// swapped with its listed counterpart, e.g. 13 becomes 12 and 52 becomes 30. Loads not
        /// listed are kept.
        /// </summary>
        private TTFncSet GetCoupledLCDFncSet(TTFncSet fs) {
            TTFncSet result = new TTFncSet(fs.mFnc, fs.Load, fs.mCentrale, fs.Act, fs.Lvl, fs.mOpt);

            if (fs.mFnc != 30) return result;

            switch (fs.Load) {//'Secret' commands on Funclvl 11
                case 88:
                    result.Load = 89; break;
                case 89:
                    result.Load = 88; break;
                case 13:
                    result.Load = 12; break;
                case 12:
                    result.Load = 13; break;
                case 33:
                    result.Load = 32; break;
                case 32:
                    result.Load = 33; break;
                case 17:
                    result.Load = 16; break;
                case 16:
                    result.Load = 17; break;
                case 52:
                    result.Load = 30; break;
                case 30:
                    result.Load = 52; break;
                case 55:
                    result.Load = 31; break;
                case 31:
                    result.Load = 55; break;
                case 50:
                    result.Load = 64; break;
                case 64:
                    result.Load = 50; break;
                case 22:
                    result.Load = 21; break;
                case 21:
                    result.Load = 22; break;
                case 54:
                    result.Load = 53; break;
                case 53:
                    result.Load = 54; break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// mSwitchButtons holds 4 pages of 8 buttons. Only the selected page's buttons stay
        /// visible, and its first button is clicked unless the form is still initialising. Nothing
        /// happens while a tab is being dragged.
        /// </summary>
        private void tbcAurusOLED_SelectedIndexChanged(object sender, EventArgs e) {
            if (tbcAurusOLED.mDragging) return;
            Button b = null;
            for (int i = 0; i < 4; i++) {
                bool visible = false;
                if (i == tbcAurusOLED.SelectedIndex) visible = true;
                for (int j = 0; j < 8; j++) {
                    // b ends up as the first button of the selected page, index 8 × page.
                    if (visible && j == 0) b = mSwitchButtons[8 * i + j];
                    mSwitchButtons[8 * i + j].Visible = visible;
                }
            }
            if (b != null && !InitForm) BtnSwitch_Click(b, null);
        }

        private void tbcAurusOLED_SizeChanged(object sender, EventArgs e) {
            // mDraggabaleControlBusy keeps this handler from re-entering while it changes the
            // control's size.
            if (mDraggabaleControlBusy) return;
            mDraggabaleControlBusy = true;
            int count = 1;
            Size size = new Size(tbcAurusOLED.Width, tbcAurusOLED.Height);
            if (tbcAurusOLED.TabCount > 0) count = tbcAurusOLED.TabCount;
            // Each tab header gets an equal share of the width minus one, e.g. width 400 with 4
            // tabs gives 99. count stays 1 with no tabs, so there is no division by zero.
            tbcAurusOLED.ItemSize = new Size(tbcAurusOLED.Width / count - 1, tbcAurusOLED.ItemSize.Height);
            tbcAurusOLED.Size = size;
            mDraggabaleControlBusy = false;
        }

        /// <summary>
        /// MovePage reorders the interface's pages and returns a map from each button index to its
        /// new position. Each button is tagged with that position, and the list is rebuilt in that
        /// order.
        /// </summary>
        private void tbcAurusOLED_tabPageDragged(int oldIndex, int newIndex) {
            var pageDict = ((AURUS_OLED_Interface)InputInterface).MovePage(oldIndex, newIndex);
            List<Button> ordered = new List<Button>();
            for (int i = 0; i < mSwitchButtons.Count; i++) {
                int tag = pageDict[i];
                Button b = mSwitchButtons[i];
                b.Tag = tag;
                if (tag >= ordered.Count) ordered.Add(b);
                else ordered.Insert(tag, b);
            }
            mSwitchButtons = ordered;
            // When editing a button, mInputNr keeps its slot on the moved page, e.g. slot 3 moved
            // to page 2 becomes 19.
            if (mInputType == DefForm.BUTTONS) mInputNr = mInputNr % 8 + newIndex * 8;
        }

        /// <summary>
        /// Starts with "none" (0) and status entries 250-254. Then come four zone groups: values
        /// 1-128, 129-248, 257-384 and 385-504. Each label is the group digit, the two-digit block
        /// and the slot, e.g. group 1 block 3 slot 5 has value 29 and label "1035".
        /// </summary>
        private void FillCmbGalaxyZoneNr() {
            cmbGalaxyZoneNr.Items.Clear();
            cmbGalaxyZoneNr.Items.Add(new CmbObject(0, RsmInt.GetString("GAL_NONE")));
            cmbGalaxyZoneNr.Items.Add(new CmbObject(250, RsmInt.GetString("GAL_ALARM")));
            cmbGalaxyZoneNr.Items.Add(new CmbObject(251, RsmInt.GetString("GAL_ARMED")));
            cmbGalaxyZoneNr.Items.Add(new CmbObject(252, RsmInt.GetString("GAL_DISARMED")));
            cmbGalaxyZoneNr.Items.Add(new CmbObject(253, RsmInt.GetString("GAL_PAR_ARMED")));
            cmbGalaxyZoneNr.Items.Add(new CmbObject(254, RsmInt.GetString("GAL_PAR_DISARMED")));

            for (int i = 0; i < 16; i++)
                for (int j = 1; j < 9; j++)
                    cmbGalaxyZoneNr.Items.Add(new CmbObject(i * 8 + j, "1" + i.ToString().PadLeft(2, '0') + j));

            // Groups two and four have only 15 blocks, so group two stops at 248, below the status
            // values 250-254.
            for (int i = 0; i < 15; i++)
                for (int j = 1; j < 9; j++)
                    cmbGalaxyZoneNr.Items.Add(new CmbObject(128 + i * 8 + j, "2" + i.ToString().PadLeft(2, '0') + j));

            for (int i = 0; i < 16; i++)
                for (int j = 1; j < 9; j++)
                    cmbGalaxyZoneNr.Items.Add(new CmbObject(256 + i * 8 + j, "3" + i.ToString().PadLeft(2, '0') + j));

            for (int i = 0; i < 15; i++)
                for (int j = 1; j < 9; j++)
                    cmbGalaxyZoneNr.Items.Add(new CmbObject(384 + i * 8 + j, "4" + i.ToString().PadLeft(2, '0') + j));

        }

        /// <summary>
        /// Stores the selected zone in the long function set of the current input.
        /// </summary>
        private void cmbGalaxyZoneNr_SelectedIndexChanged(object sender, EventArgs e) {
            int zone = ((CmbObject)cmbGalaxyZoneNr.SelectedItem).Index;
            // Zone 0 clears the long set, hides the zone name and disables the short function
            // selector.
            if (zone == 0) {
                InputInterface.GetFncSet(mInputNr, false).mFnc = (byte)0;
                InputInterface.GetFncSet(mInputNr, false).Load = (short)0;

                txbGalaxyZoneName.Visible = false;
                lblGalaxyZoneName.Visible = false;

                dualFncSelectorButton.EnableShortFncSelector = false;
            } else {
                txbGalaxyZoneName.Visible = true;
                lblGalaxyZoneName.Visible = true;

                dualFncSelectorButton.EnableShortFncSelector = true;

                if (seczones.ContainsKey(zone)) txbGalaxyZoneName.Text = seczones[zone].Name;
                else txbGalaxyZoneName.Text = "";

                // Values below 256 use function 61 with the zone as Load. Higher values use
                // function 189 with zone minus 256, e.g. 300 gives Load 44.
                if (zone < 256) {
                    InputInterface.GetFncSet(mInputNr, false).mFnc = (byte)61;
                    InputInterface.GetFncSet(mInputNr, false).Load = (short)zone;
                } else {
                    InputInterface.GetFncSet(mInputNr, false).mFnc = (byte)189;
                    InputInterface.GetFncSet(mInputNr, false).Load = (short)(zone - 256);
                }
            }
        }

        /// <summary>
        /// Saves the trimmed name under the selected zone in seczones, adding an entry when the
        /// zone has none.
        /// </summary>
        private void txbGalaxyZoneName_Leave(object sender, EventArgs e) {
            string val = txbGalaxyZoneName.Text.Trim();
            int zone = ((CmbObject)cmbGalaxyZoneNr.SelectedItem).Index;
            if (seczones.ContainsKey(zone))
                seczones[zone].Name = val;
            else seczones.Add(zone, new SecZone(val));
        }
        /// <summary>
        /// Like the other option handlers here, this returns while InitForm is set, so loading the
        /// form's values does not write them back.
        /// </summary>
        private void cmbTftBrightness_SelectedIndexChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((AURUS_TFT_Interface)InputInterface).setLedsOn(cmbTftBrightness.SelectedKey);
        }

        private void cmbTftDisplayOFFTimeout_SelectedIndexChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((AURUS_TFT_Interface)InputInterface).SetDisplayTimeOut(cmbTftDisplayOFFTimeout.SelectedKey);
        }
        private void chbAuditiveFeedback_CheckedChanged(object sender, EventArgs e) {
            if (InitForm) return;
            InputInterface.SetAuditiveFeedback(chbAuditiveFeedback.Checked);
        }

        private void chbMotionDetectorFeedBackOnIRLed_CheckedChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((AURUS_SENSE_Interface)InputInterface).MotionDetectorFeedbackOnIRLed = chbMotionDetectorFeedBackOnIRLed.Checked;
        }

        /// <summary>
        /// Binds the grid to the Mitsubishi speed table held by the DOIP table.
        /// </summary>
        private void SetMitsubishiSpeedTable() {
            dtgMitsubishiSpeed.DataSource = WorkspaceContext.Current.DoipTableManager.DoipTable.mitsubishiSpeeds.mSpeedTable;
        }

        private void cmbLedsOn_SelectedIndexChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((AURUSInterface)InputInterface).setLedsOn(((CmbObject)cmbLedsOn.SelectedItem).Index);
        }

        private void cmbLedsNight_SelectedIndexChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((AURUSInterface)InputInterface).setLedsNight(((CmbObject)cmbLedsNight.SelectedItem).Index);
        }

        private void cmbOledOffTimeout_SelectedIndexChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((AURUS_OLED_BASE)InputInterface).SetDisplayTimeOut(((CmbObject)cmbOledOffTimeout.SelectedItem).Index);
        }

        private void cmbOledOffTimeout_Leave(object sender, EventArgs e) {
            DisplayOFFTimout_Leave(cmbOledOffTimeout);
        }
        private void cmbTftDisplayOFFTimeout_Leave(object sender, EventArgs e) {
            DisplayOFFTimout_Leave(cmbTftDisplayOFFTimeout);
        }

        /// <summary>
        /// Only runs when the typed text matches no list item. A number from 1 to 60 becomes the
        /// display timeout; other numbers are ignored. A non-numeric entry raises an exception from
        /// int.Parse, and only the exact text "never" is then accepted, after two confirmations, as
        /// timeout 0.
        /// </summary>
        private void DisplayOFFTimout_Leave(System.Windows.Forms.ComboBox sender) {
            if (sender.SelectedIndex == -1) {
                try {
                    int timeout = 0;
                    try {
                        timeout = int.Parse(sender.Text);
                        if (timeout > 0 && timeout <= 60) {
                            if (InputInterface is AURUS_TFT_Interface) ((AURUS_TFT_Interface)InputInterface).SetDisplayTimeOut(timeout);
                            else ((AURUS_OLED_BASE)InputInterface).SetDisplayTimeOut(timeout);
                        }
                    } catch (Exception) {
                        if (sender.Text.Equals("never")) {
                            var dr = MessageBox.Show("WARNING: This will shorten the lifetime of your AURUS Touch Panel\nOLED Display lifetime limited to about 1.5 years \nContinue?", "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.OKCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
                            if (dr == DialogResult.OK)
                                if (MessageBox.Show("Are you really sure?", "CYLADEX " + RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                                    if (InputInterface is AURUS_TFT_Interface) ((AURUS_TFT_Interface)InputInterface).SetDisplayTimeOut(0);
                                    else ((AURUS_OLED_BASE)InputInterface).SetDisplayTimeOut(0);
                                }
                        }
                    }
                } finally {
                    // finally always resets the combo to the stored timeout, so rejected or
                    // cancelled text does not stay visible.
                    SelectDisplayOffTimeout();
                }
            }
        }
        private void chbOledLedsOff_CheckedChanged(object sender, EventArgs e) {
            if (InitForm) return;
            InputInterface.mFeedBackLedsOFF = chbOledLedsOff.Checked;
        }
        /// <summary>
        /// btnVertical checked sets Orientation 0, otherwise 1.
        /// </summary>
        private void btnVertical_CheckedChanged(object sender, EventArgs e) {
            if (!InitForm) {
                if (btnVertical.Checked) InputInterface.Orientation = 0;
                else InputInterface.Orientation = 1;

                // For OLED panels, the display is rotated when btnHorizontal is checked, and the
                // first button of the page holding mInputNr is selected. SetButtonOptions runs
                // with InitForm set, so its control updates do not fire the write-back handlers.
                if (InputInterface is AURUS_OLED_Interface) {
                    inputDescription.Rotated = btnHorizontal.Checked;
                    BtnSwitch_Click(mSwitchButtons[(mInputNr / 8) * 8], null);
                    InitForm = true;
                    SetButtonOptions();
                    InitForm = false;
                }
                // Redraws the picture and buttons, then re-highlights the current input in the
                // sensor or switch button list.
                SetPicture();
                SetButtons();
                switch (mInputType) {
                    case DefForm.SENSOR:
                        SetButtonSelectedState(mSensorButtons, mInputNr, true);
                        break;
                    default:
                        SetButtonSelectedState(mSwitchButtons, mInputNr, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Left-pads the code with zeros to six characters and stores the digits in reverse order.
        /// For example "1234" becomes "001234", giving TeltoNummer[0]=4, [1]=3, [2]=2, [3]=1, [4]=0
        /// and [5]=0. Only the first six characters are read.
        /// </summary>
        private void txbIDCode_Leave(object sender, EventArgs e) {
            var val = txbIDCode.Text.Trim();
            while (val.Length < 6)
                val = "0" + val;
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[0] = int.Parse(val.Substring(5, 1));
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[1] = int.Parse(val.Substring(4, 1));
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[2] = int.Parse(val.Substring(3, 1));
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[3] = int.Parse(val.Substring(2, 1));
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[4] = int.Parse(val.Substring(1, 1));
            WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[5] = int.Parse(val.Substring(0, 1));
        }

        /// <summary>
        /// Shows the group box and places it in the options table at the given cell; both spans
        /// default to 1.
        /// </summary>
        private void SetAdvancedOptionGroupBoxVisible(Control c, int column, int row, int columnSpan = 1, int rowSpan = 1) {
            c.Visible = true;
            tlpInterfaceOptions.SetCellPosition(c, new TableLayoutPanelCellPosition(column, row));
            tlpInterfaceOptions.SetColumnSpan(c, columnSpan);
            tlpInterfaceOptions.SetRowSpan(c, rowSpan);
        }

        /// <summary>
        /// Puts the stored display timeout back into the matching combo, with 0 shown as "never".
        /// For OLED panels the item with a matching Index is selected; if none matches, the
        /// selection is left as it is.
        /// </summary>
        private void SelectDisplayOffTimeout() {
            if (InputInterface is AURUS_OLED_BASE) {
                if (((AURUS_OLED_BASE)InputInterface).GetDisplayTimeOut() == 0)
                    cmbOledOffTimeout.Text = "never";
                else {
                    for (int i = 0; i < cmbOledOffTimeout.Items.Count; i++) {
                        if (((CmbObject)cmbOledOffTimeout.Items[i]).Index == ((AURUS_OLED_BASE)InputInterface).GetDisplayTimeOut()) {
                            cmbOledOffTimeout.SelectedIndex = i;
                            break;
                        }
                    }
                }
            } else if (InputInterface.Kind == Interfaces.AURUS_TFT) {
                if (((AURUS_TFT_Interface)InputInterface).GetDisplayTimeOut() == 0)
                    cmbTftDisplayOFFTimeout.Text = "never";
                else {
                    cmbTftDisplayOFFTimeout.SelectedKey = ((AURUS_TFT_Interface)InputInterface).GetDisplayTimeOut();
                }
            }
        }

        /// <summary>
        /// Writes the checkbox into the card interface's PortaEnabled, except while the form
        /// initialises.
        /// </summary>
        private void chbPorta_CheckedChanged(object sender, EventArgs e) {
            if (InitForm) return;
            ((CardInputInterface)InputInterface).PortaEnabled = chbPorta.Checked;
        }
    }
}
