using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;

namespace NBTTABLE
{
    /// <summary>
    /// Motor function of the older file model: the function sets that drive the motor up and
    /// down.
    /// </summary>
    [Serializable]
    public class MotorFnc : TTObject
    {
        public FncSet mUp;
        public FncSet mDown;

        public MotorFnc(FncSet up, FncSet down, string name)
            : base(name)
        {
            mUp = up;
            mDown = down;
        }

        /// <summary>
        /// The up/down motor function with number nr on central unit 1 (the only one of the old
        /// model).
        /// </summary>
        public TTMotorFnc ConvertToTTMotorFnc(short nr, DoipTable table)
        {
            TTMotorFnc motorFnc = new TTMotorFnc(Name, 1, nr);
            motorFnc.MotorFunctionType = MotorFunctionTypes.UP_DOWN;
            motorFnc.mFunctions[0] = GConvertor.ConvertFncSet(mUp, table);
            motorFnc.mFunctions[1] = GConvertor.ConvertFncSet(mDown, table);
            return motorFnc;
        }
    }
}
