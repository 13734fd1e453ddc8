/*
 * Edits a dimmer's minimum dim level and power. Assigning Dimmer loads into the numeric control
 * the minimum level read for the current MinDimLevelSupport type, and loads mPower into the text
 * box. Edits in either control are written straight back to the dimmer. The support type
 * configures the numeric control through TTNumericUpDownEx.SetMinimumDimLevelType, so it should be
 * set before the dimmer, so the value is read with the matching type.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui.Attributes;
using be.cyladex.prosoft.forms.IInterfaces;
using be.cyladex.prosoft.forms.User_Controls;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    [OutputOptions(typeof(TTDimmer), true)]
    public partial class DefaultDimmerOptions : UserControl, TTInterfaceScreenPart
    {
        public DefaultDimmerOptions()
        {
            InitializeComponent();
            // Applies the default support type to the control once, because the property setter
            // only reacts to a different value.
            OnMinimumDimLevelSupportTypeChanged();
        }

        #region TTInterfaceScreenPart Members

        public Interface TTinterface { get; set; }
        /// <summary>
        /// No activation parameters are used.
        /// </summary>
        public void OnActivation(params object[] paramaterObject)
        {
            
        }

        #endregion

        #region IDataModelControl

        /// <summary>
        /// Es muss die selbe Referenz sein <see cref="Dimmer"/>
        /// </summary>
        public object DataModel
        {
            get { return Dimmer; }
            set
            {
                if (value is TTDimmer)
                    Dimmer = (TTDimmer)value;
                else
                    throw new InvalidCastException(String.Format("Data model must by an instance of {0}", typeof(TTDimmer).Name));
            }
        }

        #endregion

        public void SetMinDimLevelSupportType(MinDimLevelSupport minimumDimLevelSupportType)
        {
            MinimumDimLevelSupportType = minimumDimLevelSupportType;
        }

        private TTDimmer _dimmer;

        public TTDimmer Dimmer
        {
            get { return _dimmer; }
            set
            {
                if (ReferenceEquals(_dimmer, value)) return;
                BeforeDimmerChange();
                _dimmer = value;
                AfterDimmerChange();
            }
        }

        private MinDimLevelSupport _minimumDimLevelSupportType;

        private MinDimLevelSupport MinimumDimLevelSupportType
        {
            get { return _minimumDimLevelSupportType; }
            set
            {
                // Only a real change reconfigures the control. The value already shown is not
                // reloaded.
                if (value == _minimumDimLevelSupportType) return;
                _minimumDimLevelSupportType = value;
                OnMinimumDimLevelSupportTypeChanged();
            }
        }

        private void AfterDimmerChange()
        {
            // A null dimmer leaves the previous values on screen.
            if (Dimmer == null) return;
            // Setting Value can raise nudMinDimLevel_ValueChanged, which writes the value back
            // through SetMinimumDimValueInVolt.
            nudMinDimLevel.Value = Dimmer.GetMinimumDimValue(MinimumDimLevelSupportType);
            txbPower.Text = Dimmer.mPower.ToString();
        }

        private void BeforeDimmerChange()
        {
        }

        private void OnMinimumDimLevelSupportTypeChanged()
        {
            TTNumericUpDownEx.SetMinimumDimLevelType(nudMinDimLevel, MinimumDimLevelSupportType);
        }

        private void nudMinDimLevel_ValueChanged(object sender, EventArgs e)
        {
            Dimmer.SetMinimumDimValueInVolt(nudMinDimLevel.Value, MinimumDimLevelSupportType);
        }

        private void nudMinDimLevel_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the label visible exactly when the numeric control is.
            lblMinDimLevel.Visible = nudMinDimLevel.Visible;
        }

        private void txbPower_Leave(object sender, EventArgs e)
        {
            try
            {
                // Text that is not an integer, including empty text or "12a", raises
                // FormatException and is replaced by the dimmer's current power.
                int p = Int32.Parse(txbPower.Text);
                Dimmer.mPower = p;
            }
            catch (FormatException)
            {
                txbPower.Text = Dimmer.mPower.ToString();
            }
        }
    }
}
