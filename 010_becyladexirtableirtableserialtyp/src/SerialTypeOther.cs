using System;
using System.Collections.Generic;
using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;

namespace be.cyladex.irtable.irtable.serialtype
{
    /// <summary>
    /// Another AV device (projector, screen ...): mOtherCount devices, each with the PLAY, STOP,
    /// PRESET and EXTRA codes of a source, of device type "OTH". A serial device on an output
    /// serves one other device, the first.
    /// </summary>
    public class SerialTypeOther : SerialTypeAV
    {
        public byte mOtherCount;

        public SerialTypeOther(string name, CarrierType type)
            : base(name, type)
        {
        }

        public SerialTypeOther(string name, string protocolAsString, byte serial, byte baud, byte resend, byte otherCount,
            byte queryCount, byte receiveCodeCount, bool cyladex, byte recstart, byte recstop)
            : base(name, protocolAsString, serial, baud, resend, queryCount, receiveCodeCount, cyladex, recstart, recstop)
        {
            mOtherCount = otherCount;
        }

        /// <summary>
        /// Only the other-device count applies.
        /// </summary>
        public override void SetCounts(byte ampCount, byte sourceCount, byte otherCount)
        {
            mOtherCount = otherCount;
        }

        /// <summary>
        /// The code of the first device for the action (the source actions), or null.
        /// </summary>
        public override SerialCode GetOtherCodeForAction(Actions prosoftaction)
        {
            return GetCodeForSourceAction(prosoftaction, 1, false);
        }

        public override List<CodeCollection> GetCodeCollectionList()
        {
            ResourceManager mrm = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(ProsoftNames).Assembly);
            List<CodeCollection> collections = new List<CodeCollection>();
            foreach (CodeCollection sourceCollection in GetSourceCodeCollectionList(mOtherCount))
            {
                CodeCollection collection = new CodeCollection(String.Format(mrm.GetString("Device_nr"), sourceCollection.Index), sourceCollection.Index);
                foreach (CodeDescription description in sourceCollection.CodeDescriptions)
                    collection.AddCodeDescription(description.Name, "OTH");
                collections.Add(collection);
            }
            return collections;
        }

        protected override List<SerialCode> GetCodesToDelete()
        {
            return mSerialCodes.FindAll(code => code.mZoneSourceNr > mOtherCount);
        }

        protected override String GetDeviceType()
        {
            return "OTH";
        }

        /// <summary>
        /// zones;sources;others;control: "0;0;n;0".
        /// </summary>
        protected override string GetSetupStringCounts()
        {
            return "0;0;" + mOtherCount + ";0";
        }

        public override Object Clone()
        {
            SerialTypeOther other = new SerialTypeOther(mName, CarrierType);
            AddPropertiesToClone(other);
            other.mOtherCount = mOtherCount;
            return other;
        }

        public override bool Equals(Object obj)
        {
            SerialTypeOther other = obj as SerialTypeOther;
            if (other == null || other.mOtherCount != mOtherCount)
                return false;
            return base.Equals(obj);
        }
    }
}
