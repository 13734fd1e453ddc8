using be.cyladex.nbtfile.doip;

namespace be.cyladex.print.print
{
    /// <summary>
    /// An object of the project that prints itself: Print is called once per page, page 1 up to
    /// RequiredPages, and writes that page's lines to the element.
    /// </summary>
    public interface IPrintable
    {
        int RequiredPages { get; }

        void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page);
    }
}
