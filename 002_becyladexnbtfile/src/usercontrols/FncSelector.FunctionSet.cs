/*
 * Fills the combo boxes and the delay picker of the FncSelector control from the working function
 * set mFncset, the current view, and parent context that the setters store. setFncSet is the entry
 * point: it keeps a clone of the given set, then refills the function, load, action and level
 * boxes and the delay, in that order, with mEventStarted raised while it runs. The level-box
 * helpers branch on the stored action and the view, and each adds CmbObject entries that pair a
 * stored number with its display text. setTables and setSensorZones change the lookup table and
 * then call setFncSet again so the boxes are rebuilt. The getters hand back the working set,
 * either as it is or converted back to FncSet.
 */
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.resources;
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.device;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtbase.classes.restrictions;
using be.cyladex.nbtbase.classes.restrictions.events;

namespace be.cyladex.nbtfile.usercontrols
{
    public partial class FncSelector : UserControl
    {

        /// <summary>
        /// True only when the stored parent function is 100 and the stored parent option is 51; any
        /// other parent function returns false whatever the option.
        /// </summary>
        private bool ParentIsAurusTFT() {
            switch (mParentFnc) {
                case 100:
                    if (mParentOpt == 51) {
                        return true;
                    } else {
                        return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Looks up the current motor and the zero and hundred texts of its motor type, then picks
        /// a fill based on mFncset.Act and the view. Items are only appended here; cmbLevel is not
        /// cleared. An action not handled by the switch adds nothing and leaves Enabled unchanged.
        /// </summary>
        private void FillLevelComboboxForMotor(Views view) {
            TTMotorBase motor = GetCurrentMotor();
            MotorType motorTypeForMotor = GetMotorTypeForMotor(motor);
            string zeroText = motorTypeForMotor.ZeroText;
            string hundredText = motorTypeForMotor.HundredText;
            switch ((Actions)mFncset.Act) {
                case Actions.ENDPOINT_GO_TO_POSITION:
                    switch (view) {
                        case Views.Module:
                            // Module and Iconics show two blocks: 100 down to 0 with the zero text
                            // as suffix, then 201, 101..199 and 200 with the hundred text as
                            // suffix. Only levels the motor supports are listed. Other views get
                            // the plain 100..0 list.
                            FillLevelComboboxForMotorGoToPositionToggle(motor);
                            FillLevelComboboxForMotorGoToPositionToggleDOWN(motor);
                            break;
                        case Views.Iconics:
                            FillLevelComboboxForMotorGoToPositionToggle(motor);
                            FillLevelComboboxForMotorGoToPositionToggleDOWN(motor);
                            break;
                        default:
                            FillLevelComboboxForMotorGoToPosition(motor);
                            break;
                    }
                    break;
                case Actions.ENDPOINT_DOWN:
                case Actions.ENDPOINT_TO_POSITION:
                    switch (view) {
                        case Views.Module:
                            cmbLevel.Items.Add(new CmbObject(100, RsmPSTxt.GetString("START_STOP")));
                            break;
                        case Views.Iconics:
                            // An intermediate stored level, such as 50, switches to the full
                            // 100..0 "/ stop" list so that level can still be picked. Holding
                            // Shift forces the same list. A stored level of 0 or 100 gets only the
                            // single start/stop entry.
                            if (mFncset.Lvl > 0 && mFncset.Lvl < 100 || ModifierKeys.HasFlag(Keys.Shift)) {
                                FillLevelComboboxForMotorGoToPositionToggle(null, RsmPSTxt.GetString("MOTOR_STOP"));
                            } else {
                                cmbLevel.Items.Add(new CmbObject(100, RsmPSTxt.GetString("START_STOP")));
                            }
                            break;
                        case Views.IrRS232:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            cmbLevel.Enabled = true;
                            break;
                        default:
                            // Passes explicit end labels: 100 is shown as "100%", 1..99 as plain
                            // percentages and 0 as the stop text.
                            FillLevelComboboxForMotorGoToPosition(RsmPSTxt.GetString("MOTOR_STOP"), "100%");
                            break;
                    }
                    break;
                case Actions.START_DOWN:
                case Actions.START_UP:
                    switch (view) {
                        case Views.Module:
                            cmbLevel.Items.Add(new CmbObject(100, zeroText + " / " + RsmPSTxt.GetString("MOTOR_STOP")));
                            break;
                        case Views.Iconics:
                            FillLevelComboboxForMotorGoToPositionToggle(null, RsmPSTxt.GetString("MOTOR_STOP"));
                            break;
                        default:
                            // Passing null selects the motor overload with a null motor, so every
                            // level from 100 to 0 is labelled as a plain percentage.
                            FillLevelComboboxForMotorGoToPosition(null);
                            break;
                    }
                    break;
                case Actions.STOP_DOWN:
                case Actions.STOP_UP:
                    switch (view) {
                        case Views.Module:
                            cmbLevel.Items.Add(new CmbObject(100, hundredText + " / " + RsmPSTxt.GetString("MOTOR_STOP")));
                            break;
                        case Views.Iconics:
                            FillLevelComboboxForMotorGoToPositionToggle(null, RsmPSTxt.GetString("MOTOR_STOP"));
                            break;
                        default:
                            FillLevelComboboxForMotorGoToPosition(null);
                            break;
                    }
                    break;
                case Actions.ENDPOINT_LVL:
                    switch (view) {
                        case Views.Module:
                            FillLevelComboboxForMotorGoToPositionToggle(null);
                            break;
                        case Views.Iconics:
                            FillLevelComboboxForMotorGoToPositionToggle(null);
                            break;
                        default:
                            FillLevelComboboxForMotorGoToPosition(null);
                            break;
                    }
                    break;
                case Actions.SPEED:
                    switch (view) {
                        case Views.Module:
                            // Lists speeds 20 down to 1. Views other than Module and Iconics add
                            // nothing for this action.
                            for (int i = 20; i > 0; i--) {
                                cmbLevel.Items.Add(new CmbObject(i, i + "%"));
                            }
                            cmbLevel.Enabled = true;
                            break;
                        case Views.Iconics:
                            for (int i = 20; i > 0; i--) {
                                cmbLevel.Items.Add(new CmbObject(i, i + "% / " + RsmPSTxt.GetString("MOTOR_STOP")));
                            }
                            cmbLevel.Enabled = true;
                            break;
                    }
                    break;
                case Actions.LIMIT_SWITCH_CHECK:
                    if (motor != null) {
                        // Each limit-switch entry is listed when its switch has a positive Load,
                        // or when it is already the stored level, so a saved choice stays
                        // selectable. A null motor adds nothing, and the box is then disabled.
                        if (motor.LimitSwitchZero.Load > 0 || mFncset.Lvl == 202) {
                            cmbLevel.Items.Add(new CmbObject(202, zeroText));
                        }
                        if (motor.LimitSwitchHundred.Load > 0 || mFncset.Lvl == 203) {
                            cmbLevel.Items.Add(new CmbObject(203, hundredText));
                        }
                    }
                    cmbLevel.Enabled = cmbLevel.Items.Count > 0;
                    break;
                case Actions.UP_DOWN:
                case Actions.SAVED_UP_DOWN:
                    switch (view) {
                        case Views.Module:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            break;
                        case Views.Iconics:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON_OFF")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF_OFF")));
                            break;
                        default:
                            cmbLevel.Items.Add(new CmbObject(255, RsmPSTxt.GetString("ON")));
                            cmbLevel.Items.Add(new CmbObject(0, RsmPSTxt.GetString("OFF")));
                            break;
                    }
                    // Enabled is driven by the item count. Every view branch above adds at least
                    // one entry, so the box ends up enabled here.
                    cmbLevel.Enabled = cmbLevel.Items.Count > 0;
                    break;
            }
        }

