using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Picks the light sensor a function of an AURUS panel works with: the panel's own sensor on
    /// sensor input sensorIndex, or another light sensor of the working copy of the sensors. When
    /// the panel's own sensor is chosen and does not exist yet, OK makes it (of sensorType, on
    /// the number the interface gives that input) and adds it to the working copies, the way the
    /// motion detector does. GetResult is DialogResult.None once the user confirmed a sensor
    /// (AurusLightSensor), DialogResult.Cancel when the dialog was closed without one.
    /// </summary>
    public partial class FormAURUS_2_Sens : Form
    {
        private readonly InputInterface mInterface;
        private readonly int mSensorIndex;
        private readonly int mSensorType;
        private readonly TTDeviceList<int, TTSensor> mSensors;
        private DialogResult mResult = DialogResult.Cancel;

        public FormAURUS_2_Sens(InputInterface inputInterface, int sensorIndex, int sensorType, TTDeviceList<int, TTSensor> sensors)
        {
            InitializeComponent();
            mInterface = inputInterface;
            mSensorIndex = sensorIndex;
            mSensorType = sensorType;
            mSensors = sensors;
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);

            int ownKey = mInterface.GetSensNumberForIndex(mSensorIndex);
            if (mSensors.ContainsKey(ownKey))
                rdbOwn.Text = rdbOwn.Text + " (" + mSensors[ownKey].Name + ")";
            foreach (KeyValuePair<int, TTSensor> pair in mSensors)
            {
                if (pair.Key != ownKey && pair.Value.IsLightSensor())
                    lsbSensors.Items.Add(new CmbObject(pair.Key, pair.Value.Name));
            }
            rdbOther.Enabled = lsbSensors.Items.Count > 0;
            rdbOwn.Checked = true;
            UpdateControls();
        }

        /// <summary>
        /// The sensor the user confirmed; null until then.
        /// </summary>
        public TTSensor AurusLightSensor { get; private set; }

        public DialogResult GetResult()
        {
            return mResult;
        }

        private void rdb_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void lsbSensors_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            lsbSensors.Enabled = rdbOther.Checked;
            okCancelPanel.OKButton.Enabled = !rdbOther.Checked || lsbSensors.SelectedItem != null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rdbOther.Checked)
                AurusLightSensor = mSensors[((CmbObject)lsbSensors.SelectedItem).Index];
            else
                AurusLightSensor = GetOrCreateOwnSensor();
            mResult = DialogResult.None;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            mResult = DialogResult.Cancel;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private TTSensor GetOrCreateOwnSensor()
        {
            int key = mInterface.GetSensNumberForIndex(mSensorIndex);
            if (mSensors.ContainsKey(key))
                return mSensors[key];
            TTSensor sensor = new TTSensor(mInterface.Name + ": Light sensor", mInterface.Address.CentralUnit, (short)(mInterface.SensStart + mSensorIndex));
            sensor.SetType(mSensorType);
            mSensors.Add(sensor.GetHashCode(), sensor);
            mInterface.Sensors.Add(sensor.GetHashCode(), mSensorIndex);
            return sensor;
        }
    }
}
