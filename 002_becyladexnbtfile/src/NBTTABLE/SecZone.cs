using System;

namespace NBTTABLE
{
    /// <summary>
    /// A zone of the alarm system (Galaxy interface), known by its name; the table keeps the
    /// zones by their zone number.
    /// </summary>
    [Serializable]
    public class SecZone : TTObject
    {
        public SecZone(string name)
            : base(name)
        {
        }
    }
}
