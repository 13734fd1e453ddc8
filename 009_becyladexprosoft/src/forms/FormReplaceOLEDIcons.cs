using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Asks what to do with the OLED panel icons a project file brings along that differ from the
    /// icons of the same name on this PC, all at once: keep the icons of this PC (KEEP_LIBRARY, also
    /// when the dialog is closed), use the icons of the file (KEEP_FILE) or keep both (KEEP_BOTH;
    /// FormMain gives the file's icons new names). The icons are shown side by side, on and off.
    /// </summary>
    public partial class FormReplaceOLEDIcons : Form
    {
        public const int KEEP_LIBRARY = 0;
        public const int KEEP_FILE = 1;
        public const int KEEP_BOTH = 2;

        /// <summary>
        /// The choice: KEEP_LIBRARY, KEEP_FILE or KEEP_BOTH.
        /// </summary>
        public int mResult = KEEP_LIBRARY;

        public FormReplaceOLEDIcons(SortedList<string, OLEDIcon> duplicates)
        {
            InitializeComponent();
            foreach (KeyValuePair<string, OLEDIcon> entry in duplicates)
            {
                OLEDIcon library;
                OLEDLibrary.mOledIcons.TryGetValue(entry.Key, out library);
                dgvIcons.Rows.Add(entry.Key, entry.Value.mOnImage, entry.Value.mOffImage,
                    library != null ? library.mOnImage : null, library != null ? library.mOffImage : null);
            }
        }

        private void btnKeepLibrary_Click(object sender, EventArgs e)
        {
            Choose(KEEP_LIBRARY);
        }

        private void btnKeepFile_Click(object sender, EventArgs e)
        {
            Choose(KEEP_FILE);
        }

        private void btnKeepBoth_Click(object sender, EventArgs e)
        {
            Choose(KEEP_BOTH);
        }

        private void Choose(int result)
        {
            mResult = result;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
