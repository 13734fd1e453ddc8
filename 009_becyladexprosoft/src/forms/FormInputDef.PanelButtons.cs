/*
 * Builds and lays out the clickable input buttons drawn over the interface picture, tracks which
 * input is selected, and moves that input's data between InputInterface and the function selectors
 * and description controls. A layout method creates buttons through MakeButton, which stores them
 * in the switch, sensor or audio list and tags each with its index. A click passes that tag to
 * SetActiveInput, which unhighlights the previous button, highlights the new one and calls
 * btnClicked. btnClicked runs CheckFunctionSets while the previous input is still current, then
 * updates mInputNr and mInputType and refills the panels. The selector change events write edits
 * back into InputInterface for mInputNr, and most sizes and positions are given on a 320 by 320
 * grid scaled to the picture.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.hvac;
using be.cyladex.nbtbase.managers;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.util;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtfile.userControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    using be.cyladex.nbtbase.constants;
    using be.cyladex.nbtbase.interfaces;
    using be.cyladex.nbtbase.util.extensions;
    using be.cyladex.nbtfile.doip.interfaces;
    using be.cyladex.oledtable.oledtable;

    /// <summary>
    /// Input settings
    /// </summary>
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Lays out an AURUS_4_S as eight 32-unit switch buttons and one temperature sensor button.
        /// Buttons 4 to 7 form a column at x = 267 from the picture's left edge, with tops 34 units
        /// apart (32 size plus 2 gap): 195, 161, 127 and 93 for buttons 7 down to 4. Buttons 0 to 3
        /// sit in a 2 by 2 block whose coordinates are not offset by the picture position. The
        /// buttons must be created before any index is used.
        /// </summary>
        private void SetButtonsForAURUS_4_S()
        {
            MakeSwitchButtons(8);
            MakeSensorButtons(1);
            SetSwitchButtonSize(32, 32);
            btnVertical.Visible = true;
            btnHorizontal.Visible = true;

            mSensorButtons[0].Size = new System.Drawing.Size(GetWidth(32), GetHeigth(32));
            mSensorButtons[0].Text = "";
            mSensorButtons[0].Image = (System.Drawing.Image)RsmPic.GetObject("TDS12021_temperature");

            mSwitchButtons[7].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 32 + 2 + 1));
            mSwitchButtons[6].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 1));
            mSwitchButtons[5].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 32 - 1));
            mSwitchButtons[4].Location = new System.Drawing.Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 64 - 2 - 1));

            mSwitchButtons[3].Location = new System.Drawing.Point(GetWidth(186), GetHeigth(160 + 58));
            mSwitchButtons[2].Location = new System.Drawing.Point(GetWidth(115), GetHeigth(160 + 58));
            mSwitchButtons[1].Location = new System.Drawing.Point(GetWidth(186), GetHeigth(160 - 12));
            mSwitchButtons[0].Location = new System.Drawing.Point(GetWidth(115), GetHeigth(160 - 12));

            // Design point (160-83-32-24, 160+83-32) = (21, 211) relative to the picture, the same
            // spot the AURUS_1 layout uses.
            mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24),
                                                    GetHeigth(picInterface.Top + 160 + 83 - 32));
        }

        /// <summary>
        /// Lays out an AURUS_1: buttons 1 to 7 form one column at x = 267, with tops 34 units apart
        /// from 41 (button 1) to 245 (button 7). Button 0 becomes a 64 by 64 button centred on grid
        /// point (160, 160), so its corner is at 160-32 = 128.
        /// </summary>
        private void SetButtonsForAURUS_1()
        {
            MakeSwitchButtons(8);
            MakeSensorButtons(1);
            SetSwitchButtonSize(32, 32);
            btnVertical.Visible = true;
            btnHorizontal.Visible = true;

            mSensorButtons[0].Size = new System.Drawing.Size(GetWidth(32), GetHeigth(32));
            mSensorButtons[0].Text = "";
            mSensorButtons[0].Image = (System.Drawing.Image)RsmPic.GetObject("TDS12021_temperature");

            mSwitchButtons[7].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 + 64 + 4 + 1));
            mSwitchButtons[6].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 + 32 + 2 + 1));
            mSwitchButtons[5].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 + 1));
            mSwitchButtons[4].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 - 32 - 1));
            mSwitchButtons[3].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 - 64 - 2 - 1));
            mSwitchButtons[2].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 - 96 - 4 - 1));

            // added aurus 1, S1 extra wheel
            mSwitchButtons[1].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 176 - 128 - 6 - 1));
            mSwitchButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 32), GetHeigth(picInterface.Top + 160 - 32));
            // Must come after SetSwitchButtonSize, which gives every switch button 32 by 32; set
            // earlier, this size would be overwritten.
            mSwitchButtons[0].Size = new System.Drawing.Size(GetWidth(64), GetHeigth(64));

            // Repeats the sensor size already set above; both give 32 by 32 scaled.
            mSensorButtons[0].Size = new System.Drawing.Size(GetWidth(32), GetHeigth(32));
            mSensorButtons[0].Location = new Point(
                                GetWidth(picInterface.Left + 160 - 83 - 32 - 24),
                                GetHeigth(picInterface.Top + 160 + 83 - 32));
        }

        /// <summary>
        /// Writes nr + i as the caption of each index from start to end inclusive, so start 0, end
        /// 3, nr 1 labels the buttons 1 to 4. An end at or past the list length throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetButtonNumber(List<Button> list, int start, int end, int nr)
        {
            for (int i = start; i <= end; i++)
            {
                list[i].Text = (nr + i) + "";
            }
        }

        /// <summary>
        /// Replaces each button's font with one of the same family at the given size; the old
        /// font's style is not carried over, so bold text from selection becomes regular.
        /// </summary>
        private void SetButtonFontSize(List<Button> list, float fontSize)
        {
            foreach (Button b in list)
                b.Font = new Font(b.Font.FontFamily, fontSize);
        }

        /// <summary>
        /// Assigns one image to indices start to end inclusive. Each assignment has its own catch,
        /// so an index past the list is skipped and the loop still runs up to end.
        /// </summary>
        private void SetButtonImage(List<Button> list, int start, int end, Image img)
        {
            int i = start;
            while(!(i > end))
            {
                try
                {
                    list[i].Image = img;
                }
                catch (Exception)
                {

                }
                i++;
            }
        }

        private void SetSwitchButtonSize(int w, int h)
        {
            SetButtonSize(w, h, mSwitchButtons);
        }

        private void SetSenorButtonSize(int w, int h)
        {
            SetButtonSize(w, h, mSensorButtons);
        }

        private void SetAudioButtonSize(int w, int h)
        {
            SetButtonSize(w, h, mAudioButtons);
        }

        /// <summary>
        /// Scales the design-grid size once, then gives every button in the list the same pixel
        /// size; an empty list changes nothing.
        /// </summary>
        private void SetButtonSize(int w, int h, List<Button> list)
        {
            w = GetWidth(w);
            h = GetHeigth(h);
            foreach (Button b in list)
            {
                b.Size = new System.Drawing.Size(w, h);
            }
        }

        /// <summary>
        /// Converts a height on the 320-unit design grid to pixels of picInterface. The multiply
        /// and divide are integer operations, so the value is already truncated before Math.Round
        /// sees it: a 240-pixel picture and h = 218 give 52320 / 320 = 163.
        /// </summary>
        private int GetHeigth(int h)
        {
            return (int)Math.Round((double)(picInterface.Height * h / 320));
        }

        /// <summary>
        /// Same conversion for widths against picInterface.Width; a 480-pixel picture and w = 32
        /// give 15360 / 320 = 48.
        /// </summary>
        private int GetWidth(int w)
        {
            return (int)Math.Round((double)(picInterface.Width * w / 320));
        }

        private void MakeSensorButtons(int count)
        {
            MakeButton(count, mSensorButtons, BtnSensor_Click);
        }

        private void MakeAudioButtons(int count)
        {
            MakeButton(count, mAudioButtons, BtnAudio_Click);
        }

        private void MakeSwitchButtons(int count)
        {
            MakeButton(count, mSwitchButtons, BtnSwitch_Click);
        }

        /// <summary>
        /// Appends count new flat white buttons to list and to grbTypeInterface, each wired to fnc.
        /// Tag holds the zero-based index that the click handlers pass to SetActiveInput, and the
        /// text shows it one-based. Tag matches the button's list position only when the list
        /// starts empty, which ClearButtons provides.
        /// </summary>
        private void MakeButton(int count, List<Button> list, EventHandler fnc)
        {
            for (int i = 0; i < count; i++)
            {
                Button b = new Button();
                b.FlatStyle = FlatStyle.Flat;
                b.BackColor = Color.White;
                b.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
                b.ForeColor = System.Drawing.SystemColors.ControlText;
                b.Text = (i + 1) + "";
                b.Click += fnc;
                b.TextImageRelation = TextImageRelation.ImageAboveText;
                b.Tag = i;
                list.Add(b);
               grbTypeInterface.Controls.Add(b);
               // Puts the new button in front of the controls already in grbTypeInterface.
               b.BringToFront();
            }
        }

        /// <summary>
        /// Replaces the motion-sense control, disposing any previous one first so only one is kept.
        /// Position and size are used as given in pixels, not scaled by GetWidth or GetHeigth. Tag
        /// 8 is one past the eight switch buttons of an AURUS_4_S, so a click selects switch input
        /// 8, which SetButtonSelectedState maps onto this control.
        /// </summary>
        private void MakeAurusSenseBtn(int x, int y, int width, int height)
        {
            if (aurusSenseSensorBtn != null)
                aurusSenseSensorBtn.Dispose();
            aurusSenseSensorBtn = new forms.gui.AurusSenseSensorBtn();
            aurusSenseSensorBtn.Width = width;
            aurusSenseSensorBtn.Height = height;
            aurusSenseSensorBtn.Location = new System.Drawing.Point(x, y);
            aurusSenseSensorBtn.BackColor = Color.Transparent;
            aurusSenseSensorBtn.ID = "Aurus Sense btn";
            aurusSenseSensorBtn.Tag = 8;
            aurusSenseSensorBtn.MouseClick += BtnMotionSense_Click;
            grbTypeInterface.Controls.Add(aurusSenseSensorBtn);
            aurusSenseSensorBtn.BringToFront();
        }


        /// <summary>
        /// Detaches every switch, audio and sensor button from grbTypeInterface and empties the
        /// three lists, so the next MakeButton call tags from 0 again. aurusSenseSensorBtn is not
        /// in these lists and stays in place.
        /// </summary>
        private void ClearButtons()
        {
            for (int i = 0; i < mSwitchButtons.Count; i++)
                grbTypeInterface.Controls.Remove(mSwitchButtons[i]);

            for (int i = 0; i < mAudioButtons.Count; i++)
                grbTypeInterface.Controls.Remove(mAudioButtons[i]);

            for (int i = 0; i < mSensorButtons.Count; i++)
                grbTypeInterface.Controls.Remove(mSensorButtons[i]);

            mSensorButtons.Clear();
            mAudioButtons.Clear();
            mSwitchButtons.Clear();
        }

        /// <summary>
        /// For a motion-sensor interface the panels are reset to their default visibility before
        /// selecting; the button's Tag is the input index.
        /// </summary>
        private void BtnSwitch_Click(object sender, EventArgs e)
        {
            int choice = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            if (choice == (int)Interfaces.MOTION_SENSOR)
            {
                SetInputPropertiesPanelsVisibility();
                SetButtonGroupBoxVisibility(false, true, true, false);
            }

            SetActiveInput((int)((Button)sender).Tag, DefForm.SWITCH);
        }

        private void BtnSensor_Click(object sender, EventArgs e)
        {
            SetActiveInput((int)((Button)sender).Tag, DefForm.SENSOR);
        }

        private void BtnAudio_Click(object sender, EventArgs e)
        {
            // For a motion-sensor interface only the sixth properties panel is shown and every
            // button group box is hidden before the audio input is selected.
            int choice = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            if (choice == (int)Interfaces.MOTION_SENSOR)
            {
                SetInputPropertiesPanelsVisibility(false, false, false, false, false, true, false);
                SetButtonGroupBoxVisibility(false, false, false, false);
            }

            SetActiveInput((int)((Button)sender).Tag, DefForm.AUDIO);
        }

        private void BtnMotionSense_Click(object sender, EventArgs e)
        {
            // The motion-sense control goes through the switch path, with its Tag of 8 as the
            // index.
            SetActiveInput((int)((gui.AurusSenseSensorBtn)sender).Tag, DefForm.SWITCH);
        }

        /// <summary>
        /// Configures Interface Settings panel and function selectors at the info section of the window.
        /// Should be triggered only after choice of program or device interface (button index or led index).
        /// </summary>
        /// <param name="index">Selected button or input/output</param>
        /// <param name="inputType">Type of the selected input</param>
        public void SetActiveInput(int index, DefForm inputType)
        {
            //Dont't do anything when user presses button with current type
            if (mInputNr == index && mInputType == inputType)
                return;

            //External input interface (mananes with input nbr instead of button index) 
            if (InputInterface.IsExternalHvacInterface())
            {
                // External HVAC interfaces use the input number directly. State is stored here and
                // the matching entry of lsbExternalSensors is selected; no button is highlighted
                // and btnClicked is not called. If no entry has that Index, the list selection
                // stays as it was.
                mInputNr = index;
                mInputType = inputType;
                for (int i = 0; i < lsbExternalSensors.Items.Count; i++)
                {
                    if (((CmbObject)lsbExternalSensors.Items[i]).Index == mInputNr)
                    {
                        lsbExternalSensors.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                //if we can set this input as an pulse counter change input type to sensor
                if (InputInterface.DigitalInputUsedAsPulseCounter(index))
                {
                    // A digital input used as a pulse counter is handled as a sensor, so the
                    // sensor list is highlighted and btnClicked receives SENSOR.
                    inputType = DefForm.SENSOR;
                }

                //Unselect previous input
                switch (mInputType)
                {
                    // mInputNr and mInputType still describe the previous input here, because
                    // btnClicked updates them only at the end of this method. Any type other than
                    // SENSOR or AUDIO is treated as a switch.
                    case DefForm.SENSOR: SetButtonSelectedState(mSensorButtons, mInputNr, false); break;
                    case DefForm.AUDIO: SetButtonSelectedState(mAudioButtons, mInputNr, false); break;
                    default: SetButtonSelectedState(mSwitchButtons, mInputNr, false); break;
                }

                switch (inputType)
                {
                    case DefForm.SENSOR:
                        SetInputPropertiesPanelsVisibility(false, true, false);
                        SetButtonSelectedState(mSensorButtons, index, true);
                        break;
                    case DefForm.AUDIO:
                        SetButtonSelectedState(mAudioButtons, index, true);
                        break;
                    default:
                        SetInputPropertiesPanelsVisibility();
                        // An index within the switch list highlights that button. On an AURUS_4_S,
                        // index 8 lies past the eight buttons and goes to the motion-sense control
                        // instead.
                        if (mSwitchButtons.Count > index)
                        {
                            if (InputInterface is AURUS_OLED_Interface)
                            {
                                // Each OLED tab page holds eight buttons, so index 13 selects page
                                // 1, where it is button 13 % 8 = 5.
                                int pageIndex = index / 8;
                                if (tbcAurusOLED.SelectedIndex != pageIndex)
                                {
                                    //We don't want the dialog box to flicker 
                                    InitForm = true;

                                    // The page change is set and its handler called directly while
                                    // InitForm is true; CheckFunctionSets does nothing during that
                                    // time.
                                    tbcAurusOLED.SelectedIndex = pageIndex;
                                    tbcAurusOLED_SelectedIndexChanged(null, null);

                                    InitForm = false;
                                }
                            }
                            SetButtonSelectedState(mSwitchButtons, index, true);
                        }
                        else if (InputInterface.Kind == Interfaces.AURUS_4_S && index == 8)
                        {
                            SetButtonSelectedState(mSwitchButtons, index, true);
                        }
                        break;
                }

                //Show new binding if nessecary
                btnClicked(index, inputType);
            }
        }

        /// <summary>
        /// A selected button gets yellow, a 2-pixel border and bold text; an unselected one gets
        /// white, 1 pixel and regular text. An index past the list is applied to
        /// aurusSenseSensorBtn on an AURUS_4_S and ignored otherwise, and that control repaints
        /// only when its state changes. Any exception, such as a negative index or no motion-sense
        /// control yet, is caught and the call has no effect.
        /// </summary>
        private void SetButtonSelectedState(List<Button> list, int index, bool selected)
        {
            try
            {
                if (list.Count > index)
                {
                    if (selected)
                    {
                        list[index].BackColor = Color.Yellow;
                        list[index].FlatAppearance.BorderSize = 2;
                        list[index].Font = new Font(list[index].Font, FontStyle.Bold);
                    }
                    else
                    {
                        list[index].BackColor = Color.White;
                        list[index].FlatAppearance.BorderSize = 1;
                        list[index].Font = new Font(list[index].Font, FontStyle.Regular);
                    }
                }
                else if (InputInterface.Kind == Interfaces.AURUS_4_S)
                {
                    if (aurusSenseSensorBtn.IsSelected != selected)
                    {
                        aurusSenseSensorBtn.IsSelected = selected;
                        aurusSenseSensorBtn.Refresh();
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Refreshes the panels for a newly chosen input. CheckFunctionSets runs before mInputNr
        /// and mInputType change, so it acts on the input being left, while the fill methods that
        /// follow read the new mInputNr. mButtonChanged stays true for the whole refresh.
        /// </summary>
        private void btnClicked(int index, DefForm inputType)
        {
            if (mInputNr == index && mInputType == inputType)
                return;

            mButtonChanged = true;
            if (inputType == DefForm.SWITCH || inputType == DefForm.SWITCH2 || inputType == DefForm.SWITCH_OP_SENSOR)
                CheckFunctionSets();
            mInputNr = index;
            mInputType = inputType;
            int choice = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            if (inputType == DefForm.SWITCH || inputType == DefForm.SWITCH2 || inputType == DefForm.SWITCH_OP_SENSOR)
            {
                SetButtonOptions();
                FillFunctionData();
                FillSwitchData(mInputNr);
            }
            else if (inputType == DefForm.AUDIO)
            {
                ToonDataAudio();
            }

            // SENSOR is tested on its own after the switch and audio branch; a sensor gets its
            // visuals, data and panel options refreshed.
            if (inputType == DefForm.SENSOR)
            {
                InitializeSensorVisuals();
                ToonDataSensor();
                setPanelOptions();
            }

            // Runs for every input type.
            FillTabsFunctions();

            mButtonChanged = false;
        }

        /// <summary>
        /// Loads the button's function sets into both selectors, using the zone layout for a smart
        /// wheel. CheckFunctionSets sets DataChangedByUser false before this, so the flag is false
        /// while the selectors are loaded and true afterwards.
        /// </summary>
        private void FillFunctionData()
        {
            TTButton tTButton = InputInterface.GetButtonForKey(mInputNr);

            if (InputInterface.Kind == Interfaces.AURUS_SMART_WHEEL)
                FillFunctionDataForGalaxy(tTButton);
            else
                FillFunctionData(tTButton);

            dualFncSelectorButton.DataChangedByUser = true;
            dualFncSelectorExtra.DataChangedByUser = true;
        }

        /// <summary>
        /// Hides the zone controls, loads the short and long sets into the main selector and the
        /// extra pair into the second. With no stored button, both selectors get fresh empty sets.
        /// </summary>
        private void FillFunctionData(TTButton btn)
        {
            lblGalaxyZoneName.Visible = false;
            lblGalaxyZoneNr.Visible = false;
            cmbGalaxyZoneNr.Visible = false;
            txbGalaxyZoneName.Visible = false;

            if (btn == null)
            {
                FillFunctionDataToSelector(dualFncSelectorButton, new TTFncSet(), new TTFncSet());
                FillFunctionDataToSelector(dualFncSelectorExtra, new TTFncSet(), new TTFncSet());
            }
            else
            {
                FillFunctionDataToSelector(dualFncSelectorButton, btn.kort, btn.lang);
                FillFunctionDataToSelector(dualFncSelectorExtra, btn.ExtraShort, btn.ExtraLong);
            }
        }

        /// <summary>
        /// On a smart wheel the main selector's long slot is left empty because the button's long
        /// function holds the zone. A long function code of 0 means no zone: the first zone entry
        /// is picked and the short selector is disabled.
        /// </summary>
        private void FillFunctionDataForGalaxy(TTButton btn)
        {
            lblGalaxyZoneNr.Visible = true;
            cmbGalaxyZoneNr.Visible = true;

            if (btn != null)
            {
                FillFunctionDataToSelector(dualFncSelectorButton, btn.kort, new TTFncSet());
                FillFunctionDataToSelector(dualFncSelectorExtra, btn.ExtraShort, btn.ExtraLong);

                // Empty value
                if (btn.getLFnc() == 0)
                {
                    if (cmbGalaxyZoneNr.Items.Count > 0)
                        cmbGalaxyZoneNr.SelectedIndex = 0;

                    dualFncSelectorButton.EnableShortFncSelector = false;
                    lblGalaxyZoneName.Visible = false;
                    txbGalaxyZoneName.Visible = false;
                }
                else
                {
                    // Fill in cmbGalaxyZoneNr
                    int zoneNr = btn.getLFncSet().Load;
                    // Function 189 shifts the zone by 256, so Load 5 becomes zone 261. If no
                    // combobox entry has that Index, the previous selection stays.
                    if (btn.getLFnc() == 189) zoneNr += 256;

                    for (int i = 0; i < cmbGalaxyZoneNr.Items.Count; i++)
                        if (((be.cyladex.nbtbase.classes.CmbObject)cmbGalaxyZoneNr.Items[i]).Index == zoneNr)
                        {
                            cmbGalaxyZoneNr.SelectedIndex = i;
                            break;
                        }

                    // Fill in zone name txb and enable
                    dualFncSelectorButton.EnableShortFncSelector = true;
                    lblGalaxyZoneName.Visible = true;
                    txbGalaxyZoneName.Visible = true;
                }
            }
            else
            {
                FillFunctionDataToSelector(dualFncSelectorButton, new TTFncSet(), new TTFncSet());
                FillFunctionDataToSelector(dualFncSelectorExtra, new TTFncSet(), new TTFncSet());
            }
        }

        /// <summary>
        /// Gives the selector its table and parent context. ParentIndex is twice mInputNr, so input
        /// 3 gives 6, which means mInputNr must already hold the new input. A null set leaves the
        /// selector's current set in place.
        /// </summary>
        private void FillFunctionDataToSelector(DualFncSelector dualFncSelector, TTFncSet shortFncSet, TTFncSet longFncSet)
        {
            dualFncSelector.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            dualFncSelector.ParentIndex = mInputNr * 2;
            dualFncSelector.ParentOption = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            dualFncSelector.ParentFnc = Functions.DEFAULT_FROM_INTERFACE;
            dualFncSelector.ParentBusAddress = InputInterface.Address;
            if (shortFncSet != null)
                dualFncSelector.ShortTTFncSet = shortFncSet;
            if (longFncSet != null)
                dualFncSelector.LongTTFncSet = longFncSet;
        }

        /// <summary>
        /// Copies the stored button's engraving, comment and option flags into the description
        /// panel and sets both selector layouts; the pulse box is always unchecked. With no stored
        /// button nothing changes and the controls keep the previous input's values.
        /// </summary>
        private void FillSwitchData(int sw)
        {
            TTButton b = InputInterface.GetButtonForKey(sw);

            if (b != null)
            {
                inputDescription.txbEngraveBottom.Text = b.EngravingBottom;
                inputDescription.txbEngraveTop.Text = b.EngravingTop;
                inputDescription.txbDescription.Text = b.Comment;
                inputDescription.chbButtonEnable.Checked = b.EnableButton;
                inputDescription.chbRemoteControl.Checked = b.EnableRemote;
                inputDescription.chbEdgeTriggered.Checked = b.IsBistable;
                inputDescription.chbInvertInput.Checked = b.Invert;
                inputDescription.chbPulse.Checked = false;
                dualFncSelectorButton.SetLayout(InputInterface, b.IsBistable);
                dualFncSelectorExtra.SetLayout(InputInterface, b.IsBistable);
                ShowHidExtraFunctionsTab(b.IsBistable);

                // Only Enabled changes here: the box is locked when the short function set needs
                // edge triggering, while its Checked value comes from IsBistable above.
                if (b.getSFncSet().IsEdgeTriggeredRequired())
                    inputDescription.chbEdgeTriggered.Enabled = false;
                else
                    inputDescription.chbEdgeTriggered.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the extra-functions tab for the current input only when its stored button is
        /// bistable; with no stored button the tab is left as it is.
        /// </summary>
        private void ShowHidExtraFunctionsTab()
        {
            TTButton b = InputInterface.GetButtonForKey(mInputNr);
            if (b != null)
                ShowHidExtraFunctionsTab(b.IsBistable);
        }

        private void ShowHidExtraFunctionsTab(bool show)
        {
            if (show)
            {
                // The Contains check stops the same page from being added twice.
                if (!TBC_functions.TabPages.Contains(tab_ExtraFunctions))
                    TBC_functions.TabPages.Add(tab_ExtraFunctions);
            }
            else
            {
                TBC_functions.TabPages.Remove(tab_ExtraFunctions);
            }
        }

        /// <summary>
        /// Sets the tab title, the visibility of the option checkboxes and, for OLED interfaces,
        /// the coupling checkboxes for mInputNr. The button is read with GetButtonAtIndex, and the
        /// method returns early when there is none.
        /// </summary>
        private void SetButtonOptions()
        {
            int choice = ((CmbObject)cmbInterfaces.SelectedItem).Index;
            TTButton aTTButton = InputInterface.GetButtonAtIndex(mInputNr);

            if (aTTButton == null)
                return;

            if (aTTButton.IsTouchPanelButton)
                tab_buttonFncs.Text = "Button functions";
            else if (aTTButton.IsDigitalInput)
                tab_buttonFncs.Text = "Input functions";
            else
                tab_buttonFncs.Text = "Function";

            inputDescription.chbButtonEnable.Visible = aTTButton.HasButtonEnbable;
            inputDescription.chbRemoteControl.Visible = aTTButton.HasRemoteEnable;
            inputDescription.chbEdgeTriggered.Visible = aTTButton.HasEdgeTriggered;
            inputDescription.chbInvertInput.Visible = aTTButton.HasInputInverted;
            inputDescription.chbPulse.Visible = aTTButton.HasPulseCounter;
            inputDescription.CoupeVisible = aTTButton.HasCoupleButton;

            switch (choice)
            {
                case (int)Interfaces.AURUS_OLED_4_S: 
                case (int)Interfaces.AURUS_OLED_1:
                    // The OLED button is read from the page shown in tbcAurusOLED at position
                    // mInputNr % 8, so SetActiveInput must already have switched the page.
                    switch (((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled)
                    {
                        // Uncoupled: both boxes are cleared, and only the box matching the
                        // orientation is enabled, as far as ButtonCanCouple allows.
                        case 0:
                            inputDescription.chbCoupleHorizontal.Checked = false;
                            inputDescription.chbCoupleVertical.Checked = false;
                            if (InputInterface.Orientation == 0)
                                inputDescription.chbCoupleHorizontal.Enabled = ButtonCanCouple();
                            else
                                inputDescription.chbCoupleVertical.Enabled = ButtonCanCouple();
                            break;
                        // Values 1 and 2 mark the button holding a horizontal or vertical
                        // coupling; only that box is checked and it stays enabled so the coupling
                        // can be undone.
                        case 1:
                            inputDescription.chbCoupleHorizontal.Checked = true;
                            inputDescription.chbCoupleHorizontal.Enabled = true;

                            inputDescription.chbCoupleVertical.Checked = false;
                            inputDescription.chbCoupleVertical.Enabled = false;
                            break;
                        case 2:
                            inputDescription.chbCoupleHorizontal.Checked = false;
                            inputDescription.chbCoupleHorizontal.Enabled = false;

                            inputDescription.chbCoupleVertical.Enabled = true;
                            inputDescription.chbCoupleVertical.Checked = true;
                            break;
                        // Value 3 with horizontal orientation shows a locked, checked horizontal
                        // box. With vertical orientation the page's eight buttons are searched for
                        // the one whose coupled button is this one, and whether that button has
                        // coupling 2 is shown, locked. If none matches, the boxes keep their
                        // state.
                        case 3:
                            if (InputInterface.Orientation == 0)
                            {
                                inputDescription.chbCoupleHorizontal.Checked = true;
                                inputDescription.chbCoupleHorizontal.Enabled = false;
                            }
                            else
                            {
                                OLEDButton btnVertical = ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8];
                                for (int i = 0; i < 8; i++)
                                {
                                    if (((AURUS_OLED_Interface)InputInterface).mOledTable.getCoupledButton(tbcAurusOLED.SelectedIndex, i) == btnVertical)
                                    {
                                        if (((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[i].mCoupled == 2)
                                        {
                                            inputDescription.chbCoupleVertical.Checked = true;
                                            inputDescription.chbCoupleVertical.Enabled = false;
                                        }
                                        else
                                        {
                                            inputDescription.chbCoupleVertical.Checked = false;
                                            inputDescription.chbCoupleVertical.Enabled = false;
                                        }
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                    break;
            }
        }

        private void dualFncSelectorButton_FncSetShortChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            // Stores a clone of the new short set for mInputNr. When the function needs edge
            // triggering the box is forced on and locked; when it no longer does, the box is
            // unlocked and cleared only if it was locked, so a choice the user made stays.
            InputInterface.SetFncSet(mInputNr, true, fsShort.Clone(), WorkspaceContext.Current.DoipTableManager.DoipTable);
            if (fsShort.IsEdgeTriggeredRequired())
            {
                inputDescription.chbEdgeTriggered.Checked = true;
                inputDescription.chbEdgeTriggered.Enabled = false;
            }
            else
            {
                if (!inputDescription.chbEdgeTriggered.Enabled)
                {
                    inputDescription.chbEdgeTriggered.Enabled = true;
                    inputDescription.chbEdgeTriggered.Checked = false;
                }
            }

            // A smart wheel's long set holds the zone, so it is not written here and no OLED or
            // coupling update follows.
            if (InputInterface.Kind == Interfaces.AURUS_SMART_WHEEL)
                return;

            //--------------------------------------------
            if (fslong != null)
                InputInterface.SetFncSet(mInputNr, false, fslong, WorkspaceContext.Current.DoipTableManager.DoipTable);
            else
                fslong = InputInterface.GetFncSet(mInputNr, false);

            // With no long set given, the stored one is read so FillDefaults gets both. For a new
            // set on an OLED interface the page is mInputNr / 8 and the button mInputNr % 8, and
            // true is passed where the long handler passes false.
            if (fsNew)
            {
                if (InputInterface is AURUS_OLED_Interface)
                {
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[mInputNr / 8].mButtons[mInputNr % 8].FillDefaults(fsShort, fslong, GetDeviceName(fsShort), GetDeviceName(fslong), GetOledIcon(fsShort), GetOledIcon(fslong), true, (IOledDevice)GetDevice(fsShort));
                }
            }
            // Coupling is checked after every short change on interfaces other than the smart
            // wheel.
            CheckOLEDCoupling();
        }

        /// <summary>
        /// Stores the long set for mInputNr after the PIID adjustment. For a new set on an OLED
        /// interface, defaults are refilled from the selector's current short and long sets, while
        /// names, icons and device come from the event's sets, with false where the short handler
        /// passes true.
        /// </summary>
        private void dualFncSelectorButton_FncSetLongChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            fslong.mAutoFilled = false;

            //Sensor selectors for PIID configuration
            if ((InputInterface is CardInputInterface && (fslong.mFnc == (int)Functions.READ_PIID || fslong.mFnc == (int)Functions.READ_PIID_PWB || fslong.mFnc == (int)Functions.READ_PIID_ADV)))
            {
                if (fslong.Load == -1)//New value choosen in combobox. If we have manually entered the function selector parameter-textbox, then Load has been set to -1 too in DualFncSelector
                    fslong.Act = 0xff;//Config-PIID was selectable in card-reader, but was also created/enabled on card when checkbox in formAddSensor was checked to add PIID's.
            }

            //--------------------------------------------
            InputInterface.SetFncSet(mInputNr, false, fslong, WorkspaceContext.Current.DoipTableManager.DoipTable);

            if (InputInterface is AURUS_OLED_Interface && fsNew)
            {
                TTFncSet shortfncset = dualFncSelectorButton.ShortTTFncSet;
                TTFncSet longfncset = dualFncSelectorButton.LongTTFncSet;

                ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[mInputNr / 8].mButtons[mInputNr % 8].FillDefaults(shortfncset, longfncset, GetDeviceName(fsShort), GetDeviceName(fslong), GetOledIcon(fsShort), GetOledIcon(fslong), false, (IOledDevice)GetDevice(fsShort));
            }
            CheckOLEDCoupling();
        }

        /// <summary>
        /// Extra sets go through SetExtraFncSet with no edge-trigger handling; when the long set is
        /// null only the short one is written.
        /// </summary>
        private void dualFncSelectorExtra_FncSetShortChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            InputInterface.SetExtraFncSet(mInputNr, true, fsShort);
            if (fslong != null)
                InputInterface.SetExtraFncSet(mInputNr, false, fslong);
        }

        /// <summary>
        /// Clears mAutoFilled on the incoming set as the main long handler does, without the PIID
        /// or OLED handling.
        /// </summary>
        private void dualFncSelectorExtra_FncSetLongChangedEvent(TTFncSet fsShort, TTFncSet fslong, bool fsNew)
        {
            fslong.mAutoFilled = false;

            InputInterface.SetExtraFncSet(mInputNr, false, fslong);
        }

        private void fncSelector_TableChanged(object sender)
        {
            // Both selectors are pointed at the current table inside one suspended layout pass.
            this.SuspendLayout();

            dualFncSelectorButton.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            dualFncSelectorExtra.Table = WorkspaceContext.Current.DoipTableManager.DoipTable;

            this.ResumeLayout();
        }

        private void dualFncSelectorButton_InterfaceNeedsToBeAddedEvent(nbtfile.usercontrols.FncSelector sender)
        {
            // Only informs the user; nothing is added here.
            TTMessageBox.Show("To continue with this action the new input interface, "
                + InputInterface.Name
                + ", must be added to the PROSOFT file.\nTo do this click 'OK' in this window.");
        }

        /// <summary>
        /// Clears DataChangedByUser on both selectors even when InitForm stops the rest. Otherwise
        /// both selectors check their sets, and when neither has a device the stored button for
        /// mInputNr loses its bistable and invert settings. btnClicked calls this before mInputNr
        /// changes, so it applies to the input being left.
        /// </summary>
        private void CheckFunctionSets()
        {
            dualFncSelectorButton.DataChangedByUser = false;
            dualFncSelectorExtra.DataChangedByUser = false;

            if (InitForm)
                return;

            TTButton btn = InputInterface.GetButtonForKey(mInputNr);
            dualFncSelectorButton.CheckFunctionSets();
            dualFncSelectorExtra.CheckFunctionSets();

            //if both selectors are empty set eagertriggered and invert off.
            //bth are empty when there is no device
            if (!dualFncSelectorButton.HasDevice() && !dualFncSelectorExtra.HasDevice())
            {
                if (btn != null)
                {
                    btn.IsBistable = false;
                    btn.Invert = false;
                }
            }

            // A sensor set whose Load is -1 gets function 0.
            if (fncSelectorSens.GetTTFncSet().Load == -1)
                fncSelectorSens.GetTTFncSet().mFnc = 0;
        }

        /// <summary>
        /// For SEARCH_AURUS_LIGHT_CITY_SENSOR on an AURUS_4_S, FormAURUS_2_Sens is shown first. If
        /// it ends with DialogResult.None and a sensor picked, an address built from that sensor's
        /// Centrale, Fnc and Load goes to Handle_New_Press; every other case passes a null address.
        /// </summary>
        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            if (sender.GetTTFncSet().mFnc == (int)Functions.SEARCH_AURUS_LIGHT_CITY_SENSOR
                   && InputInterface.Kind == Interfaces.AURUS_4_S)
            {
                FormAURUS_2_Sens frm = new FormAURUS_2_Sens(InputInterface, 1, 4, sensorzones);
                frm.ShowDialog();
                if (frm.GetResult() == DialogResult.None && frm.AurusLightSensor != null)
                {
                    TTAdres adr = new TTAdres(frm.AurusLightSensor.Centrale, frm.AurusLightSensor.Fnc, frm.AurusLightSensor.Load);
                    be.cyladex.prosoft.Classes.FunctionSelectorButtonHandler.Handle_New_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, FrmList, sender.GetTTFncSet().mFnc, adr);
                }
                else
                    be.cyladex.prosoft.Classes.FunctionSelectorButtonHandler.Handle_New_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, FrmList, sender.GetTTFncSet().mFnc, null);
            }
            else
                be.cyladex.prosoft.Classes.FunctionSelectorButtonHandler.Handle_New_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, FrmList, sender.GetTTFncSet().mFnc, null);
        }
    }
}
