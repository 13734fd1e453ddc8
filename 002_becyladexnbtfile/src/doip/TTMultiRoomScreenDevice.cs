using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A screen device that can be shown in several rooms, e.g. a sensor zone, an audio zone or a
    /// video door phone. Its rooms are a list that callers edit in place.
    /// </summary>
    public abstract class TTMultiRoomScreenDevice : TTScreenDevice
    {
        private List<int> mRooms;

        public TTMultiRoomScreenDevice(string name, int icon, List<int> rooms, byte cen, byte fnc, short load)
            : base(name, new TTAdres(cen, fnc, load), 0, icon)
        {
            mRooms = rooms;
        }

        public new List<int> Room
        {
            get { return mRooms; }
        }

        public override bool IsSingleRoomDevice()
        {
            return false;
        }

        internal override bool CheckRoom(int roomNr)
        {
            return Room.Contains(roomNr);
        }

        /// <summary>
        /// Function and number, then the name; there is no single room to show.
        /// </summary>
        internal override string GetDisplayString(bool addFunction, bool addNumber, DoipTable tabel)
        {
            string str = GetDisplayStringStart(addFunction, addNumber, tabel);
            str += Name;
            return str.TrimEnd(new char[0]);
        }
    }
}
