using System.Collections.Generic;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// A named group of interface types for the interface picker; an inactive group holds the
    /// discontinued types.
    /// </summary>
    public class InterfaceGroup
    {
        public bool Active { get; private set; }
        public string Caption { get; private set; }
        public List<CmbObject> Data { get; private set; }

        public InterfaceGroup(bool active, string caption)
        {
            Active = active;
            Caption = caption;
            Data = new List<CmbObject>();
        }

        public void AddData(int interfaceKind, string text)
        {
            Data.Add(new CmbObject(interfaceKind, text));
        }
    }
}
