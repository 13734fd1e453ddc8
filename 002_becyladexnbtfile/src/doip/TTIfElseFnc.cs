using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// If-else function (function 4): when the condition set holds, the true set runs, otherwise
    /// the false set. Written with the tags 'i', 't' and 'e'; the branches only with a condition.
    /// </summary>
    public class TTIfElseFnc : TTDevice
    {
        private const byte IF_ELSE_FUNCTION = 4;

        public TTFncSet mCondition;
        public TTFncSet mContrue;
        public TTFncSet mConfalse;

        public TTIfElseFnc(string name, short nr)
            : base(name, new TTAdres(0, IF_ELSE_FUNCTION, nr))
        {
            mCondition = new TTFncSet();
            mContrue = new TTFncSet();
            mConfalse = new TTFncSet();
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { mCondition, mContrue, mConfalse };
        }

        public override object Clone()
        {
            TTIfElseFnc clone = new TTIfElseFnc(String.Copy(Name), Load);
            clone.mCondition = mCondition.Clone();
            clone.mContrue = mContrue.Clone();
            clone.mConfalse = mConfalse.Clone();
            return clone;
        }
    }
}
