using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// One page of a GUI: a name, a background colour and image, and its items. The index is the
    /// page number the runtime and the go-to items use; on a generated page it is the room number.
    /// </summary>
    public class GuiPage
    {
        private int mIndex;
        private Image mImage;
        private string mImageExt = "";

        public string mName = "";
        public Color mBackColor = Color.White;
        /// <summary>Hidden pages of an iSGUI are left out of the files for the central unit.</summary>
        public bool mVisible = true;
        public List<GuiButton> mItems = new List<GuiButton>();

        public GuiPage(int index, string name)
        {
            mIndex = index;
            mName = name ?? "";
        }

        public int GetIndex()
        {
            return mIndex;
        }

        /// <summary>The background image; null when the page has none.</summary>
        public Image GetImage()
        {
            return mImage;
        }

        /// <summary>The extension of the background image's file (".gif", ".jpg", ".png", ".bmp"); "" without image.</summary>
        public string GetImageExt()
        {
            return mImageExt;
        }

        /// <summary>
        /// Takes the background image from the file; an empty path or a missing file leaves the
        /// page without image.
        /// </summary>
        public void SetImage(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                mImage = null;
                mImageExt = "";
                return;
            }
            mImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            mImageExt = Path.GetExtension(path);
        }

        /// <summary>Takes an image already loaded, with the extension its file gets.</summary>
        internal void SetImage(Image image, string ext)
        {
            mImage = image;
            mImageExt = image == null ? "" : (ext ?? "");
        }

        /// <summary>A copy of the page with copies of its items.</summary>
        internal GuiPage Copy()
        {
            GuiPage copy = new GuiPage(mIndex, mName);
            copy.mImage = mImage;
            copy.mImageExt = mImageExt;
            copy.mBackColor = mBackColor;
            copy.mVisible = mVisible;
            foreach (GuiButton button in mItems)
                copy.mItems.Add(button.Copy());
            return copy;
        }
    }
}
