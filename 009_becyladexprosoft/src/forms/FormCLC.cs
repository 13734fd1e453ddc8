/*
 * A dialog for editing one TTCLCFunction. The model is assigned through the TTCLCFunction
 * property, whose setter copies its values into the controls. From then on, each control's change
 * handler writes its value straight back into that same model object. The constructors fill the
 * fixed choice lists before any model exists; the light-sensor list waits for the model because it
 * may be narrowed to the model's Centrale. While the model is being loaded, _initializing is
 * raised so that handlers which would overwrite related settings (sensor-location presets, the
 * safety switch-off default) leave the stored values alone. Ok stores the area light sources,
 * registers the function with the DoipTableManager and refreshes the optional parent list.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;
using be.cyladex.prosoft.forms.Extensions;
using be.cyladex.prosoft.usercontrols;

namespace be.cyladex.prosoft.forms
{
    public partial class FormCLC : Form
    {
        /// <summary>
        /// Base constructor that every other constructor chains to. It fills only the fixed lists;
        /// the model must be assigned afterwards through TTCLCFunction, because the handlers
        /// dereference it without a null check.
        /// </summary>
        public FormCLC()
        {
            InitializeComponent();
            // The typed text in a DomainUpDown need not match a listed item, so on leaving the
            // spinner these handlers snap the text to the nearest listed lux item.
            upDefaultTarget.LostFocus             += upDefaultTarget_LostFocus;            // spinner lost focus.
            upSafetyStandbyTarget.LostFocus       += upSafetyStandbyTarget_LostFocus;      // spinner lost focus.

            // These fills must run before the model is assigned, because AfterCLCModelChanged
            // selects items from these lists by index. FillApplicationMode and FillSensorLocation
            // add nothing when WorkspaceContext.Current is null; FillPIDMode has no such check.
            FillApplicationMode();
            FillSensorLocation();
            FillLuxTarget();
            FillPIDMode();
        }

        /// <summary>
        /// The sensor is only stored here. It takes effect when TTCLCFunction is set later, and it
        /// is applied after the model's own sensor, so it overrides it.
        /// </summary>
        public FormCLC(TTAdres lightSensorToSelect)
            : this()
        {
            _lightSensorToSelect = lightSensorToSelect;
        }

        /// <summary>
        /// The parent list is refreshed and the main form marked unsaved when Ok is pressed;
        /// without a parent, Ok only registers the function and closes.
        /// </summary>
        public FormCLC(FormList parent)
            : this()
        {
            _parent = parent;
        }

        /// <summary>
        /// Combines both options: refresh the parent on Ok and preselect the given sensor when the
        /// model is loaded.
        /// </summary>
        public FormCLC(FormList parent, TTAdres lightSensorToSelect)
            : this()
        {
            _parent = parent;
            _lightSensorToSelect = lightSensorToSelect;
        }

        /// <summary>
        /// Corrects the TTCLCFunction's WalkThroughDelayTime value, which can never be under 20 seconds
        /// </summary>
        /// <param name="newWalkthroughDelayTime">The old walk through delay time, which still will get check even if it's accepted.</param>
        /// <returns>The new WalkThroughDelayTime which never can be under 20 seconds</returns>
        private TimeSpan CohurseWalkThroughDelayTime(TimeSpan newWalkthroughDelayTime)
        {
            // Enforces a 20 second minimum. For example, 00:00:05 becomes 00:00:20, while exactly
            // 00:00:20 or 00:01:00 is returned unchanged.
            return newWalkthroughDelayTime.TotalSeconds < 20 ? new TimeSpan(0, 0, 20) : newWalkthroughDelayTime;
        }

        /// <summary>
        /// Corrects the TTCLCFunction's WalkThroughDetectionTime value, which can never be under 20 seconds
        /// </summary>
        /// <param name="newWalkthroughDetectionTime">The old walk through detection time, which still will get check even if it's accepted.</param>
        /// <returns>The new NewWalkthroughDetectionTime which never can be under 20 seconds</returns>
        private TimeSpan CohurseWalkthroughDetectionTime(TimeSpan newWalkthroughDetectionTime)
        {
            // Same 20 second floor as the delay time. 00:00:19 becomes 00:00:20 and larger values
            // pass through.
            return newWalkthroughDetectionTime.TotalSeconds < 20 ? new TimeSpan(0, 0, 20) : newWalkthroughDetectionTime;
        }

        /// <summary>
        /// Corrects the TTCLCFunction's SafetyOffTime value, which can never be under 20 seconds
        /// </summary>
        /// <param name="newSafetyOffTime">The old safety off time, which still will get check even if it's accepted.</param>
        /// <returns>The new SafetyOffTime which never can be under 20 seconds</returns>
        private TimeSpan CohurseSafetyOffTime(TimeSpan newSafetyOffTime)
        {
            // Same 20 second floor for the safety standby delay picker; its handler pushes the
            // corrected value back into the picker.
            return newSafetyOffTime.TotalSeconds < 20 ? new TimeSpan(0, 0, 20) : newSafetyOffTime;
        }
        /// <summary>
        /// Indices 0, 1 and 2 must stay in step with the branches in
        /// cmbPidControl_SelectedValueChanged and with the (int)PidMode lookup on load. Any other
        /// index makes that handler throw.
        /// </summary>
        private void FillPIDMode()
        {
            cmbPidControl.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(0, @"Normal", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_PIDMODE_1"), WorkspaceContext.Current.TranslationResourceService));
            cmbPidControl.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(1, @"Slow", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_PIDMODE_2"), WorkspaceContext.Current.TranslationResourceService));
            cmbPidControl.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(2, @"Fast", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_PIDMODE_3"), WorkspaceContext.Current.TranslationResourceService));
        }

        /// <summary>
        /// Fills the nut spinder DefaultTarget, and the numspinder SafetyTarget with the allowed values.
        /// </summary>
        private void FillLuxTarget()
        {
            // Counts down from 200 to 0, so each spinner gets 201 items with index 200 shown
            // first. Other code matches items by GetIndex(), not by position, so the order only
            // affects display. Each spinner gets its own DudObject instances.
            for (int i = 200; i >= 0; i--)
            {
                upDefaultTarget.Items.Add(new DudObject(i, Maxius.Lutron));
                upSafetyStandbyTarget.Items.Add(new DudObject(i, Maxius.Lutron));
            }
        }

        /// <summary>
        /// Fills the combo with the values CLC_APPMODE_1,CLC_APPMODE_2.
        /// </summary>
        private void FillApplicationMode()
        {
            // Without a workspace there is no translation service to build the items, so the combo
            // stays empty.
            if (WorkspaceContext.Current == null)
                return;

            // Indices 1 and 2 are the values cmbApplication_SelectedValueChanged branches on; they
            // are also compared with (int)ApplicationMode when a model is loaded.
            cmbApplication.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(1, @"Single area", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_APPMODE_1"), WorkspaceContext.Current.TranslationResourceService));
            cmbApplication.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(2, @"Multi area", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_APPMODE_2"), WorkspaceContext.Current.TranslationResourceService));
        }

        /// <summary>
        /// Fills the combo with the lightsensors wich are in the doip TTTableManager (in/oppion/in&out, doesnt matter).
        /// </summary>
        private void FillLightSensors()
        {
            // Called only from AfterCLCModelChanged after its null check, so _ttCLCFunction is set
            // here; WorkspaceContext.Current is used without a check.
            var list = WorkspaceContext.Current.DoipTableManager.GetLightSensors();

            // A Centrale of 0 disables the filter and lists every light sensor. For example, a
            // Centrale of 2 keeps only the sensors whose Centrale is also 2.
            if (_ttCLCFunction.Centrale != 0)
                list = list.Where(x => x.Centrale == _ttCLCFunction.Centrale).ToList();

            // The hash code is only the item id. Selections elsewhere find a sensor by comparing
            // Fnc, Load and Centrale on DataObject.
            foreach (var lightSensor in list)
                cmbLightSensor.Items.Add(new CmbObjectT<TTSensor>(lightSensor.GetHashCode(), WorkspaceContext.Current.DoipTableManager.DoipTable.GetDisplayString(lightSensor), false, lightSensor));
        }

        /// <summary>
        /// Fills the sensor location combo with the values CLC_SENSORLOC_1,CLC_SENSORLOC_2,CLC_SENSORLOC_3
        /// </summary>
        private void FillSensorLocation()
        {
            // Same workspace guard as FillApplicationMode; without it the combo stays empty.
            if (WorkspaceContext.Current == null)
                return;
            // Indices 1 to 3 are the branches of cmbSensorLocation_SelectedValueChanged and are
            // compared with (int)SensorLocation when a model is loaded.
            cmbSensorLocation.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(1, @"brightest area", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_SENSORLOC_1"), WorkspaceContext.Current.TranslationResourceService));
            cmbSensorLocation.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(2, @"central area", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_SENSORLOC_2"), WorkspaceContext.Current.TranslationResourceService));
            cmbSensorLocation.Items.Add(new ResourceCmbObjectT<ResourceKeyWrapper>(3, @"darkest area", new ResourceKeyWrapper("be.cyladex.resources.NBTRes.ProSoftRes", "CLC_SENSORLOC_3"), WorkspaceContext.Current.TranslationResourceService));
        }

        /// <summary>
        /// Checks if the motiontrigger is enable. If not, uncheck and disable all the Motion trigger related checkboxes with some more added checkboxes.
        /// </summary>
        /// <param name="motionTriggerEnabled">Should the motion trigger be set to enable.</param>
        private void SetMotionTriggerEnabled(bool motionTriggerEnabled)
        {
            // Enabling touches only Enabled, never check states. chkCLCOff becomes available only
            // while always-on is unchecked, which keeps the two options mutually exclusive.
            if (motionTriggerEnabled)
            {
                chkActivateWalkTrough.Enabled = true;
                chkActiveSafetyMode.Enabled   = true;
                chkCLCAlwaysOn.Enabled        = true;
                if (!chkCLCAlwaysOn.Checked)
                    chkCLCOff.Enabled = true;
            }
            else
            {
                // Each Checked = false raises that box's CheckedChanged handler, so the matching
                // model flags are reset as well, not only the UI. chkCLCAlwaysOn is disabled last
                // because clearing chkCLCOff runs a handler that re-enables it.
                chkActivateWalkTrough.Checked = false;
                chkActivateWalkTrough.Enabled = false;
                chkActiveSafetyMode.Checked   = false;
                chkActiveSafetyMode.Enabled   = false;
                chkSwitchSafetyOff.Checked    = false;
                chkSwitchSafetyOff.Enabled    = false;
                chkCLCOff.Checked             = false;
                chkCLCOff.Enabled             = false;
                chkCLCAlwaysOn.Enabled        = false;
                chkCLCAlwaysOn.Checked        = false;
            }
        }

        /// <summary>
        /// Checks if the   ChkOffCheckBox should be able to be enabled
        /// </summary>
        /// <param name="chkOffEnabled">Should ChkOffCheckBox be able to be enabled</param>
        private void SetChkOffEnabled(bool chkOffEnabled)
        {
            // Unchecking before disabling raises chkCLCOff's handler, which writes false into
            // IsCLCOffAfterDelayEnabled. A disabled box therefore never leaves that option set in
            // the model.
            if (chkOffEnabled)
                chkCLCOff.Enabled = true;
            else
            {
                chkCLCOff.Checked = false;
                chkCLCOff.Enabled = false;
            }
        }

        /// <summary>
        /// The model edited in place; it stays null until TTCLCFunction is assigned.
        /// </summary>
        private TTCLCFunction _ttCLCFunction;
        private FormList _parent;
        private TTAdres _lightSensorToSelect;
        /// <summary>
        /// True only while AfterCLCModelChanged copies the model into the controls; handlers check
        /// it to skip side effects that would overwrite loaded values.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Assigning the same reference again does nothing, so the controls are not reloaded; a
        /// different object reloads them all.
        /// </summary>
        public TTCLCFunction TTCLCFunction
        {
            get => _ttCLCFunction;
            set
            {
                if (_ttCLCFunction == value)
                    return;
                _ttCLCFunction = value;
                AfterCLCModelChanged();
            }
        }

        /// <summary>
        /// Every control assignment below raises that control's change handler, which writes the
        /// value back into the same model. The order of the steps therefore decides which values
        /// survive.
        /// </summary>
        private void AfterCLCModelChanged()
        {
            if (TTCLCFunction == null)
                return;

            // Raised before any control changes and cleared in finally, so an exception while
            // loading cannot leave the handlers permanently suppressed.
            _initializing = true;

            try
            {
                // The sensor list is filled before the selection below because selection searches
                // its items; the header is given the model to display.
                FillLightSensors();
                displayHeader.ScreenDevice = TTCLCFunction;

                // The stored sensor is selected only when its Load is not -1 and its mFnc is 20.
                // FirstOrDefault returns null when no listed sensor has the same Load, Centrale
                // and Fnc, leaving the combo empty. A match raises cmbLightSensor's handler, which
                // returns early for the same address and so keeps the stored Lvl.
                if (TTCLCFunction.LightSensor != null)
                    if (TTCLCFunction.LightSensor.Load != -1 && TTCLCFunction.LightSensor.mFnc == 20)
                        cmbLightSensor.SelectedItem = cmbLightSensor.Items.OfType<CmbObjectT<TTSensor>>().FirstOrDefault(x => x.DataObject.Load == TTCLCFunction.LightSensor.Load && x.DataObject.Centrale == TTCLCFunction.LightSensor.mCentrale && x.DataObject.Fnc == TTCLCFunction.LightSensor.mFnc);

                // This selection runs the application handler, which shows or hides the area
                // groups. In single area it also resets the area corrections and sets
                // SensorLocation to None before the next line reads it. In multi area it selects
                // location 2, whose handler returns while loading, so the stored SensorLocation
                // survives for the next line.
                cmbApplication.SelectedItem    = cmbApplication.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault(x => x.Index == (int)TTCLCFunction.ApplicationMode);
                cmbSensorLocation.SelectedItem = cmbSensorLocation.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault(x => x.Index == (int)TTCLCFunction.SensorLocation);

                // A Lvl of 0xFF leaves the default target spinner unchanged. Otherwise the
                // matching item is selected, and its handler writes the same index back into Lvl.
                if (TTCLCFunction.LightSensor != null && TTCLCFunction.LightSensor.Lvl != 0xFF)
                    upDefaultTarget.SelectedItem = upDefaultTarget.Items.OfType<DudObject>().FirstOrDefault(x => x.GetIndex() == TTCLCFunction.LightSensor.Lvl);

                // The selection raises upSafetyStandbyTarget_SelectedItemChanged. In the fallback
                // branch this writes 108 into SafetyTargetInLux, replacing the -1.
                if (TTCLCFunction.SafetyTargetInLux != -1)
                    upSafetyStandbyTarget.SelectedItem = upSafetyStandbyTarget.Items.OfType<DudObject>().FirstOrDefault(x => x.GetIndex() == TTCLCFunction.SafetyTargetInLux);
                else
                    upSafetyStandbyTarget.SelectedItem = upSafetyStandbyTarget.Items.OfType<DudObject>().FirstOrDefault(x => x.GetIndex() == 108); // 108 = -1 lx

                // Each duration is shown as MinDate plus the TimeSpan, so the picker's time of day
                // represents it. Setting Value raises the ValueChanged handlers; three of them
                // clamp to at least 20 seconds and write back. For example, a stored
                // SafetyOffDelayTime of 10 seconds is saved back as 20 seconds and shown as 0h 00m
                // 20s.
                dtSafetyStandbyDelayTime.Value = dtSafetyStandbyDelayTime.MinDate + TTCLCFunction.SafetyOffDelayTime;
                dtWalkthroughDelayTime.Value = dtWalkthroughDelayTime.MinDate + TTCLCFunction.WalkTroughDelayTime;
                dtWalkthroughDetectionTime.Value = dtWalkthroughDetectionTime.MinDate + TTCLCFunction.WalkThroughDetectionTime;
                dtGeneralDelayTime.Value = dtGeneralDelayTime.MinDate + TTCLCFunction.GeneralDelayTime;

                // chkActiveSafetyMode is set before chkSwitchSafetyOff; while _initializing, its
                // handler skips forcing switch-off, so the stored IsSafetyOffModeEnabled is
                // applied here. Always-on is set before off-after-delay, and their handlers keep
                // the two exclusive.
                chkActivateWalkTrough.Checked  = TTCLCFunction.IsWalkThroughEnabled;
                chkActiveSafetyMode.Checked    = TTCLCFunction.IsSafetyModeEnabled;
                chkSwitchSafetyOff.Checked     = TTCLCFunction.IsSafetyOffModeEnabled;
                chkCLCAlwaysOn.Checked         = TTCLCFunction.IsCLCAlwaysOnEnabled;
                chkCLCOff.Checked              = TTCLCFunction.IsCLCOffAfterDelayEnabled;

                // Enabled states are derived again here because CheckedChanged fires only on an
                // actual change. A box that already had the loaded state never ran the handler
                // that would set them.
                chkSwitchSafetyOff.Enabled     = chkActiveSafetyMode.Checked;
                dtSafetyStandbyDelayTime.Enabled = chkSwitchSafetyOff.Checked;
                upSafetyStandbyTarget.Enabled  = chkSwitchSafetyOff.Enabled;

                // PidMode is compared as an int against the item indices 0 to 2; with no match,
                // nothing is selected.
                cmbPidControl.SelectedItem     = cmbPidControl.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault(x => x.Index == (int)TTCLCFunction.PidMode);

                // The stored Act is cast to CLCCorrectionMode and Lvl becomes the correction
                // level. These steps come after the application and location selections so the
                // stored values win over any presets those handlers applied. A null area keeps the
                // control's current values.
                if (TTCLCFunction.LightSourceArea1 != null)
                {
                    fncArea1.ClcCorrectionMode = (CLCCorrectionMode)TTCLCFunction.LightSourceArea1.Act;
                    fncArea1.CorrectionLevel   = TTCLCFunction.LightSourceArea1.Lvl;
                    fncArea1.SetAdress(TTCLCFunction.LightSourceArea1.mFnc, TTCLCFunction.LightSourceArea1.mCentrale, TTCLCFunction.LightSourceArea1.Load);
                }


                if (TTCLCFunction.LightSourceArea2 != null)
                {
                    fncArea2.ClcCorrectionMode = (CLCCorrectionMode)TTCLCFunction.LightSourceArea2.Act;
                    fncArea2.CorrectionLevel   = TTCLCFunction.LightSourceArea2.Lvl;
                    fncArea2.SetAdress(TTCLCFunction.LightSourceArea2.mFnc, TTCLCFunction.LightSourceArea2.mCentrale, TTCLCFunction.LightSourceArea2.Load);
                }

                if (TTCLCFunction.LightSourceArea3 != null)
                {
                    fncArea3.ClcCorrectionMode = (CLCCorrectionMode)TTCLCFunction.LightSourceArea3.Act;
                    fncArea3.CorrectionLevel   = TTCLCFunction.LightSourceArea3.Lvl;
                    fncArea3.SetAdress(TTCLCFunction.LightSourceArea3.mFnc, TTCLCFunction.LightSourceArea3.mCentrale, TTCLCFunction.LightSourceArea3.Load);
                }

            
                // Applied after the model's own sensor so an explicitly requested sensor wins. It
                // matches Centrale, mFnc against Fnc, and mNr against Load. A different address
                // makes the handler replace LightSensor and copy the default target's level into
                // it.
                if (_lightSensorToSelect != null)
                    cmbLightSensor.SelectedItem = cmbLightSensor.Items.OfType<CmbObjectT<TTSensor>>().FirstOrDefault(x => x.DataObject.Centrale == _lightSensorToSelect.Centrale && x.DataObject.Fnc == _lightSensorToSelect.mFnc && x.DataObject.Load == _lightSensorToSelect.mNr);


                // The motion-trigger options are available only when GetClcType() returns "A";
                // otherwise they are cleared, which also writes false into their model flags.
                SetMotionTriggerEnabled(TTCLCFunction.GetClcType() == "A");
                // chkCLCOff is allowed when safety mode is off, or on with switch-off checked, and
                // always-on is unchecked, and the type is "A". For example, safety on with
                // switch-off unchecked gives false, so chkCLCOff is cleared and disabled. The
                // handlers repeat this same expression.
                SetChkOffEnabled((chkActiveSafetyMode.Checked && chkSwitchSafetyOff.Checked || !chkActiveSafetyMode.Checked) && !chkCLCAlwaysOn.Checked && TTCLCFunction.GetClcType() == "A");
            }
            finally
            {
                _initializing = false;
            }
        }

        /// <summary>
        /// Closing does not undo anything; handlers have already written every edit into the model
        /// object.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the three area light sources from the selector controls according to
        /// ApplicationMode. Any other mode leaves the areas untouched. The function is then
        /// registered with the table manager and the parent list is refreshed.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (TTCLCFunction.ApplicationMode == CLCApplicationMode.SingleArea)
            {
                // In single area only area 1 carries an address, and its Act and Lvl are forced to
                // 0 whatever the selector shows.
                TTCLCFunction.LightSourceArea1 = new TTFncSet((byte)fncArea1.FunctionType, fncArea1.FunctionLoad, fncArea1.FunctionCentral)
                {
                    Act = 0x00,
                    Lvl = 0x00
                };

                // Areas 2 and 3 are replaced with empty TTFncSet instances rather than kept from
                // an earlier multi-area setup.
                TTCLCFunction.LightSourceArea2 = new TTFncSet();
                TTCLCFunction.LightSourceArea3 = new TTFncSet();
            }
            else if (TTCLCFunction.ApplicationMode == CLCApplicationMode.MultiArea)
            {
                // The correction mode and level are narrowed to byte; the presets in
                // cmbSensorLocation_SelectedValueChanged use levels from 10 to 90.
                TTCLCFunction.LightSourceArea1 = new TTFncSet((byte)fncArea1.FunctionType, fncArea1.FunctionLoad, fncArea1.FunctionCentral)
                {
                    Act = (byte)fncArea1.ClcCorrectionMode,
                    Lvl = (byte)fncArea1.CorrectionLevel
                };

                TTCLCFunction.LightSourceArea2 = new TTFncSet((byte)fncArea2.FunctionType, fncArea2.FunctionLoad, fncArea2.FunctionCentral)
                {
                    Act = (byte)fncArea2.ClcCorrectionMode,
                    Lvl = (byte)fncArea2.CorrectionLevel
                };

                TTCLCFunction.LightSourceArea3 = new TTFncSet((byte)fncArea3.FunctionType, fncArea3.FunctionLoad, fncArea3.FunctionCentral)
                {
                    Act = (byte)fncArea3.ClcCorrectionMode,
                    Lvl = (byte)fncArea3.CorrectionLevel
                };
            }

            // Runs for every application mode, including when the area branches above did nothing.
            WorkspaceContext.Current.DoipTableManager.AddCLCFunctionToProject(TTCLCFunction);

            if (_parent != null)
            {
                // Refreshes the parent grid and marks the main form unsaved so the edit can be
                // saved.
                _parent.FillDataGrid(TTCLCFunction.GetHashCode());
                _parent.FrmMain.SetSaved(false);
            }
            Close();
        }

        /// <summary>
        /// Always-on and off-after-delay exclude each other. Checking always-on clears and disables
        /// chkCLCOff, which raises its handler. Unchecking always-on re-evaluates the same
        /// availability rule used on load.
        /// </summary>
        private void chkCLCAlwaysOn_CheckedChanged(object sender, EventArgs e)
        {
            TTCLCFunction.IsCLCAlwaysOnEnabled = chkCLCAlwaysOn.Checked;

            if (TTCLCFunction.IsCLCAlwaysOnEnabled)
            {
                chkCLCOff.Checked = false;
                chkCLCOff.Enabled = false;
            }
            else
                SetChkOffEnabled((chkActiveSafetyMode.Checked && chkSwitchSafetyOff.Checked || !chkActiveSafetyMode.Checked) && !chkCLCAlwaysOn.Checked && TTCLCFunction.GetClcType() == "A"); // enable if needed
        }

        /// <summary>
        /// Mirror of chkCLCAlwaysOn_CheckedChanged: checking off-after-delay disables and clears
        /// always-on, and unchecking makes always-on available again.
        /// </summary>
        private void chkCLCOff_CheckedChanged(object sender, EventArgs e)
        {
            TTCLCFunction.IsCLCOffAfterDelayEnabled = chkCLCOff.Checked;

            if (TTCLCFunction.IsCLCOffAfterDelayEnabled)
            {
                chkCLCAlwaysOn.Enabled = false;
                chkCLCAlwaysOn.Checked = false;
            }
            else
                chkCLCAlwaysOn.Enabled = true;
        }

        /// <summary>
        /// Switch-off is one input of the chkCLCOff rule, so that rule is re-evaluated after the
        /// model flag is updated.
        /// </summary>
        private void chkSwitchSafetyOff_CheckedChanged(object sender, EventArgs e)
        {
            dtSafetyStandbyDelayTime.Enabled           = chkSwitchSafetyOff.Checked;
            TTCLCFunction.IsSafetyOffModeEnabled       = chkSwitchSafetyOff.Checked;
            SetChkOffEnabled((chkActiveSafetyMode.Checked && chkSwitchSafetyOff.Checked || !chkActiveSafetyMode.Checked) && !chkCLCAlwaysOn.Checked && TTCLCFunction.GetClcType() == "A");  // enable if needed
        }

        /// <summary>
        /// Both walk-through pickers are enabled only while walk-through is active; their values
        /// stay in the model either way.
        /// </summary>
        private void chkActivateWalkTrough_CheckedChanged(object sender, EventArgs e)
        {
            TTCLCFunction.IsWalkThroughEnabled = chkActivateWalkTrough.Checked;
            dtWalkthroughDelayTime.Enabled     = chkActivateWalkTrough.Checked;
            dtWalkthroughDetectionTime.Enabled = chkActivateWalkTrough.Checked;
        }

        /// <summary>
        /// Outside loading, turning safety mode on checks switch-off by default and turning it off
        /// clears it, each raising chkSwitchSafetyOff's handler. While loading, the stored
        /// switch-off value is kept. The chkCLCOff rule runs last so it sees the final check
        /// states.
        /// </summary>
        private void chkActiveSafetyMode_CheckedChanged(object sender, EventArgs e)
        {
            chkSwitchSafetyOff.Enabled     = chkActiveSafetyMode.Checked; // optie voor safety mode = primair
            upSafetyStandbyTarget.Enabled  = chkActiveSafetyMode.Checked;

            if (!_initializing)
            {
                if (chkActiveSafetyMode.Checked)
                    chkSwitchSafetyOff.Checked = true;                              // standaard op checked zetten
                else
                    chkSwitchSafetyOff.Checked = false;                             // fix bug wanneer lichten uit blijven zelfs als safet mode uit staat en lichten aan standby was.
            }

            TTCLCFunction.IsSafetyModeEnabled = chkActiveSafetyMode.Checked;

            SetChkOffEnabled((chkActiveSafetyMode.Checked && chkSwitchSafetyOff.Checked || !chkActiveSafetyMode.Checked) && !chkCLCAlwaysOn.Checked && TTCLCFunction.GetClcType() == "A");      // enable if needed
        }

        /// <summary>
        /// Index 1 hides sensor location and areas 2 and 3, resets every area to Off and 0, and
        /// stores SingleArea with SensorLocation None. Index 2 shows everything, stores MultiArea
        /// and selects location 2. Any other index throws; a null selection is ignored.
        /// </summary>
        private void cmbApplication_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbApplication.SelectedItem == null) return;


            if (((ResourceCmbObjectT<ResourceKeyWrapper>)cmbApplication.SelectedItem).Index == 1)
            {
                lblSensorLocation.Visible = false;
                cmbSensorLocation.Visible = false;
                grbArea1.Visible = true;
                grbArea2.Visible = false;
                grbArea3.Visible = false;
                fncArea1.ClcCorrectionMode = CLCCorrectionMode.Off;
                fncArea1.CorrectionLevel = 0;
                fncArea2.ClcCorrectionMode = CLCCorrectionMode.Off;
                fncArea2.CorrectionLevel = 0;
                fncArea3.ClcCorrectionMode = CLCCorrectionMode.Off;
                fncArea3.CorrectionLevel = 0;
                TTCLCFunction.ApplicationMode = CLCApplicationMode.SingleArea;
                TTCLCFunction.SensorLocation  = CLCSensorLocation.None;

            }
            else if (((ResourceCmbObjectT<ResourceKeyWrapper>)cmbApplication.SelectedItem).Index == 2)
            {
                lblSensorLocation.Visible = true;
                cmbSensorLocation.Visible = true;
                grbArea1.Visible = true;
                grbArea2.Visible = true;
                grbArea3.Visible = true;
                TTCLCFunction.ApplicationMode = CLCApplicationMode.MultiArea;

                // Outside loading, this selection raises cmbSensorLocation_SelectedValueChanged,
                // which applies its preset levels of 30, 80 and 70.
                cmbSensorLocation.SelectedItem = cmbSensorLocation.Items.OfType<ResourceCmbObjectT<ResourceKeyWrapper>>().FirstOrDefault(x => x.Index == 2); // index change res bundle. (was 3 before).
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// A null selection clears LightSensor. Otherwise a new TTFncSet is built from the chosen
        /// sensor, with its Lvl taken from the default target spinner.
        /// </summary>
        private void cmbLightSensor_SelectedValueChanged(object sender, EventArgs e)
        {
            if (TTCLCFunction == null)
                return;

            if (cmbLightSensor.SelectedItem == null)
            {
                TTCLCFunction.LightSensor = null;
                return;
            }

            var sensor = ((CmbObjectT<TTSensor>)cmbLightSensor.SelectedItem).DataObject;

            // Returning for the same Fnc, Load and Centrale keeps the existing TTFncSet and its
            // Lvl. This matters when the loader reselects the stored sensor.
            if (TTCLCFunction.LightSensor != null && TTCLCFunction.LightSensor.mFnc == sensor.Fnc && TTCLCFunction.LightSensor.Load == sensor.Load && TTCLCFunction.LightSensor.mCentrale == sensor.Centrale)
                return;

            TTCLCFunction.LightSensor = new TTFncSet(sensor.Fnc, sensor.Load, sensor.Centrale);

            // With no default target selected, the new TTFncSet keeps whatever Lvl its constructor
            // sets.
            if (upDefaultTarget.SelectedItem != null)
                TTCLCFunction.LightSensor.Lvl = (byte)((DudObject)upDefaultTarget.SelectedItem).GetIndex();
        }

        private void cmbPidControl_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbPidControl.SelectedItem == null)
                return;

            // Only indices 0 to 2 are added by FillPIDMode, so the final branch throws only if the
            // item list changes.
            var index = ((ResourceCmbObjectT<ResourceKeyWrapper>)cmbPidControl.SelectedItem).Index;

            if (index == 0)
                TTCLCFunction.PidMode = PIDMode.Normal;
            else if (index == 1)
                TTCLCFunction.PidMode = PIDMode.Slow;
            else if (index == 2)
                TTCLCFunction.PidMode = PIDMode.Fast;
            else
                throw new NotImplementedException();
        }

        private void cmbSensorLocation_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbSensorLocation.SelectedItem == null) return;
            // Without this guard, the location 2 selection made by the application handler during
            // loading would write Central into SensorLocation before the loader reads the stored
            // value.
            if (_initializing) return;

            var index = ((ResourceCmbObjectT<ResourceKeyWrapper>)cmbSensorLocation.SelectedItem).Index;

            // Each location gives ExtraLux to one area and ReduceLux to the other two with fixed
            // levels. Any levels the user set by hand in the area selectors are overwritten.
            if (index == 1)
            { // brightest
                fncArea1.ClcCorrectionMode = CLCCorrectionMode.ExtraLux;   // Extra licht
                fncArea2.ClcCorrectionMode = CLCCorrectionMode.ReduceLux;  // licht reduceren
                fncArea3.ClcCorrectionMode = CLCCorrectionMode.ReduceLux;  // licht reduceren
                fncArea1.CorrectionLevel   = 80;
                fncArea2.CorrectionLevel   = 70;
                fncArea3.CorrectionLevel   = 90;
                TTCLCFunction.SensorLocation = CLCSensorLocation.Brightest;
            }
            else if (index == 2)
            { // central
                fncArea1.ClcCorrectionMode = CLCCorrectionMode.ReduceLux;   // licht reduceren
                fncArea2.ClcCorrectionMode = CLCCorrectionMode.ExtraLux;    // Extra licht
                fncArea3.ClcCorrectionMode = CLCCorrectionMode.ReduceLux;   // licht reduceren
                fncArea1.CorrectionLevel   = 30;
                fncArea2.CorrectionLevel   = 80;
                fncArea3.CorrectionLevel   = 70;
                TTCLCFunction.SensorLocation = CLCSensorLocation.Central;
            }
            else if (index == 3)
            { // darkest
                fncArea1.ClcCorrectionMode = CLCCorrectionMode.ReduceLux;   // licht reduceren
                fncArea2.ClcCorrectionMode = CLCCorrectionMode.ReduceLux;   // licht reduceren
                fncArea3.ClcCorrectionMode = CLCCorrectionMode.ExtraLux;    // Extra licht
                fncArea1.CorrectionLevel   = 10;
                fncArea2.CorrectionLevel   = 30;
                fncArea3.CorrectionLevel   = 80;
                TTCLCFunction.SensorLocation = CLCSensorLocation.Darkest;
            }
            else
                throw new NotImplementedException();
        }

        private void dtSafetyStandbyDelayTime_ValueChanged(object sender, EventArgs e)
        {
            // Only the hour, minute and second of the picker are read, because its date part is
            // MinDate.
            var delayTime = new TimeSpan(dtSafetyStandbyDelayTime.Value.Hour, dtSafetyStandbyDelayTime.Value.Minute, dtSafetyStandbyDelayTime.Value.Second);
            TTCLCFunction.SafetyOffDelayTime = CohurseSafetyOffTime(delayTime);

            // A clamped value is pushed back into the picker, which raises this handler once more
            // with 20 seconds; that value needs no change, so it stops. For example, 0h 00m 05s
            // becomes 0h 00m 20s.
            if (delayTime != TTCLCFunction.SafetyOffDelayTime)
                dtSafetyStandbyDelayTime.Value = dtSafetyStandbyDelayTime.MinDate + TTCLCFunction.SafetyOffDelayTime;
        }

        private void dtWalkthroughDelayTime_ValueChanged(object sender, EventArgs e)
        {
            // Same pattern as the safety delay: read hours, minutes and seconds, clamp to 20
            // seconds, and correct the picker only if clamping changed the value.
            var delayTime = new TimeSpan(dtWalkthroughDelayTime.Value.Hour, dtWalkthroughDelayTime.Value.Minute, dtWalkthroughDelayTime.Value.Second);
            TTCLCFunction.WalkTroughDelayTime = CohurseWalkThroughDelayTime(delayTime);

            if (delayTime != TTCLCFunction.WalkTroughDelayTime)
                dtWalkthroughDelayTime.Value = dtWalkthroughDelayTime.MinDate + TTCLCFunction.WalkTroughDelayTime;
        }

        private void dtWalkthroughDetectionTime_ValueChanged(object sender, EventArgs e)
        {
            // The detection time follows the same clamp-and-correct cycle with its own 20 second
            // floor.
            var detectionTime = new TimeSpan(dtWalkthroughDetectionTime.Value.Hour, dtWalkthroughDetectionTime.Value.Minute, dtWalkthroughDetectionTime.Value.Second);
            TTCLCFunction.WalkThroughDetectionTime = CohurseWalkthroughDetectionTime(detectionTime);

            if (detectionTime != TTCLCFunction.WalkThroughDetectionTime)
                dtWalkthroughDetectionTime.Value = dtWalkthroughDetectionTime.MinDate + TTCLCFunction.WalkThroughDetectionTime;
        }

        private void dtGeneralDelayTime_ValueChanged(object sender, EventArgs e)
        {
            // The general delay has no minimum. After it is stored, the motion-trigger options are
            // re-evaluated from GetClcType(); when they become unavailable, their checks and model
            // flags are cleared.
            TTCLCFunction.GeneralDelayTime = new TimeSpan(dtGeneralDelayTime.Value.Hour, dtGeneralDelayTime.Value.Minute, dtGeneralDelayTime.Value.Second);
            SetMotionTriggerEnabled(TTCLCFunction.GetClcType() == "A");
        }

        private void upDefaultTarget_SelectedItemChanged(object sender, EventArgs e)
        {
            // The target level is kept on LightSensor, so without a sensor the change is dropped;
            // cmbLightSensor's handler copies the spinner value once a sensor is chosen.
            if (TTCLCFunction.LightSensor == null) return;

            if (upDefaultTarget.SelectedItem == null)
                TTCLCFunction.LightSensor.Lvl = 0;
            else
                TTCLCFunction.LightSensor.Lvl = (byte)((DudObject)upDefaultTarget.SelectedItem).GetIndex();
        }

        private void upDefaultTarget_LostFocus(object sender, EventArgs e)
        {
            var value = 0f;
            // Text that does not parse as a number after removing "Lx" is left as typed.
            if (!float.TryParse(upDefaultTarget.Text.Replace("Lx", ""), out value)) return;
            // When the text differs from the selected item's text, the item whose rounded lux
            // value is closest to the typed number is selected, which raises the
            // SelectedItemChanged handler.
            if (upDefaultTarget.Text != null && (upDefaultTarget.SelectedItem == null || upDefaultTarget.SelectedItem.ToString() != upDefaultTarget.Text))
                upDefaultTarget.SelectedItem = upDefaultTarget.Items.OfType<DudObject>().Closest(x => ProsoftClass.RoundLuxFloat(ProsoftClass.GetFloatValue((byte)x.GetFloatIndex(), false, Maxius.Lutron)), value);
        }

        private void upSafetyStandbyTarget_LostFocus(object sender, EventArgs e)
        {
            var value = 0f;
            // Same snapping as upDefaultTarget_LostFocus, applied to the safety standby spinner
            // and its own items.
            if (!float.TryParse(upSafetyStandbyTarget.Text.Replace("Lx", ""), out value)) return;
            if (upSafetyStandbyTarget.Text != null && (upSafetyStandbyTarget.SelectedItem == null || upSafetyStandbyTarget.SelectedItem.ToString() != upSafetyStandbyTarget.Text))
                upSafetyStandbyTarget.SelectedItem = upSafetyStandbyTarget.Items.OfType<DudObject>().Closest(x => ProsoftClass.RoundLuxFloat(ProsoftClass.GetFloatValue((byte)x.GetFloatIndex(), false, Maxius.Lutron)), value);
        }

        /// <summary>
        /// Selects the correct item of upSafetyStandbyTarget, and sets it in the TTCLCFunction.SafetyTargetInLux
        /// </summary>
        private void upSafetyStandbyTarget_SelectedItemChanged(object sender, EventArgs e)
        {
            // The item's index, not a converted lux value, is stored, and the loader matches
            // SafetyTargetInLux against GetIndex().
            if (upSafetyStandbyTarget.SelectedItem == null) return;
            TTCLCFunction.SafetyTargetInLux = ((DudObject)upSafetyStandbyTarget.SelectedItem).GetIndex();
        }
    }
}
