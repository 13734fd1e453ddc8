namespace be.cyladex.prosoft.oled
{
    /// <summary>
    /// A tab page of a DraggableTabControl was dragged from oldIndex to newIndex; the pages
    /// between them moved up or down one place.
    /// </summary>
    public delegate void TabPageDragged(int oldIndex, int newIndex);
}
