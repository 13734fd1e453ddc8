/*
 * A list of devices kept sorted by their address. Clone builds a new list, walks the source in its
 * sorted order and adds a clone of every address key with a clone of the device stored under it.
 */
using System;
using System.Collections.Generic;

using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    public class TTAdresDeviceList<TKey, TValue> : SortedList<TTAdres, TValue> where TValue : TTDevice, ICloneable
    {
        public TTAdresDeviceList(int grootte)
            : base(grootte)
        {
        }


        public TTAdresDeviceList()
        {
        }

        public virtual TTAdresDeviceList<TTAdres, TValue> Clone()
        {
            TTAdresDeviceList<TTAdres, TValue> clone = new TTAdresDeviceList<TTAdres, TValue>();
            for (int i = 0; i < this.Count; i++)
            {
                clone.Add((TTAdres)this.Keys[i].Clone(), (TValue)((TTDevice)this.Values[i]).Clone());
            }
            return clone;
        }
    }
}