        /// <summary>
        /// Builds a fixed 101-entry list: 100 with the given hundred label, 99..1 as plain
        /// percentages (the motor is null, so no level is skipped), then 0 with the given zero
        /// label.
        /// </summary>
        private void FillLevelComboboxForMotorGoToPosition(string zero, string hundred) {
            cmbLevel.Enabled = true;
            cmbLevel.Items.Add(new CmbObject(100, hundred));
            for (int i = 99; i > 0; i--) {
                AddItempToLevelComboboxForMotorGoToPosition(i, null);
            }
            cmbLevel.Items.Add(new CmbObject(0, zero));
        }

        /// <summary>
        /// Walks from 100 down to 0 by step. Step 1 gives up to 101 entries, and step 10 gives 100,
        /// 90, ..., 0. With a motor, levels it does not support are skipped.
        /// </summary>
        private void FillLevelComboboxForMotorGoToPosition(TTMotorBase motor, int step = 1) {
            cmbLevel.Enabled = true;
            for (int i = 100; i >= 0; i = i - step) {
                AddItempToLevelComboboxForMotorGoToPosition(i, motor);
            }
        }

        /// <summary>
        /// Uses the zero text of the motor's type as the suffix for every entry of the toggle list.
        /// </summary>
        private void FillLevelComboboxForMotorGoToPositionToggle(TTMotorBase motor, int step = 1) {
            MotorType motorTypeForMotor = GetMotorTypeForMotor(motor);
            string zeroText = motorTypeForMotor.ZeroText;
            FillLevelComboboxForMotorGoToPositionToggle(motor, zeroText);
        }
        /// <summary>
        /// Same walk as the plain list, but each label gets " / " plus offText. For example, a null
        /// motor, level 40 and offText "X" give "40% / X".
        /// </summary>
        private void FillLevelComboboxForMotorGoToPositionToggle(TTMotorBase motor, string offText, int step = 1) {
            cmbLevel.Enabled = true;
            for (int i = 100; i >= 0; i = i - step) {
                AddItempToLevelComboboxForMotorGoToPosition(i, motor, " / " + offText);
            }
        }

