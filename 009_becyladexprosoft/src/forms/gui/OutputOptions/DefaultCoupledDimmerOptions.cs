/*
 * Edits one TTDimmer through a power text box, a minimum dim level spinner and two radio buttons
 * that choose its Option flag. Assigning Dimmer copies its values into the controls; after that
 * each control writes its own changes straight back to the dimmer. The minimum level is read and
 * written through the current MinDimLevelSupport type, which also configures the spinner.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.prosoft.forms.gui.Attributes;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    [OutputOptions(typeof (TTDimmer), false, Interfaces.DOIP_AND_VDOIP)]
    public partial class DefaultCoupledDimmerOptions : UserControl, IInterfaces.TTInterfaceScreenPart
    {
        private TTDimmer _dimmer;
        private MinDimLevelSupport _minimumDimLevelSupportType;

        public DefaultCoupledDimmerOptions()
        {
            InitializeComponent();
            // The type setter only reacts to a change, so the spinner is set up here once for the
            // field's default type.
            OnMinimumDimLevelSupportTypeChanged();
        }

        public Interface TTinterface { get; set; }

        public object DataModel
        {
            get { return Dimmer; }
            set
            {
                // Anything else, including null, is rejected with InvalidCastException.
                if (value is TTDimmer) Dimmer = (TTDimmer) value;
                else throw new InvalidCastException(string.Format("Data model must by an instance of {0}", "TTDimmer"));
            }
        }

        public TTDimmer Dimmer
        {
            get { return _dimmer; }
            set
            {
                // Reassigning the same dimmer does not reload the controls.
                if (_dimmer == value) return;
                BeforeDimmerChange();
                _dimmer = value;
                AfterDimmerChange();
            }
        }

        private MinDimLevelSupport MinimumDimLevelSupportType
        {
            get { return _minimumDimLevelSupportType; }
            set
            {
                if (value == _minimumDimLevelSupportType) return;
                _minimumDimLevelSupportType = value;
                OnMinimumDimLevelSupportTypeChanged();
            }
        }

        /// <summary>
        /// Only reconfigures the spinner through TTNumericUpDownEx; nothing here reads the dimmer's
        /// stored level again.
        /// </summary>
        public void SetMinDimLevelSupportType(MinDimLevelSupport minimumDimLevelSupportType)
        {
            MinimumDimLevelSupportType = minimumDimLevelSupportType;
        }

        public void OnActivation(params object[] paramaterObject)
        {
        }

        private void AfterDimmerChange()
        {
            if (Dimmer == null) return;
            // Setting the spinner raises ValueChanged, which writes the value back through the
            // same type. The radio assignments below likewise pass Option back through the
            // CheckedChanged handlers.
            nudMinDimLevel.Value = Dimmer.GetMinimumDimValue(MinimumDimLevelSupportType);
            txbPower.Text = Dimmer.mPower.ToString();
            if (Dimmer.Option){
            	chbFluorescent.Checked = true;
            	chbNormalDimmer.Checked = false;
            }
            else{
            	chbFluorescent.Checked = false;
            	chbNormalDimmer.Checked = true;
            }
        }

        private void BeforeDimmerChange()
        {
        }

        /// <summary>
        /// Switching radios raises CheckedChanged on both buttons; only the button becoming checked
        /// writes Option.
        /// </summary>
        private void chbFluorescent_CheckedChanged(object sender, EventArgs e)
        {
        	if (!chbFluorescent.Checked) return;
		        Dimmer.Option = true;
        }

        private void chbNormalDimmer_CheckedChanged(object sender, EventArgs e)
        {
        	if (!chbNormalDimmer.Checked) return;
		        Dimmer.Option = false;
        }

        private void OnMinimumDimLevelSupportTypeChanged()
        {
            TTNumericUpDownEx.SetMinimumDimLevelType(nudMinDimLevel, MinimumDimLevelSupportType);
        }

        /// <summary>
        /// This also fires when a new dimmer is loaded or the level type changes. Nothing is
        /// written while no dimmer is set.
        /// </summary>
        private void nudMinDimLevel_ValueChanged(object sender, EventArgs e)
        {
            if (Dimmer == null) return;
            Dimmer.SetMinimumDimValueInVolt(nudMinDimLevel.Value, MinimumDimLevelSupportType);
        }

        private void nudMinDimLevel_VisibleChanged(object sender, EventArgs e)
        {
            lblMinDimLevel.Visible = nudMinDimLevel.Visible;
        }

		/// <summary>
		/// Text that int.Parse cannot read is replaced by the dimmer's stored power.
		/// </summary>
		private void txbPower_Leave(object sender, EventArgs e)
		{
			try {
				var iPower = int.Parse(txbPower.Text);
				Dimmer.mPower = iPower;
			} catch(FormatException){
				txbPower.Text=Dimmer.mPower.ToString();
			}
		}
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
