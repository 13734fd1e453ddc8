using System.Collections.Generic;

namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The codes of one zone, source or other device of a device type, in the order they are
    /// shown (one tab of the code editor). Index is the zone, source or device number.
    /// </summary>
    public class CodeCollection
    {
        public string Name { get; private set; }
        public byte Index { get; private set; }
        public List<CodeDescription> CodeDescriptions { get; private set; }

        public CodeCollection(string name, byte index)
        {
            Name = name;
            Index = index;
            CodeDescriptions = new List<CodeDescription>();
        }

        public void AddCodeDescription(string name, string deviceType)
        {
            CodeDescriptions.Add(new CodeDescription(name, deviceType));
        }
    }
}
