/*
 * Builds the list of project parts when the form is created, then drives a single PrintDocument
 * for both preview and print. Each run starts in Document_BeginPrint, which collects every chosen
 * line into mLines and resets the counters. Document_PrintPage is then called once per page and
 * consumes mLines from mNextLine until the page is full or a page break is met, setting
 * HasMorePages while lines remain. Because the lines are collected again at the start of each run,
 * a change to the check boxes or the list takes effect on the next preview or print. The fonts and
 * the document are disposed only when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Prints the parts of the project chosen in the list: every object of a part that prints
    /// itself (IPrintable) writes its lines to a PrintElement, page by page, and the lines are
    /// laid out on the printer pages under a header with the project file. Positions (indents,
    /// columns, blank line heights) are in hundredths of an inch, the unit of the printer
    /// graphics. Styles: BOLD (1), ITALIC (2), both (3), 4 a title, 5 plain text.
    /// </summary>
    public partial class FormPrint : Form
    {
        /// <summary>
        /// X offsets from a data line's indent for its first to fourth texts. A fifth text has no
        /// column and is not drawn.
        /// </summary>
        private const float VALUE_COLUMN = 150f;
        private const float SECOND_PAIR_COLUMN = 350f;
        private const float SECOND_VALUE_COLUMN = 500f;

        /// <summary>
        /// Read for the project filename, which goes into the document name, the first title line
        /// and every page header.
        /// </summary>
        private readonly FormMain mFrmMain;
        private readonly DoipTable mTable;
        private readonly List<Section> mSections = new List<Section>();
        /// <summary>
        /// The same document serves every preview and every print, with its handlers attached once
        /// in the constructor.
        /// </summary>
        private readonly PrintDocument mDocument = new PrintDocument();
        private readonly Font mPlainFont = new Font("Arial", 9f);
        private readonly Font mBoldFont = new Font("Arial", 9f, FontStyle.Bold);
        private readonly Font mItalicFont = new Font("Arial", 9f, FontStyle.Italic);
        private readonly Font mBoldItalicFont = new Font("Arial", 9f, FontStyle.Bold | FontStyle.Italic);
        private readonly Font mTitleFont = new Font("Arial", 12f, FontStyle.Bold);
        private readonly Font mHeaderFont = new Font("Arial", 8f);

        /// <summary>
        /// State shared across the PrintPage calls of one run; mNextLine survives from page to page
        /// so each page resumes where the last one stopped.
        /// </summary>
        private List<PrintLine> mLines;
        private int mNextLine;
        private int mPageNumber;

        /// <summary>
        /// The parts and their objects are read from the workspace table once, here. Later changes
        /// to the table show only after the form is opened again.
        /// </summary>
        public FormPrint(FormMain frmMain)
        {
            mFrmMain = frmMain;
            mTable = WorkspaceContext.Current.DoipTableManager.DoipTable;
            // Must run before AddSection, which adds to clbSections.
            InitializeComponent();

            // Each dictionary key is kept and passed to Print as the object's number.
            AddSection("Central units", mTable.Centrales.Select(p => Pair(p.Key, p.Value)));
            AddSection("Input interfaces", mTable.InputInterfaces.Select(p => Pair(p.Key, p.Value)));
            AddSection("Sensors", mTable.Sensors.Select(p => Pair(p.Key, p.Value)));
            AddSection("Dimmer groups", mTable.dimmerGroups.Select(p => Pair(p.Key, p.Value)));
            AddSection("Colour temperature dimmers", mTable.tcDimmers.Select(p => Pair(p.Key, p.Value)));
            AddSection("RGB dimmers", mTable.rgbDimmers.Select(p => Pair(p.Key, p.Value)));
            AddSection("Motor functions", mTable.motorfncs.Select(p => Pair(p.Key, p.Value)));
            AddSection("Ventilation", mTable.ventfncs.Select(p => Pair(p.Key, p.Value)));
            AddSection("Fan coils", mTable.fanCoilFunctions.Select(p => Pair(p.Key, p.Value)));
            AddSection("Audio zones", mTable.audiozones.Select(p => Pair(p.Key, p.Value)));
            AddSection("Timed functions", mTable.timedfncs.Select(p => Pair(p.Key, p.Value)));
            AddSection("Transfer functions", mTable.transfncs.Select(p => Pair(p.Key, p.Value)));
            AddSection("Calculations", mTable.calculations.Select(p => Pair(p.Key, p.Value)));
            AddSection("Video door phones", mTable.videoDoorPhones.Select(p => Pair(p.Key, p.Value)));
            // Cards is a list and may be null; its position in the list becomes the number.
            AddSection("Cards", mTable.cards == null ? Enumerable.Empty<KeyValuePair<int, object>>() : mTable.cards.Select((c, i) => Pair(i, c)));

            mDocument.DocumentName = Application.ProductName + " - " + mFrmMain.mFilename;
            mDocument.BeginPrint += Document_BeginPrint;
            mDocument.PrintPage += Document_PrintPage;
        }

        /// <summary>
        /// Wraps every value as object, so all the tables can pass through the one AddSection
        /// signature.
        /// </summary>
        private static KeyValuePair<int, object> Pair(int key, object value)
        {
            return new KeyValuePair<int, object>(key, value);
        }

        /// <summary>
        /// A part of the project is offered only when it holds objects that print themselves.
        /// </summary>
        private void AddSection(string title, IEnumerable<KeyValuePair<int, object>> items)
        {
            // Objects that do not implement IPrintable are skipped, and the count in the title
            // counts only the kept ones. For example, 5 sensors of which 3 print give "Sensors
            // (3)", and 0 give no entry at all.
            List<KeyValuePair<int, IPrintable>> printables = items.Where(p => p.Value is IPrintable)
                .Select(p => new KeyValuePair<int, IPrintable>(p.Key, (IPrintable)p.Value)).ToList();
            if (printables.Count == 0)
                return;
            Section section = new Section(title + " (" + printables.Count + ")", printables);
            mSections.Add(section);
            // Every part starts checked.
            clbSections.Items.Add(section, true);
        }

        /// <summary>
        /// Collects the lines of every chosen part: a title per part, then each object page by
        /// page.
        /// </summary>
        private List<PrintLine> CollectLines()
        {
            PrintElement element = new PrintElement();
            element.AddText(Application.ProductName + " - " + mFrmMain.mFilename, 4, 0);
            if (!string.IsNullOrEmpty(mTable.GlbVar.nameKl))
                element.AddText(mTable.GlbVar.nameKl, 5, 0);
            element.AddBlankLine();
            bool first = true;
            // Parts come in list order, not in the order they were checked.
            foreach (Section section in clbSections.CheckedItems.Cast<Section>())
            {
                // A break goes only between parts, never before the first one.
                if (!first && chkPageBreak.Checked)
                    element.AddPageBreak();
                first = false;
                element.AddText(section.Title, 4, 0);
                element.AddBlankLine();
                foreach (KeyValuePair<int, IPrintable> item in section.Items)
                {
                    // An object is asked once for each of its pages, numbered from 1. If
                    // RequiredPages is 0 or below, it adds nothing.
                    for (int page = 1; page <= item.Value.RequiredPages; page++)
                        item.Value.Print(element, mTable, item.Key, chkExtended.Checked, page);
                }
                element.AddBlankLine();
            }
            // Returns a copy that PrintPage indexes by mNextLine.
            return element.Lines.ToList();
        }

        /// <summary>
        /// Runs at the start of every preview and every print.
        /// </summary>
        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            mLines = CollectLines();
            mNextLine = 0;
            mPageNumber = 0;
        }

        /// <summary>
        /// Style 4 is the larger title font. Style 5 and any unknown value fall back to the plain
        /// font.
        /// </summary>
        private Font GetFont(int style)
        {
            switch (style)
            {
                case APrintElement.BOLD:
                    return mBoldFont;
                case APrintElement.ITALIC:
                    return mItalicFont;
                case APrintElement.BOLD + APrintElement.ITALIC:
                    return mBoldItalicFont;
                case 4:
                    return mTitleFont;
                default:
                    return mPlainFont;
            }
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = e.MarginBounds;
            mPageNumber++;
            string header = Application.ProductName + " - " + mFrmMain.mFilename;
            // Drawn in the top margin, 10 units above the text area.
            g.DrawString(header, mHeaderFont, Brushes.Black, bounds.Left, bounds.Top - mHeaderFont.GetHeight(g) - 10);
            string pageText = "Page " + mPageNumber;
            SizeF pageSize = g.MeasureString(pageText, mHeaderFont);
            // Right-aligned in the bottom margin.
            g.DrawString(pageText, mHeaderFont, Brushes.Black, bounds.Right - pageSize.Width, bounds.Bottom + 10);

            float y = bounds.Top;
            bool printedOnPage = false;
            while (mNextLine < mLines.Count)
            {
                PrintLine line = mLines[mNextLine];
                // The break is consumed either way, but it ends the page only if something is
                // already on it. This keeps a break that lands at the top of a page, for example
                // right after an overflow, from producing an empty page.
                if (line.IsPageBreak)
                {
                    mNextLine++;
                    if (printedOnPage)
                        break;
                    continue;
                }
                Font font = GetFont(line.Style);
                // A blank line uses its own height when positive, otherwise one plain-font line.
                float height = line.IsBlankLine
                    ? (line.Height > 0 ? line.Height : mPlainFont.GetHeight(g))
                    : font.GetHeight(g);
                // A line that does not fit is kept for the next page. Example: with Bottom 1000, y
                // 990 and height 15, 1005 > 1000 ends the page. The printedOnPage test lets a line
                // taller than the page still go onto an empty page, so a run cannot repeat pages
                // forever.
                if (printedOnPage && y + height > bounds.Bottom)
                    break;
                if (!line.IsBlankLine)
                    DrawLine(g, line, font, bounds.Left, y, bounds.Width);
                y += height;
                printedOnPage = true;
                mNextLine++;
            }
            e.HasMorePages = mNextLine < mLines.Count;
        }

        /// <summary>
        /// Chooses one of three layouts. With explicit Columns, each text goes at left plus its
        /// column and Indent is ignored. A non-data line is drawn as one joined string. A data line
        /// uses the fixed columns. Null texts draw as empty, and texts beyond the available columns
        /// are dropped.
        /// </summary>
        private static void DrawLine(Graphics g, PrintLine line, Font font, float left, float y, float width)
        {
            string[] texts = line.Texts;
            if (line.Columns != null)
            {
                for (int i = 0; i < texts.Length && i < line.Columns.Length; i++)
                    g.DrawString(texts[i] ?? "", font, Brushes.Black, left + line.Columns[i], y);
                return;
            }
            float x = left + line.Indent;
            if (!line.IsData)
            {
                // The rectangle runs from the indent to the right margin and is one line high, so
                // text that wraps is cut off after its first line.
                g.DrawString(string.Join(" ", texts.Select(t => t ?? "")), font, Brushes.Black, new RectangleF(x, y, width - line.Indent, font.GetHeight(g)));
                return;
            }
            float[] columns = { 0f, VALUE_COLUMN, SECOND_PAIR_COLUMN, SECOND_VALUE_COLUMN };
            for (int i = 0; i < texts.Length && i < columns.Length; i++)
                g.DrawString(texts[i] ?? "", font, Brushes.Black, x + columns[i], y);
        }

        private void clbSections_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before CheckedItems changes, so the count is corrected by the new
            // state. Example: unchecking the last checked part gives 1 - 1 = 0, which disables
            // both buttons.
            int checkedCount = clbSections.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1);
            btnPrint.Enabled = checkedCount > 0;
            btnPreview.Enabled = checkedCount > 0;
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            // Each SetItemChecked raises ItemCheck, which keeps the buttons in step.
            for (int i = 0; i < clbSections.Items.Count; i++)
                clbSections.SetItemChecked(i, true);
        }

        private void btnNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbSections.Items.Count; i++)
                clbSections.SetItemChecked(i, false);
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                // Mono's preview leaves its own controller on the document and only puts one in
                // where another kind stands: each preview and print starts from a plain one.
                mDocument.PrintController = new StandardPrintController();
                preview.Document = mDocument;
                preview.Width = 900;
                preview.Height = 700;
                preview.ShowDialog(this);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                // The dialog writes the chosen printer settings into mDocument. Cancel leaves
                // without printing.
                dialog.Document = mDocument;
                dialog.UseEXDialog = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    mDocument.PrintController = new StandardPrintController();
                    mDocument.Print();
                }
                catch (Exception ex)
                {
                    // Any failure during the run is reported here, and the form stays open.
                    MessageBox.Show(this, "Printing failed: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void FormPrint_FormClosed(object sender, FormClosedEventArgs e)
        {
            // After this the document and fonts cannot be used, so no preview or print may follow.
            mDocument.Dispose();
            mPlainFont.Dispose();
            mBoldFont.Dispose();
            mItalicFont.Dispose();
            mBoldItalicFont.Dispose();
            mTitleFont.Dispose();
            mHeaderFont.Dispose();
        }

        /// <summary>
        /// A part of the project in the list: its title and the objects that print themselves.
        /// </summary>
        private class Section
        {
            /// <summary>
            /// ToString supplies the text that clbSections shows for the entry.
            /// </summary>
            public Section(string title, List<KeyValuePair<int, IPrintable>> items)
            {
                Title = title;
                Items = items;
            }

            public string Title { get; private set; }
            public List<KeyValuePair<int, IPrintable>> Items { get; private set; }

            public override string ToString()
            {
                return Title;
            }
        }
    }
}
