using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui.Attributes;
using be.cyladex.prosoft.forms.IInterfaces;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    /// <summary>
    /// User control used to configure a output of type TTRelay.
    /// </summary>
    [OutputOptions(typeof(TTRelay), true)]
    public partial class DefaultRelayOptions : UserControl, TTInterfaceScreenPart
    {
        private TTRelay _relay;

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultRelayOptions()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The TTInterface of the currently active page.
        /// </summary>
        public Interface TTinterface { get; set; }

        /// <summary>
        /// The data model of the user control (Output)
        /// </summary>
        public Object DataModel
        {
            get { return Relay; }
            set
            {
                if (value is TTRelay)
                {
                    Relay = (TTRelay)value;
                }
                else
                {
                    throw new InvalidCastException(String.Format("Data model must by an instance of {0}", "TTRelay"));
                }
            }
        }

        /// <summary>
        /// The relay currently being edited by this user control.
        /// </summary>
        public TTRelay Relay
        {
            get { return _relay; }
            set
            {
                if (ReferenceEquals(_relay, value))
                {
                    return;
                }

                BeforeRelayChange();
                _relay = value;
                AfterRelayChange();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets fired when the parent of the user control is activated.
        /// </summary>
        public void OnActivation(params Object[] paramaterObject)
        {
        }

        /// <summary>
        /// Gets fired after a relay has been assigned to this user control.
        /// </summary>
        private void AfterRelayChange()
        {
            if (Relay == null)
            {
                return;
            }

            txbPower.Text = Relay.mPower.ToString();
        }

        /// <summary>
        /// Gets fired before the relay assigned to this user control changes. 
        /// </summary>
        private void BeforeRelayChange()
        {

        }

        /// <summary>
        /// Gets fired when the user edits power.
        /// </summary>
        /// <param name="sender">Sender (ignored).</param>
        /// <param name="e">Event arguments.</param>
        private void txbPower_Leave(object sender, EventArgs e)
        {
            try
            {
                int value = Int32.Parse(txbPower.Text);
                Relay.mPower = value;
            }
            catch (FormatException)
            {
                txbPower.Text = Relay.mPower.ToString();
            }
        }
        #endregion
    }
}
