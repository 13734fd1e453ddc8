using System.Collections.Generic;
using be.cyladex.irtable.irtable;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Raised while a project (or imported settings) is read, when IR/serial types of its IR
    /// database differ from the types of the same brand and name in the library: the brands
    /// (name → brand holding only the differing types) for the user to settle, and the table
    /// being read (null on a settings import).
    /// </summary>
    public delegate void IRDB_Duplicates_Read_Handler(SortedList<string, SerialBrand> duplicates, DoipTable doipTable);
}
