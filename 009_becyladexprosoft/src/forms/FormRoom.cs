using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes;
using NBTTABLE;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (roomKey -1) or edits a room: its name, the audio zone that plays in it and the five
    /// sensor zones that measure it (table keys, 0 for none). OK adds the room under the first
    /// free number or puts the edited room in place; the project is then unsaved, and a list
    /// that opened the dialog shows the room. The texts come from the list resources (listRsm).
    /// </summary>
    public partial class FormRoom : Form
    {
        private const int SENSOR_ZONE_COUNT = 5;

        private readonly Form mParent;
        private readonly ResourceManager mListRsm;
        private readonly int mRoomKey;
        private readonly ComboBox[] mSensorZones;

        public FormRoom(Form parent, ShortNames glbVar, ResourceManager listRsm, ResourceManager proSoftRsm, int roomKey)
        {
            InitializeComponent();
            mParent = parent;
            mListRsm = listRsm;
            mRoomKey = roomKey;
            mSensorZones = new[] { cmbSensorZone1, cmbSensorZone2, cmbSensorZone3, cmbSensorZone4, cmbSensorZone5 };

            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            Room room = roomKey == -1 ? null : table.rooms[roomKey];
            Text = mListRsm.GetString("Room");
            txbName.Text = room == null ? "" : room.Name;

            FillZones(cmbAudioZone, table.audiozones.Select(z => new KeyValuePair<int, TTDevice>(z.Key, z.Value)), table, room == null ? 0 : room.GetAudioZone());
            for (int i = 0; i < SENSOR_ZONE_COUNT; i++)
            {
                int zone = room != null && room.GetSensorZones() != null && room.GetSensorZones().Length > i ? room.GetSensorZone(i) : 0;
                FillZones(mSensorZones[i], table.Sensors.Select(z => new KeyValuePair<int, TTDevice>(z.Key, z.Value)), table, zone);
            }

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        /// <summary>
        /// "No zone" (0) and the zones of the table by their key; selects selected.
        /// </summary>
        private void FillZones(ComboBox cmb, IEnumerable<KeyValuePair<int, TTDevice>> zones, DoipTable table, int selected)
        {
            cmb.Items.Add(new CmbObject(0, "-"));
            foreach (KeyValuePair<int, TTDevice> zone in zones)
                cmb.Items.Add(new CmbObject(zone.Key, table.GetDisplayString(zone.Value)));
            FunctionEditorSupport.Select(cmb, selected);
            if (cmb.SelectedIndex == -1)
                cmb.SelectedIndex = 0;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            string name = txbName.Text.Trim();
            if (name.Length == 0)
            {
                TTMessageBox.Show(mListRsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            int[] sensorZones = new int[SENSOR_ZONE_COUNT];
            for (int i = 0; i < SENSOR_ZONE_COUNT; i++)
                sensorZones[i] = FunctionEditorSupport.GetSelected(mSensorZones[i], 0);
            int audioZone = FunctionEditorSupport.GetSelected(cmbAudioZone, 0);

            int key = mRoomKey;
            if (key == -1)
            {
                key = table.RoomFree();
                if (key == -1)
                {
                    TTMessageBox.Show(mListRsm.GetString("NO_FREE_ROOM"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                table.rooms.Add(key, new Room(name, audioZone, sensorZones));
            }
            else
            {
                Room room = table.rooms[key];
                room.Name = name;
                room.SetAudioZone(audioZone);
                for (int i = 0; i < SENSOR_ZONE_COUNT && i < room.GetSensorZones().Length; i++)
                    room.GetSensorZones()[i] = sensorZones[i];
                // The whole entry is set again, so that lists following the rooms see the change.
                table.rooms[key] = room;
            }

            FormList formList = mParent as FormList;
            if (formList != null)
                FunctionEditorSupport.Finish(formList, key);
            else
            {
                FormMain main = Application.OpenForms.OfType<FormMain>().FirstOrDefault();
                if (main != null)
                    main.SetSaved(false);
            }
            Close();
        }
    }
}
