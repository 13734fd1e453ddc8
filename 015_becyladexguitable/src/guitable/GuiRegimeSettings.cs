namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// The settings of the regime (thermostat mode) choice on a GUI: the password that protects
    /// it, written to the GUI file as "regimespwd" (0: not protected).
    /// </summary>
    public class GuiRegimeSettings
    {
        private int mProtectionID;

        public GuiRegimeSettings(int protectionID)
        {
            mProtectionID = protectionID;
        }

        public int GetProtectionID()
        {
            return mProtectionID;
        }
    }
}
