using System.Collections.Generic;

namespace be.cyladex.print.print
{
    /// <summary>
    /// Collects what one object prints, line by line, for the print form to lay out on the page.
    /// </summary>
    public class PrintElement : APrintElement
    {
        private readonly List<PrintLine> mLines = new List<PrintLine>();

        /// <summary>
        /// The entries in the order they were added.
        /// </summary>
        public IList<PrintLine> Lines
        {
            get { return mLines.AsReadOnly(); }
        }

        public override void AddData(string label, string value, int style, int indent)
        {
            mLines.Add(new PrintLine(new string[] { label, value }, null, style, indent, true));
        }

        public override void AddData(string label1, string value1, string label2, string value2, int style, int indent)
        {
            mLines.Add(new PrintLine(new string[] { label1, value1, label2, value2 }, null, style, indent, true));
        }

        public override void AddText(string text, int style, int indent)
        {
            mLines.Add(new PrintLine(new string[] { text }, null, style, indent, false));
        }

        public override void AddText(string[] texts, int[] columns, int style)
        {
            mLines.Add(new PrintLine(texts, columns, style, 0, false));
        }

        public override void AddBlankLine()
        {
            AddBlankLine(0);
        }

        public override void AddBlankLine(int height)
        {
            mLines.Add(PrintLine.CreateBlankLine(height));
        }

        public override void AddPageBreak()
        {
            mLines.Add(PrintLine.CreatePageBreak());
        }
    }
}
