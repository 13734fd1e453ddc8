using System;
using System.Collections.Generic;
using System.Threading;
using be.cyladex.communication.Interfaces;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Polls the states of the diagnostics tiles on a background thread: every 5 seconds, and at
    /// once when CurrentFunction changes, it asks the central unit for the loads it holds with one
    /// FunctionGroupGet per central unit and function. With CurrentFunction set only the loads of
    /// that function are asked for; with 0 all of them. The answers come back as extended reports
    /// on the port, to whoever listens there.
    /// </summary>
    class DeviceUpdater
    {
        private const int POLL_INTERVAL_MS = 5000;

        private readonly ITdsConnectionService mPort;
        private readonly List<TTAdres> mDevices = new List<TTAdres>();
        private readonly AutoResetEvent mWake = new AutoResetEvent(false);
        private Thread mThread;
        private volatile bool mStop;
        private volatile byte mCurrentFunction;

        /// <summary>
        /// An updater without a port: it holds loads but never starts polling.
        /// </summary>
        public DeviceUpdater()
            : this(null)
        {
        }

        public DeviceUpdater(ITdsConnectionService port)
        {
            mPort = port;
        }

        public byte CurrentFunction
        {
            get { return mCurrentFunction; }
            set
            {
                mCurrentFunction = value;
                mWake.Set();
            }
        }

        /// <summary>
        /// Adds a load to poll; a load already held is not added twice.
        /// </summary>
        public void Add(TTAdres address)
        {
            lock (mDevices)
            {
                if (!mDevices.Contains(address))
                    mDevices.Add(address);
            }
        }

        public void RemoveAll()
        {
            lock (mDevices)
            {
                mDevices.Clear();
            }
        }

        /// <summary>
        /// Starts the polling thread; an updater without a port, or one already started, does
        /// nothing.
        /// </summary>
        public void Start()
        {
            if (mPort == null || mThread != null)
                return;
            mStop = false;
            mThread = new Thread(Run);
            mThread.IsBackground = true;
            mThread.Name = "Diagnostics updater";
            mThread.Start();
        }

        /// <summary>
        /// Asks the thread to end after the request it is sending; Join waits for that.
        /// </summary>
        public void stop()
        {
            mStop = true;
            mWake.Set();
        }

        public bool IsAlive()
        {
            return mThread != null && mThread.IsAlive;
        }

        public void Join()
        {
            if (mThread != null)
                mThread.Join();
        }

        private void Run()
        {
            while (!mStop)
            {
                foreach (KeyValuePair<int, List<int>> group in GetGroups())
                {
                    if (mStop)
                        return;
                    try
                    {
                        mPort.SendFunctionGroupGet((byte)(group.Key >> 8), (byte)(group.Key & 0xFF), group.Value);
                    }
                    catch (Exception)
                    {
                    }
                }
                mWake.WaitOne(POLL_INTERVAL_MS);
            }
        }

        /// <summary>
        /// The loads to poll, keyed by central unit (high byte) and function (low byte).
        /// </summary>
        private SortedList<int, List<int>> GetGroups()
        {
            SortedList<int, List<int>> groups = new SortedList<int, List<int>>();
            byte function = mCurrentFunction;
            lock (mDevices)
            {
                foreach (TTAdres address in mDevices)
                {
                    if (function != 0 && address.mFnc != function)
                        continue;
                    int key = (address.Centrale << 8) | address.mFnc;
                    if (!groups.ContainsKey(key))
                        groups.Add(key, new List<int>());
                    groups[key].Add(address.mNr);
                }
            }
            return groups;
        }
    }
}
