using System;
using System.Windows.Forms;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.prosoft.avsoft
{
    /// <summary>
    /// Asks what to do with a device type that a project file brings along while the IR database
    /// of this PC has another version under the same brand and name: keep the version of this PC
    /// (getKeepFile false), use the version of the file (getKeepFile true, getKeepCopy false) or
    /// keep both (both true; FormMain then renames one of them). Closing the dialog keeps the
    /// version of this PC.
    /// </summary>
    public partial class FormDuplicateSerialType : Form
    {
        private bool mKeepFile;
        private bool mKeepCopy;

        public FormDuplicateSerialType(SerialType fileType, SerialType libraryType, string brand)
        {
            InitializeComponent();
            lblQuestion.Text = "The IR database of this PC already holds type \"" + libraryType.mName + "\" of brand \"" + brand
                + "\", but the file holds another version of it. Which version do you want to keep?";
            txbFileType.Initialize(fileType, true, true, true);
            txbLibraryType.Initialize(libraryType, true, true, true);
            rdbKeepBoth.Checked = true;
        }

        /// <summary>
        /// The version of the file goes into the IR database.
        /// </summary>
        public bool getKeepFile()
        {
            return mKeepFile;
        }

        /// <summary>
        /// The version of this PC stays too, next to the version of the file.
        /// </summary>
        public bool getKeepCopy()
        {
            return mKeepCopy;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mKeepFile = rdbKeepFile.Checked || rdbKeepBoth.Checked;
            mKeepCopy = rdbKeepBoth.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
