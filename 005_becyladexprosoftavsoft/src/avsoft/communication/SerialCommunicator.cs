/*
 * Base for the serial, IR and RS-232 testers. It holds the events the UI listens to: recorded
 * code, action start and finish, progress, and interface replies. Subclasses raise these events
 * through the protected helpers. Record, test and close are virtual and do nothing here, so a
 * subclass overrides only what its hardware supports.
 */
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.prosoft.avsoft.avsoft.classes;

namespace be.cyladex.prosoft.avsoft.avsoft.communication
{
    public class SerialCommunicator
    {
        public event SerialTesterCodeRecordedEventHandler CodeRecorded;
        public event SerialTesterEventHandler ActionStarting;
        public event SerialTesterEventHandler ActionFinished;
        public event SerialTesterProgressHandler ProgressReceived;
        public event SerialTesterInterfaceResponse InterfaceReplyReceived;

        protected void RaiseCodeRecordedEvent(byte[] codeBytes)
        { 
            // Each raise helper checks for subscribers first, so raising with no listener attached
            // does nothing.
            if (CodeRecorded != null) CodeRecorded(this, codeBytes);
        }

        /// <summary>
        /// Reports a result code; the overload below reports free text, such as an RS-232 answer.
        /// </summary>
        protected void RaiseInterfaceReplyReceived(be.cyladex.nbtbase.constants.InterfaceCommands command, be.cyladex.nbtbase.constants.IRCommandResults result)
        {
            if (InterfaceReplyReceived != null) InterfaceReplyReceived(this, new InterfaceResultEventArgs(command, result));
        }

        protected void RaiseInterfaceReplyReceived(be.cyladex.nbtbase.constants.InterfaceCommands command, string  message)
        {
            if (InterfaceReplyReceived != null) InterfaceReplyReceived(this , new InterfaceResultEventArgs(command, message));
        }


        /// <summary>
        /// The arguments are the current packet number and the packet total from the progress
        /// message.
        /// </summary>
        protected void RaiseProgressReceived(int count, int total)
        {
            if (ProgressReceived != null) ProgressReceived(this, new InterfaceProgressEventArgs(count, total));
        }
         
        internal virtual void RecordCode(CarrierType carrierType)
        {
            
        }

        internal virtual void TestCode(SerialCode serialCode, CarrierType carrierType)
        {
            
        }
        internal virtual void Close()
        {
            
        }

        internal void StartAction()
        {
            if (ActionStarting != null) ActionStarting(this);
        }

        internal void FinishAction()
        {
            if (ActionFinished != null) ActionFinished(this);
        }
    }
}
