using System.Collections.Generic;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Raised while a project (or imported settings) is read, when OLED icons it brings have the
    /// name of a library icon with other content: the icons read (name → icon) for the user to
    /// settle, and the table being read (null on a settings import).
    /// </summary>
    public delegate void OLED_Duplicates_Read_Handler(SortedList<string, OLEDIcon> duplicates, DoipTable doipTable);
}
