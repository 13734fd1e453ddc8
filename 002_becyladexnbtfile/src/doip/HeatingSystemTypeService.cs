using System.Collections.Generic;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The catalogue of heating system types. Value is the number the project file and the
    /// central unit keep (a byte, counted from 0); the radiator type is the default, taken when a
    /// file holds a value the catalogue does not know. The types are made once, so a type can be
    /// compared by reference.
    /// </summary>
    public class HeatingSystemTypeService : IHeatingSystemTypeService
    {
        private const string RESOURCE_LOCATION = "be.cyladex.resources.Resources.ProsoftNames";

        private readonly List<HeatingSystemType> mHeatingSystemTypes = new List<HeatingSystemType>
        {
            new HeatingSystemType(1, 0, "Radiators", 1, true, RESOURCE_LOCATION, "HEATINGTYPE_RADIATORS"),
            new HeatingSystemType(2, 1, "Floor heating", 2, false, RESOURCE_LOCATION, "HEATINGTYPE_FLOOR"),
            new HeatingSystemType(3, 2, "Air heating", 3, false, RESOURCE_LOCATION, "HEATINGTYPE_AIR"),
        };

        public IEnumerable<HeatingSystemType> GetHeatingSystemTypes()
        {
            return mHeatingSystemTypes.AsReadOnly();
        }
    }
}
