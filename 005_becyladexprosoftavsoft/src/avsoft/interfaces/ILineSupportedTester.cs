namespace be.cyladex.prosoft.avsoft.avsoft.interfaces
{
    /// <summary>
    /// A tester that sends text commands and can end every command it sends with a carriage
    /// return and/or a line feed (FrmRecord follows its CR/LF boxes with these).
    /// </summary>
    public interface ILineSupportedTester
    {
        bool AddCarriageReturn { get; set; }
        bool AddLineFeed { get; set; }
    }
}
