/*
 * A blocking queue shared between the port report handlers and a consumer. push adds an object and
 * wakes one waiting pop. pop waits until an item arrives or Stop is called. A Stop makes one
 * pending or next pop return null even if items remain, then clears itself, so later pops block
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Cyladex.SmartLogic
{
    public class TDSQueue
    {
        private bool mStop;
        private Queue mQueue = new Queue();
        private readonly object listLock = new object();
        public TDSQueue()
        {

        }

        public void push(object o)
        {
            lock (listLock)
            {
                mQueue.Enqueue(o);
                Monitor.Pulse(listLock);
            }
        }

        public object pop()
        {
            lock (listLock)
            {
                while (mQueue.Count == 0 && !mStop)
                {
                    try
                    {
                        // Interrupts during the wait are swallowed, so only an item or a Stop ends
                        // it.
                        Monitor.Wait(listLock);
                    }
                    catch (ThreadInterruptedException) { }
                }

                if (mStop)//check if really got data..
                {
                    mStop = false;
                    return null;
                }
                else
                    return mQueue.Dequeue();
            }
        }

        public void Stop()
        {
            mStop = true;
            lock (listLock)
            {
                Monitor.Pulse(listLock);
            }
        }

    }
}
