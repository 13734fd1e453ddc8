/*
 * Edits a multi-speed fan's supported speed count and its power. The constructor fills the combo
 * box with four speed modes, keyed by their FanSpeeds values and labelled from NamesRsm. Assigning
 * Fan selects the key matching SupportedFanSpeeds and shows mPower. Changing the selection or
 * leaving the power box writes straight back to the fan.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui.Attributes;
using be.cyladex.prosoft.forms.IInterfaces;
using be.cyladex.prosoft.forms.User_Controls;
using be.cyladex.prosoft.Classes;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    [OutputOptions(typeof(TTVentilation), true)]
    public partial class DefaultFanOptions : UserControl, TTInterfaceScreenPart
    {
        public DefaultFanOptions()
        {
            InitializeComponent();
            FillFanSpeedModes();
        }

        #region TTInterfaceScreenPart Members

        public Interface TTinterface { get; set; }
        public void OnActivation(params object[] paramaterObject)
        {
            
        }

        #endregion

        #region IDataModelControl

        /// <summary>
        /// Es muss die selbe Referenz sein <see cref="Fan"/>
        /// </summary>
        public object DataModel
        {
            get { return Fan; }
            set
            {
                // Null fails the type test and throws, as does any object that is not a
                // TTMultiSpeedFanBase.
                if (value is TTMultiSpeedFanBase)
                    Fan = (TTMultiSpeedFanBase)value;
                else
                    throw new InvalidCastException(String.Format("Data model must by an instance of {0}", typeof(TTMultiSpeedFanBase).Name));
            }
        }

        #endregion

        private TTMultiSpeedFanBase _fan;

        public TTMultiSpeedFanBase Fan
        {
            get { return _fan; }
            set
            {
                // Reassigning the same fan is a no-op.
                if (ReferenceEquals(_fan, value)) return;
                BeforeFanChange();
                _fan = value;
                AfterFanChange();
            }
        }

        private void FillFanSpeedModes()
        {
            cmbDimmableFan.AddItem((int)TTMultiSpeedFanBase.FanSpeeds.TwoSpeeds, Classes.Resources.NamesRsm.GetString("TWO_STEPS"));
            cmbDimmableFan.AddItem((int)TTMultiSpeedFanBase.FanSpeeds.TreeSpeeds, Classes.Resources.NamesRsm.GetString("TREE_STEPS"));
            cmbDimmableFan.AddItem((int)TTMultiSpeedFanBase.FanSpeeds.FourSpeeds, Classes.Resources.NamesRsm.GetString("FOUR_STEPS"));
            cmbDimmableFan.AddItem((int)TTMultiSpeedFanBase.FanSpeeds.FiveSpeeds, Classes.Resources.NamesRsm.GetString("FIVE_STEPS"));
        }

        private void AfterFanChange()
        {
            // A null fan leaves the previous selection and power on screen.
            if (Fan == null) return;
            cmbDimmableFan.SelectedKey = (int)Fan.SupportedFanSpeeds;
            txbPower.Text = Fan.mPower.ToString();
        }

        private void BeforeFanChange()
        {
        }

        private void cmbDimmableFan_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The key holds the int value of a FanSpeeds member and is converted by number into
            // FanSupportedSpeeds. Both enumerations must therefore use the same numbers.
            Fan.SupportedFanSpeeds = (be.cyladex.nbtbase.constants.FanSupportedSpeeds)(byte)cmbDimmableFan.SelectedKey;
        }

        private void txbPower_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Non-integer or empty text raises FormatException and restores the fan's current
                // power.
                int p = int.Parse(txbPower.Text);
                Fan.mPower = p;
            }
            catch (System.FormatException)
            {
                txbPower.Text = Fan.mPower.ToString();
            }
        }
    }
}
