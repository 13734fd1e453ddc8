using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip.Definitions
{
    /// <summary>
    /// An interface kind (Id, an Interfaces value) whose type is chosen when it is created: the
    /// types it can be created as.
    /// </summary>
    public class TdsInterfaceDefinition
    {
        public int Id { get; set; }
        public List<TdsInterfaceTypeDefinition> PossibleTdsInterfaceTypes { get; set; }
    }
}
