/*
 * Pairs the license byte from a port report with the Installation that received it, for passing
 * through the queue.
 */
namespace Cyladex.SmartLogic
{
    public class LicenseData
    {
        public byte mLic;
        public Installation mInstallation;
        public LicenseData(byte lic, Installation inst)
        {
            mLic = lic;
            mInstallation = inst;
        }
    }
}
