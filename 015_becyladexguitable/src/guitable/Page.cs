using System;
using System.Collections.Generic;
using System.Drawing;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// A GUI page in the older project files (BinaryFormatter, "Prosoft.Page"): name, background
    /// colour and image, and its items.
    /// </summary>
    [Serializable]
    public class Page
    {
        public string mName = "";
        public Color mBackColor = Color.White;
        public Image mImage;
        /// <summary>The extension of the image's file (".gif", ".jpg", ...).</summary>
        public string mImageExt = "";
        public List<GuiItem> mItems = new List<GuiItem>();

        /// <summary>The page as a GuiPage with the given page number.</summary>
        internal GuiPage ConvertToGuiPage(int index)
        {
            GuiPage page = new GuiPage(index, mName);
            page.mBackColor = mBackColor;
            page.SetImage(mImage, mImageExt);
            if (mItems != null)
                foreach (GuiItem item in mItems)
                    page.mItems.Add(item.ConvertToGuiButton());
            return page;
        }
    }
}