        /// <summary>
        /// Adds 201 first, then 101 through 199 in ascending order, then 200, each with the hundred
        /// text as suffix. So 201 heads the block and 200 closes it, and each entry still passes
        /// the motor's support check.
        /// </summary>
        private void FillLevelComboboxForMotorGoToPositionToggleDOWN(TTMotorBase motor) {
            MotorType motorTypeForMotor = GetMotorTypeForMotor(motor);
            string hundredText = motorTypeForMotor.HundredText;
            AddItempToLevelComboboxForMotorGoToPosition(200 + 1, motor, " / " + hundredText);
            for (int i = 100 + 1; i < 200; i++) {
                AddItempToLevelComboboxForMotorGoToPosition(i, motor, " / " + hundredText);
            }
            AddItempToLevelComboboxForMotorGoToPosition(200, motor, " / " + hundredText);
        }

        /// <summary>
        /// Without a motor, the label is the level followed by "%". With a motor, an unsupported
        /// level is silently dropped and the motor supplies the label. Any appendText is added
        /// after either label.
        /// </summary>
        private void AddItempToLevelComboboxForMotorGoToPosition(int level, TTMotorBase motor, string appendText = null) {
            string text;
            if (motor == null) {
                text = level + "%";
            } else {
                if (!motor.SupportsLvlGoToPostion(level)) {
                    return;
                }
                text = motor.GetNameForLevel(level);
            }
            if (appendText != null) {
                text += appendText;
            }
            cmbLevel.Items.Add(new CmbObject(level, text));
        }

