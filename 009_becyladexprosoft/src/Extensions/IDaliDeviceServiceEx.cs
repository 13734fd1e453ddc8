/*
 * Treats every DALI device as usable unless it reports itself as an RGB dimmer, in which case its
 * firmware version string must parse and reach 3.6.21.49.
 */
using System;
using be.cyladex.dalitable.prototcol.Discoverer;
using be.cyladex.dalitable.prototcol.Service;

namespace be.cyladex.prosoft.Extensions
{
    public static class IDaliDeviceServiceEx
    {
        public static Boolean IsCompatibleWithProsoft(this IDaliDeviceService daliService, String versionString)
        {
            if (daliService.DeviceInfo != null &&  daliService.DeviceInfo.DeviceType == DaliDeviceType.RgbDimmer)
            {
                Version parsedVersion;
                if (Version.TryParse(versionString.Replace("-SNAPSHOT", ""), out parsedVersion) == false)
                {
                    return false;
                }

                return (parsedVersion >= new Version("3.6.21.49"));
            }
            return true;
        }
        
    }
}
