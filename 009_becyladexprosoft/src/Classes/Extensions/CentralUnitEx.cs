using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft.Classes.Extensions
{
    public static class CentralUnitEx
    {
        /// <summary>
        /// The central unit as the cloud keeps it: its number in the project and its serial
        /// number (0 when the serial is not a number).
        /// </summary>
        public static CentralUnitInfo ToCentralUnitInfo(this CentralUnit centralUnit)
        {
            return new CentralUnitInfo
            {
                IdInProsoft = centralUnit.Nr,
                SerialNumber = centralUnit.GetSerialNumberAsInt()
            };
        }
    }
}
