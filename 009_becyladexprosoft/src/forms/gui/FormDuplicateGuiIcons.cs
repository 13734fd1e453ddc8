/*
 * Lists each clashing image by name with the choice made for it and previews the selected row's
 * own image beside the library image, which it finds through the caller's lookup. Choices live in
 * a dictionary keyed by image. Clicking a radio button writes the choice for every selected row
 * and refreshes that row's choice column. ShowSelection raises a flag while it sets the radio
 * buttons, so those programmatic changes are not taken as user choices. After the dialog closes
 * with OK, the caller reads each choice through GetResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guilibrary;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.forms.gui
{
    /// <summary>
    /// GUI images that have the name of an image of the GUI icon library but another content:
    /// read with a project (its items show them) or imported into the library. Each row shows
    /// both images; per image the user keeps the library image, takes the other image (a project
    /// keeps its own image, an import replaces the library image) or keeps both (the other image
    /// goes into the user library under a new name). The main form carries the choices out.
    /// </summary>
    public partial class FormDuplicateGuiIcons : Form
    {
        /// <summary>
        /// Stored per image in mResults and shown in the choice column through ChoiceText;
        /// ChoiceText shows any value other than the first two as keeping both.
        /// </summary>
        public const int KEEP_LIBRARY = 0;
        public const int KEEP_FILE = 1;
        public const int KEEP_BOTH = 2;

        private readonly Dictionary<DuplicateGuiImage, int> mResults = new Dictionary<DuplicateGuiImage, int>();
        private readonly Func<DuplicateGuiImage, string> mFindLibraryFile;
        private readonly ResourceManager mRsmGui;
        /// <summary>
        /// True only while ShowSelection sets the radio buttons; Choice_CheckedChanged ignores the
        /// events raised then.
        /// </summary>
        private bool mFilling;

        public FormDuplicateGuiIcons(DuplicateGuiImageList images, bool importing, Func<DuplicateGuiImage, string> findLibraryFile)
        {
            InitializeComponent();
            mFindLibraryFile = findLibraryFile;
            mRsmGui = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(ProsoftNames).Assembly);
            Text = Res("DUPLICATE_GUI_IMAGES");
            lblInfo.Text = Res(importing ? "DUPLICATE_GUI_IMAGES_IMPORT" : "DUPLICATE_GUI_IMAGES_PROJECT");
            colName.Text = Res("NAME");
            colChoice.Text = Res("CHOICE");
            lblFile.Text = Res(importing ? "IMPORTED_IMAGE" : "PROJECT_IMAGE");
            lblLibrary.Text = Res("LIBRARY_IMAGE");
            rdbKeepLibrary.Text = Res(importing ? "SKIP_IMPORT" : "KEEP_LIBRARY_IMAGE");
            rdbKeepFile.Text = Res(importing ? "REPLACE_LIBRARY_IMAGE" : "KEEP_PROJECT_IMAGE");
            rdbKeepBoth.Text = Res("KEEP_BOTH_IMAGES");
            btnOk.Text = Res("BTN_OK");
            btnCancel.Text = Res("BTN_CANCEL");
            foreach (DuplicateGuiImage image in images)
            {
                // Every image starts as keeping both, so pressing OK at once gives that choice for
                // all of them.
                mResults[image] = KEEP_BOTH;
                ListViewItem item = new ListViewItem(image.mName);
                item.SubItems.Add(ChoiceText(KEEP_BOTH));
                item.Tag = image;
                lsvImages.Items.Add(item);
            }
            // Selecting the first row fills the previews. The direct call below also covers an
            // empty list, where it clears both pictures and disables the choice group.
            if (lsvImages.Items.Count > 0)
                lsvImages.Items[0].Selected = true;
            ShowSelection();
        }

        private string Res(string key)
        {
            // A key missing from the resources shows as the key itself, e.g. "CHOICE" instead of
            // its translation.
            return mRsmGui.GetString(key) ?? key;
        }

        private string ChoiceText(int result)
        {
            switch (result)
            {
                case KEEP_LIBRARY: return rdbKeepLibrary.Text;
                case KEEP_FILE: return rdbKeepFile.Text;
                default: return rdbKeepBoth.Text;
            }
        }

        /// <summary>The choice for the image (KEEP_LIBRARY, KEEP_FILE or KEEP_BOTH).</summary>
        public int GetResult(DuplicateGuiImage image)
        {
            int result;
            // An image that was never listed counts as keeping both.
            return mResults.TryGetValue(image, out result) ? result : KEEP_BOTH;
        }

        private static Image LoadImage(string path)
        {
            try
            {
                // A null path, a missing file or unreadable image data all give null, which leaves
                // the picture box empty. Because the bytes are read into memory first, the Image
                // does not hold the file open.
                if (path != null && File.Exists(path))
                    return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (Exception)
            {
            }
            return null;
        }

        private void ShowSelection()
        {
            DuplicateGuiImage image = lsvImages.SelectedItems.Count == 0 ? null : (DuplicateGuiImage)lsvImages.SelectedItems[0].Tag;
            picFile.Image = image == null ? null : LoadImage(Path.Combine(image.mDir, image.mName));
            // Without a lookup callback the library picture stays empty.
            picLibrary.Image = image == null ? null : LoadImage(mFindLibraryFile == null ? null : mFindLibraryFile(image));
            mFilling = true;
            try
            {
                // With no selection, -1 matches none of the three choices, so every radio button
                // ends unchecked.
                int result = image == null ? -1 : GetResult(image);
                rdbKeepLibrary.Checked = result == KEEP_LIBRARY;
                rdbKeepFile.Checked = result == KEEP_FILE;
                rdbKeepBoth.Checked = result == KEEP_BOTH;
                grbChoice.Enabled = image != null;
            }
            finally
            {
                mFilling = false;
            }
        }

        private void lsvImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelection();
        }

        /// <summary>The choice goes to every selected image.</summary>
        private void Choice_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            // Only the newly checked button acts; the button being unchecked raises the same event
            // and is skipped.
            if (mFilling || !radio.Checked)
                return;
            int result = radio == rdbKeepLibrary ? KEEP_LIBRARY : (radio == rdbKeepFile ? KEEP_FILE : KEEP_BOTH);
            foreach (ListViewItem item in lsvImages.SelectedItems)
            {
                mResults[(DuplicateGuiImage)item.Tag] = result;
                // Column 1 is the choice column added with each row in the constructor.
                item.SubItems[1].Text = ChoiceText(result);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
