/*
 * Describes one page: its name, source, background colour and key, a video door phone flag, and
 * the Items and Cameras placed on it. HasItems reports whether the page holds at least one Item;
 * cameras are not counted.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Cyladex.SmartLogic
{
    public class TTPage
    {
        public string mName;
        public string mSrc;
        public Color mBackColor;
        public List<Item> mItems = new List<Item>();
        public List<Camera> mCams = new List<Camera>();
        public int mKey;
        public bool mIsVideoDoorPhonePage;

        public TTPage(string name, string src, Color c, int key)
        {
            mName = name;
            mSrc = src;
            mBackColor = c;
            mKey = key;
        }

        internal bool HasItems()
        {
            if (mItems.Count > 0)
                return true;
            return false;
        }
    }
}
