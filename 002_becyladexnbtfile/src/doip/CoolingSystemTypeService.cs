using System.Collections.Generic;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The catalogue of cooling system types. Value is the number the project file and the
    /// central unit keep (a byte, counted from 0); the air conditioning type is the default, taken
    /// when a file holds a value the catalogue does not know. The types are made once, so a type
    /// can be compared by reference.
    /// </summary>
    public class CoolingSystemTypeService : ICoolingSystemTypeService
    {
        private const string RESOURCE_LOCATION = "be.cyladex.resources.Resources.ProsoftNames";

        private readonly List<CoolingSystemType> mCoolingSystemTypes = new List<CoolingSystemType>
        {
            new CoolingSystemType(1, 0, "Air conditioning", 1, true, RESOURCE_LOCATION, "COOLINGTYPE_AIRCO"),
            new CoolingSystemType(2, 1, "Floor cooling", 2, false, RESOURCE_LOCATION, "COOLINGTYPE_FLOOR"),
            new CoolingSystemType(3, 2, "Ceiling cooling", 3, false, RESOURCE_LOCATION, "COOLINGTYPE_CEILING"),
        };

        public IEnumerable<CoolingSystemType> GetCoolingSystemTypes()
        {
            return mCoolingSystemTypes.AsReadOnly();
        }
    }
}
