using System;
using System.Resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.oledtable.oledtable
{
    //*****************************************************************************
    //* Class OLEDTable
    //*****************************************************************************
    /// <summary>
    /// The display side of an AURUS OLED panel: four pages of eight buttons. Button key
    /// = page index * 8 + slot, the numbering of the panel's function sets. Each page keeps the
    /// key it was made with (OLEDPage.Key), so a page moved to another index is still found by
    /// that key.
    /// </summary>
    public class OLEDTable : ICloneable
    {
        /// <summary>
        /// Pages the user edits.
        /// </summary>
        private const int PAGE_COUNT = 4;

        /// <summary>
        /// The panel's own pages that follow the user pages on transmit: they show the fixed
        /// functions of keys 32..47 (AURUS_OLED_Interface.getOledForTransmit).
        /// </summary>
        private const int TRANSMIT_PAGE_COUNT = 2;

        public OLEDPage[] mPages;
        private bool mVertical = true;

        //*************************************************************************
        public OLEDTable()
        {
            // Page 1 and 2 carry the names AURUS_OLED_Interface looks for when it refills the
            // sensor and audio pages after a rotation.
            ResourceManager res = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
            mPages = new OLEDPage[PAGE_COUNT];
            for (int i = 0; i < PAGE_COUNT; i++)
            {
                mPages[i] = new OLEDPage(i);
                switch (i)
                {
                    case 1:
                        mPages[i].mName = res.GetString("SensorPage");
                        break;
                    case 2:
                        mPages[i].mName = res.GetString("AudioPage");
                        break;
                    default:
                        mPages[i].mName = String.Format(res.GetString("Page"), i + 1);
                        break;
                }
            }
        }

        //*************************************************************************
        public bool getVertical()
        {
            return mVertical;
        }

        //*************************************************************************
        public void setVertical(bool vert)
        {
            // Each page turns its own buttons around; a page already in this orientation is left
            // as it is.
            mVertical = vert;
            for (int i = 0; i < mPages.Length; i++)
                mPages[i].setVertical(vert);
        }

        //*************************************************************************
        public OLEDButton getButton(int key)
        {
            return mPages[key / 8].mButtons[key % 8];
        }

        //*************************************************************************
        /// <summary>
        /// The button that button i of the page takes over (the right or lower half of the pair),
        /// or null when button i is not the first half of a pair.
        /// </summary>
        public OLEDButton getCoupledButton(int page, int i)
        {
            OLEDButton master = mPages[page].mButtons[i];
            if (master.mCoupled != OLEDButton.COUPLE_RIGHT && master.mCoupled != OLEDButton.COUPLE_BELOW)
                return null;
            return mPages[page].mButtons[master.getSlaveIndex(i)];
        }

        //*************************************************************************
        /// <summary>
        /// The current index of the page made with this key (a "select page" function stores the
        /// key). A key no page holds, such as the unset level 255, is given back unchanged.
        /// </summary>
        public byte GetPageIndexForKey(int key)
        {
            for (int i = 0; i < mPages.Length; i++)
            {
                if (mPages[i].Key == key)
                    return (byte)i;
            }
            return (byte)key;
        }

        //*************************************************************************
        /// <summary>
        /// Puts the coupling marks of every page right before the table is written: a pair whose
        /// second half falls off the page or off the row is undone, the second half of every pair
        /// is marked COUPLE_SLAVE, and a slave mark without a pair is cleared.
        /// </summary>
        public void CheckTable()
        {
            for (int p = 0; p < mPages.Length; p++)
            {
                OLEDPage page = mPages[p];
                bool[] slave = new bool[page.mButtons.Length];
                for (int i = 0; i < page.mButtons.Length; i++)
                {
                    OLEDButton btn = page.mButtons[i];
                    if (btn.mCoupled != OLEDButton.COUPLE_RIGHT && btn.mCoupled != OLEDButton.COUPLE_BELOW)
                        continue;
                    int s = btn.getSlaveIndex(i);
                    // Right takes the next button of the same row: 2 per row when vertical, 4
                    // when horizontal.
                    bool rowEnd = btn.mCoupled == OLEDButton.COUPLE_RIGHT && (page.getVertical() ? i % 2 == 1 : i % 4 == 3);
                    if (rowEnd || s >= page.mButtons.Length || slave[s] || slave[i])
                    {
                        btn.mCoupled = OLEDButton.COUPLE_NONE;
                        continue;
                    }
                    slave[s] = true;
                }
                for (int i = 0; i < page.mButtons.Length; i++)
                {
                    if (slave[i])
                        page.mButtons[i].mCoupled = OLEDButton.COUPLE_SLAVE;
                    else if (page.mButtons[i].mCoupled == OLEDButton.COUPLE_SLAVE)
                        page.mButtons[i].mCoupled = OLEDButton.COUPLE_NONE;
                }
            }
        }

        //*************************************************************************
        /// <summary>
        /// A copy to write to the panel: the user pages followed by the panel's own pages for keys
        /// 32..47, in the same orientation. The first of those buttons (key 32, which carries the same
        /// function in both orientations) shows the alarm icon. This table is not changed.
        /// </summary>
        public OLEDTable getTableForTransmit(string alarmIcon)
        {
            OLEDTable ret = (OLEDTable)this.Clone();
            OLEDPage[] pages = new OLEDPage[mPages.Length + TRANSMIT_PAGE_COUNT];
            for (int i = 0; i < ret.mPages.Length; i++)
                pages[i] = ret.mPages[i];
            for (int i = ret.mPages.Length; i < pages.Length; i++)
            {
                pages[i] = new OLEDPage(i);
                pages[i].mName = "";
                pages[i].setVertical(mVertical);
            }
            pages[mPages.Length].mButtons[0].setImage(alarmIcon);
            ret.mPages = pages;
            return ret;
        }

        //*************************************************************************
        public object Clone()
        {
            // Pages are cloned one by one, so the copy has its own pages and buttons.
            OLEDTable ret = new OLEDTable();
            ret.mVertical = this.mVertical;
            ret.mPages = new OLEDPage[mPages.Length];
            for (int i = 0; i < mPages.Length; i++)
                ret.mPages[i] = (OLEDPage)mPages[i].Clone();
            return ret;
        }
    }
}
