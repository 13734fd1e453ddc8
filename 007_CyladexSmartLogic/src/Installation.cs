/*
 * Keeps one installation's connection to a Tds_Port and the device state lists that go with it.
 * OpenConnection builds the port, attaches its events and connects. StartCommunication opens the
 * log channels and starts UpdateLoop on its own thread, and StopCommunication ends that thread
 * through mStop and an interrupt. Incoming port reports reset the no-answer counter, remove the
 * address from the invalid lists, and are pushed as ReportMessage or LicenseData onto the shared
 * TDSQueue. UpdateLoop keeps re-requesting every address still marked invalid, cycles through the
 * log channels when nothing is pending, and closes the port when reports stop arriving.
 */
using System;
using System.Collections.Generic;
using Cyladex.SmartCommunication;
using System.Threading;
using TN = be.cyladex.nbtbase.classes;
using Logger = be.cyladex.logger;

namespace Cyladex.SmartLogic
{
    public class Installation
    {
        public string mServerName;
        /// <summary>
        /// Passed to the Tds_Port constructor together with mServerName and mPortNr by
        /// OpenConnection.
        /// </summary>
        public int mKey;
        public int mPortNr;
        /// <summary>
        /// Index into mLogChannels for the next OpenLog call; it wraps back to 0 after the last
        /// channel.
        /// </summary>
        private int mLogTeller = 0;
        /// <summary>
        /// Log channels opened all at once by StartCommunication and reopened one per pass by
        /// OpenLog.
        /// </summary>
        public List<int> mLogChannels = new List<int>(); //dmv dubbele centrale!!!
        /// <summary>
        /// Addresses whose state must be read again: SetItem adds to this list and any report for
        /// the address removes it.
        /// </summary>
        public List<TN.TTAdres> mInvalid = new List<TN.TTAdres>();
        /// <summary>
        /// Pending group reads, keyed by Centrale * 65536 | function, each holding the device
        /// numbers still awaited; a list that becomes empty is removed.
        /// </summary>
        public SortedList<int, List<int>> mGroupInvalid = new SortedList<int, List<int>>();
        /// <summary>
        /// Alarm addresses awaiting a reread; RemoveFromInvalids only removes addresses whose
        /// function is 54.
        /// </summary>
        public List<TN.TTAdres> mInvalidAlarms = new List<TN.TTAdres>();
        public SortedList<int, TTCentrale> mCentrales;
        public List<ConnectionItem> mConnectionItems = new List<ConnectionItem>();
        public SortedList<int, TTVideoDoorPhone> mVideoDoorPhones;
        /// <summary>
        /// Receives every ReportMessage and LicenseData; stays null until OpenConnection sets it.
        /// </summary>
        private TDSQueue mQueue;
        public SortedList<TN.TTAdres, Sensor> mSensors;//Sensor not in dict
        public SortedList<TN.TTAdres, AudioZone> mAudio;//AudioZone not in dict
        public SortedList<TN.TTAdres, Motor> mMotors;//Motor not in dict
        public SortedList<TN.TTAdres, Dimmer> mDimmers;
        public SortedList<TN.TTAdres, RGBFunctie> mRGBRefs;//RGB not in dict
        public SortedList<TN.TTAdres, Alarm> mAlarms;
        public SortedList<TN.TTAdres, Ventilation> mVents;
        public SortedList<TN.TTAdres, List<Item>> mDeviceRefs;//Item not in dict
        public SortedList<int, AudioSource> mAudioSources;

        private Tds_Port mPort;
        /// <summary>
        /// Stop flag shared by StopCommunication, StartCommunication and UpdateLoop; UpdateLoop
        /// sets it back to false when it starts.
        /// </summary>
        private bool mStop;
        public string mName;
        public event InstallationTDSPortStatusChanged TDS_Port_StatusChanged;
        public bool mActivationHandled = false;
        public string ExtraInfo = null;
        private string mCentrale;

        /// <summary>
        /// Counts update passes without any port report; every report resets it, and
        /// CheckAnswerReceived closes the port once it exceeds 5.
        /// </summary>
        private int mAnswerReceived = 0;
        private Thread mUpdateThread;
        public bool mControlTower = false;
        public bool mIsControlTowerMaster = false;

        /// <summary>
        /// Start of the four-day evaluation window used by GetEvaluation.
        /// </summary>
        public DateTime mCreationDate;

