using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Output interface of the older file model: name, kind and bus address, an option value and
    /// eight outputs, with the first relay, dimmer and motor number of the interface.
    /// </summary>
    [Serializable]
    public class OInterface : TTObject
    {
        public const int OUTPUTS = 8;

        // Groups of ProsoftClass.GetListGroup: relay and dimmer interfaces.
        private const int GROUP_RELAYS = 11;
        private const int GROUP_DIMMERS = 13;

        public int mKind;
        public int mOption;
        public BusAdres mAdres;
        public Output[] mOutputs;
        public int mRelStart;
        public int mDimStart;
        public int mMotStart;

        public OInterface(string name, int kind, int option, Output[] outputs)
            : base(name)
        {
            mKind = kind;
            mOption = option;
            mOutputs = outputs;
        }

        public int GetKind()
        {
            return mKind;
        }

        /// <summary>
        /// The output interface of the project model of the same kind at the same address with
        /// the same first numbers. On a relay or dimmer interface every output becomes a relay or
        /// dimmer with the output's name, numbered from the first relay or dimmer number by its
        /// place; it has no room, icon or power yet.
        /// </summary>
        public OutputInterface ConvertToOutputInterface()
        {
            OutputInterface outputInterface = new OutputInterface(Name, mKind, mAdres, mRelStart, mDimStart, mMotStart, 0);
            List<int> groups = ProsoftClass.GetListGroup(mKind);
            byte centrale = (byte)mAdres.CentralUnit;
            for (int i = 0; i < OUTPUTS && i < mOutputs.Length; i++)
            {
                Output output = mOutputs[i];
                if (output == null)
                    continue;
                if (groups.Contains(GROUP_DIMMERS))
                    outputInterface.mDimmers[i] = new TTDimmer(output.mName, 0, 0, centrale, (short)(mDimStart + i), 0, true, 0);
                else if (groups.Contains(GROUP_RELAYS))
                    outputInterface.mRelays[i] = new TTRelay(output.mName, 0, 0, centrale, (short)(mRelStart + i), 0);
            }
            return outputInterface;
        }
    }
}
