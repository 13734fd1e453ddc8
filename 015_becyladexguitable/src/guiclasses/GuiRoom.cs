namespace be.cyladex.guitable.guiclasses
{
    /// <summary>
    /// A room as the GUI editor of the main form lists it (FormMain.guirooms, keyed by room
    /// number).
    /// </summary>
    public class GuiRoom
    {
    }
}
