using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// RGB dimmer of the older file model: the function sets of its red, green and blue dimmer.
    /// </summary>
    [Serializable]
    public class RGBDimmer : TTObject
    {
        public FncSet mRood;
        public FncSet mGroen;
        public FncSet mBlauw;

        public RGBDimmer(string name, FncSet red, FncSet green, FncSet blue)
            : base(name)
        {
            mRood = red;
            mGroen = green;
            mBlauw = blue;
        }

        /// <summary>
        /// The RGB dimmer with number nr on central unit 1 (the only one of the old model).
        /// </summary>
        public TTRGBDimmer ConvertToTTRGB(DoipTable table, int nr)
        {
            TTRGBDimmer dimmer = new TTRGBDimmer(Name, (short)nr, 1);
            dimmer.Rood = GConvertor.ConvertFncSet(mRood, table);
            dimmer.Groen = GConvertor.ConvertFncSet(mGroen, table);
            dimmer.Blauw = GConvertor.ConvertFncSet(mBlauw, table);
            return dimmer;
        }
    }
}
