using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// General condition (function 60): up to five function sets, each with a logic value. The
    /// sets in use are written in order and the option line "o;logic;logic;…" follows with one
    /// logic value per written set.
    /// </summary>
    public class TTCondition : TTDevice
    {
        private const byte CONDITION_FUNCTION = 60;
        private const int OUTPUT_COUNT = 5;

        private TTFncSet[] mOutputs = new TTFncSet[OUTPUT_COUNT];
        private int[] mLogic = new int[OUTPUT_COUNT];

        public TTCondition(string name, short nr)
            : base(name, new TTAdres(0, CONDITION_FUNCTION, nr))
        {
            for (int i = 0; i < OUTPUT_COUNT; i++)
                mOutputs[i] = new TTFncSet();
        }

        public TTFncSet GetOutput(int index)
        {
            return mOutputs[index];
        }

        public void SetOutput(int index, TTFncSet output)
        {
            mOutputs[index] = output;
        }

        public int GetLogic(int index)
        {
            return mLogic[index];
        }

        /// <summary>
        /// The fields of the option line, "o" first: field i + 1 is the logic value of set i.
        /// </summary>
        public void SetOptions(string[] options)
        {
            for (int i = 1; i < options.Length; i++)
                mLogic[i - 1] = int.Parse(options[i]);
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>(mOutputs);
        }

        public override object Clone()
        {
            TTCondition clone = new TTCondition(String.Copy(Name), Load);
            for (int i = 0; i < OUTPUT_COUNT; i++)
            {
                clone.mOutputs[i] = mOutputs[i].Clone();
                clone.mLogic[i] = mLogic[i];
            }
            return clone;
        }
    }
}
