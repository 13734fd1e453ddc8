using System;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// Raised by a graph when it shows another range: the text for the range label, the first
    /// and last day shown, and which view it is (TTGraph.DAY, WEEK, MONTH or YEAR).
    /// </summary>
    public delegate void DateChangedHandler(String text, DateTime first, DateTime last, int opt);
}
