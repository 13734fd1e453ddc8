using System;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// A GUI licence of the project: licence code, PC code, activation code and the name of the
    /// device it is for. The GUI file lists them under LICENSES (lic, pc, act, licname); the
    /// runtime checks them.
    /// </summary>
    [Serializable]
    public class GuiLicense
    {
        public string mLicCode;
        public string mPcCode;
        public string mActCode;
        public string mDeviceName;

        public GuiLicense(string licCode, string pcCode, string actCode, string deviceName)
        {
            mLicCode = licCode;
            mPcCode = pcCode;
            mActCode = actCode;
            mDeviceName = deviceName;
        }
    }
}