        public Installation(string name, string centrale)
        {
            mName = name;
            mCentrale = centrale;
            mDeviceRefs = new SortedList<TN.TTAdres, List<Item>>();
            mSensors = new SortedList<TN.TTAdres, Sensor>();
            mAudio = new SortedList<TN.TTAdres, AudioZone>();
            mMotors = new SortedList<TN.TTAdres, Motor>();
            mRGBRefs = new SortedList<TN.TTAdres, RGBFunctie>();
            mAlarms = new SortedList<TN.TTAdres, Alarm>();
            mDimmers = new SortedList<TN.TTAdres, Dimmer>();
            mCentrales = new SortedList<int, TTCentrale>();
            mVideoDoorPhones = new SortedList<int, TTVideoDoorPhone>();
            mVents = new SortedList<TN.TTAdres, Ventilation>();
            mAudioSources = new SortedList<int, AudioSource>();
        }

        /// <summary>
        /// OpenConnection with the tds_port for this inst
        /// Get license...
        /// if license then open logs...
        /// </summary>
        public void OpenConnection(TDSQueue queue)
        {
            // Any result other than -1 (inside the four-day window) selects the "test" prefix,
            // which is joined to mCentrale in the name given to the port.
            int eval = GetEvaluation();
            string omgeving = "normal";
            if (eval != -1)
                omgeving = "test";
            mQueue = queue;
            mPort = new Tds_Port(mServerName, mPortNr, omgeving + mCentrale, mControlTower, mKey);
            // Handlers are attached before Connect so the port's events reach this instance from
            // the first connection on.
            mPort.connectDone += new connectDoneHandler(mPort_connectDone);
            mPort.socketClosed += new socketClosedHandler(mPort_socketClosed);
            mPort.LicReport += new LicReportEventHandler(mPort_LicReport);
            mPort.DoReport += new DoReportEventHandler(mPort_DoReport);
            mPort.ExtReport += new ExtReportEventHandler(mPort_ExtReport);
            mPort.UnknownDeviceReport += new UnknowDeviceEventHandler(mPort_UnknownDeviceReport);
            mPort.Connect();
        }

        public void StopCommunication()
        {
            // mStop is set before the interrupt so that UpdateLoop, Sleep and ConnectPort see it
            // when they wake and leave the loop.
            mStop = true;
            mPort.Close();
            if (mUpdateThread != null && mUpdateThread.IsAlive)
                mUpdateThread.Interrupt();
        }
        public void StartCommunication()
        {
            // Any running UpdateLoop is stopped and joined first, so only one update thread drives
            // the port; the new UpdateLoop clears mStop again.
            if (mUpdateThread != null && mUpdateThread.IsAlive)
            {
                mStop = true;
                mUpdateThread.Join();
            }
            // Without a prior OpenConnection there is no port or queue, so nothing starts.
            if (mQueue == null || mPort == null)
                return;
            Logger.TTLogger.Log("License received, opening logs.");
            int err = 0;
            // Opens each log channel once; exceptions are caught per channel so one failure does
            // not skip the rest, and negative results are only logged.
            for (int i = 0; i < mLogChannels.Count; i++)
            {
                try
                {
                    err = mPort.FunctionLog(mLogChannels[i], 255);
                    if (err < 0)
                        Logger.TTLogger.Log("unable to open log for: " + err);
                }
                catch (Exception) { }
            }
            mUpdateThread = new Thread(UpdateLoop);
            mUpdateThread.Start();
        }


        public void SetItem(TN.TTAdres key, byte lvl)
        {
            SetItem(key, lvl, null);
        }
        public void SetItem(TN.TTAdres key, byte lvl, byte[] data)
        {
            // The address is marked invalid before the set is sent, so UpdateLoop keeps issuing
            // FunctionGet for it until a report for that address clears it; the Contains check
            // keeps it from being listed twice.
            if (!mInvalid.Contains(key))
                mInvalid.Add(key);
            mPort.FunctionSet(key.Centrale, key.mFnc, key.mNr, lvl, data);
        }

        public byte GetLicType() { return mPort.mLicType; }

        void mPort_socketClosed()
        {
            // Loss of the socket is reported as status false, except after StopCommunication,
            // where mStop suppresses the event.
            if (mStop)
                return;
            if (TDS_Port_StatusChanged != null)
                TDS_Port_StatusChanged(this, false);
        }

        void mPort_connectDone()
        {
            if (TDS_Port_StatusChanged != null)
                TDS_Port_StatusChanged(this, true);
        }

        void mPort_ExtReport(byte cen, byte fnc, short ld, int err, byte[] data)
        {
            // An extended report counts as an answer, clears the address from all invalid lists,
            // and goes onto the queue with command code 16.
            mAnswerReceived = 0;
            TN.TTAdres key = new TN.TTAdres(cen, fnc, ld);
            RemoveFromInvalids(key);
            if (mQueue != null)
                mQueue.push(new ReportMessage(16, key, err, data, this));
        }

