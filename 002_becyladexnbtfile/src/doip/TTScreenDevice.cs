using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.exceptions;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A device that can be shown on a screen: it lives in one room and shows an icon.
    /// </summary>
    public abstract class TTScreenDevice : TTDevice, INotifyPropertyChanged
    {
        private int mRoom;
        private int mIcon;

        public event PropertyChangedEventHandler PropertyChanged;

        public TTScreenDevice(string name, TTAdres adr, int room, int icon)
            : base(name, adr)
        {
            mRoom = room;
            mIcon = icon;
        }

        public int Room
        {
            get { return mRoom; }
            set
            {
                if (mRoom == value)
                    return;
                mRoom = value;
                OnPropertyChanged("Room");
            }
        }

        public virtual int Icon
        {
            get { return mIcon; }
            set
            {
                if (mIcon == value)
                    return;
                mIcon = value;
                OnPropertyChanged("Icon");
            }
        }

        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public override bool IsScreenAble()
        {
            return true;
        }

        public override bool IsSingleRoomDevice()
        {
            return true;
        }

        /// <summary>
        /// Whether the device belongs on the page of the room.
        /// </summary>
        internal virtual bool CheckRoom(int roomNr)
        {
            return Room == roomNr;
        }

        /// <summary>
        /// Function and number, then room and icon (icon first with sort order 2; left out when
        /// the table says they are not needed), then the name.
        /// </summary>
        internal override string GetDisplayString(bool addFunction, bool addNumber, DoipTable tabel)
        {
            string str = GetDisplayStringStart(addFunction, addNumber, tabel);
            try
            {
                if (ClsGlb.sortorder == 2)
                {
                    str += tabel.GetIconDisplayName(Icon, false);
                    str += tabel.GetRoomDisplayName(Room, false);
                }
                else
                {
                    str += tabel.GetRoomDisplayName(Room, false);
                    str += tabel.GetIconDisplayName(Icon, false);
                }
            }
            catch (IconRoomNotNeededException) { }
            str += Name;
            return str.TrimEnd(new char[0]);
        }

        /// <summary>
        /// The option word of the device's screen record; a device without options gives 0.
        /// </summary>
        public virtual ushort GetScreenOptionShort(bool demo)
        {
            return 0;
        }

        /// <summary>
        /// The label of the device's screen record: the name as UTF-16 bytes.
        /// </summary>
        protected virtual IEnumerable<byte> GetScreenNameBytes()
        {
            return Encoding.Unicode.GetBytes(Name);
        }

        /// <summary>
        /// The label of the device's screen record, for the screen file writer.
        /// </summary>
        internal IEnumerable<byte> GetScreenLabelBytes()
        {
            return GetScreenNameBytes();
        }
    }
}