        /// <summary>
        /// Adds one entry per StepSize from the sensor's minimum to its maximum target, both
        /// inclusive. The label is i/10 - 273 with one decimal, so i = 2931 gives 293.1 - 273 =
        /// 20.1. The return value packs Lvl into the low byte and mOpt above it: Lvl 0x4B with mOpt
        /// 0x0B gives 0x0B4B. The two parts only stay separate while Lvl is below 256.
        /// </summary>
        private int FillManualTargetLevel(TTSensor sens) {
            int i;
            for (i = sens.GetMinimumTdsTarget(); i <= sens.GetMaxTdsTarget(); i += sens.StepSize) {
                cmbLevel.Items.Add(new CmbObject(i, DudObject.StaticToString((float)(i / 10.0 - 273.0), 1)));
            }

            return mFncset.Lvl | (mFncset.mOpt << 8);
        }

        /// <summary>
        /// The zone index is the position of zone.GetHashCode() in the device's zone list. Up and
        /// down are offered only outside the IrRS232 view, while volume set is offered in any view.
        /// Each action is added only when the amplifier type returns a code for it.
        /// </summary>
        private void AddAudioVolumeActions(SerialTypeAmplifier at, TTSerialDevice audDev, TTAudioZone zone, Views view) {
            if (view != Views.IrRS232) {
                if (at.GetZoneCodeFor(Actions.AUDIOUP, audDev.mZones.IndexOf(zone.GetHashCode()), true) != null) {
                    cmbAction.Items.Add(new CmbObject((int)Actions.AUDIOUP, RsmPSTxt.GetString("AUDIOUP")));
                }
                if (at.GetZoneCodeFor(Actions.AUDIODOWN, audDev.mZones.IndexOf(zone.GetHashCode()), true) != null) {
                    cmbAction.Items.Add(new CmbObject((int)Actions.AUDIODOWN, RsmPSTxt.GetString("AUDIODOWN")));
                }
            }
            if (at.GetZoneCodeFor(Actions.AUDIO_VOL_SET, audDev.mZones.IndexOf(zone.GetHashCode()), true) != null) {
                cmbAction.Items.Add(new CmbObject((int)Actions.AUDIO_VOL_SET, RsmPSTxt.GetString("AUDIO_VOL_SET")));
            }
        }

