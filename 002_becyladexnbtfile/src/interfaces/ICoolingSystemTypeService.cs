using System.Collections.Generic;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// Lists the cooling system types a temperature zone can have.
    /// </summary>
    public interface ICoolingSystemTypeService
    {
        IEnumerable<CoolingSystemType> GetCoolingSystemTypes();
    }
}
