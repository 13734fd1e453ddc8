/*
 * Reports horizontal coupling as available only for a non-null dimmer that is a TTDaliRGBDimmer;
 * null and every other TTRGBDimmerBase type give false.
 */
using System;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.Extensions
{
    public static class TTRGBDimmerBaseEx
    {
        public static Boolean IsHorizontalCouplingAvailable(this TTRGBDimmerBase rgbDimmer)
        {
            if (rgbDimmer == null)
                return false;
            if (rgbDimmer is TTDaliRGBDimmer)
                return  true;
            return false;
        }
    }
}
