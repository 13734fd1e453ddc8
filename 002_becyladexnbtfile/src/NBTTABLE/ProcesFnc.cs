using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Process function of the older file model: the function set checked, the one run, and the
    /// type of test.
    /// </summary>
    [Serializable]
    public class ProcesFnc : TTObject
    {
        public FncSet mChk;
        public FncSet mOutp;
        public int mTestType;

        public ProcesFnc(string name, FncSet check, FncSet output, int testType)
            : base(name)
        {
            mChk = check;
            mOutp = output;
            mTestType = testType;
        }

        /// <summary>
        /// The process function with number nr of the project model; the test type becomes its
        /// first setting.
        /// </summary>
        public TTProcesFnc ConvertToTTProcesFnc(DoipTable table, short nr)
        {
            TTProcesFnc procesFnc = new TTProcesFnc(Name, nr);
            procesFnc.mChk = GConvertor.ConvertFncSet(mChk, table);
            procesFnc.mOutp = GConvertor.ConvertFncSet(mOutp, table);
            procesFnc.SetSetting(0, mTestType);
            return procesFnc;
        }
    }
}
