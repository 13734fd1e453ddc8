/*
 * Edits one TTRelay through a power text box and two radio buttons that set its Option flag. It
 * follows the dimmer options pattern without the minimum level spinner. Assigning Relay copies its
 * values into the controls, and each control then writes its changes straight back.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui.Attributes;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    [OutputOptions(typeof(TTRelay), false, Interfaces.DOIP_AND_VDOIP)]
    public partial class DefaultCoupledRelayOptions : UserControl, IInterfaces.TTInterfaceScreenPart
    {
        private TTRelay _relay;

        public DefaultCoupledRelayOptions()
        {
            InitializeComponent();
        }

        public Interface TTinterface { get; set; }

        public object DataModel
        {
            get { return Relay; }
            set
            {
                // Null or any value that is not a TTRelay throws InvalidCastException.
                if (value is TTRelay) Relay = (TTRelay) value;
                else throw new InvalidCastException(string.Format("Data model must by an instance of {0}", "TTRelay"));
            }
        }

        public TTRelay Relay
        {
            get { return _relay; }
            set
            {
                // Reassigning the same relay leaves the controls untouched.
                if (_relay == value) return;
                BeforeRelayChange();
                _relay = value;
                AfterRelayChange();
            }
        }

        public void OnActivation(params object[] paramaterObject)
        {
        }

        private void AfterRelayChange()
        {
            if (Relay == null) return;
            txbPower.Text = Relay.mPower.ToString();
            // These assignments fire the CheckedChanged handlers, which write the same Option
            // value back to the relay.
            if (Relay.Option){
            	chbFluorescent.Checked = true;
            	chbNormalDimmer.Checked = false;
            }
            else{
            	chbFluorescent.Checked = false;
            	chbNormalDimmer.Checked = true;
            }
        }

        private void BeforeRelayChange()
        {
        }

        private void chbFluorescent_CheckedChanged(object sender, EventArgs e)
        {
        	// Only the button being checked writes Option, since the one being unchecked fires
        	// too.
        	if (!chbFluorescent.Checked) return;
		        Relay.Option = true;
        }

        private void chbNormalDimmer_CheckedChanged(object sender, EventArgs e)
        {
        	if (!chbNormalDimmer.Checked) return;
		        Relay.Option = false;
        }

		/// <summary>
		/// Text that int.Parse cannot read is replaced by the relay's stored power.
		/// </summary>
		private void txbPower_Leave(object sender, EventArgs e)
		{
			try {
				var iPower = int.Parse(txbPower.Text);
				Relay.mPower = iPower;
			} catch(FormatException){
				txbPower.Text=Relay.mPower.ToString();
			}
		}
    }
}
