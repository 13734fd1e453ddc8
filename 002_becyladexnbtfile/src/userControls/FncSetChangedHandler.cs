using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.userControls
{
    /// <summary>
    /// Handler of DualFncSelector's set changes: the short and the long set (the long one null
    /// when only the short set changed) and whether the user picked a new function or load.
    /// </summary>
    public delegate void FncSetChangedHandler(TTFncSet fsShort, TTFncSet fsLong, bool fsNew);
}
