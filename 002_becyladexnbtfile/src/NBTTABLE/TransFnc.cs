using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Transitional function of the older file model: a name and the function set it runs.
    /// </summary>
    [Serializable]
    public class TransFnc : TTObject
    {
        public FncSet mOutput;

        public TransFnc(string name, FncSet output)
            : base(name)
        {
            mOutput = output;
        }

        /// <summary>
        /// The transitional function with number nr of the project model.
        /// </summary>
        public TTTransFnc ConvertToTTTransFnc(DoipTable table, short nr)
        {
            return new TTTransFnc(Name, nr, GConvertor.ConvertFncSet(mOutput, table));
        }
    }
}
