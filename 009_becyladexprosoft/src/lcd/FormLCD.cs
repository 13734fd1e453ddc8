using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.lcd
{
    /// <summary>
    /// Chooses the sensor zones the display of an LCD panel shows and their order: the interface's
    /// display list (mSensorDisplayInfo, written to the project file as "o;l;key" lines, visible
    /// entries only). The sensors of the list come first in their order, then the other sensors of
    /// the table, unticked. An unticked zone that was listed stays listed as not shown. OK writes
    /// the list to the interface; Cancel leaves it as it was.
    /// </summary>
    public partial class FormLCD : Form
    {
        private readonly InputInterface mInterface;
        private readonly TTDeviceList<int, TTSensor> mSensors;
        private bool mInit = false;

        /// <summary>
        /// A line of the list: the sensor key and whether the display list had it.
        /// </summary>
        private class SensorLine
        {
            public int Key;
            public bool Listed;
            public string Text;

            public override string ToString()
            {
                return Text;
            }
        }

        public FormLCD(InputInterface inputInterface, TTDeviceList<int, TTSensor> sensors)
        {
            InitializeComponent();
            mInterface = inputInterface;
            mSensors = sensors;
            Text = inputInterface.Name;
            AcceptButton = okCancelPanel.OKButton;
            CancelButton = okCancelPanel.CancelButton;
            okCancelPanel.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel.CancelButton.Click += new EventHandler(btnCancel_Click);
            FillList();
        }

        private void FillList()
        {
            mInit = true;
            clbSensors.Items.Clear();
            List<int> listed = new List<int>();
            if (mInterface.mSensorDisplayInfo != null)
            {
                foreach (LcdInfo info in mInterface.mSensorDisplayInfo)
                {
                    // Entries of zones the table no longer has are dropped, as on writing.
                    if (!mSensors.ContainsKey(info.mKey) || listed.Contains(info.mKey))
                        continue;
                    listed.Add(info.mKey);
                    clbSensors.Items.Add(MakeLine(info.mKey, true), info.mVisible);
                }
            }
            foreach (KeyValuePair<int, TTSensor> pair in mSensors)
            {
                if (!listed.Contains(pair.Key))
                    clbSensors.Items.Add(MakeLine(pair.Key, false), false);
            }
            mInit = false;
            UpdateButtons();
        }

        private SensorLine MakeLine(int key, bool listed)
        {
            SensorLine line = new SensorLine();
            line.Key = key;
            line.Listed = listed;
            line.Text = WorkspaceContext.Current.DoipTableManager.DoipTable.MakeString(20, key);
            return line;
        }

        private void clbSensors_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (mInit)
                return;
            if (e.NewValue == CheckState.Checked)
                ((SensorLine)clbSensors.Items[e.Index]).Listed = true;
        }

        private void clbSensors_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveLine(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveLine(1);
        }

        private void MoveLine(int step)
        {
            int index = clbSensors.SelectedIndex;
            int other = index + step;
            if (index < 0 || other < 0 || other >= clbSensors.Items.Count)
                return;
            mInit = true;
            object line = clbSensors.Items[index];
            bool check = clbSensors.GetItemChecked(index);
            clbSensors.Items.RemoveAt(index);
            clbSensors.Items.Insert(other, line);
            clbSensors.SetItemChecked(other, check);
            mInit = false;
            clbSensors.SelectedIndex = other;
        }

        private void UpdateButtons()
        {
            btnUp.Enabled = clbSensors.SelectedIndex > 0;
            btnDown.Enabled = clbSensors.SelectedIndex >= 0 && clbSensors.SelectedIndex < clbSensors.Items.Count - 1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<LcdInfo> list = new List<LcdInfo>();
            for (int i = 0; i < clbSensors.Items.Count; i++)
            {
                SensorLine line = (SensorLine)clbSensors.Items[i];
                if (line.Listed)
                    list.Add(new LcdInfo(line.Key, clbSensors.GetItemChecked(i)));
            }
            mInterface.mSensorDisplayInfo = list;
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
