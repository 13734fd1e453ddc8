/*
 * The constructor resolves the requested name against the Documentation folder, and ShowDocument
 * picks one of three views from what it finds there. A folder gives a sorted list of its files, an
 * .rtf or .txt file goes to the read-only text box, and any other file gives a one-line list; when
 * nothing is found, only a message appears. ShowList and ShowText swap which of the list and the
 * text box is visible and whether Open is shown, so only one view appears at a time. Opening from
 * the list, by button or double click, hands the file to the shell.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Viewer of the documentation installed with the program (the Documentation folder beside
    /// the program). Kinds: 1 data sheets (a folder of documents), 2 technical handbook, 3 release
    /// notes, 4 release notes as PDF. Text documents (.txt, .rtf) are shown in the window; other
    /// documents (PDF) are listed and opened in the system's viewer. The window runs on its own
    /// thread, beside the main window.
    /// </summary>
    public partial class FormDocumentation : Form
    {
        private const int KIND_DATA_SHEETS = 1;
        private const int KIND_TECHNICAL_HANDBOOK = 2;
        private const int KIND_RELEASE_NOTES = 3;
        private const int KIND_RELEASE_NOTES_PDF = 4;

        private const string DOCUMENTATION_FOLDER = "Documentation";

        private readonly int mKind;
        private readonly string mDocument;

        public FormDocumentation(int kind, string document)
        {
            mKind = kind;
            // A null name becomes empty, so the path is the Documentation folder itself and every
            // file in it is listed.
            mDocument = document ?? "";
            InitializeComponent();
            Text = GetTitle(kind) + " - " + Application.ProductName;
            // This must follow InitializeComponent, because it fills the controls that
            // InitializeComponent creates.
            ShowDocument();
        }

        /// <summary>
        /// Folder the documents are installed in.
        /// </summary>
        public static string DocumentationPath
        {
            get { return Path.Combine(Application.StartupPath, DOCUMENTATION_FOLDER); }
        }

        private static string GetTitle(int kind)
        {
            // Kinds 3 and 4, and any other value, all get the release notes title.
            switch (kind)
            {
                case KIND_DATA_SHEETS:
                    return "Data sheets";
                case KIND_TECHNICAL_HANDBOOK:
                    return "Technical handbook";
                default:
                    return "Release notes";
            }
        }

        private void ShowDocument()
        {
            string path = Path.Combine(DocumentationPath, mDocument);
            lsbDocuments.Items.Clear();
            if (Directory.Exists(path))
            {
                // A folder of documents (the data sheets): every document in it, by name.
                string[] files = Directory.GetFiles(path);
                // All paths share the same folder, so this orders the list by file name, ignoring
                // case.
                Array.Sort(files, StringComparer.CurrentCultureIgnoreCase);
                foreach (string file in files)
                    lsbDocuments.Items.Add(new DocumentItem(file));
                ShowList(files.Length == 0 ? "There are no documents in " + path + "." : path);
            }
            else if (File.Exists(path))
            {
                // The extension is lowercased so that .RTF or .Txt also take the text view.
                string extension = Path.GetExtension(path).ToLowerInvariant();
                if (extension == ".rtf")
                {
                    rtbText.LoadFile(path, RichTextBoxStreamType.RichText);
                    ShowText(path);
                }
                else if (extension == ".txt")
                {
                    rtbText.Text = File.ReadAllText(path);
                    ShowText(path);
                }
                else
                {
                    lsbDocuments.Items.Add(new DocumentItem(path));
                    // Selecting the only entry lets Open act on it at once.
                    lsbDocuments.SelectedIndex = 0;
                    ShowList(path);
                }
            }
            else
            {
                // With nothing listed, ShowList leaves Open disabled.
                ShowList("The document \"" + mDocument + "\" is not installed (" + path + ").");
            }
        }

        private void ShowList(string info)
        {
            lblInfo.Text = info;
            rtbText.Visible = false;
            lsbDocuments.Visible = true;
            btnOpen.Visible = true;
            // Open is enabled by count, not by selection: in a folder list it can be pressed
            // before anything is chosen, and OpenSelected then does nothing.
            btnOpen.Enabled = lsbDocuments.Items.Count > 0;
        }

        private void ShowText(string info)
        {
            lblInfo.Text = info;
            lsbDocuments.Visible = false;
            btnOpen.Visible = false;
            rtbText.Visible = true;
        }

        private void OpenSelected()
        {
            DocumentItem item = lsbDocuments.SelectedItem as DocumentItem;
            if (item == null)
                return;
            try
            {
                // UseShellExecute makes the shell start the program registered for the file type
                // instead of running the file as an executable.
                Process.Start(new ProcessStartInfo(item.Path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // A failed start only shows a warning; the window stays open.
                MessageBox.Show(this, "The document could not be opened: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenSelected();
        }

        private void lsbDocuments_DoubleClick(object sender, EventArgs e)
        {
            OpenSelected();
        }

        private void lsbDocuments_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOpen.Enabled = lsbDocuments.SelectedItem != null;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Escape ends here too, because this button is the form's CancelButton.
            Close();
        }

        /// <summary>
        /// A document of the list, shown by its file name.
        /// </summary>
        private class DocumentItem
        {
            public DocumentItem(string path)
            {
                Path = path;
            }

            /// <summary>
            /// This is the full path, used to open the file; only the file name is displayed.
            /// </summary>
            public string Path { get; private set; }

            public override string ToString()
            {
                return System.IO.Path.GetFileName(Path);
            }
        }
    }
}
