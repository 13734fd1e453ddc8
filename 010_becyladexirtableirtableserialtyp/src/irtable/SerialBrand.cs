using System.Collections.Generic;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// A brand of the IR database and its device types, keyed by type name.
    /// </summary>
    public class SerialBrand
    {
        public string mName;
        public SortedList<string, SerialType> mTypes = new SortedList<string, SerialType>();

        public SerialBrand(string name)
        {
            mName = name;
        }
    }
}