        private void RemoveFromInvalids(TN.TTAdres adr)
        {
            // Uses the same key layout that GetGroupInvalids decodes: for example, Centrale 2 and
            // function 20 give 2 * 65536 | 20 = 131092.
            int key = adr.Centrale * 65536 | adr.mFnc;
            if (mGroupInvalid.ContainsKey(key))
            {
                List<int> numbers = mGroupInvalid[key];
                if (numbers.Contains(adr.mNr))
                    numbers.Remove(adr.mNr);
                if (numbers.Count == 0)
                    mGroupInvalid.Remove(key);
            }
            if (mInvalid.Contains(adr))
                mInvalid.Remove(adr);
            // Only function 54 addresses are taken out of the alarm list.
            if (adr.mFnc == 54 && mInvalidAlarms.Contains(adr))
                mInvalidAlarms.Remove(adr);
        }

        void mPort_UnknownDeviceReport(byte cen, byte fnc, short ld)
        {
            // An unknown device is dropped from the invalid lists so the update loop stops asking
            // for it; nothing is queued.
            TN.TTAdres key = new TN.TTAdres(cen, fnc, ld);
            RemoveFromInvalids(key);
        }

        void mPort_DoReport(byte val, byte[] data)
        {
            // A do report is queued with command 15, and its address carries only the reported
            // value in the function slot.
            mAnswerReceived = 0;
            if (mQueue != null)
                mQueue.push(new ReportMessage(15, new TN.TTAdres(0, val, 0), 0, data, this));
        }

        void mPort_LicReport(byte data)
        {
            mAnswerReceived = 0;
            // Once the first license report arrives, mActivationHandled stays true.
            mActivationHandled = true;
            if (mQueue != null)
                mQueue.push(new LicenseData(data, this));
        }

        /// <summary>
        /// Runs until mStop is set. When the port is disconnected it calls ConnectPort; when
        /// connected, activated and licensed, it sends the pending reads, then sleeps and checks
        /// for missing answers.
        /// </summary>
        void UpdateLoop()
        {
            try
            {
                mStop = false;
                while (!mStop)
                {
                    if (mPort.IsConnected())
                    {
                        if (mPort.mActivated)
                        {
                            if (mPort.mLicType != Tds_Port.LIC_NO)
                            {
                                // The non-short-circuit & runs all three request methods on every
                                // pass; OpenLog runs only when all three return false, that is,
                                // when each had nothing pending, was stopped or failed.
                                if (!(GetGroupInvalids() & GetInvalids() & GetInvalidAlarms()))
                                    OpenLog();
                            }
                            else
                                Logger.TTLogger.Log("no license to run GUI");
                        }
                        else
                        {
                            Logger.TTLogger.Log("Port (" + mPort.ToString() + "): not activated");
                            // Each pass while not activated counts as a missing answer, so the
                            // sixth such pass makes CheckAnswerReceived close the port.
                            mAnswerReceived++;
                        }
                        Sleep();
                        CheckAnswerReceived();
                    }
                    else
                        ConnectPort();
                }
                Logger.TTLogger.Log("GUI Stop updating for: " + mPort.ToString());
            }
            catch (ThreadInterruptedException) { }
            catch (Exception e)
            {
                Logger.TTLogger.Log("Exception in installation update loop" + e.Message);
            }
        }

        private void CheckAnswerReceived()
        {
            // Each of the three request methods can add one per pass, so if all three lists stay
            // non-empty with no reply, two passes reach 6 and close the port.
            if (mAnswerReceived > 5)
            {
                Logger.TTLogger.Log("GUI Updater mAnswerReceived > 5 (" + mPort.ToString() + ")");
                mAnswerReceived = 0;
                mPort.Close();
            }
        }

        /// <summary>
        /// Waits for the connection in up to 25 one-second steps; an interrupt ends the wait early
        /// only if the port is already connected, and mStop ends it at once.
        /// </summary>
        private void ConnectPort()
        {
            if (mPort.IsConnected())
                return;
            mPort.Connect();
            int teller = 0;
            while (!mPort.IsConnected() && teller < 25)
            {
                try //connecting can take a while
                {
                    Thread.Sleep(1000); teller++;
                }
                catch (ThreadInterruptedException) { if (mPort.IsConnected())break; }
                if (mStop) break;
            }
        }

