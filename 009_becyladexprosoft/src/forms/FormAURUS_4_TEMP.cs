using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Asks which temperature the display of an AURUS temperature panel shows: the panel's own
    /// sensor, none, or the temperature sensor of another interface (picked from the table's
    /// temperature sensors). The dialog changes nothing itself; the caller reads GetResult and, for
    /// OTHER, GetSensorKey after an OK.
    /// </summary>
    public partial class FormAURUS_4_TEMP : Form
    {
        public enum SENSOR_SELECTION
        {
            INTERNAL,
            NONE,
            OTHER
        }

        private SENSOR_SELECTION mResult = SENSOR_SELECTION.INTERNAL;
        private int mSensorKey = 0;

        public FormAURUS_4_TEMP(AURUS_4_TEMP_Interface aurus, TTDeviceList<int, TTSensor> sensors)
        {
            InitializeComponent();
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);

            // The other sensors: every temperature sensor of the table that is not one of the
            // panel's own.
            foreach (KeyValuePair<int, TTSensor> pair in sensors)
            {
                if (pair.Value.IsTemperatureSensor() && !aurus.Sensors.ContainsKey(pair.Key))
                    lsbSensors.Items.Add(new CmbObject(pair.Key, pair.Value.Name));
            }

            // The choice the panel has now; a panel without a display sensor is offered its own.
            if (aurus.HasDisplaySensor() && !aurus.Sensors.ContainsKey(aurus.GetDisplaySensorKey()))
            {
                rdbOther.Checked = true;
                for (int i = 0; i < lsbSensors.Items.Count; i++)
                {
                    if (((CmbObject)lsbSensors.Items[i]).Index == aurus.GetDisplaySensorKey())
                        lsbSensors.SelectedIndex = i;
                }
            }
            else
                rdbInternal.Checked = true;
            rdbOther.Enabled = lsbSensors.Items.Count > 0;
            UpdateControls();
        }

        public SENSOR_SELECTION GetResult()
        {
            return mResult;
        }

        /// <summary>
        /// The table key of the sensor picked for OTHER.
        /// </summary>
        public int GetSensorKey()
        {
            return mSensorKey;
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
            {
                mResult = SENSOR_SELECTION.OTHER;
                mSensorKey = ((CmbObject)lsbSensors.SelectedItem).Index;
            }
            else if (rdbNone.Checked)
                mResult = SENSOR_SELECTION.NONE;
            else
                mResult = SENSOR_SELECTION.INTERNAL;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
