using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.Classes
{
    /// <summary>
    /// The label tables and resource sets that controls without a FormList or FormMain at hand
    /// (the output rows, the screen-device header, the option panels) share: the same sets
    /// FormList opens (ListForm, NBTRes.ProSoftRes) and the program names (ProsoftNames, which
    /// holds the fan speed modes). Each is made on first use.
    /// </summary>
    public static class Resources
    {
        private static ShortNames mShortNames;
        private static ResourceManager mListFormRsm;
        private static ResourceManager mProSoftRsm;
        private static ResourceManager mNamesRsm;

        public static ShortNames ShortNames
        {
            get { return mShortNames ?? (mShortNames = new ShortNames()); }
        }

        public static ResourceManager ListFormRsm
        {
            get { return mListFormRsm ?? (mListFormRsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly)); }
        }

        public static ResourceManager ProSoftRsm
        {
            get { return mProSoftRsm ?? (mProSoftRsm = new ResourceManager("be.cyladex.resources.NBTRes.ProSoftRes", typeof(ProsoftNames).Assembly)); }
        }

        public static ResourceManager NamesRsm
        {
            get { return mNamesRsm ?? (mNamesRsm = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly)); }
        }
    }
}
