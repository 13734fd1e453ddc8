/*
 * Holds the per-button data of an OLED page and chooses its default image, text and arrows.
 * OLEDArrow pairs an arrow image with the name of its opposite arrow. OLEDButton stores only
 * names, and turns them into images through the static tables of OLEDLibrary, so those tables must
 * be filled by OLEDInit before getImage, getArrows or FillDefaults can find anything. FillDefaults
 * picks the short or the long function set, takes a text from GetDefaultName and an image from
 * GetDefaultImageName, and calls SetDefaultArrows only when the image changed. OLEDIcon holds an
 * on/off image pair with a category number, compares icons pixel by pixel and writes itself out as
 * PNG files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using System.Resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.oledtable.oledtable
{
    /// <summary>
    /// An arrow image keyed by its file-derived name; OLEDLibrary always builds both arrows of a
    /// pair together, each naming the other in mCounterPart.
    /// </summary>
    public class OLEDArrow
    {
        public string mName;
        public string mCounterPart;
        public Image mImage;

        public OLEDArrow(string name, Image img, string counterpart)
        {
            mName = name;
            mCounterPart = counterpart;
            mImage = img;
        }


    };

    /// <summary>
    /// One of the eight button slots of an OLEDPage; every image and arrow is held as a name and
    /// looked up in OLEDLibrary when needed.
    /// </summary>
    public class OLEDButton : ICloneable
    {
        /// <summary>
        /// Coupling states stored in mCoupled: a button coupled right or below has a slave index
        /// from getSlaveIndex, while COUPLE_NONE and COUPLE_SLAVE give 0 there, and a slave gets no
        /// text in FillDefaults.
        /// </summary>
        public const int COUPLE_NONE = 0;
        public const int COUPLE_RIGHT = 1;
        public const int COUPLE_BELOW = 2;
        public const int COUPLE_SLAVE = 3;

        /// <summary>
        /// Key into OLEDLibrary.mOledIcons; null or an empty string means no image.
        /// </summary>
        public string mImageName;
        public List<string> mText;
        /// <summary>
        /// Key into the vertical or horizontal arrow table of OLEDLibrary, chosen by mVertical when
        /// resolved.
        /// </summary>
        public string mArrowName;
        public int mCoupled;
        /// <summary>
        /// Selects the arrow table and the neighbour offsets in getSlaveIndex and SetDefaultArrows;
        /// OLEDPage.setVertical keeps it equal to the page layout.
        /// </summary>
        public bool mVertical;

        public byte mParam1;
        public byte mParam2;

        /// <summary>
        /// A new button is uncoupled, vertical, with an empty text list and no image or arrow name.
        /// </summary>
        public OLEDButton()
        {
            mCoupled = 0;
            mText = new List<string>();
            mVertical = true;
            mParam1 = 0;
            mParam2 = 0;
        }

        //*************************************************************************
        public Image getImage()
        {
            if (mImageName == null || mImageName == "")
                return null;
            // A name that is no longer in the icon table throws from the SortedList indexer and is
            // turned into null, so callers simply see no image.
            try
            {
                return OLEDLibrary.mOledIcons[mImageName].mOnImage;
            }
            catch (Exception)
            {
                return null;
            }
            
        }
        //*************************************************************************
        public void setImage(string name)
        {
            mImageName = name;
        }

        //*************************************************************************
        public Image[] getArrows()
        {
            if (mArrowName == null || mArrowName == "")
                return null;
            try
            {
                // Returns {own arrow, counterpart arrow} from the table of the current
                // orientation; a missing arrow or missing counterpart throws inside the try and
                // gives null.
                OLEDArrow arrow = OLEDLibrary.getArrow(mArrowName, mVertical);
                return new Image[2] { arrow.mImage, OLEDLibrary.getArrow(arrow.mCounterPart, mVertical).mImage };
            }
            catch (Exception)
            {
                return null;
            }
            
        }
        //*************************************************************************
        public object Clone()
        {
            OLEDButton newObj = new OLEDButton();
            
            newObj.mVertical = this.mVertical;
            newObj.mCoupled = this.mCoupled;
            
            
            if (this.mImageName != null)
                newObj.mImageName = String.Copy(this.mImageName);
            if (this.mArrowName != null)
                newObj.mArrowName = String.Copy(this.mArrowName);
            // The copy's list is empty from the constructor, so each line is copied in the same
            // order.
            if (this.mText != null && this.mText.Count > 0)
            {
                foreach (String text in this.mText)
                    newObj.mText.Add(String.Copy(text));
               
            }
            return newObj;
        }
        //*************************************************************************
        public void FillDefaults(TTFncSet kort, TTFncSet lang, string nameShort, string nameLong, int iconShort, int iconLong,bool fromkort,IOledDevice device)
        {

            // The short set kort wins when its function code is nonzero and nameShort is not
            // empty, but only on a call with fromkort true; otherwise the long set lang is used if
            // it has a function code and a name; with neither, the button is cleared.
            TTFncSet fs = null;
            string txt = null;
            int icon = 0;
            

            // Example: kort.mFnc 6, nameShort "Blind" and fromkort false return at once and leave
            // the button untouched.
            if ((kort.mFnc != 0) && (nameShort != ""))
            {
               
                    if (!fromkort)
                        return;
                    fs = kort;
                    txt = GetDefaultName(fs,nameShort);
                    icon = iconShort;
              }
            else if ((lang.mFnc != 0) && (nameLong != ""))
            {
                
                fs = lang;
                txt = GetDefaultName(fs, nameLong);
                // GetDefaultName returns null for codes whose short text should not be used; on
                // the long path the device name itself is then taken, while on the short path txt
                // may stay null and no text line is added below.
                if (txt == null)
                    txt = nameLong;
                icon = iconLong;

            }
            else
            {
                // No usable function: image, arrow and text are all cleared and no arrow default
                // is computed.
                mImageName = "";
                mArrowName = "";
                if (mText != null)
                    mText.Clear();
                return;
            }
            // The image is replaced only when its stored icon category differs from the requested
            // one or its name is not in the table, so an image already in the right category is
            // kept; iconChanged then gates the arrow defaults.
            bool iconChanged = false;
            if (mImageName != null && mImageName != "")
            {
                try
                {
                    if (OLEDLibrary.mOledIcons[mImageName].mIcon != icon)
                    {
                        mImageName = GetDefaultImageName(icon, fs);
                        iconChanged = true;
                    }
                }
                catch (Exception)
                {
                    // A name missing from the icon table counts as a change.
                    mImageName = GetDefaultImageName(icon, fs);
                    iconChanged = true;
                }
            }
            else
            {
                mImageName = GetDefaultImageName(icon, fs);
                iconChanged = true;
            }

            
            // Text is rewritten only on the short path or when the short set has no function, and
            // a slave button ends with an empty list; the text is cut to 8 characters, so
            // "Livingroom" becomes "Livingro".
            if (fromkort || kort.mFnc == 0)
            {
                this.mText.Clear();
                if (this.mCoupled != COUPLE_SLAVE && txt != null)
                {
                    if (txt.Length > 8)
                        this.mText.Add(txt.Substring(0, 8));
                    else
                        this.mText.Add(txt);
                }
            }
            
            
            // Arrows follow the image: when the image was kept, mArrowName is left as it was.
            if (iconChanged)
                SetDefaultArrows(kort, lang,device);

            
        }

        /// <summary>
        /// Find the set default arrows
        /// </summary>
        /// <param name="kort"></param>
        /// <param name="lang"></param>
        /// <param name="device"></param>
        private void SetDefaultArrows( TTFncSet kort, TTFncSet lang, IOledDevice device)
        {
            
            // An uncoupled button never has an arrow; a coupled one uses the short set if it has a
            // function code, else the long one, else a newly created TTFncSet.
            if (mCoupled == COUPLE_NONE)
                mArrowName = "";
            else
            {
                TTFncSet fs = new TTFncSet();
                
                if (kort.mFnc != 0)
                    fs = kort;
                else if (lang.mFnc != 0)
                    fs = lang;

                // When the inner code matches no case, mArrowName keeps its old value; the
                // branches that set mImageName to null leave the button showing only its arrow
                // pair.
                switch (fs.mFnc)
                {

                    # region Step Message
                    case 6: //step
                        // With a device the arrow name comes from the device for this action;
                        // without one only actions 7 and 9 (up) and 8 and 10 (down) are mapped.
                        if (device != null)
                            mArrowName = device.GetArrow((Actions)(fs.Act));
                        else
                        {
                            switch ( fs.Act)
                            {
                                case 7:
                                case 9: //open
                                    mArrowName = "UpDown-up";
                                    break;
                                case 8:
                                case 10: //close
                                    mArrowName = "UpDown-down";
                                    break;


                            }

                        }
                        return;
                    #endregion
                    # region Digital Message
                    // Function codes 2 and 220 share one mapping: action 19 gives the down arrow
                    // and action 18 the up arrow.
                    case 2:
                    case 220:
                        switch (fs.Act)
                        {
                            case 19:
                                mArrowName = "UpDown-down";
                                break;
                            case 18:
                                mArrowName = "UpDown-up";
                                break;
                            default:
                                // When the short set's action is neither 18 nor 19, the long set's
                                // action is tried, so the direction can come from the long set.
                                if (fs == kort)
                                {
                                    switch (lang.Act)
                                    {
                                        case 19:
                                            mArrowName = "UpDown-down";
                                            break;
                                        case 18:
                                            mArrowName = "UpDown-up";
                                            break;
                                    }
                                }
                                break;

                        }
                        return;


                    # endregion
                    # region Dimmer Message
                    case 8: //dimmer

                        // This case reads the action of lang, not of fs, even when the short set
                        // was chosen.
                        switch ((Actions)(lang.Act))
                        {
                            case Actions.up:
                                mArrowName = "UpDown-up";

                                break;
                            case Actions.down:
                                mArrowName = "UpDown-down";
                                break;
                        }

                        break;
                    #endregion
                    # region Motor Message

                    case 19: //motor
                        switch ((Actions)(fs.Act))
                        {
                            case Actions.open:
                                mArrowName = "UpDown-up";
                                break;
                            case Actions.close:
                                mArrowName = "UpDown-down";
                                break;
                        }
                        break;
                    #endregion

                    # region LoadGroup


                    // In the vertical layout a button coupled right gets LeftRight-left and any
                    // other coupled button LeftRight-right; in the horizontal layout a button
                    // coupled below gets UpDown-up and any other UpDown-down. The image is dropped
                    // so only the arrows show.
                    case 14: //Regime

                        mImageName = null;
                        if (mVertical)
                        {
                            if (mCoupled == COUPLE_RIGHT)
                                mArrowName = "LeftRight-left";
                            else
                                mArrowName = "LeftRight-right";
                        }
                        else
                        {
                            if (mCoupled == COUPLE_BELOW)
                                mArrowName = "UpDown-up";
                            else
                                mArrowName = "UpDown-down";
                        }

                        break;
                    # endregion
                    # region Conditioning Message
                    case 20: //conditioning

                        // Actions 22, 21 and 51 drop the image; 51 also clears the arrow, and
                        // other actions leave both as they were.
                        switch (fs.Act)
                        {
                            case 22: //Temp -
                                mImageName = null;
                                mArrowName = "UpDown-down";
                                break;
                            case 21: //Temp +
                                mImageName = null;
                                mArrowName = "UpDown-up";
                                break;
                            case 51: //OFF
                                mImageName = null;
                                mArrowName = "";
                                break;

                        }
                        break;
                    #endregion
                    # region Audio Message
                    case 31: //audio
                        // Volume and track actions drop the image and show the matching arrow pair
                        // instead.
                        switch (fs.Act)
                        {
                            case 33:
                                mImageName = null;
                                mArrowName = "Volume-down";
                                break;
                            case 32:
                                mImageName = null;
                                mArrowName = "Volume-up";
                                break;
                            case 88:
                                mImageName = null;
                                mArrowName = "Track-up";
                                break;
                            case 89:
                                mImageName = null;
                                mArrowName = "Track-down";
                                break;
                        }
                        break;
                    #endregion
                    #region Channel Message
                    case 30: //channel
                        // This function switches on the load code, not the action, with the same
                        // layout rule as function 14 for the first two groups.
                        switch (fs.Load)
                        {
                            case 16:
                            case 17:
                            case 53:
                            case 54:
                                if (mVertical)
                                {
                                    if (mCoupled == COUPLE_RIGHT)
                                        mArrowName = "LeftRight-left";
                                    else
                                        mArrowName = "LeftRight-right";

                                }
                                else
                                {
                                    if (mCoupled == COUPLE_BELOW)
                                        mArrowName = "UpDown-up";
                                    else
                                        mArrowName = "UpDown-down";
                                }
                                break;
                            case 12:
                            case 13:
                            case 30:
                            case 50:
                            case 52:
                            case 64:
                                // Same arrow choice as the group above, but here the image is also
                                // dropped.
                                mImageName = null;
                                if (mVertical)
                                {
                                    if (mCoupled == COUPLE_RIGHT)
                                        mArrowName = "LeftRight-left";
                                    else
                                        mArrowName = "LeftRight-right";
                                }
                                else
                                {
                                    if (mCoupled == COUPLE_BELOW)
                                        mArrowName = "UpDown-up";
                                    else
                                        mArrowName = "UpDown-down";
                                }
                                break;
                            case 33:
                                mImageName = null;
                                mArrowName = "Volume-down";

                                break;
                            case 32:
                                mImageName = null;
                                

                                mArrowName = "Volume-up";

                                break;
                            case 88:
                                mImageName = null;
                                
                                mArrowName = "Track-up";

                                break;
                            case 89:
                                mImageName = null;


                                mArrowName = "Track-down";

                                break;
                            case 31:
                            case 55:
                                mArrowName = "UpDown-up";
                                break;
                            case 22:
                                mArrowName = "UpDown-down";
                                break;
                            case 21:
                                mArrowName = "UpDown-up";
                                break;

                        }
                        break;
                    #endregion
                    default:
                        mArrowName = "";
                        break;
                }
            }
        }

        //*************************************************************************
        private string GetDefaultImageName(int icon, TTFncSet fs)
        {
            // Icon categories 1, 2, 3, 6, 7 and 9 match the numbers readOLEDIcons gives the
            // Devices, Lights, Sensors, Motors, Moods and Audio folders, each with a fixed image;
            // any other icon falls back on the function set. A null result means no image, which
            // happens for coupled buttons of functions 31, 20 and 30.
            switch (icon)
            {
                case 9:
                    return "audio01";
                case 1:
                    return "socket01";
                case 2:
                    return "light03";
                case 7:
                    return "mood01";
                case 3:
                    return "Temp01";
                case 6:
                    return "blind01";
                default:
                    switch (fs.mFnc)
                    {
                        case 19: //Motor
                            return "Fan_03";
                        case 6: //step
                            return "blind01";
                        case 8:
                        case 9:
                        case 10://dim
                            return "mood01";
                        case 31: //audio

                            switch (fs.Act)
                            {
                                case 16:
                                case 17:
                                    return "RoomSelection";
                                
                                case 89:
                                    return "prevTrack01";
                                case 88:
                                    return "nextTrack01";
                                case 33:
                                    // When coupled, the volume keys get no image, so the pair
                                    // shows only the volume arrows set by SetDefaultArrows.
                                    if (mCoupled != COUPLE_NONE)
                                        return null;
                                    return "volDown01";
                                case 32:
                                    if (mCoupled != COUPLE_NONE)
                                        return null;
                                    return "volUp01";
                                default:
                                    if (mCoupled != OLEDButton.COUPLE_NONE)
                                        return null; //don't uses default image name
                                    return "audio01";
                            }
                        case 20: //conditioning
                            switch (fs.Act)
                            {
                                case 23:
                                case 26:
                                case 90:
                                    return "sun01";
                                case 24:
                                    return "Freeze01";
                                case 95:
                                case 107:
                                    return "heatSP1";
                                case 25:
                                    return "Night01";
                                case 91:
                                case 93:
                                    return "Standby01";
                                case 105:
                                case 108:
                                    return "Fan01";
                                case 96:
                                    return "coolSP1";
                                case 53:
                                case 54:
                                    return "RoomSelection";
                                default:
                                    if (mCoupled != OLEDButton.COUPLE_NONE)
                                        return null; //don't uses default image name
                                    return "Temp01";
                            }
                        case 30: //Channel
                            switch (fs.Load)
                            {
                                case 16:
                                case 17:
                                case 53:
                                case 54:
                                    return "RoomSelection";
                            }
                            // Loads other than 16, 17, 53 and 54 fall through to here: coupled
                            // buttons get no image and uncoupled ones reach onOff01.
                            if (mCoupled != OLEDButton.COUPLE_NONE)
                                return null; //don't uses default image name
                            break;
                    }

                    // Fallback for unlisted functions, including category 10, and for uncoupled
                    // channel buttons.
                    return "onOff01";
            }
        }

        //*************************************************************************
        private string GetDefaultName(TTFncSet fs, string devName)
        {
            // Texts come from the InputDefForm resources in the assembly that holds ProsoftNames,
            // so GetString follows the current UI culture.
            ResourceManager res = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
            
            // Returns a resource text for the listed function/load codes, null where the caller
            // should use the long name, and devName for everything else.
            switch (fs.mFnc)
            {
                # region Channel
                case 30: //channel

                    switch (fs.Load)
                    {
                        case 16:
                        case 17:
                        case 53:
                        case 54:
                            // The "Zone" text is used only on an uncoupled button; when coupled,
                            // null makes FillDefaults fall back to the long name, or to no text on
                            // the short path.
                            if (mCoupled == COUPLE_NONE)
                                return res.GetString("Zone");
                            return null; //don't use short name, use default long one

                        case 32:
                        case 33:
                            return res.GetString("AudVolume");


                        case 89:
                            if (mCoupled == COUPLE_NONE)
                                return res.GetString("PrevTrack");
                            return null; //don't use short name, use default long one

                        case 88:
                            if (mCoupled == COUPLE_NONE)
                                return res.GetString("NextTrack");
                            return null; //don't use short name, use default long one


                        case 12:
                        case 13:
                        case 21:
                        case 22:
                            return null; //don't use short name, use default long one

                        case 30:
                        case 52:
                            return res.GetString("Mode");



                        case 50:
                        case 64:
                            return res.GetString("Preset");


                        case 31:
                        case 55:
                            return res.GetString("Speed");


                    }
                    break; 
                #endregion
                # region Audio
                case 31: //audio

                    // For this function the load code decides, as in the channel case; loads 32
                    // and 33 share the volume text whatever the coupling.
                    switch (fs.Load)
                    {
                        case 16:
                        case 17:
                            return res.GetString("Zone");

                        case 32:
                        case 33:
                            return res.GetString("AudVolume");


                        case 89:
                            if (mCoupled == COUPLE_NONE)
                                return res.GetString("PrevTrack");
                            return null; //don't use short name, use default long one

                        case 88:
                            if (mCoupled == COUPLE_NONE)
                                return res.GetString("NextTrack");
                            return null; //don't use short name, use default long one

                        case 12:
                        case 13:
                            return null; //don't use short name, use default long one

                    }
                    break;
                #endregion
                # region Conditioning
                case 20:
                    
                    switch (fs.Load)
                    {
                        case 53:
                        case 54:
                            return res.GetString("Zone");


                        case 21:
                        case 22:
                            return null; //don't use short name, use default long one

                        case 30:
                        case 52:
                            return res.GetString("Mode");



                        case 50:
                        case 64:
                            return res.GetString("Preset");


                        case 31:
                        case 55:
                            return res.GetString("Speed");


                    }
                    break;
                #endregion
                # region Loadgroup

                case 14: //Regime
                    // Function 14 always gets the Regime text, coupled or not.
                    return res.GetString("Regime");

                #endregion
            }
            // Unmatched codes inside a listed function also end here and keep the device name.
            return devName;
        }

        //*************************************************************************
        public byte getSlaveIndex(int nr)
        {
            // Slot of this button's slave when nr is this button's slot: the next slot for a right
            // coupling, two slots on for a below coupling in the two-column vertical grid and four
            // in the four-column horizontal grid; e.g. slot 1 coupled below in the vertical layout
            // gives 3. 0 stands for no slave.
            switch (mCoupled)
            {
                case COUPLE_NONE:
                case COUPLE_SLAVE:
                    return 0;
                case COUPLE_RIGHT:
                    return (byte)(nr + 1);
                case COUPLE_BELOW:
                    if (mVertical)
                        return (byte)(nr + 2);
                    return (byte)(nr+4);
                default:
                    return 0;
            }

        }

        //*************************************************************************
        public void SetCoupledLayout(TTFncSet cfs, TTFncSet cfl, string devname, int icon,IOledDevice device)
        {
            // Without a master button only the arrows are recomputed.
            SetCoupledLayout(cfs, cfl, devname, icon, null,device);
            
        }

        //*************************************************************************
        public void SetCoupledLayout(TTFncSet cfs, TTFncSet lfs, string devname, int icon, OLEDButton masterButton, IOledDevice device)
        {
            // The image and text of masterButton move to this button as copies, and the master's
            // text list and image name are reset, so only one button of the pair carries them.
            if (masterButton != null)
            {
                if (masterButton.mImageName != null)
                    mImageName = String.Copy(masterButton.mImageName);

                mText = new List<String>();
                if (masterButton.mText != null && masterButton.mText.Count > 0)
                    mText = new List<String>();
                // masterButton.mText must not be null here, because its Count is read without a
                // check.
                for (int i = 0; i < masterButton.mText.Count; i++)
                    mText.Add(String.Copy(masterButton.mText[i]));

                masterButton.mText = new List<String>();
                masterButton.mImageName = null;
                
            }

            // Arrows are recomputed in both cases, from the given short and long sets.
            SetDefaultArrows(cfs,lfs,device);
        }
    }

    //*****************************************************************************
    //* Class OLEDIcon
    //*****************************************************************************
    public class OLEDIcon
    {
        /// <summary>
        /// Kinds of image compared with mIcon: IMAGES are the user icons (category 0), which go
        /// with the project; ARROWS is numbered after the highest built-in category (10).
        /// </summary>
        public enum Dictionaries { IMAGES = 0, ARROWS = 11 }

        /// <summary>
        /// Table key and base of the saved file names.
        /// </summary>
        public string mName;
        public Image mOnImage;
        public Image mOffImage;
        /// <summary>
        /// True for icons read from the built-in Cyladex folders, false for user icons.
        /// </summary>
        public bool mCyladex;
        /// <summary>
        /// Category number taken from the built-in folder name; user icons keep 0.
        /// </summary>
        public int mIcon = 0;

        public OLEDIcon(string name, Image onimg, Image ofimg, bool cyladex, int icon)
        {
            mName = name;
            mOnImage = onimg;
            mOffImage = ofimg;
            mCyladex = cyladex;
            mIcon = icon;
        }


        public override bool Equals(object obj)
        {
            // Two icons are equal when source, category and on-image match; names and off-images
            // are not compared.
            if (obj.GetType() != typeof(OLEDIcon))
                return false;
            OLEDIcon icon = (OLEDIcon)obj;
            if (icon.mCyladex != mCyladex)
                return false;
            if (icon.mIcon != mIcon)
                return false;
            // Both on-images are copied into Bitmaps so their pixels can be read with GetPixel.
            if (!ImagesAreEqual(new Bitmap(mOnImage), new Bitmap(icon.mOnImage)))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Check if 2 images are equal
        /// </summary>
        private bool ImagesAreEqual(Bitmap img1, Bitmap img2)
        {
            if (img1 == null && img2 == null)
                return true;
            if (img1 == null || img2 == null)
                return false;

            if (img1.Width != img2.Width)
                return false;
            if (img1.Height != img2.Height)
                return false;

            // Only the red channel of each pixel is compared, so images that differ only in green,
            // blue or alpha count as equal.
            for (int x = 0; x < img1.Width; x++)
            {
                for (int y = 0; y < img1.Height; y++)
                {

                    int p2 = img2.GetPixel(x, y).R;
                    int p1 = img1.GetPixel(x, y).R;
                    if (p1 != p2)
                        return false;

                }
            }

            return true;
        }

        public void Save()
        {
            // Writes to the shared user icon folder that OLEDInit reads from, as "<name>-on.png"
            // and, when there is an off-image, "<name>-off.png".
            // Saved through a file stream: the file API maps the backslash paths under Mono,
            // Image.Save(string) would not.
            using (System.IO.Stream file = System.IO.File.Create(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+ "\\CYLADEX\\PROSOFT\\OLED Icons\\" + mName + "-on.png"))
                mOnImage.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            // The off-image is optional; without it only the -on file is written.
            if (mOffImage != null)
                using (System.IO.Stream file = System.IO.File.Create(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CYLADEX\\PROSOFT\\OLED Icons\\" + mName + "-off.png"))
                    mOffImage.Save(file, System.Drawing.Imaging.ImageFormat.Png);

        }
    }
}
