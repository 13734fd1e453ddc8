namespace be.cyladex.print.print
{
    /// <summary>
    /// What a printed object writes to: lines of text or label/value data with a style and an
    /// indent, rows of texts in columns, blank lines and page breaks. The style is a font style
    /// mask (BOLD, ITALIC and their sum) or one of the other numbered styles callers pass.
    /// </summary>
    public abstract class APrintElement
    {
        public const int BOLD = 1;
        public const int ITALIC = 2;

        /// <summary>
        /// A line "label value".
        /// </summary>
        public abstract void AddData(string label, string value, int style, int indent);

        /// <summary>
        /// A line with two label/value pairs, e.g. "Reader: Hall   Input: 2".
        /// </summary>
        public abstract void AddData(string label1, string value1, string label2, string value2, int style, int indent);

        public abstract void AddText(string text, int style, int indent);

        /// <summary>
        /// A row with texts[i] in column columns[i].
        /// </summary>
        public abstract void AddText(string[] texts, int[] columns, int style);

        /// <summary>
        /// An empty line of the height of a text line.
        /// </summary>
        public abstract void AddBlankLine();

        /// <summary>
        /// An empty gap of the given height.
        /// </summary>
        public abstract void AddBlankLine(int height);

        public abstract void AddPageBreak();
    }
}
