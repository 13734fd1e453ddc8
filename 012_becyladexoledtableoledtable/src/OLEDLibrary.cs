/*
 * Loads the OLED images from disk into static tables and models a page of eight buttons. OLEDInit
 * fills mOledIcons from the built-in folders under the application path and from the shared user
 * folder under CommonApplicationData, and when that shared folder is missing it creates it, loads
 * the per-application User folder and moves its files there. readOLEDIcons and readOLEDArrows
 * parse file names of the form name-kind.ext. The arrow tables are filled only from the built-in
 * folder and are read by OLEDButton through getArrow and GetPairedArrows. OLEDPage owns eight
 * OLEDButton slots, reorders them when the layout turns between vertical and horizontal, and
 * checks which couplings fit its grid.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace be.cyladex.oledtable.oledtable
{
    //*************************************************************************
    //* It contains the used buttons for this project and his masterconfiguration
    //*************************************************************************
    public class OLEDLibrary
    {
        /// <summary>
        /// Shared by all instances and keyed by file name without the -on part, e.g. "light03";
        /// names must be unique across all loaded folders, since Add throws on a duplicate key.
        /// </summary>
        public static SortedList<string, OLEDIcon> mOledIcons = new SortedList<string,OLEDIcon>();
        /// <summary>
        /// Arrow tables for the vertical and horizontal layouts, keyed by full arrow name such as
        /// "UpDown-up".
        /// </summary>
        private static SortedList<string, OLEDArrow> mOledArrowsV = new SortedList<string, OLEDArrow>();
        private static SortedList<string, OLEDArrow> mOledArrowsH = new SortedList<string, OLEDArrow>();

        //*************************************************************************
        public void OLEDInit(object appPath)
        {
            mOledIcons.Clear();
            String iconFolder="";
            // FullName is used for the built-in folder and DirectoryName for the User folder
            // below.
            FileInfo currentAppPath = new FileInfo(appPath.ToString());
            
            
            if (Directory.Exists(currentAppPath.FullName + "\\OLED Icons"))
            {
                //Read icons from Cyladex resources (entwicklung)

                iconFolder = currentAppPath.FullName + "\\OLED Icons\\Cyladex";
                if (Directory.Exists(iconFolder))
                {
                    String[] directories = Directory.GetDirectories(iconFolder);

                    for (int i = 0; i < directories.Length; i++)
                    {
                        if (directories[i] != "Arrows")
                        {
                            SortedList<string, OLEDIcon> appIcons = readOLEDIcons(directories[i], true);
                            foreach (KeyValuePair<string, OLEDIcon> p in appIcons)
                                mOledIcons.Add(p.Key, p.Value);
                        }
                    }

                    readOLEDArrows(iconFolder + "\\Arrows");
                }
                else
                {
                    try
                    {
                        // When the built-in folder is missing, its category subfolders are created
                        // empty, failures are ignored, and no arrows are loaded on this run.
                        Directory.CreateDirectory(iconFolder);
                        Directory.CreateDirectory(iconFolder + "\\Lights");
                        Directory.CreateDirectory(iconFolder + "\\Devices");
                        Directory.CreateDirectory(iconFolder + "\\Moods");
                        Directory.CreateDirectory(iconFolder + "\\Motors");
                        Directory.CreateDirectory(iconFolder + "\\Sensors");
                        Directory.CreateDirectory(iconFolder + "\\Audio");
                    }
                    catch (Exception) { ; }
                }
            }
            // If the shared folder exists it is the only source of user icons, all read with
            // category 0.
            if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\OLED Icons"))
            {
                iconFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\OLED Icons";
                SortedList<string, OLEDIcon> appIcons = readOLEDIcons(iconFolder, false);
                foreach (KeyValuePair<string, OLEDIcon> p in appIcons)
                    mOledIcons.Add(p.Key, p.Value);
                return;
            }
            else
            {
                // Otherwise the shared folder is created and the User folder is loaded and then
                // moved file by file into it, skipping files that fail; the User folder is deleted
                // once empty.
                iconFolder = currentAppPath.DirectoryName + "\\OLED Icons\\User";
                String newIconFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\OLED Icons\\";

                try
                {
                    Directory.CreateDirectory(newIconFolder);
                    if (Directory.Exists(iconFolder))
                    {

                        SortedList<string, OLEDIcon> appIcons = readOLEDIcons(iconFolder, false);
                        foreach (KeyValuePair<string, OLEDIcon> p in appIcons)
                            mOledIcons.Add(p.Key, p.Value);

                        String[] files = Directory.GetFiles(iconFolder);
                        FileInfo fi = null;
                        try
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                try
                                {
                                    fi = new FileInfo(files[i]);
                                    File.Move(files[i], newIconFolder + fi.Name);
                                    ClsGlb.SetFilePermission(newIconFolder + fi.Name);
                                }
                                catch (Exception) { ; }
                            }
                            if (Directory.GetFiles(iconFolder).Length == 0)
                                Directory.Delete(iconFolder);
                        }catch(Exception){;}
                       
                    }
                }
                catch (Exception) { ; }
            }
        }

        //*************************************************************************
        public SortedList<string, OLEDIcon> readOLEDIcons(string folder, bool cyladex)
        {
            // A missing folder is created, so the result is then just empty.
            if(!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            SortedList<string, OLEDIcon> ret = new SortedList<string, OLEDIcon>();
            String[] files = Directory.GetFiles(folder);

            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    if (!files[i].EndsWith(".db"))
                    {
                        // Example: "...\Lights\light03-on.png" gives path "...\Lights\light03",
                        // type "-on" and extension ".png"; the extension always takes four
                        // characters from the last dot, and a name without '-' or '.' throws and
                        // is skipped by the catch.
                        String path = files[i].Substring(0, files[i].LastIndexOf('-'));
                        String type = files[i].Substring(files[i].LastIndexOf('-'), files[i].LastIndexOf('.') - files[i].LastIndexOf('-'));
                        String extension = files[i].Substring(files[i].LastIndexOf('.'), 4);

                        //Waarschijnlijk een corecte icoon
                        if (type.Equals("-on"))
                        {
                            Image onimg = null;
                            Image ofimg = null;

                            onimg = GetImageFromFile(path + "-on" + extension);  
                            
                            if (File.Exists(path + "-off" + extension))
                            {
                                ofimg = GetImageFromFile(path + "-off" + extension);
                               
                            }
                            // Only -on files create an icon; a matching -off file is optional.
                            if (onimg != null)
                            {
                                FileInfo fi = new FileInfo(path);
                                int icon = 0;
                                if (cyladex)
                                {
                                    // Only built-in icons get a category from their folder name;
                                    // other folders and all user icons stay at 0.
                                    switch (fi.Directory.Name)
                                    {
                                        case "Lights":
                                            icon = 2;
                                            break;
                                        case "Devices":
                                            icon = 1;
                                            break;
                                        case "Moods":
                                            icon = 7;
                                            break;
                                        case "Motors":
                                            icon = 6;
                                            break;
                                        case "Sensors":
                                            icon = 3;
                                            break;
                                        case "Audio":
                                            icon = 9;
                                            break;
                                        case "Miscellaneous":
                                            icon = 10;
                                            break;     
                                    }
                                }
                                OLEDIcon oledIcon = new OLEDIcon(fi.Name, onimg, ofimg, cyladex,icon);
                                ret.Add(fi.Name,oledIcon);
                            }
        
                        }


                    }
                }
                catch (Exception) { ; }
            }
            
            return ret;

        }

        //*************************************************************************
        public static List<OLEDArrow> GetPairedArrows(bool vertical)
        {
            if (vertical)
                return GetPairedArrows(mOledArrowsV);
            return GetPairedArrows(mOledArrowsH);
        }
        //*************************************************************************
        private static List<OLEDArrow> GetPairedArrows(SortedList<string, OLEDArrow> arrows)
        {
            // Each arrow whose name ends in -up, -open, -right, -cw or -minus and whose image is
            // narrower than 22 pixels is added and directly followed by its counterpart; any
            // failure, such as a missing counterpart, skips that arrow.
            List<OLEDArrow> pairedArrows = new List<OLEDArrow>();
            for (int i = 0; i < arrows.Count;i++ )
            {
                try
                {
                    OLEDArrow arrow = arrows.Values[i];
                    if ((arrow.mName.EndsWith("-up") || arrow.mName.EndsWith("-open") || arrow.mName.EndsWith("-right") || arrow.mName.EndsWith("-cw") || arrow.mName.EndsWith("-minus")) && arrow.mImage.Width < 22)
                    {
                        pairedArrows.Add(arrow);
                        pairedArrows.Add(arrows[arrow.mCounterPart]);
                    }
                }
                catch (Exception) { ; }
            }
            return pairedArrows;
        }

        //*************************************************************************
        private void readOLEDArrows(string baseFolder)
        {
            // Vertical and horizontal arrows come from separate subfolders into separate tables.
            readOLEDArrows(baseFolder + "\\Vertical", mOledArrowsV);
            readOLEDArrows(baseFolder + "\\Horizontal", mOledArrowsH);
        }

        //*************************************************************************
        private void readOLEDArrows(string folder,SortedList<string,OLEDArrow> arrowsList)
        {
            // A missing folder gives no arrows.
            if (!Directory.Exists(folder))
                return;
            String[] files = Directory.GetFiles(folder);

            for (int i = 0; i < files.Length;i++ )
            {
                try
                {
                    if (!files[i].EndsWith(".db"))
                    {
                        String path = files[i].Substring(0, files[i].LastIndexOf('-'));
                        String type = files[i].Substring(files[i].LastIndexOf('-'), files[i].LastIndexOf('.') - files[i].LastIndexOf('-'));
                        String extension = files[i].Substring(files[i].LastIndexOf('.'), 4);

                        //Waarschijnlijk is het hier een icon, passen als bitmap file
                        if (type.Equals("-left") || type.Equals("-down") || type.Equals("-close") || type.Equals("-cw") || type.Equals("-plus"))
                        {

                            String counterType = "";

                            switch (type)
                            {
                                case "-left":
                                    counterType = "-right";break;
                                case "-down":
                                    counterType = "-up"; break;
                                case "-close":
                                    counterType="-open"; break;
                                case "-cw":
                                    counterType= "-ccw"; break;
                                case "-plus":
                                    counterType = "-minus"; break;
                                    
                            }

                            if (File.Exists(files[i].Replace(type, counterType)))
                            {


                                Image imgLeft = GetImageFromFile(path + type + extension);
                                Image imgRight = GetImageFromFile(path + counterType + extension);

                                FileInfo fi = new FileInfo(path);
                                OLEDArrow arrLeft = new OLEDArrow(fi.Name + type,imgLeft,fi.Name + counterType);
                                OLEDArrow arrRight = new OLEDArrow(fi.Name + counterType,imgRight,fi.Name + type);
                                // A duplicate name makes Add throw, and the catch skips that file.
                                arrowsList.Add(arrLeft.mName,arrLeft);
                                arrowsList.Add(arrRight.mName,arrRight);
                            }
                        }
                    }
                }
                catch (Exception) { ; }
            }

        }


        //*************************************************************************
        // Gets the actual image from the specified file
        //*************************************************************************
         private Image GetImageFromFile(String path)
        {
            // The image is built from an in-memory copy of the bytes, so the file is not kept
            // open, which lets OLEDInit move it right after loading.
            Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            return img;

        }
        //*************************************************************************

        
        public static OLEDArrow getArrow(String name, bool defaultRotation)
        { 
            // defaultRotation true selects the vertical table; an unknown name throws from the
            // SortedList indexer, which OLEDButton.getArrows catches.
            if(defaultRotation)
                return getArrow(name,mOledArrowsV);
            return getArrow(name,mOledArrowsH);
        }

        //*************************************************************************
        private static OLEDArrow getArrow(String name, SortedList<string, OLEDArrow> arrows)
        { 
            return arrows[name];
        
        }
    }

    //*****************************************************************************
    //* Class OLEDPage
    //*****************************************************************************
    public class OLEDPage : ICloneable
    {
        public string mName;
        /// <summary>
        /// Changed only through setVertical, which also reorders the buttons.
        /// </summary>
        private bool mVertical = true;
        /// <summary>
        /// Slot order depends on the layout: two columns of four when vertical, four columns of two
        /// when horizontal, row by row.
        /// </summary>
        public OLEDButton[] mButtons = new OLEDButton[8];

        public int Key { get; set; }

        //*************************************************************************
        public OLEDPage()
        {
            for (int i = 0; i < 8; i++)
                mButtons[i] = new OLEDButton();

        }

        //*************************************************************************
        internal OLEDPage(int p)
            : this()
        {
            // Key is set here and copied by Clone.
            Key = p;
        }

        //*************************************************************************
        public bool getVertical()
        {
            return mVertical;
        }

        //*************************************************************************
        public void setVertical(bool vert)
        {
            if (vert == mVertical)
                return;

            // Transposes the grid: from vertical, old slot 2 (row 1, column 0) becomes new slot 1
            // (row 0, column 1); from horizontal, old slot 4 becomes new slot 1 the same way.
            OLEDButton[] newButtons = new OLEDButton[8];

            if (mVertical)
            {
                newButtons[0] = mButtons[0];
                newButtons[1] = mButtons[2];
                newButtons[2] = mButtons[4];
                newButtons[3] = mButtons[6];
                newButtons[4] = mButtons[1];
                newButtons[5] = mButtons[3];
                newButtons[6] = mButtons[5];
                newButtons[7] = mButtons[7];
            }
            else
            {
                newButtons[0] = mButtons[0];
                newButtons[1] = mButtons[4];
                newButtons[2] = mButtons[1];
                newButtons[3] = mButtons[5];
                newButtons[4] = mButtons[2];
                newButtons[5] = mButtons[6];
                newButtons[6] = mButtons[3];
                newButtons[7] = mButtons[7];
            }

            // Transposing swaps the directions, so right couplings become below and below become
            // right, while slave and none stay; every button's mVertical follows the page.
            for (int i = 0; i < 8; i++)
            {
                switch (newButtons[i].mCoupled)
                {
                    case OLEDButton.COUPLE_RIGHT:
                        newButtons[i].mCoupled = OLEDButton.COUPLE_BELOW;
                        break;
                    case OLEDButton.COUPLE_BELOW:
                        newButtons[i].mCoupled = OLEDButton.COUPLE_RIGHT;
                        break;
                }
                newButtons[i].mVertical = vert;
                
            }

            mVertical = vert;
            mButtons = newButtons;
        }

        //*************************************************************************
        public bool CanCoupleRight(int button,bool vertical)
        {
            // Uses the vertical argument, not the page's own flag. A right-coupled button may stay
            // so, while below-coupled and slave buttons may not; otherwise a right neighbour in
            // the same row must exist (no odd slot when vertical, not slot 3 or 7 when horizontal)
            // and be uncoupled.
            switch(mButtons[button].mCoupled)
            {
                case OLEDButton.COUPLE_BELOW:
                    return false;
                case OLEDButton.COUPLE_SLAVE:
                    return false;
                case OLEDButton.COUPLE_RIGHT:
                    return true;
                default:
                    if (vertical && button % 2 != 0)
                        return false;
                    else if (!vertical && (button == 3 || button == 7))
                        return false;
                    else if (mButtons[button + 1].mCoupled == OLEDButton.COUPLE_NONE)
                        return true;
                    else
                        return false;
            }
        }
        //*************************************************************************
        public bool CanCoupleBelow(int button, bool vertical)
        {
            // A free button needs an uncoupled button in the row below: vertical slots 0 to 5 look
            // two slots ahead and horizontal slots 0 to 3 four ahead, e.g. vertical slot 4 checks
            // slot 6.
            switch (mButtons[button].mCoupled)
            {
                case OLEDButton.COUPLE_BELOW:
                    return true;
                case OLEDButton.COUPLE_SLAVE:
                    return false;
                case OLEDButton.COUPLE_RIGHT:
                    return false;
                default:
                    if (vertical)
                    {
                        if (button > 5)
                            return false;
                        if (mButtons[button + 2].mCoupled == OLEDButton.COUPLE_NONE)
                            return true;
                    }
                    else
                    {
                        if (button > 3)
                            return false;
                        if (mButtons[button + 4].mCoupled == OLEDButton.COUPLE_NONE)
                            return true;

                    }
                    return false;
            }
        }

        //*************************************************************************
        public object Clone()
        {
            // mVertical is copied directly, not through setVertical, so the slots keep their
            // order; every button is cloned, so the two pages share no buttons.
            OLEDPage ret = new OLEDPage();
            ret.Key = this.Key;
            ret.mVertical = this.mVertical;
            if (this.mName != null)
                ret.mName = String.Copy(this.mName);
            for (int i = 0; i < 8;i++ )
                ret.mButtons[i] = (OLEDButton)this.mButtons[i].Clone();
            return ret;

        }
    }
}
