namespace be.cyladex.print.print
{
    /// <summary>
    /// One entry of a PrintElement, in the order it was added: texts (a text line, label/value
    /// data, or a row in columns), a blank gap, or a page break.
    /// </summary>
    public class PrintLine
    {
        /// <summary>
        /// The texts of the line; label/value data alternate label, value. Empty for a blank line
        /// and a page break.
        /// </summary>
        public string[] Texts { get; private set; }

        /// <summary>
        /// The column of each text for a row; null when the texts follow each other from Indent.
        /// </summary>
        public int[] Columns { get; private set; }

        public int Style { get; private set; }
        public int Indent { get; private set; }

        /// <summary>
        /// True when Texts holds label/value pairs.
        /// </summary>
        public bool IsData { get; private set; }

        /// <summary>
        /// Height of a blank line; 0 is the height of a text line.
        /// </summary>
        public int Height { get; private set; }

        public bool IsBlankLine { get; private set; }
        public bool IsPageBreak { get; private set; }

        public PrintLine(string[] texts, int[] columns, int style, int indent, bool isData)
        {
            Texts = texts;
            Columns = columns;
            Style = style;
            Indent = indent;
            IsData = isData;
        }

        private PrintLine()
        {
            Texts = new string[0];
        }

        public static PrintLine CreateBlankLine(int height)
        {
            return new PrintLine { IsBlankLine = true, Height = height };
        }

        public static PrintLine CreatePageBreak()
        {
            return new PrintLine { IsPageBreak = true };
        }
    }
}