        /// <summary>
        /// Maps inputs 1..8 onto the consecutive values 90..97. Any other input returns -1.
        /// </summary>
        private int InputNrToSourcePlay(int i) {
            switch (i) {
                case 1:
                    return 90;
                case 2:
                    return 91;
                case 3:
                    return 92;
                case 4:
                    return 93;
                case 5:
                    return 94;
                case 6:
                    return 95;
                case 7:
                    return 96;
                case 8:
                    return 97;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Inputs 1..5 map to 38..42 and inputs 6..8 to 71..73, so the table is not one continuous
        /// range. Anything else returns -1.
        /// </summary>
        private int InputNrToSource(int i) {
            switch (i) {
                case 1:
                    return 38;
                case 2:
                    return 39;
                case 3:
                    return 40;
                case 4:
                    return 41;
                case 5:
                    return 42;
                case 6:
                    return 71;
                case 7:
                    return 72;
                case 8:
                    return 73;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// A fixed lookup table for inputs 1 through 8, with no arithmetic pattern. Inputs outside
        /// 1..8 return -1.
        /// </summary>
        private int InputNrToExtraSource(int i) {
            switch (i) {
                case 1:
                    return 47;
                case 2:
                    return 48;
                case 3:
                    return 49;
                case 4:
                    return 43;
                case 5:
                    return 35;
                case 6:
                    return 74;
                case 7:
                    return 75;
                case 8:
                    return 76;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The cast to SerialTypeAV throws InvalidCastException when at is some other kind of
        /// SerialTypeSource. The result is true exactly when a source code exists for the action
        /// and the source's number on the device.
        /// </summary>
        private bool CheckHasSrcCodeFor(Actions code, TTAudioSource src, SerialTypeSource at) {
            SerialCode sView = ((SerialTypeAV)at).GetSourceCodeForAction(code, src.mNrOnDev, false);
            if (sView == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An action is listed only if a code exists for it. Its label is the code's own DispName,
        /// or the resource text when DispName is null or empty.
        /// </summary>
        private void CheckAddSrcCodeFor(Actions prosoftaction, TTAudioSource src, SerialTypeAV at, string resname) {
            SerialCode sView = at.GetSourceCodeForAction(prosoftaction, src.mNrOnDev, false);
            if (sView != null) {
                if (sView.DispName == null || sView.DispName.Equals("")) cmbAction.Items.Add(new CmbObject((int)prosoftaction, RsmPSTxt.GetString(resname)));
                else cmbAction.Items.Add(new CmbObject((int)prosoftaction, sView.DispName));
            }
        }

        /// <summary>
        /// True exactly when the serial type returns a non-null code for the action.
        /// </summary>
        private bool CheckHasOtherCodeFor(Actions prosoftaction, SerialType st) {
            SerialCode sView = st.GetOtherCodeForAction(prosoftaction);
            if (sView == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing DispName falls back to the resource string formatted with resnr. For example,
        /// a resource "Output {0}" with resnr 3 gives "Output 3".
        /// </summary>
        private void CheckAddOtherCodeFor(Actions prosoftaction, TTOtherDevice src, SerialType at, string resname, int resnr) {
            SerialCode sView = at.GetOtherCodeForAction(prosoftaction);

            if (sView != null) {
                if (sView.DispName == null || sView.DispName.Equals(""))
                    cmbAction.Items.Add(new CmbObject((int)prosoftaction, string.Format(RsmPSTxt.GetString(resname), resnr)));
                else
                    cmbAction.Items.Add(new CmbObject((int)prosoftaction, sView.DispName));
            }
        }

        /// <summary>
        /// Both boxes get the same 16 entries with indexes 0..15. The steps are not linear: index 5
        /// is 7 seconds and index 15 is 1 hour. Fade-in is read from the low four bits of mOpt and
        /// fade-out from the next four, so mOpt 0x52 selects fade-in index 2 (2 seconds) and
        /// fade-out index 5 (7 seconds).
        /// </summary>
        public void fillcmbFade(Views view) {
            FadeEnabled = true;

            cmbFadeIn.Text = "";
            cmbFadeIn.Items.Clear();
            cmbFadeIn.Items.Add(new CmbObject(0, "0,5 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(1, "  1 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(2, "  2 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(3, "  3 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(4, "  4 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(5, "  7 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(6, " 10 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(7, " 15 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(8, " 30 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeIn.Items.Add(new CmbObject(9, "  1 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeIn.Items.Add(new CmbObject(10, "  2 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeIn.Items.Add(new CmbObject(11, "  5 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeIn.Items.Add(new CmbObject(12, " 10 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeIn.Items.Add(new CmbObject(13, " 15 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeIn.Items.Add(new CmbObject(14, " 30 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeIn.Items.Add(new CmbObject(15, "  1 " + RsmPSTxt.GetString("Hours")));

            int selIndex;
            // With no load (Load -1) or parent function 1000, fade-in is fixed at index 1 (1
            // second) and the box is disabled.
            if (mFncset.Load == -1 || mParentFnc == 1000) {
                selIndex = 1;
                cmbFadeIn.Enabled = false;
            } else {
                selIndex = mFncset.mOpt & 0b1111;
                cmbFadeIn.Enabled = true;
            }

            // Index values match list positions, so this finds exactly one match. The loop scans
            // all items rather than stopping at the first.
            for (int i = 0; i < cmbFadeIn.Items.Count; i++) {
                if (((CmbObject)cmbFadeIn.Items[i]).Index == selIndex) {
                    cmbFadeIn.SelectedIndex = i;
                }
            }

            cmbFadeOut.Text = "";
            cmbFadeOut.Items.Clear();
            cmbFadeOut.Items.Add(new CmbObject(0, "0,5 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(1, "  1 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(2, "  2 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(3, "  3 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(4, "  4 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(5, "  7 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(6, " 10 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(7, " 15 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(8, " 30 " + RsmPSTxt.GetString("Seconds")));
            cmbFadeOut.Items.Add(new CmbObject(9, "  1 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeOut.Items.Add(new CmbObject(10, "  2 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeOut.Items.Add(new CmbObject(11, "  5 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeOut.Items.Add(new CmbObject(12, " 10 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeOut.Items.Add(new CmbObject(13, " 15 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeOut.Items.Add(new CmbObject(14, " 30 " + RsmPSTxt.GetString("Minutes")));
            cmbFadeOut.Items.Add(new CmbObject(15, "  1 " + RsmPSTxt.GetString("Hours")));

            // The same condition fixes fade-out at index 3 (3 seconds) and disables the box.
            if (mFncset.Load == -1 || mParentFnc == 1000) {
                selIndex = 3;
                cmbFadeOut.Enabled = false;
            } else {
                // Masking with 0xF0 and dividing by 16 shifts bits 4..7 down. For example, 0xA0
                // gives index 10, which is 2 minutes.
                selIndex = (int)(mFncset.mOpt & 0b11110000) / 0b10000;
                cmbFadeOut.Enabled = true;
            }

            for (int i = 0; i < cmbFadeOut.Items.Count; i++) {
                if (((CmbObject)cmbFadeOut.Items[i]).Index == selIndex) {
                    cmbFadeOut.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// The picker starts at midnight of a fixed base date, and the delay in seconds is added as
        /// a time of day. The type checks are exact, so a subclass of a listed type does not match.
        /// Delays over 43200 seconds (12 hours) are not added, and neither is the starting value
        /// 100000 left by an unlisted type, so both show 00:00:00. A delay of 3725 shows 01:02:05.
        /// </summary>
        public void fillDla() {
            dateTimePicker1.Value = new DateTime(2000, 1, 1, 0, 0, 0);
            if (mFunction != null) {
                int iSec = 100000;
                if (mFunction.GetType() == typeof(TTLocalMood)) {
                    // Local moods keep one delay per parent slot, so mParentIndex must be a valid
                    // index into mDelay.
                    iSec = ((TTLocalMood)mFunction).mDelay[mParentIndex];
                } else if (mFunction.GetType() == typeof(TTTimedFnc)) {
                    iSec = ((TTTimedFnc)mFunction).mDelay;
                } else if (mFunction.GetType() == typeof(be.cyladex.nbtfile.doip.TTMotionDetector)) {
                    iSec = ((be.cyladex.nbtfile.doip.TTMotionDetector)mFunction).Delay;
                } else if (mFunction.GetType() == typeof(TTFanFnc)) {
                    iSec = ((TTFanFnc)mFunction).mDelay;
                }
                if (iSec <= 60 * 60 * 12) {
                    dateTimePicker1.Value = dateTimePicker1.Value.AddSeconds(iSec);
                }
            }
            // Like the fade boxes, the delay is locked when the set has no load (Load -1).
            if (mFncset.Load == -1) {
                dateTimePicker1.Enabled = false;
            } else {
                dateTimePicker1.Enabled = true;
            }
        }

        /// <summary>
        /// Reapplies the current set so every box is rebuilt against the new table. The -1 trigger
        /// means the action box is refilled as well.
        /// </summary>
        public void setTables(DoipTable t) {
            tabel = t;
            if (mFncset != null) {
                setFncSet(mFncset, -1);
            }
        }

        /// <summary>
        /// Does nothing until a table exists. The table then gets a clone of the sensor list, and
        /// the current set is reapplied.
        /// </summary>
        public void setSensorZones(TTDeviceList<int, TTSensor> sensors) {
            if (tabel != null) {
                tabel.Sensors = sensors.Clone();
                if (mFncset != null) {
                    setFncSet(mFncset, -1);
                }
            }
        }

        public void setParentFnc(int fnc) {
            mParentFnc = fnc;
        }

        public void setParentFncKey(int key) {
            mParentFncKey = key;
        }

        public void setParentIndex(int index) {
            mParentIndex = index;
        }

        public int GetParentIndex() {
            return mParentIndex;
        }

        public void setParentOpt(int opt) {
            mParentOpt = opt;
        }

        public void setParentBusAdres(BusAdres adr) {
            mParentBusAdres = adr;
        }

        /// <summary>
        /// Converts the plain set against the current table before applying it.
        /// </summary>
        public void setFncSet(FncSet f) {
            setFncSet(GConvertor.ConvertFncSet(f, tabel), -1);
        }

        /// <summary>
        /// Without a table nothing is filled and the current set is kept. Otherwise the control
        /// works on f.Clone() from here on, not on f itself.
        /// </summary>
        public void setFncSet(TTFncSet f, int eventTrigger = -1) {
            if (tabel == null) {
                return;
            }
            mEventStarted = true;
            try {
                mFncset = f.Clone();
                fillcmbFunction();
                Views view = GetView();
                try {
                    // With no function or no load, the control's own centrale is used. A set from
                    // another centrale falls back to centrale 0, and an error while filling also
                    // retries with 0.
                    if (mFncset.mFnc == 0 || mFncset.Load == -1) {
                        fillcmbLoad(mCentrale, view);
                    } else if (mCentrale != mFncset.mCentrale) {
                        fillcmbLoad(0, view);
                    } else {
                        fillcmbLoad(mFncset.mCentrale, view);
                    }
                } catch (Exception) {
                    fillcmbLoad(0, view);
                }
                // Trigger 7 leaves the action box as it is. Any other value, including the default
                // -1, refills it.
                if (eventTrigger != 7) {
                    fillcmbAction(view);
                }
                fillcmbLvl(view);
                fillDla();
            } catch (Exception) {
                setFncSet(new TTFncSet(), -1);
            }
            // Existing bindings are cleared first, because WinForms throws when a second binding
            // targets the same property of the button.
            if (LayOut == LAYOUT_CONDITION || LayOut == LAYOUT_DUAL_LINE_CONDITION) {
                btnCondition.DataBindings.Clear();
                btnCondition.DataBindings.Add("Text", mFncset, "ConditionString");
                btnCondition.DataBindings.Add("Enabled", mFncset, "EnableCondition");
            }
            mEventStarted = false;
        }

        /// <summary>
        /// Converts the working set back into a FncSet using the current table.
        /// </summary>
        public FncSet GetFncSet() {
            return GConvertor.ConvertToFncSet(GetTTFncSet(), false, true, tabel);
        }

        /// <summary>
        /// Returns the working copy itself, so changes made through it change the control's state.
        /// </summary>
        public TTFncSet GetTTFncSet() {
            return mFncset;
        }

        /// <summary>
        /// Reads the flag and clears it at the same time, so a true result is returned only once.
        /// </summary>
        public bool GetNewFncSet() {
            bool newFncSet = mNewFncSet;
            mNewFncSet = false;
            return newFncSet;
        }

        /// <summary>
        /// Returns the selected item's ToString text, or "" when nothing is selected.
        /// </summary>
        public string GetLevelString() {
            try {
                return cmbLevel.SelectedItem.ToString();
            } catch (NullReferenceException) {
                return "";
            }
        }

        /// <summary>
        /// The fields are not zero-padded, so 01:02:05 is shown as "1h 2m 5s".
        /// </summary>
        public string GetDelayString() {
            return dateTimePicker1.Value.Hour + "h " + dateTimePicker1.Value.Minute + "m " + dateTimePicker1.Value.Second + "s";
        }

        /// <summary>
        /// Returns "" when there is no selected action or its text cannot be read.
        /// </summary>
        public string GetOptionString() {
            try {
                return cmbAction.SelectedItem.ToString();
            } catch (Exception) {
                return "";
            }
        }
    }
}
