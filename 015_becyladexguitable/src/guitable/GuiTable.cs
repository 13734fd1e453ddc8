using System;
using System.Collections.Generic;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// A GUI in the older project files (BinaryFormatter, "Prosoft.GuiTable"): name, kind, export
    /// folder, central address, screen and pages. Loading such a project turns it into a
    /// DoipGuiTable.
    /// </summary>
    [Serializable]
    public class GuiTable
    {
        public string mName = "";
        /// <summary>The GUI kind (GuiType).</summary>
        public int mTDS;
        public string mPath = "";
        public string mIPAddress;
        public int mPortNr = 55956;
        public bool mFullscreen;
        public int mWidth = 800;
        public int mHeight = 600;
        public List<Page> mPages = new List<Page>();

        /// <summary>The GUI as a DoipGuiTable; page n of the list becomes page number n.</summary>
        public DoipGuiTable ConvertToDoipGuiTable()
        {
            DoipGuiTable table = new DoipGuiTable(mName, mTDS);
            table.mPath = mPath ?? "";
            table.mIPAddress = mIPAddress;
            table.mPortNr = mPortNr;
            table.mFullscreen = mFullscreen;
            table.mGuiDescription = new GuiDescription(mWidth, mHeight, 0);
            if (mPages != null)
                for (int i = 0; i < mPages.Count; i++)
                    table.mPages.Add(mPages[i].ConvertToGuiPage(i));
            return table;
        }
    }
}
