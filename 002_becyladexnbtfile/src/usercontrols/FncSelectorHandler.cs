namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// Handler of the function selector's events (Changed, TableChanged, New_Button_Clicked,
    /// Edit_Button_Clicked); sender is the selector that raised it.
    /// </summary>
    public delegate void FncSelectorHandler(FncSelector sender);
}
