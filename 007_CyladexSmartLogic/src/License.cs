/*
 * Holds a license code, a PC code and an activation code; the constructor takes them in the order
 * license, PC, activation.
 */
namespace Cyladex.SmartLogic
{
    public class License
    {
        public string mLicCode;
        public string mActCode;
        public string mPcCode;
        public License(string lic, string pc, string act)
        {
            mLicCode = lic;
            mPcCode = pc;
            mActCode = act;
        }
    }
}
