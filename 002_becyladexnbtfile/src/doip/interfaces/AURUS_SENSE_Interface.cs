/*
 * Turns the AURUS interface into a nine-input panel with two sensor slots: two touch buttons, six
 * remote-only inputs and a motion-detector button at index 8. The panel either defines its own
 * motion detector or links to another panel's. DetectorLinkedWithOther and DefineMotionDetector
 * are two views of one flag, and the detector address lives in the short function set of button 8.
 * Clearing the link clears that address, and clearing the address clears the link. SetAddress and
 * PrepareForDelete keep the table's motion-detector entries in step with the panel that defines
 * the detector.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using be.cyladex.nbtbase.interfaces;
using System.ComponentModel;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.doip.interfaces
{
    public class AURUS_SENSE_Interface : AURUSInterface, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as true. getOptions and setOptions map it to bit 0x80, and setOptions can only
        /// clear it.
        /// </summary>
        public bool MotionDetectorFeedbackOnIRLed { get; set; }

        public const string DETECTOR_LINKED = "DetectorLinkedWithOther";

        bool mDetectorLinkedWithOther = false;

        public bool DetectorLinkedWithOther
        {
            get { return mDetectorLinkedWithOther; }
            set
            {
                // The equality guard also ends the loop between this setter and
                // MotionDetectorAddress. Each clears the other once, and on the second pass there
                // is nothing left to change.
                if (mDetectorLinkedWithOther != value)
                {
                    setDetectorLinkedWithOther(value);
                }
            }
        }

        public const string DEFINE_MOTION_DETECTOR = "DefineMotionDetector";
        public bool DefineMotionDetector
        {
            get { return !mDetectorLinkedWithOther; }
            set
            {
                // Setting true while linked unlinks the panel; setting false while not linked
                // links it.
                if (mDetectorLinkedWithOther == value)
                {
                    setDetectorLinkedWithOther(!value);
                }
            }
        }

        private void setDetectorLinkedWithOther(bool linked)
        {
            mDetectorLinkedWithOther = linked;
            // Defining the detector on this panel drops any address left over from a linked panel.
            if (!linked)
            {
                MotionDetectorAddress =  null;
            }
            OnPropertyChanged(DETECTOR_LINKED);
            OnPropertyChanged(DEFINE_MOTION_DETECTOR);
        }

        public TTAdres MotionDetectorAddress
        {
            get {
                // HasDevice decides whether button 8 holds an address; if it does not, the
                // property is null.
                if (GetButtonAtIndex(8).getSFncSet().HasDevice())
                    return GetButtonAtIndex(8).getSFncSet().GetTTAdres();
                else
                    return null;
            }
            set
            {
                // Null resets button 8 to an empty function set and unlinks the panel; any other
                // value writes a new function set built from that address.
                if (value == null)
                {
                    GetButtonAtIndex(8).SetSFncSet(new TTFncSet());
                    DetectorLinkedWithOther = false;
                }
                else
                    GetButtonAtIndex(8).SetSFncSet(new TTFncSet(value, 0, 255, 0));
            }
        }

        internal AURUS_SENSE_Interface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
            MotionDetectorFeedbackOnIRLed = true;
            // Button 8 keeps its state between activations.
            mButtons[8].IsBistable = true;
        }

        protected override void InitializeCounts()
        {
            // Does not call the base, so AURUSInterface's sensor count of 1 is replaced by 2.
            mInpCount = 9;
            mSensCount = 2;
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            // Example: index 1 is a touch button, index 5 is remote-only, and index 8 is the
            // motion detector with remote disabled.
            if (i < 2)
                return new TouchPanelButton();
            else if (i < 8)
                return new RemoteOnlyButton();
            else
            {
                var returnValue = new MotionDetectorButton();
                returnValue.EnableRemote = false;
                return returnValue;
            }
        }

        internal override bool ButtonHasFeedBack(int i)
        {
            // Only the two touch buttons report feedback; the remote-only and detector inputs do
            // not.
            if (i < 2)
                return true;
            return false;
        }

        protected override void ProcessStandardOptions(string[] sets, bool fixAudioZoneLoad = false)
        {
            // Passes false for fixAudioZoneLoad whatever the caller gave. The base reads the LED
            // byte at sets[5] and the link flag follows at sets[6], in the order GetOptionLine
            // writes them. bool.Parse reads the True/False text that bool.ToString writes.
            base.ProcessStandardOptions(sets, false);
            if (sets.Length > 6)
                DetectorLinkedWithOther = bool.Parse(sets[6]);
        }

        protected override string GetOptionLine()
        {
            return base.GetOptionLine() + ";" + mDetectorLinkedWithOther;
        }

        public override Image GetImage(ResourceManager RsmPic)
        {
            Image img = null;
            img = (Image) RsmPic.GetObject("TDS12025");
            return img;
        }

        public override object Clone()
        {
            AURUS_SENSE_Interface inp = (AURUS_SENSE_Interface)base.Clone();
            inp.MotionDetectorFeedbackOnIRLed = MotionDetectorFeedbackOnIRLed;
            // The backing field is copied directly, so no setter side effects or events run on the
            // clone. The address is then cloned into the clone's own button 8.
            inp.mDetectorLinkedWithOther = mDetectorLinkedWithOther;
            if (MotionDetectorAddress != null)
                inp.MotionDetectorAddress = (TTAdres)MotionDetectorAddress.Clone();
            return inp;
        }

        public override Interface CreateCopy(BusAdres address, DoipTable table)
        {
            AURUS_SENSE_Interface iface = (AURUS_SENSE_Interface)base.CreateCopy(address, table);
            // A copy is always marked as linked, so it does not define the detector. SetAddress
            // and PrepareForDelete on the copy therefore leave the original's detector entry
            // alone.
            iface.mDetectorLinkedWithOther = true;
            return iface;
        }

        public override void setOptions(int temp)
        {
            base.setOptions(temp);
            // A clear bit 0x80 turns the flag off, but a set bit does not turn it back on: 0x80
            // leaves a false flag false.
            if ((temp & 0x80) == 0)
                MotionDetectorFeedbackOnIRLed = false;
        }

        public override byte getOptions()
        {
            byte returnValue = base.getOptions();
            // Bit 0x80 (128) is added on top of the base options.
            if (MotionDetectorFeedbackOnIRLed)
                returnValue |= 128;            
            return returnValue;
        }

        internal override void SetAddress(BusAdres address, DoipTable table)
        {
            base.SetAddress(address, table);
            // Only the panel that defines the detector moves the table's detector entry, keyed by
            // the address's mNr, to its new bus address.
            if (DefineMotionDetector
                && MotionDetectorAddress != null
                && table.motionDetectors.ContainsKey(MotionDetectorAddress.mNr))
            {
                table.motionDetectors[MotionDetectorAddress.mNr].InterfaceAddress = address;
            }
        }

        public override void PrepareForDelete(DoipTable table)
        {
            base.PrepareForDelete(table);
            // Deleting the defining panel removes the table's detector entry. It also sets the
            // address of every other SENSE panel that points at the same detector to null, which
            // unlinks each of them too.
            if (DefineMotionDetector
                && MotionDetectorAddress != null
                && table.motionDetectors.ContainsKey(MotionDetectorAddress.mNr))
            {
                table.motionDetectors.Remove(MotionDetectorAddress.mNr);
                foreach (InputInterface iface in table.InputInterfaces.Values)
                {
                    if(iface is AURUS_SENSE_Interface && iface != this)
                        if(((AURUS_SENSE_Interface)iface).MotionDetectorAddress != null
                            && ((AURUS_SENSE_Interface)iface).MotionDetectorAddress.Equals(MotionDetectorAddress))
                            ((AURUS_SENSE_Interface)iface).MotionDetectorAddress = null;
                }
            }
        }

        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType)
        {
            // The motion-detector input offers only audio-sensor and IR switching. Every other
            // input, the touch inputs included, offers only CUSTOM1.
            if(inputNr == 8)
                return new List<ConfigurableInputFunctions>()
                {
                    ConfigurableInputFunctions.AUDIOSENS_ON,
                    ConfigurableInputFunctions.IR_ON
                };
            return new List<ConfigurableInputFunctions>() { ConfigurableInputFunctions.CUSTOM1 };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public override int GetTDS() {
            return 12025;
        }

        public override bool HasRotation()
        {
            return false;
        }
    }
}
