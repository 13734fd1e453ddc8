/*
 * Holds a loaded GUI: its pages, installations, system alarms and screen settings. After the pages
 * are filled, BuildReferenceList indexes every page item into its installation by address, and
 * BuildIconReferenceList groups every item by icon. Both methods append on each call, so running
 * one twice lists items twice.
 */
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace Cyladex.SmartLogic
{
    public class GuiTable
    {
        public const int SKIN_CLASSIC = 1;
        public const int SKIN_SATINBLACK = 2;
        public const int SKIN_MULTIGUI_SATINBLACK = 3;

        public string mGuiName = "";
        public string mProsoftVersion = "";
        public string mRuntimeVersion = "Runtime V1.9";
        
        public bool mAlamrEditable = false;
        public bool mFullscreen = false;
        public bool mAudioFB = false;

        /// <summary>
        /// Set only by the constructor and read back by GetValue; CTXmlReader passes false.
        /// </summary>
        bool mVal;
        
        public long mTime;

        public List<TTPage> mPages;
        public SortedList<int, List<Item>>  mIconRefs;

        public SortedList<int, Alarm> mSystemAlarms = new SortedList<int, Alarm>();

        public int mSkin; // 1 = Classic, 2 = SatinBlack
        public int MaiorType;

        /// <summary>
        /// These defaults of 1024 by 768 are replaced by CTXmlReader with the Width and Height
        /// attributes, which themselves default to 1920 and 1080.
        /// </summary>
        public int mBreedte = 1024;
        public int mHoogte = 768;

        public List<Installation> mInstallations = new List<Installation>();

        public GuiTable(bool d)
        {
            mVal = d;
            mPages = new List<TTPage>();
            mIconRefs = new SortedList<int, List<Item>>();
        }
        public bool GetValue()
        {
            return mVal;
        }

        /// <summary>
        /// Builds a referene list, with deviceName and text, for each device group in the installation.
        /// </summary>
        public void BuildReferenceList()
        {
            foreach (TTPage ttp in mPages)
            {
                foreach (Item itm in ttp.mItems)
                {
                    Installation inst = itm.mInstallation;
                    // Connection items go only to mConnectionItems. Items without an installation
                    // are skipped in both branches.
                    if (itm is ConnectionItem)
                    {
                        if (inst != null)
                        {
                            inst.mConnectionItems.Add((ConnectionItem)itm);
                        }
                    }
                    else if (inst != null)
                    {
                        byte central = itm.mCentrale;
                        byte fnc = itm.mFnc;

                        TTAdres deviceref = new TTAdres(central, fnc, itm.mLd);

                        List<Item> itms;
                        // Items sharing the same centrale, fnc and mLd are collected into one
                        // list, in page order and then item order.
                        if (inst.mDeviceRefs.ContainsKey(deviceref))
                        {
                            itms = inst.mDeviceRefs[deviceref];
                            itms.Add(itm);
                        }
                        else
                        {
                            itms = new List<Item>();
                            itms.Add(itm);
                            inst.mDeviceRefs.Add(deviceref, itms);
                        }

                        // Fnc 2 or 13 also registers a Dimmer named after the first item seen at
                        // that address. For example, an item with mFnc 13 lands in both
                        // mDeviceRefs and mDimmers.
                        if (fnc == 2 || fnc == 13)
                        {
                            if (!inst.mDimmers.ContainsKey(new TTAdres(central, fnc, itm.mLd)))
                                inst.mDimmers.Add(new TTAdres(central, fnc, itm.mLd), new Dimmer(itm.mName));
                        }
                        // Fnc 217 likewise registers one RGBFunctie per address, named after the
                        // first item found there.
                        if (fnc == 217)
                        {
                            if (!inst.mRGBRefs.ContainsKey(new TTAdres(central, 217, itm.mLd)))
                            {
                                TTAdres adress = new TTAdres(central, (byte)217, itm.mLd);
                                inst.mRGBRefs.Add(adress, new RGBFunctie(itm.mName));
                            }
                        }
                    }
                }
            }
        
        }

        /// <summary>
        /// Groups every item of every page under its mIcon value, whatever that value is, keeping
        /// page order and then item order within each list.
        /// </summary>
        public void BuildIconReferenceList()
        {
            for (int i = 0; i < mPages.Count; i++)
            {

                
                for (int j = 0; j < mPages[i].mItems.Count; j++)
                {
                    List<Item> items;
                    int key = mPages[i].mItems[j].mIcon;
                    if (mIconRefs.ContainsKey(key))
                    {
                        items = mIconRefs[key];
                        items.Add(mPages[i].mItems[j]);
                    }
                    else
                    {
                        items = new List<Item>();
                        items.Add(mPages[i].mItems[j]);
                        mIconRefs.Add(key, items);
                    }
                }
            }
        }

        /// <summary>
        /// Stops at the first page that reports items. With no pages it returns false.
        /// </summary>
        public bool HasItems()
        {
            foreach (TTPage pg in mPages)
            {
                if (pg.HasItems())
                    return true;
            }
            return false;
        }
    }
}
