using System;
using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// What a Servus panel (Servus LCD, OLED or TFT interface) shows: the list of its rooms
    /// (function 101, load the room number) and, per category of icon and per room, the list of
    /// the devices shown there (icons[category, room - 1]), plus the panel settings. Options bit 0
    /// of an item hides it. The table keeps one per interface, by the hash code of its bus address.
    /// </summary>
    [Serializable]
    public class Servus
    {
        /// <summary>
        /// Categories of icons: 0 lights, 1 motors, 2 sensors, 4 and 5 other icons, 7 audio (the
        /// categories FormMain's search uses).
        /// </summary>
        public const int CATEGORIES = 8;

        /// <summary>
        /// Function number of a room in the room list.
        /// </summary>
        private const int FNC_ROOM = 101;

        public ItemList rooms;
        public ItemList[,] icons;

        /// <summary>
        /// Settings of the panel by number; null in files from before the settings existed.
        /// </summary>
        public SortedList<int, int> mSettings;

        /// <summary>
        /// A panel without rooms or items.
        /// </summary>
        public Servus()
            : this(new ItemList(), NewIconLists())
        {
        }

        public Servus(ItemList rooms, ItemList[,] icons)
        {
            this.rooms = rooms;
            this.icons = icons;
            mSettings = new SortedList<int, int>();
        }

        private static ItemList[,] NewIconLists()
        {
            ItemList[,] lists = new ItemList[CATEGORIES, ItemList.SIZE];
            for (int category = 0; category < CATEGORIES; category++)
                for (int room = 0; room < ItemList.SIZE; room++)
                    lists[category, room] = new ItemList();
            return lists;
        }

        /// <summary>
        /// Brings the room list in line with the rooms of the table. A new panel starts empty. The
        /// rooms the table no longer has leave the list, and with them the items shown in them;
        /// the rooms of the table that are not listed yet are added at the end. The placeholder
        /// room 0 and rooms above the 50 a panel holds are never listed. The kind of the panel
        /// (Servus LCD, OLED or TFT) does not change the lists.
        /// </summary>
        public void CheckServusList(bool newServus, DoipTable table, int kind)
        {
            if (newServus)
            {
                Clear(rooms);
                foreach (ItemList list in icons)
                    Clear(list);
            }

            for (int r = rooms.count - 1; r >= 0; r--)
            {
                if (rooms.fnc[r] == FNC_ROOM && !table.rooms.ContainsKey(rooms.load[r]))
                {
                    int room = rooms.load[r];
                    if (room >= 1 && room <= icons.GetLength(1))
                        for (int category = 0; category < icons.GetLength(0); category++)
                            Clear(icons[category, room - 1]);
                    RemoveAt(rooms, r);
                }
            }

            foreach (int room in table.rooms.Keys)
            {
                if (room < 1 || room > icons.GetLength(1) || IsListed(room))
                    continue;
                if (rooms.count >= rooms.fnc.Length)
                    break;
                rooms.fnc[rooms.count] = FNC_ROOM;
                rooms.load[rooms.count] = room;
                rooms.mCen[rooms.count] = 0;
                rooms.options[rooms.count] = 0;
                rooms.count++;
            }
        }

        private bool IsListed(int room)
        {
            for (int r = 0; r < rooms.count; r++)
                if (rooms.fnc[r] == FNC_ROOM && rooms.load[r] == room)
                    return true;
            return false;
        }

        /// <summary>
        /// Removes the item in the slot; the items after it move up one slot.
        /// </summary>
        private static void RemoveAt(ItemList list, int index)
        {
            for (int i = index; i < list.count - 1; i++)
            {
                list.fnc[i] = list.fnc[i + 1];
                list.load[i] = list.load[i + 1];
                list.mCen[i] = list.mCen[i + 1];
                list.options[i] = list.options[i + 1];
            }
            list.count--;
            list.fnc[list.count] = 0;
            list.load[list.count] = 0;
            list.mCen[list.count] = 0;
            list.options[list.count] = 0;
        }

        private static void Clear(ItemList list)
        {
            while (list.count > 0)
                RemoveAt(list, list.count - 1);
        }
    }
}