        private bool GetGroupInvalids()
        {
            try
            {
                if (mGroupInvalid.Count > 0)
                {
                    mAnswerReceived++;
                    // The loop works on a deep copy, so entries removed by RemoveFromInvalids
                    // while requests are being sent do not change this pass's indices or lists.
                    SortedList<int, List<int>> copy = new SortedList<int, List<int>>(mGroupInvalid.Count);
                    for (int i = 0; i < mGroupInvalid.Count; i++)
                    {
                        List<int> tmp = new List<int>(mGroupInvalid.Values[i].Count);
                        foreach (int nr in mGroupInvalid.Values[i])
                            tmp.Add(nr);
                        copy.Add(mGroupInvalid.Keys[i], tmp);
                    }
                    for (int i = 0; i < copy.Count; i++)
                    {
                        if (mStop)
                            return false;
                        int key = copy.Keys[i];
                        // Reverses the key built in RemoveFromInvalids: for example, 131092 gives
                        // function 131092 & 0xffff = 20 and central 2.
                        int fnc = key & 0xffff;
                        int cen = (int)((key & 0xffff0000) / 0x10000);
                        int res = mPort.FunctionGroupGet((byte)cen, fnc, copy[key]);
                        if (res < 0)
                            Logger.TTLogger.Log("FunctionGroupGet not send (" + mPort.ToString() + "): " + res);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                Logger.TTLogger.Log("Exception in GetGroupInvalids (" + mPort.ToString() + ")");
            }
            return false;
        }

        private bool GetInvalids()
        {
            try
            {
                if (mInvalid.Count > 0)
                {
                    // Counts one missing answer per pass, however many addresses are pending.
                    mAnswerReceived++;
                    for (int i = 0; i < mInvalid.Count; i++)
                    {
                        if (mStop)
                            return false;
                        TN.TTAdres limit = mInvalid[i];
                        int res = mPort.FunctionGet(limit.Centrale, limit.mFnc, limit.mNr);
                        if (res < 0)
                            Logger.TTLogger.Log("FunctionGet not send (" + mPort.ToString() + "): " + res);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                Logger.TTLogger.Log("Exception in GetInvalids (" + mPort.ToString() + ")");
            }
            return false;
        }

        private bool GetInvalidAlarms()
        {
            try
            {
                if (mInvalidAlarms.Count > 0)
                {
                    mAnswerReceived++;
                    for (int i = 0; i < mInvalidAlarms.Count; i++)
                    {
                        if (mStop)
                            return false;
                        // Alarms are always read with function 54, whatever function the stored
                        // address holds.
                        int res = mPort.FunctionGet(mInvalidAlarms[i].Centrale, 54, mInvalidAlarms[i].mNr);
                        if (res < 0)
                            Logger.TTLogger.Log("FunctionGet not send (" + mPort.ToString() + "): " + res);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                Logger.TTLogger.Log("Exception in GetInvalidAlarms (" + mPort.ToString() + ")");
            }
            return false;
        }

        /// <summary>
        /// Reopens one log channel per call in round-robin order; with three channels, successive
        /// calls use indices 0, 1, 2, 0 and so on.
        /// </summary>
        private void OpenLog()
        {
            if (mStop)
                return;
            try
            {
                if (mLogChannels.Count > 0)
                {
                    int res = mPort.FunctionLog((int)mLogChannels[mLogTeller], 255);
                    if (res < 0)
                        Logger.TTLogger.Log("FunctionLog not send (" + mPort.ToString() + "): " + res);
                    mLogTeller++;
                    if (mLogTeller >= mLogChannels.Count)
                        mLogTeller = 0;
                }
            }
            catch (Exception)
            {
                Logger.TTLogger.Log("Exception in OpenLog (" + mPort.ToString() + ")");
            }
        }

        /// <summary>
        /// Waits 10 s when activated and 1 s otherwise; an interrupt wakes it early and is only
        /// logged, which leaves the loop to check mStop.
        /// </summary>
        private void Sleep()
        {
            try
            {
                if (mStop)
                    return;
                if (mPort.mActivated) Thread.Sleep(10000);
                else Thread.Sleep(1000);
            }
            catch (ThreadInterruptedException)
            {
                Logger.TTLogger.Log("Port (" + mPort.ToString() + "): Start receiving");
            }
        }

        public override string ToString()
        {
            return mName + " (" + mServerName + ":" + mPort + ")";
        }


        /// <summary>
        /// Get the evaluation for this installation
        /// means getting the number of days to use this program...
        /// 
        /// return -1 if no evaluation or expired license
        /// </summary>
        /// <returns></returns>
        public int GetEvaluation()
        {
            try
            {
                DateTime constDate = DateTime.Now;
                if (constDate.CompareTo(mCreationDate) == -1)//time compression..
                    return -1;
                TimeSpan diff = constDate.Subtract(mCreationDate);
                long seconds = (long)diff.TotalSeconds;
                if (seconds < 345600)//4 dagen
                {
                    if (seconds < 0)
                        return 3;
                    else if (seconds < 86400)//1 dag
                        return 3;
                    else if (seconds < 172800)//2 dagen
                        return 2;
                    else if (seconds < 259200)//3 dagen
                        return 1;
                    else
                        return 0;
                }
                else //evaluation expired
                    return -1;
            }
            catch (Exception) { return -1; }
        }

    }
}
