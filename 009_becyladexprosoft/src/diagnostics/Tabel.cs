/*
 * Lookup store for the diagnostics view. It keeps devices keyed by TTAdres and interfaces keyed by
 * BusAdres, each in a sorted list, plus four bus flags. Lookups return null for unknown keys.
 * Clear resets the bus flags and the devices but keeps the interfaces.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.diagnostics
{
    class Tabel
    {
        // Sorted list of diagnostic devices
        private SortedList<TTAdres, TTDiagDevice> mDevices;
        // Sorted list of diagnostic interfaces
        private SortedList<BusAdres, TTInterface> mInterfaces;

        /// <summary>
        /// One flag per bus, indices 0 to 3, all false after construction and after Clear.
        /// </summary>
        internal bool[] mBussen;

        
        internal Tabel()
        {
            mDevices = new SortedList<TTAdres, TTDiagDevice>();
            mInterfaces = new SortedList<BusAdres, TTInterface>();
            mBussen = new bool[4];
            for (int i = 0; i < 4; i++) mBussen[i] = false;
        }

        internal void AddDevice(TTDiagDevice dev)
        {
            try
            {
                // SortedList.Add throws on a duplicate key; the exception is swallowed here, so
                // the first device added for an address is kept.
                mDevices.Add(dev.Address, dev);
            }
            catch (Exception ex)
            {
            }
        }

        internal TTDiagDevice GetDevice(Byte cen, Byte fnc, Int16 ld)
        {
            TTAdres adr = new TTAdres(cen, fnc, ld);
            if (!mDevices.ContainsKey(adr)) return null;
            return mDevices[adr];
        }

        internal TTDiagDevice GetDevice(TTAdres adr)
        {
            if (!mDevices.ContainsKey(adr)) return null;
            return mDevices[adr];
        }

        internal void AddInterface(TTInterface interf)
        {
            // No catch here, so a duplicate interface address throws ArgumentException to the
            // caller.
            mInterfaces.Add(interf.mAdres, interf);
        }

        internal TTInterface GetInterface(byte cen, byte bus, byte nr)
        {
            BusAdres adr = new BusAdres(cen, bus, nr);
            if (!mInterfaces.ContainsKey(adr)) return null;
            return mInterfaces[adr];
        }

        internal TTInterface GetInterface(BusAdres adr)
        {
            if (!mInterfaces.ContainsKey(adr)) return null;
            return mInterfaces[adr];
        }

        internal System.Collections.Generic.IList<TTDiagDevice> GetDevices()
        {
            
            // Values is a live, read-only view in key order, so later additions show up in it and
            // callers cannot modify it.
            return mDevices.Values;
        }

        internal IList<TTInterface> GetInterfaces()
        {
            
            return mInterfaces.Values;
        }

        internal void Clear()
        {
            mBussen = new bool[4];
            for (int i = 0; i < 4; i++) mBussen[i] = false;
            mDevices.Clear();
        }
    }
}
