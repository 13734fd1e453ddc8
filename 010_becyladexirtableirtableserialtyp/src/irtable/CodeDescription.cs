namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// One code a CodeCollection offers: the code name and the device type ("AMP", "SRC" or
    /// "OTH") it belongs to.
    /// </summary>
    public class CodeDescription
    {
        public string Name { get; private set; }
        public string DeviceType { get; private set; }

        public CodeDescription(string name, string deviceType)
        {
            Name = name;
            DeviceType = deviceType;
        }
    }
}
