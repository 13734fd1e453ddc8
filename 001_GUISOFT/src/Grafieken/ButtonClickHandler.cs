namespace GUISOFT.Grafieken
{
    /// <summary>
    /// Raised by the span buttons of a graph with the 1-based index of the span clicked.
    /// </summary>
    public delegate void ButtonClickHandler(int index);
}
