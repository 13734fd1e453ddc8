namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// The screen numbers FormList is made with. F_INPUT_DEFINITION is the hidden list an input
    /// definition opened from the main window hosts: screen 205, which every switch of FormList
    /// leaves alone (no list kind, no title, no rows).
    /// </summary>
    public enum FormMode
    {
        F_INPUT_DEFINITION = 205
    }
}
