using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// If-else function of the older file model: the function set tested and the sets run when
    /// the test succeeds or fails.
    /// </summary>
    [Serializable]
    public class IfElseFnc : TTObject
    {
        public FncSet mCondition;
        public FncSet mContrue;
        public FncSet mConfalse;

        public IfElseFnc(string name, FncSet condition, FncSet conTrue, FncSet conFalse)
            : base(name)
        {
            mCondition = condition;
            mContrue = conTrue;
            mConfalse = conFalse;
        }

        /// <summary>
        /// The if-else function with number nr of the project model.
        /// </summary>
        public TTIfElseFnc ConvertToTTIfElseFnc(DoipTable table, short nr)
        {
            TTIfElseFnc ifElseFnc = new TTIfElseFnc(Name, nr);
            ifElseFnc.mCondition = GConvertor.ConvertFncSet(mCondition, table);
            ifElseFnc.mContrue = GConvertor.ConvertFncSet(mContrue, table);
            ifElseFnc.mConfalse = GConvertor.ConvertFncSet(mConfalse, table);
            return ifElseFnc;
        }
    }
}
