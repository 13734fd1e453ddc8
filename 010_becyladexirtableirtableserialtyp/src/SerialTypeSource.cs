/*
 * Describes an audio source device whose only count is its number of sources. The device type
 * "SRC", the setup counts string, the codes to delete and the code collections all follow from
 * mSourceCount, while the code lookup and most properties come from SerialTypeAV.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.irtable.irtable.serialtype
{
    /// <summary>
    /// An audio source device (tuner, player ...): mSourceCount sources, each with the PLAY, STOP,
    /// PRESET and EXTRA codes of SerialTypeAV.
    /// </summary>
    public class SerialTypeSource : SerialTypeAV
    {
        /// <summary>
        /// Number of sources. Codes whose mZoneSourceNr is above it are pruned, and it is the
        /// second field of the setup counts string.
        /// </summary>
        public byte mSourceCount;

        public SerialTypeSource(string name, CarrierType type)
            : base(name, type)
        {
        }

        /// <summary>
        /// Every argument except sourceCount goes to the base constructor unchanged.
        /// </summary>
        public SerialTypeSource(string name, string protocolAsString, byte serial, byte baud, byte resend, byte sourceCount,
            byte queryCount, byte receiveCodeCount, bool cyladex, byte recstart, byte recstop)
            : base(name, protocolAsString, serial, baud, resend, queryCount, receiveCodeCount, cyladex, recstart, recstop)
        {
            mSourceCount = sourceCount;
        }

        public SerialTypeSource(string name, string protocolAsString, string portNr, byte driver, byte option, byte sourceCount,
            byte queryCount, byte receiveCodeCount, bool cyladex, byte[] strRecstart, byte[] strRecstop)
            : base(name, protocolAsString, portNr, driver, option, queryCount, receiveCodeCount, cyladex, strRecstart, strRecstop)
        {
            mSourceCount = sourceCount;
        }

        /// <summary>
        /// Only the source count applies.
        /// </summary>
        public override void SetCounts(byte ampCount, byte sourceCount, byte otherCount)
        {
            // ampCount and otherCount are ignored, so a call such as SetCounts(2, 5, 1) only sets
            // mSourceCount to 5.
            mSourceCount = sourceCount;
        }

        public override SerialCode GetSourceCodeForAction(Actions prosoftaction, int sourceNr, bool zeroBased)
        {
            return GetCodeForSourceAction(prosoftaction, sourceNr, zeroBased);
        }

        public override List<CodeCollection> GetCodeCollectionList()
        {
            return GetSourceCodeCollectionList(mSourceCount);
        }

        protected override List<SerialCode> GetCodesToDelete()
        {
            // Keeps codes at or below the count. With mSourceCount 3, a code for source 4 is
            // removed and codes for sources 0 to 3 stay.
            return mSerialCodes.FindAll(code => code.mZoneSourceNr > mSourceCount);
        }

        protected override String GetDeviceType()
        {
            return "SRC";
        }

        /// <summary>
        /// zones;sources;others;control as the amplifier writes them: "0;n;;0" over IP, else
        /// "0;n;0;0".
        /// </summary>
        protected override string GetSetupStringCounts()
        {
            // With 4 sources, the IP carrier gives "0;4;;0" and any other carrier gives "0;4;0;0".
            if (CarrierType == CarrierType.IP)
                return "0;" + mSourceCount + ";;0";
            return "0;" + mSourceCount + ";0;0";
        }

        public override Object Clone()
        {
            // Builds the copy from the name and carrier type, lets AddPropertiesToClone copy the
            // base state, then copies the count that the base does not know.
            SerialTypeSource source = new SerialTypeSource(mName, CarrierType);
            AddPropertiesToClone(source);
            source.mSourceCount = mSourceCount;
            return source;
        }

        public override bool Equals(Object obj)
        {
            SerialTypeSource source = obj as SerialTypeSource;
            // Anything that is not a SerialTypeSource, or has another source count, is unequal
            // before the base comparison runs.
            if (source == null || source.mSourceCount != mSourceCount)
                return false;
            return base.Equals(obj);
        }
    }
}
