using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using NBTTABLE;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Lets the user tick the rooms a device shows in (a camera or door phone can be in several).
    /// OK writes the ticked room numbers into the device's room list in place; Cancel leaves it.
    /// The placeholder room 0 is not offered.
    /// </summary>
    public partial class FormSelectRoom : Form
    {
        private readonly List<int> mSelectedRooms;

        public FormSelectRoom(List<int> selectedRooms, TTSortedList<int, Room> rooms)
        {
            InitializeComponent();
            mSelectedRooms = selectedRooms;
            foreach (KeyValuePair<int, Room> room in rooms)
            {
                if (room.Value.IsDummyRoom)
                    continue;
                clbRooms.Items.Add(new CmbObject(room.Key, room.Value.Name), selectedRooms.Contains(room.Key));
            }
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mSelectedRooms.Clear();
            foreach (object item in clbRooms.CheckedItems)
                mSelectedRooms.Add(((CmbObject)item).Index);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
