/*
 * Edits one fan coil. The constructor fills the speed and type lists and hides the valve
 * protection box. SetFanCoilFunction then wraps the fan coil in a TTFanCoilModel and binds every
 * editor to it. RejectChanges asks that model to restore its saved state, so SetFanCoilFunction
 * must run first.
 */
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.viewModels;
using be.cyladex.prosoft.clientDiagnostic.extensions;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.usercontrols
{
    public partial class FanCoilDefinition : UserControl
    {
        private TTFanCoilModel mFanCoilModel;
        public FanCoilDefinition()
        {
            InitializeComponent();

            var resources = new System.Resources.ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);

            foreach (var type in TTFanCoil.mSupportedSpeeds)
            {
                cmbSpeeds.AddItem(type.Key, type.Value);
            }

            foreach (var type in TTFanCoil.mFcuTypes)
            {
                cmbType.AddItem(type.Key, type.Value);
            }

            // The box stays hidden, yet SetFanCoilFunction still binds it, so ValveProtection is
            // carried through without the user seeing it.
            chbEnableValveProtection.Visible = false;
        }

        
        /// <summary>
        /// Bindings are added rather than replaced, so this runs once per control. Both combo boxes
        /// push to the model on each selection change; the other editors use the default validation
        /// timing.
        /// </summary>
        public void SetFanCoilFunction(TTFanCoil fanCoil)
        {
            mFanCoilModel = new TTFanCoilModel(fanCoil);

            txbName.DataBindings.Add("Text", mFanCoilModel, "Name");
            // The designer limits both pickers to 00:00 through 01:00 on 1 Jan 2000, so bound
            // values must fall in that window.
            dtpOnDelay.DataBindings.Add("Value", mFanCoilModel, "SwitchOnDelay");
            dtpOffDelay.DataBindings.Add("Value", mFanCoilModel, "SwitchOffDelay");
            chbEnableValveProtection.DataBindings.Add("Checked", mFanCoilModel, "ValveProtection");
            cmbSpeeds.DataBindings.Add("SelectedKey", mFanCoilModel, "SupportedSpeeds", false, DataSourceUpdateMode.OnPropertyChanged);
            cmbType.DataBindings.Add("SelectedKey", mFanCoilModel, "ControlType", false, DataSourceUpdateMode.OnPropertyChanged);
            dataGridView1.DataSource = mFanCoilModel.Modes;
        }

        public void RejectChanges()
        {
            mFanCoilModel.RestoreModelState();
        }
    }
    
}
