/*
 * Lets the user switch a dimmer's RGB and tunable-white companion functions on and off. Checking a
 * box creates the matching function through WorkspaceContext.Current.DoipTableManager, and
 * unchecking it removes that function from the DoipTable. Assigning the dimmer, directly or
 * through DataModel, looks up the functions already coupled to it. The Before/After hooks on each
 * property then keep the checkboxes, the temperature panel and the dimmer's
 * SupportRgb/SupportTunableWhite flags in step. The _initialize flag marks a dimmer swap, so the
 * functions being replaced are detached without being deleted from the table. While a dimmer is
 * bound, its Name, Room and Icon changes are copied onto both functions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui.Attributes;
using be.cyladex.prosoft.forms.IInterfaces;
using be.cyladex.prosoft.forms.User_Controls;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    public partial class DefaultDali2DimmerOptions : UserControl, TTInterfaceScreenPart
    {
        public DefaultDali2DimmerOptions()
        {
            InitializeComponent();
        }

        #region IDataModelControl

        /// <summary>
        /// Es muss die selbe Referenz sein <see cref="Dimmer"/>
        /// </summary>
        public object DataModel
        {
            get { return Dimmer; }
            // Null also fails the type test and throws, so the dimmer can only be cleared through
            // the Dimmer property itself.
            set
            {
                if (value is TTDimmer)
                    Dimmer = (TTDimmer)value;
                else
                    throw new InvalidCastException(String.Format("Data model must by an instance of {0}", typeof(TTDimmer).Name));
            }
        }

        #endregion

        /// <summary>
        /// True only while the Dimmer setter swaps dimmers. It makes BeforeDaliRgbFunctionChange
        /// and BeforeDaliTemperatureControlFunctionChange skip their table removal, so the previous
        /// dimmer's functions survive being dropped from this view.
        /// </summary>
        private bool _initialize;

        private TTDimmer _dimmer;
        /// <summary>
        /// These defaults are passed to CreateTTDaliTcDimmer when tunable white is switched on.
        /// OnActivation may replace them from parameters[2] and [3].
        /// </summary>
        private short defaultMinimumValue = 2000;
        private short defaultMaximumValue = 8000;
        public TTDimmer Dimmer
        {
            get { return _dimmer; }
            set
            {
                // Reassigning the same instance is a no-op, which skips the table lookups in
                // AfterDimmerChange.
                if (ReferenceEquals(_dimmer, value)) return;
                // The order is: unsubscribe from the old dimmer, store the new one, then reload
                // its functions. All of it runs with _initialize set, so the replaced functions
                // are detached but not removed.
                _initialize = true;
                BeforeDimmerChange();
                _dimmer = value;
                AfterDimmerChange();
                _initialize = false;
            }
        }

        private be.cyladex.nbtfile.doip.TTRGBDimmerBase _daliRgbFunction;

        private TTRGBDimmerBase DaliRgbFunction
        {
            get { return _daliRgbFunction; }
            // There is no equality check, so every assignment runs both hooks. Assigning null
            // outside a dimmer swap removes the current RGB function from rgbDimmers and unchecks
            // the box.
            set
            {
                BeforeDaliRgbFunctionChange();
                _daliRgbFunction = value;
                AfterDaliRgbFunctionChange();
            }
        }

        private TTCDimmerBase _temperatureControlFunction;

        public TTCDimmerBase TemperatureControlFunction
        {
            get { return _temperatureControlFunction; }
            set
            {
                BeforeDaliTemperatureControlFunctionChange();
                _temperatureControlFunction = value;
                AfterTemperatureControlFunctionChange();
            }
        }

        #region TTInterfaceScreenPart Members

        public nbtfile.doip.Interface TTinterface { get; set; }

        #endregion

        /// <summary>
        /// parameters[0] and [1] are bools that ask for RGB and tunable white. [2] and [3], when
        /// present, must be boxed shorts, because unboxing requires the exact type. An empty array
        /// does nothing.
        /// </summary>
        public void OnActivation(params object[] parameters)
        {
            if (parameters.Length == 0) return;
            // Checking the box raises chkRgbSupport_CheckedChanged, which creates the RGB
            // function. A dimmer that already has one is left alone.
            if ((bool)parameters[0] && DaliRgbFunction == null) chkRgbSupport.Checked = true;
            if (parameters.Length > 2)
                defaultMinimumValue = (Int16)parameters[2];
            if (parameters.Length > 3)
                defaultMaximumValue = (Int16)parameters[3];
            // This runs after the defaults are read, so the function that
            // chkCtSupport_CheckedChanged creates uses them. For example, {true, true,
            // (short)2700, (short)6500} creates it with 2700 and 6500.
            if ((bool)parameters[1] && TemperatureControlFunction == null) chkCtSupport.Checked = true;
            
        }

        private void AfterDaliRgbFunctionChange()
        {
            // Setting Checked raises chkRgbSupport_CheckedChanged, but the field already matches
            // the box, so that handler finds nothing to do.
            chkRgbSupport.Checked = DaliRgbFunction != null;
            if (DaliRgbFunction != null && !Dimmer.SupportRgb) Dimmer.SupportRgb = true;
        }

        private void AfterDimmerChange()
        {
            // Clearing the dimmer also clears both functions. Because _initialize is set, they
            // stay in the DoipTable while the checkboxes and panel reset.
            if (Dimmer == null)
            {
                DaliRgbFunction = null;
                TemperatureControlFunction = null;
            }
            else
            {
                Dimmer.PropertyChanged += Dimmer_PropertyChanged;
                // The as casts leave a field null when the coupled object is not a TTDaliTcDimmer
                // or TTDaliRGBDimmer, and the matching box then stays unchecked.
                TemperatureControlFunction = WorkspaceContext.Current.DoipTableManager.GetCoupledTcDimmer(Dimmer) as TTDaliTcDimmer;
                DaliRgbFunction = WorkspaceContext.Current.DoipTableManager.GetCoupledRgbDimmer(Dimmer) as TTDaliRGBDimmer;
            }
        }
        private void AfterTemperatureControlFunctionChange()
        {
            // As with RGB, the CheckedChanged handler sees the field already set and does nothing.
            chkCtSupport.Checked = TemperatureControlFunction != null;
            if (TemperatureControlFunction == null)
            {
                pnlTcOptions.Visible = false;
                txtMaximum.Text = null;
                txtMinimum.Text = null;
                chkCTCoption.Checked = false;
                chkCTCoption.Enabled = false;

            }
            else
            {
                TTDaliTcDimmerOptions opt = TemperatureControlFunction.GetOptions() as TTDaliTcDimmerOptions;
                // Options of any other type leave the panel as it was and skip the
                // SupportTunableWhite update.
                if (opt == null) return;
                pnlTcOptions.Visible = true;
                
                txtMaximum.Text = opt.MaximumKelvin.ToString();
                txtMinimum.Text = opt.MinimumKelvin.ToString(); 
                // Setting Checked can raise chkCTCoption_CheckedChanged, which writes the same
                // value back to the function.
                chkCTCoption.Checked = TemperatureControlFunction.IsDefaultUsedForDayLightCurve;
                chkCTCoption.Enabled = true;

                if (!Dimmer.SupportTunableWhite)
                    Dimmer.SupportTunableWhite = true;
            }
        }

        private void BeforeDaliRgbFunctionChange()
        {
            // Table entries are keyed by the function's GetHashCode(). Nothing is removed during a
            // dimmer swap.
            if (DaliRgbFunction != null && !_initialize)
                WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers.Remove(DaliRgbFunction.GetHashCode());
        }

        private void BeforeDaliTemperatureControlFunctionChange()
        {
            // Same rule as for RGB: the entry is keyed by GetHashCode() and is kept during a
            // dimmer swap.
            if (TemperatureControlFunction != null && !_initialize)
                WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers.Remove(TemperatureControlFunction.GetHashCode());
        }

        private void BeforeDimmerChange()
        {
            // This detaches the handler before the field changes, so Name/Room/Icon edits on a
            // dimmer no longer shown stop reaching these functions.
            if (Dimmer != null) Dimmer.PropertyChanged -= Dimmer_PropertyChanged;
        }

        private void chkCtSupport_CheckedChanged(object sender, EventArgs e)
        {
            // Assigning the new function runs AfterTemperatureControlFunctionChange, which fills
            // and shows the panel. Testing both the box and the field makes the re-entrant
            // CheckedChanged from that sync harmless.
            if (chkCtSupport.Checked && TemperatureControlFunction == null)
            {
                TemperatureControlFunction = WorkspaceContext.Current.DoipTableManager.CreateTTDaliTcDimmer(TTinterface as OutputInterface, Dimmer, defaultMinimumValue, defaultMaximumValue);
                Dimmer.SupportTunableWhite = true;
                chkCTCoption.Enabled = true;
                txtMaximum.Enabled = true;
                txtMinimum.Enabled = true;
            }
            else if (!chkCtSupport.Checked && TemperatureControlFunction != null)
                {
                    // The flag is cleared first. Assigning null then removes the function from
                    // tcDimmers outside a dimmer swap and hides the panel.
                    Dimmer.SupportTunableWhite = false;
                    TemperatureControlFunction = null;
                    chkCTCoption.Checked = false;
                    chkCTCoption.Enabled = false;
                }

        }

        private void chkRgbSupport_CheckedChanged(object sender, EventArgs e)
        {
            // A new RGB function is created and coupled only when none exists. Unchecking removes
            // it from rgbDimmers through BeforeDaliRgbFunctionChange.
            if (chkRgbSupport.Checked && DaliRgbFunction == null)
            {
                Dimmer.SupportRgb = true;
                DaliRgbFunction = WorkspaceContext.Current.DoipTableManager.CreateTTDaliRgbDimmer(TTinterface as OutputInterface, Dimmer);
            }
            else
                if (!chkRgbSupport.Checked && DaliRgbFunction != null)
                {
                    Dimmer.SupportRgb = false;
                    DaliRgbFunction = null;
                }
        }

        /// <summary>
        /// Keeps the coupled functions' Name, Room and Icon equal to the dimmer's. Any other
        /// property name is ignored.
        /// </summary>
        private void Dimmer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                if (TemperatureControlFunction != null) TemperatureControlFunction.Name = Dimmer.Name;
                if (DaliRgbFunction != null) DaliRgbFunction.Name = Dimmer.Name;
            }
            else if (e.PropertyName == "Room")
            {
                if (TemperatureControlFunction != null) TemperatureControlFunction.Room = Dimmer.Room;
                if (DaliRgbFunction != null) DaliRgbFunction.Room = Dimmer.Room;
            }
            else if (e.PropertyName == "Icon")
            {
                if (TemperatureControlFunction != null) TemperatureControlFunction.Icon = Dimmer.Icon;
                if (DaliRgbFunction != null) DaliRgbFunction.Icon = Dimmer.Icon;
            }
        }

        /// <summary>
        /// Only Return commits. Text that does not parse as a short, such as "40000" or "abc",
        /// sends nothing and stays as typed. The new options object carries only MaximumKelvin.
        /// </summary>
        private void txtMaximum_KeyDown(object sender, KeyEventArgs e)
        {
            short maximum;
            if (e.KeyCode == Keys.Return && Int16.TryParse(txtMaximum.Text, out maximum)) TemperatureControlFunction.SetOptions(new TTDaliTcDimmerOptions { MaximumKelvin = maximum });
        }

        /// <summary>
        /// Leaving the box commits the same way as Return, so one edit confirmed with Return and
        /// then left is sent twice.
        /// </summary>
        private void txtMaximum_Leave(object sender, EventArgs e)
        {
            short maximum;
            if (Int16.TryParse(txtMaximum.Text, out maximum)) TemperatureControlFunction.SetOptions(new TTDaliTcDimmerOptions { MaximumKelvin = maximum });
        }

        private void txtMinimum_KeyDown(object sender, KeyEventArgs e)
        {
            short minimum;
            // Same rule as the maximum box, carrying only MinimumKelvin.
            if (e.KeyCode == Keys.Return && Int16.TryParse(txtMinimum.Text, out minimum)) TemperatureControlFunction.SetOptions(new TTDaliTcDimmerOptions { MinimumKelvin = minimum });
        }

        private void txtMinimum_Leave(object sender, EventArgs e)
        {
            short minimum;
            if (Int16.TryParse(txtMinimum.Text, out minimum)) TemperatureControlFunction.SetOptions(new TTDaliTcDimmerOptions { MinimumKelvin = minimum });
        }

        private void chkCTCoption_CheckedChanged(object sender, EventArgs e)
        {
            // AfterTemperatureControlFunctionChange unchecks this box while no function exists,
            // and this guard ignores that change.
            if (TemperatureControlFunction == null) return;
            TemperatureControlFunction.IsDefaultUsedForDayLightCurve = chkCTCoption.Checked;
        }

    }
}
