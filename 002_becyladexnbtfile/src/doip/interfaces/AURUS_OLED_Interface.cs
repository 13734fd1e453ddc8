/*
 * Models a four-page OLED button panel: a sorted map from keys 0–31 to buttons, grouped eight per
 * page, paired with an OLEDTable that holds each page's name and on-screen look (image, text,
 * arrow, coupling). FillDefaultFunctionSets builds a fresh table and fills the sensor and audio
 * pages through FillOledAudSensPages, which writes both the button function sets and the matching
 * page visuals for the current orientation. Changing Orientation through its setter permutes the
 * buttons within each page, then finds the sensor and audio pages by their localized names and
 * refills them. MovePage reorders pages and their button blocks together and returns an
 * old-key-to-new-key map. For output, getOledForTransmit adds extra fixed buttons at keys 32–47 to
 * a clone, and WriteDigInputs writes that clone plus three extra input rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip.buttons;
using be.cyladex.resources.Resources;
using System.Resources;
using be.cyladex.oledtable.oledtable;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip.interfaces
{
    /// <summary>
    /// Keys 0–31 are the panel buttons, page p owning keys p*8 to p*8+7; keys 32–47 exist only on
    /// the clone built for transmission.
    /// </summary>
    public class AURUS_OLED_Interface : AURUS_OLED_BASE
    {
        /// <summary>
        /// Setting a different value stores it first and then calls ChangeOrientation, so the remap
        /// and refill read the new orientation; setting the current value does nothing.
        /// </summary>
        public override int Orientation
        {
            get
            {
                return base.Orientation;
            }
            set
            {
                // Without this check a repeated assignment would apply the permutation again and
                // scramble a layout that is already correct.
                if (Orientation != value)
                {
                    base.Orientation = value;
                    ChangeOrientation();
                }
            }
        }

        /// <summary>
        /// Changes only the stored orientation; buttons, page visuals and the table's vertical flag
        /// are left as they are, so the caller must already hold a layout that matches the
        /// rotation.
        /// </summary>
        protected void SetOrientationWithoutUpdatingFunctionSets(int rotation)
        {
            base.Orientation = rotation;
        }

        /// <summary>
        /// Replaced by a new table in FillDefaultFunctionSets and by a cloned table in Clone, so
        /// code holding the old reference will not see later changes.
        /// </summary>
        public OLEDTable mOledTable = new OLEDTable();

        /// <summary>
        /// Writes base.Orientation directly rather than the property, so construction never runs
        /// ChangeOrientation on a button set that may not be complete yet.
        /// </summary>
        internal AURUS_OLED_Interface(int kind, bool fillDefaults)
            : base(kind, fillDefaults)
        {
            base.Orientation = 0;
            mAudioDisplayInfo = new List<LcdInfo>();
        }

        /// <summary>
        /// Sets 64 inputs and one sensor for this panel.
        /// </summary>
        protected override void InitializeCounts()
        {
            mInpCount = 64;
            mSensCount = 1;
        }

        /// <summary>
        /// Only fills missing keys 0–31, so buttons already present keep their function sets; these
        /// 32 keys are the four full pages that the remapping and page moves index into.
        /// </summary>
        protected override void CreateButtons()
        {
            for (int i = 0; i < 32; i++)
            {
                if (!mButtons.ContainsKey(i))
                    mButtons.Add(i, CreateButtonForIndex(i));
            }
        }

        internal override TTButton CreateButtonForIndex(int i)
        {
            return new CoupleButton();
        }

        /// <summary>
        /// Resets brightness and starts from a new table whose vertical flag follows the
        /// orientation, then makes page 1 the sensor page and page 2 the audio page; pages 0 and 3
        /// get no function sets or visuals here.
        /// </summary>
        public override void FillDefaultFunctionSets()
        {
            mLedBrightness = 0;

            mOledTable = new OLEDTable();
            mOledTable.setVertical(Orientation == 0);
            
            // Needs keys 8–23 to exist in mButtons, since the fill reads them through the indexer.
            FillOledAudSensPages(1, 2);
        }

        /// <summary>
        /// For keys from 32 up that are not stored, hands back a new empty CoupleButton; it is not
        /// added to mButtons, so changes made to it are lost.
        /// </summary>
        public override TTButton GetButtonAtIndex(int index)
        {
            TTButton tt = base.GetButtonAtIndex(index);
            if (index >= 32 && tt == null)
                return new CoupleButton();
            return tt;
        }

        /// <summary>
        /// sens and aud are page indices 0–3, or -1 to skip that page; page n uses button keys n*8
        /// to n*8+7 and mOledTable.mPages[n]. Each requested page is fully rewritten, so the result
        /// does not depend on what the buttons held before, including after a permutation by
        /// ChangeOrientation. Passing the same index for both leaves the audio layout, which is
        /// written second.
        /// </summary>
        public void FillOledAudSensPages(int sens, int aud)
        {
            // Button captions come from this localized resource set, so the labels follow the UI
            // culture at the time of the call.
            ResourceManager rm = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);

            // Orientation 0 is the layout the table is told is vertical; the other branch places
            // the same kinds of controls in other slots.
            if (Orientation == 0)
            {
                if (sens != -1)
                {
                    // Short and long press sets of all eight buttons are emptied first, so any
                    // slot not set below ends up with no action.
                    for (int i = 0; i < 8; i++)
                    {
                        mButtons[sens * 8 + i].SetSFncSet(new TTFncSet());
                        mButtons[sens * 8 + i].SetLFncSet(new TTFncSet());
                    }
                    mButtons[sens * 8 + 0].SetSFncSet(new TTFncSet(30, 22, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 1].SetSFncSet(new TTFncSet(30, 21, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 2].SetSFncSet(new TTFncSet(30, 50, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 3].SetSFncSet(new TTFncSet(30, 64, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 4].SetSFncSet(new TTFncSet(30, 52, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 4].SetLFncSet(new TTFncSet(30, 55, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 5].SetSFncSet(new TTFncSet(30, 30, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 5].SetLFncSet(new TTFncSet(30, 31, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 6].SetSFncSet(new TTFncSet(30, 53, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 6].SetLFncSet(new TTFncSet(30, 120, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 7].SetSFncSet(new TTFncSet(30, 104, (byte)Address.CentralUnit, 0, 255, 0));

                    // The visuals of every button on the page are cleared before the new ones are
                    // set, so no image, arrow or text from an earlier layout remains.
                    OLEDPage p = mOledTable.mPages[sens];
                    for (int i = 0; i < p.mButtons.Length; i++)
                    {
                        p.mButtons[i].mImageName = null;
                        p.mButtons[i].mText.Clear();
                        p.mButtons[i].mArrowName = null;
                        p.mButtons[i].mCoupled = 0;
                    }
                    // In this layout each coupled pair sits in adjacent slots, the first marked 1
                    // and its partner 3: slots 0/1, 2/3 and 4/5; the caption sits on the first of
                    // the pair.
                    p.mButtons[0].mCoupled = 1;
                    p.mButtons[0].mArrowName = "UpDown-down";
                    p.mButtons[1].mCoupled = 3;
                    p.mButtons[1].mArrowName = "UpDown-up";

                    p.mButtons[2].mCoupled = 1;
                    p.mButtons[2].mArrowName = "LeftRight-left";
                    p.mButtons[2].mText.Add(rm.GetString("Preset"));
                    p.mButtons[3].mCoupled = 3;
                    p.mButtons[3].mArrowName = "LeftRight-right";
                                       
                    p.mButtons[4].mCoupled = 1;
                    p.mButtons[4].mArrowName = "LeftRight-left";
                    p.mButtons[4].mText.Add(rm.GetString("Mode"));
                    p.mButtons[5].mCoupled = 3;
                    p.mButtons[5].mArrowName = "LeftRight-right";

                    p.mButtons[6].mImageName = "RoomSelection";
                    p.mButtons[6].mText.Add(rm.GetString("Zone"));

                    p.mButtons[7].mImageName = "onOff01";
                    p.mButtons[7].mText.Add(rm.GetString("OnOff"));
                }
                // The audio page follows the same pattern: clear all eight, then assign short and
                // long press sets.
                if (aud != -1)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        mButtons[aud * 8 + i].SetSFncSet(new TTFncSet());
                        mButtons[aud * 8 + i].SetLFncSet(new TTFncSet());
                    }
                    mButtons[aud * 8 + 0].SetSFncSet(new TTFncSet(30, 13, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 1].SetSFncSet(new TTFncSet(30, 12, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 2].SetSFncSet(new TTFncSet(30, 33, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 3].SetSFncSet(new TTFncSet(30, 32, (byte)Address.CentralUnit, 0, 255, 0));
                    // Slots 2 and 3 get the same action on long press as on short press.
                    mButtons[aud * 8 + 2].SetLFncSet(new TTFncSet(30, 33, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 3].SetLFncSet(new TTFncSet(30, 32, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 4].SetSFncSet(new TTFncSet(30, 89, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 4].SetLFncSet(new TTFncSet(30, 79, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 5].SetSFncSet(new TTFncSet(30, 88, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 5].SetLFncSet(new TTFncSet(30, 80, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 6].SetSFncSet(new TTFncSet(30, 16, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 6].SetLFncSet(new TTFncSet(30, 17, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 7].SetSFncSet(new TTFncSet(30, 34, (byte)Address.CentralUnit, 0, 255, 0));

                    OLEDPage p = mOledTable.mPages[aud];
                    for (int i = 0; i < p.mButtons.Length; i++)
                    {
                        p.mButtons[i].mImageName = null;
                        p.mButtons[i].mText.Clear();
                        p.mButtons[i].mArrowName = null;
                        p.mButtons[i].mCoupled = 0;
                    }
                    // Coupled pairs again sit at 0/1 and 2/3 marked 1 then 3; slots 4–7 are single
                    // buttons with an image.
                    p.mButtons[0].mCoupled = 1;
                    p.mButtons[0].mArrowName = "LeftRight-left";
                    p.mButtons[1].mCoupled = 3;
                    p.mButtons[1].mArrowName = "LeftRight-right";

                    p.mButtons[2].mCoupled = 1;
                    p.mButtons[2].mArrowName = "Volume-down";
                    p.mButtons[2].mText.Add(rm.GetString("AudVolume"));
                    p.mButtons[3].mCoupled = 3;
                    p.mButtons[3].mArrowName = "Volume-up";

                    p.mButtons[4].mImageName = "prevTrack01";
                    p.mButtons[4].mText.Add(rm.GetString("PrevTrack"));
                    p.mButtons[5].mImageName = "nextTrack01";
                    p.mButtons[5].mText.Add(rm.GetString("NextTrack"));

                    p.mButtons[6].mImageName = "RoomSelection";
                    p.mButtons[6].mText.Add(rm.GetString("Zone"));

                    p.mButtons[7].mImageName = "onOff01";
                    p.mButtons[7].mText.Add(rm.GetString("OnOff"));
                }
            }
            else
            {
                // The rotated layout assigns the actions to other slots, so a slot number means a
                // different control here than in the branch above.
                if (sens != -1)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        mButtons[sens * 8 + i].SetSFncSet(new TTFncSet());
                        mButtons[sens * 8 + i].SetLFncSet(new TTFncSet());
                    }
                    mButtons[sens * 8 + 0].SetSFncSet(new TTFncSet(30, 21, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 1].SetSFncSet(new TTFncSet(30, 64, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 5].SetSFncSet(new TTFncSet(30, 50, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 3].SetSFncSet(new TTFncSet(30, 104, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 4].SetSFncSet(new TTFncSet(30, 22, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 6].SetSFncSet(new TTFncSet(30, 52, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 6].SetLFncSet(new TTFncSet(30, 55, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 2].SetSFncSet(new TTFncSet(30, 30, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 2].SetLFncSet(new TTFncSet(30, 31, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 7].SetSFncSet(new TTFncSet(30, 53, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[sens * 8 + 7].SetLFncSet(new TTFncSet(30, 120, (byte)Address.CentralUnit, 0, 255, 0));

                    OLEDPage p = mOledTable.mPages[sens];
                    for (int i = 0; i < p.mButtons.Length; i++)
                    {
                        p.mButtons[i].mImageName = null;
                        p.mButtons[i].mText.Clear();
                        p.mButtons[i].mArrowName = null;
                        p.mButtons[i].mCoupled = 0;
                    }
                    // In this layout the pairs marked 2 then 3 sit four slots apart: 0/4, 1/5 and
                    // 2/6, matching how ChangeOrientation moves keys between the two layouts.
                    p.mButtons[0].mCoupled = 2;
                    p.mButtons[0].mArrowName = "UpDown-up";
                    p.mButtons[1].mCoupled = 2;
                    p.mButtons[1].mArrowName = "UpDown-up";
                    p.mButtons[1].mText.Add(rm.GetString("Preset"));
                    p.mButtons[5].mCoupled = 3;
                    p.mButtons[5].mArrowName = "UpDown-down";
                    
                    p.mButtons[3].mImageName = "onOff01";
                    p.mButtons[3].mText.Add(rm.GetString("OnOff"));
                    p.mButtons[4].mCoupled = 3;
                    p.mButtons[4].mArrowName = "UpDown-down";

                    p.mButtons[2].mCoupled = 2;
                    p.mButtons[2].mArrowName = "UpDown-up";
                    p.mButtons[2].mText.Add(rm.GetString("Mode"));
                    p.mButtons[6].mCoupled = 3;
                    p.mButtons[6].mArrowName = "UpDown-down";

                    p.mButtons[7].mImageName = "RoomSelection";
                    p.mButtons[7].mText.Add(rm.GetString("Zone"));
                }
                // Audio in the rotated layout mixes both pairings: 0/4 marked 2 then 3, and 1/2
                // and 5/6 marked 1 then 3.
                if (aud != -1)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        mButtons[aud * 8 + i].SetSFncSet(new TTFncSet());
                        mButtons[aud * 8 + i].SetLFncSet(new TTFncSet());
                    }
                    // Slots 0 and 4 carry the same action on short and long press.
                    mButtons[aud * 8 + 0].SetSFncSet(new TTFncSet(30, 32, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 0].SetLFncSet(new TTFncSet(30, 32, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 1].SetSFncSet(new TTFncSet(30, 13, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 2].SetSFncSet(new TTFncSet(30, 12, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 3].SetSFncSet(new TTFncSet(30, 34, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 4].SetSFncSet(new TTFncSet(30, 33, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 4].SetLFncSet(new TTFncSet(30, 33, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 5].SetSFncSet(new TTFncSet(30, 89, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 5].SetLFncSet(new TTFncSet(30, 79, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 6].SetSFncSet(new TTFncSet(30, 88, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 6].SetLFncSet(new TTFncSet(30, 80, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 7].SetSFncSet(new TTFncSet(30, 16, (byte)Address.CentralUnit, 0, 255, 0));
                    mButtons[aud * 8 + 7].SetLFncSet(new TTFncSet(30, 17, (byte)Address.CentralUnit, 0, 255, 0));

                    OLEDPage p = mOledTable.mPages[aud];
                    for (int i = 0; i < p.mButtons.Length; i++)
                    {
                        p.mButtons[i].mImageName = null;
                        p.mButtons[i].mText.Clear();
                        p.mButtons[i].mArrowName = null;
                        p.mButtons[i].mCoupled = 0;
                    }
                    // Slot 0 has an image, an arrow and a caption together, unlike the vertical
                    // audio page.
                    p.mButtons[0].mText.Add(rm.GetString("AudVolume"));
                    p.mButtons[0].mCoupled = 2;
                    p.mButtons[0].mArrowName = "UpDown-up";
                    p.mButtons[0].mImageName = "volume01";
                    p.mButtons[1].mCoupled = 1;
                    p.mButtons[1].mArrowName = "LeftRight-left";
                    p.mButtons[2].mCoupled = 3;
                    p.mButtons[2].mArrowName = "LeftRight-right";

                    p.mButtons[3].mImageName = "onOff01";
                    p.mButtons[3].mText.Add(rm.GetString("OnOff"));
                    p.mButtons[4].mCoupled = 3;
                    p.mButtons[4].mArrowName = "UpDown-down";

                    p.mButtons[5].mArrowName = "TrackSmall-down";
                    p.mButtons[5].mCoupled = 1;
                    p.mButtons[6].mArrowName = "TrackSmall-up";
                    p.mButtons[6].mCoupled = 3;

                    p.mButtons[7].mImageName = "RoomSelection";
                    p.mButtons[7].mText.Add(rm.GetString("Zone"));
                }
            }
        }

        /// <summary>
        /// Every button index reports feedback on this panel.
        /// </summary>
        internal override bool ButtonHasFeedBack(int i)
        {
            return true;
        }

        /// <summary>
        /// Returns a clone with buttons added at keys 32–47, holding a fixed action for each slot
        /// that the orientation chooses. SortedList.Add throws if a key is already present, so the
        /// clone must not hold keys 32–47 before this call.
        /// </summary>
        internal AURUS_OLED_Interface getOledForTransmit()
        {
            AURUS_OLED_Interface tempBase = (AURUS_OLED_Interface)this.Clone();
            byte fnc = (byte)30;
            byte address = (byte)Address.CentralUnit;
            if (Orientation == 0)
            {
                // Keys 33, 38 and 39 get empty buttons in this layout, so those slots carry no
                // action.
                tempBase.mButtons.Add(32, new CoupleButton(new TTFncSet(fnc, 115, address, 0, 255, 0)));
                tempBase.mButtons.Add(33, new CoupleButton());
                tempBase.mButtons.Add(34, new CoupleButton(new TTFncSet(fnc, 112, address, 0, 255, 0)));

                tempBase.mButtons.Add(35, new CoupleButton(new TTFncSet(fnc, 113, address, 0, 255, 0)));
                tempBase.mButtons.Add(36, new CoupleButton(new TTFncSet(fnc, 111, address, 0, 255, 0)));
                tempBase.mButtons.Add(37, new CoupleButton(new TTFncSet(fnc, 110, address, 0, 255, 0)));

                tempBase.mButtons.Add(38, new CoupleButton());
                tempBase.mButtons.Add(39, new CoupleButton());

                tempBase.mButtons.Add(40, new CoupleButton(new TTFncSet(fnc, 112, address, 0, 255, 0)));
                tempBase.mButtons.Add(41, new CoupleButton(new TTFncSet(fnc, 113, address, 0, 255, 0)));
                tempBase.mButtons.Add(42, new CoupleButton(new TTFncSet(fnc, 114, address, 0, 255, 0)));
                tempBase.mButtons.Add(43, new CoupleButton(new TTFncSet(fnc, 115, address, 0, 255, 0)));

                tempBase.mButtons.Add(44, new CoupleButton(new TTFncSet(fnc, 116, address, 0, 255, 0)));
                tempBase.mButtons.Add(45, new CoupleButton(new TTFncSet(fnc, 117, address, 0, 255, 0)));
                tempBase.mButtons.Add(46, new CoupleButton(new TTFncSet(fnc, 118, address, 0, 255, 0)));
                tempBase.mButtons.Add(47, new CoupleButton(new TTFncSet(fnc, 119, address, 0, 255, 0)));
            }
            else
            {
                // In the rotated layout only key 36 is empty, and the same actions sit in other
                // keys than in the branch above.
                tempBase.mButtons.Add(32, new CoupleButton(new TTFncSet(fnc, 115, address, 0, 255, 0)));
                tempBase.mButtons.Add(33, new CoupleButton(new TTFncSet(fnc, 112, address, 0, 255, 0)));
                tempBase.mButtons.Add(34, new CoupleButton(new TTFncSet(fnc, 113, address, 0, 255, 0)));

                tempBase.mButtons.Add(35, new CoupleButton(new TTFncSet(fnc, 111, address, 0, 255, 0)));
                tempBase.mButtons.Add(36, new CoupleButton());
                tempBase.mButtons.Add(37, new CoupleButton(new TTFncSet(fnc, 112, address, 0, 255, 0)));

                tempBase.mButtons.Add(38, new CoupleButton(new TTFncSet(fnc, 113, address, 0, 255, 0)));
                tempBase.mButtons.Add(39, new CoupleButton(new TTFncSet(fnc, 110, address, 0, 255, 0)));
                tempBase.mButtons.Add(40, new CoupleButton(new TTFncSet(fnc, 113, address, 0, 255, 0)));

                tempBase.mButtons.Add(41, new CoupleButton(new TTFncSet(fnc, 115, address, 0, 255, 0)));
                tempBase.mButtons.Add(42, new CoupleButton(new TTFncSet(fnc, 117, address, 0, 255, 0)));
                tempBase.mButtons.Add(43, new CoupleButton(new TTFncSet(fnc, 119, address, 0, 255, 0)));

                tempBase.mButtons.Add(44, new CoupleButton(new TTFncSet(fnc, 112, address, 0, 255, 0)));
                tempBase.mButtons.Add(45, new CoupleButton(new TTFncSet(fnc, 114, address, 0, 255, 0)));
                tempBase.mButtons.Add(46, new CoupleButton(new TTFncSet(fnc, 116, address, 0, 255, 0)));
                tempBase.mButtons.Add(47, new CoupleButton(new TTFncSet(fnc, 118, address, 0, 255, 0)));
            }
            return tempBase;
        }

        /// <summary>
        /// Picks the panel picture by orientation; if the resource is missing GetObject gives null
        /// and the method returns null.
        /// </summary>
        public override Image GetImage(ResourceManager RsmPic)
        {
            Image TDSImage = null;
            if (Orientation == 0)
                TDSImage = (Image)RsmPic.GetObject("TDS12022D");
            else
                TDSImage = (Image)RsmPic.GetObject("TDS12022R");
            return TDSImage;
        }

        /// <summary>
        /// Writes the extended clone through the base writer first, so keys 32–47 are included, and
        /// then appends three fixed input rows. Those rows use inputs mInpStart+48, +49 and +50;
        /// with mInpStart 10 that is inputs 58, 59 and 60.
        /// </summary>
        internal override void WriteDigInputs(NbtStreamWriter stwr, bool kort, bool lang, DoipTable table)
        {
            // The clone is built on every call, so each write reflects the current buttons and
            // orientation.
            AURUS_OLED_Interface temp = getOledForTransmit();
            temp.WriteDigInputsBase(stwr, table);
            if (Orientation == 0)
            {
                stwr.WriteLine("+;100;" + 52 + ";" + (mInpStart + (8*6)) + "; ;true;true;false;false; ; ;false");
                // Each row is followed by its function set, written through this instance's
                // WriteFncSet and therefore through this instance's OLED table.
                WriteFncSet(new TTFncSet(30, 124, 0), stwr, 'k');

                stwr.WriteLine("+;101;" + 52 + ";" + (mInpStart + (1 + (8*6))) + "; ;true;true;false;false; ; ;false");
                WriteFncSet(new TTFncSet(30, 125, 0), stwr, 'k');
                stwr.WriteLine("+;102;" + 52 + ";" + (mInpStart + (2 + (8*6))) + "; ;true;true;false;false; ; ;false");
                WriteFncSet(new TTFncSet(30, 126, 0), stwr, 'k');
            }
            else
            {
                // Same three inputs as the other branch, but actions 124 and 126 are swapped so
                // the first and third row trade actions when the panel is rotated.
                stwr.WriteLine("+;100;" + 52 + ";" + (mInpStart + (8*6)) + "; ;true;true;false;false; ; ;false");
                WriteFncSet(new TTFncSet(30, 126, 0), stwr, 'k');

                stwr.WriteLine("+;101;" + 52 + ";" + (mInpStart + (1+(8*6))) + "; ;true;true;false;false; ; ;false");
                WriteFncSet(new TTFncSet(30, 125, 0), stwr, 'k');
                stwr.WriteLine("+;102;" + 52 + ";" + (mInpStart + (2 + (8*6))) + "; ;true;true;false;false; ; ;false");
                WriteFncSet(new TTFncSet(30, 124, 0), stwr, 'k');
            }
            
        }

        /// <summary>
        /// A function set with function 216 and action 125 stores a page key in Lvl; it is turned
        /// into the page's current index through the OLED table before writing, so the output
        /// follows the page order at write time.
        /// </summary>
        protected override void WriteFncSet(TTFncSet fs, NbtStreamWriter stwr, char type)
        {
            if (fs.mFnc == 216)
            {
                if (fs.Act == 125) // Select a page
                {
                    // The change is made on a clone so the caller's function set keeps the page
                    // key and can be written again after pages move.
                    fs = (TTFncSet)fs.Clone();
                    fs.Lvl = mOledTable.GetPageIndexForKey(fs.Lvl);
                }
            }
            base.WriteFncSet(fs, stwr, type);
        }

        /// <summary>
        /// Lets the clone built in WriteDigInputs run the base writer with both flags set, while
        /// the extra rows are added by the calling instance.
        /// </summary>
        private void WriteDigInputsBase(NbtStreamWriter stwr, DoipTable table)
        {
            base.WriteDigInputs(stwr, true, true, table);
        }


        #region rotation

        /// <summary>
        /// Permutes the six middle slots of each eight-key page to match the new orientation; slots
        /// 0 and 7 stay put and keys from 32 up are copied unchanged. The two mappings are
        /// inverses, so rotating and rotating back restores the order. Every page must hold all
        /// eight keys, since the indexer throws for a missing one.
        /// </summary>
        private void ChangeOrientation()
        {
            // A new list is built because the source slots must be read before any of them is
            // overwritten.
            SortedList<int, TTButton> tmpButtons = new SortedList<int, TTButton>();

            // Back to orientation 0: slot 1 takes slot 4, 2 takes 1, 3 takes 5, 4 takes 2, 5 takes
            // 6, 6 takes 3. For key 13 (13 % 8 = 5) the button comes from key 14.
            if (Orientation == 0)
            {
                foreach (int i in mButtons.Keys)
                {
                    if (i < 32)
                    {
                        switch (i % 8)
                        {
                            case 0:
                                tmpButtons.Add(i, mButtons[i]);
                                break;
                            case 1:
                                tmpButtons.Add(i, mButtons[i + 3]);
                                break;
                            case 2:
                                tmpButtons.Add(i, mButtons[i - 1]);
                                break;
                            case 3:
                                tmpButtons.Add(i, mButtons[i + 2]);
                                break;
                            case 4:
                                tmpButtons.Add(i, mButtons[i - 2]);
                                break;
                            case 5:
                                tmpButtons.Add(i, mButtons[i + 1]);
                                break;
                            case 6:
                                tmpButtons.Add(i, mButtons[i - 3]);
                                break;
                            case 7:
                                tmpButtons.Add(i, mButtons[i]);
                                break;
                        }
                    }
                    else
                        tmpButtons.Add(i, mButtons[i]);
                }
            }   
            else
            {
                // To the rotated layout: slot 1 takes slot 2, 2 takes 4, 3 takes 6, 4 takes 1, 5
                // takes 3, 6 takes 5. For key 9 (9 % 8 = 1) the button comes from key 10.
                foreach (int i in mButtons.Keys)
                {
                    if (i < 32)
                    {
                        switch (i % 8)
                        {
                            case 0:
                                tmpButtons.Add(i, mButtons[i]);
                                break;
                            case 1:
                                tmpButtons.Add(i, mButtons[i + 1]);
                                break;
                            case 2:
                                tmpButtons.Add(i, mButtons[i + 2]);
                                break;
                            case 3:
                                tmpButtons.Add(i, mButtons[i + 3]);
                                break;
                            case 4:
                                tmpButtons.Add(i, mButtons[i - 3]);
                                break;
                            case 5:
                                tmpButtons.Add(i, mButtons[i - 2]);
                                break;
                            case 6:
                                tmpButtons.Add(i, mButtons[i - 1]);
                                break;
                            case 7:
                                tmpButtons.Add(i, mButtons[i]);
                                break;
                        }
                    }
                    else
                        tmpButtons.Add(i, mButtons[i]);
                }
            }
            // The table flag is set before the pages are refilled so they are written for the new
            // orientation.
            mButtons = tmpButtons;
            mOledTable.setVertical(Orientation == 0);
            ResourceManager rm = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(ProsoftNames).Assembly);
            // The sensor and audio pages are found by matching page names against the localized
            // names, so they are found after MovePage has moved them; a page that matches neither
            // stays -1 and is skipped, and if several pages match the last one wins.
            int sens = -1, aud = -1;
            for (int i = 0; i < 4; i++)
            {
                if (mOledTable.mPages[i].mName.Equals(rm.GetString("SensorPage")))
                    sens = i;
                if (mOledTable.mPages[i].mName.Equals(rm.GetString("AudioPage")))
                    aud = i;
            }
            FillOledAudSensPages(sens, aud);
        }

        #endregion rotation

        #region print

        /// <summary>
        /// Walks positions 0 to Count-1 in order, starting a new page header every eight buttons
        /// and labelling each button 1 to 8 within its page, then prints sensor 0 after a blank
        /// gap.
        /// </summary>
        protected override void PrintButtons(be.cyladex.print.print.PrintElement element, DoipTable tabel, int page)
        {
            for (int i = 0; i < mButtons.Count; i++)
            {
                if ((i % 8) == 0)
                    PrintPage(element, i / 8);
                PrintButton(element, i, "" + ((i % 8) + 1), true, true, true, true, false, false, tabel, page);
            }
            element.AddBlankLine();
            element.AddData("Sensor:", "", 2, 1);
            element.AddBlankLine(6);
            PrintSensButton(element, 0, tabel);
        }

        /// <summary>
        /// Every page except the first starts on a new printed page; index must be a valid page of
        /// the table.
        /// </summary>
        protected void PrintPage(be.cyladex.print.print.PrintElement element, int index)
        {
            if (index > 0)
                element.AddPageBreak();
            element.AddData("Page:", mOledTable.mPages[index].mName, 2, 1);
            element.AddBlankLine();
        }

        #endregion print

        #region Clone

        /// <summary>
        /// Replaces the copy's table with mOledTable.Clone(), so page edits on the copy act on that
        /// table; with a null table the copy keeps whatever base.Clone set.
        /// </summary>
        public override object Clone()
        {
            AURUS_OLED_Interface lbase = (AURUS_OLED_Interface)base.Clone();
            if (mOledTable != null)
                lbase.mOledTable = (OLEDTable)mOledTable.Clone();
            return lbase;
        }

        #endregion Clone

        #region Page move

        /// <summary>
        /// Moves page oldIndex to newIndex (both 0–3) and shifts the pages between them one step to
        /// close the gap, moving each page's eight button keys with it. The returned map takes each
        /// old key 0–31 to its new key so callers can update references. Only the 32 page keys are
        /// rebuilt; the new button list holds nothing else. Equal indices take the second branch
        /// and leave everything in place.
        /// </summary>
        public SortedList<int, int> MovePage(int oldIndex, int newIndex)
        {
            SortedList<int, TTButton> tmpButtons = new SortedList<int, TTButton>();
            OLEDPage[] tmppages = new OLEDPage[4];
            SortedList<int, int> resultConvertIndex;
            // Example oldIndex 0, newIndex 2: pages [p0,p1,p2,p3] become [p1,p2,p0,p3].
            if (oldIndex < newIndex)      //move back in array
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == oldIndex)
                    {
                        tmppages[newIndex] = mOledTable.mPages[i];
                    }
                    else
                        if (i < oldIndex || i > newIndex)
                        {
                            tmppages[i] = mOledTable.mPages[i];
                        }
                        else
                        {
                            tmppages[i - 1] = mOledTable.mPages[i];
                        }
                }
            }
            else  //move forward in array
            {
                // Example oldIndex 3, newIndex 1: pages [p0,p1,p2,p3] become [p0,p3,p1,p2], the
                // pages from newIndex up to oldIndex-1 each shifting one slot toward the back.
                for (int i = 0; i < 4; i++)
                {
                    if (i == oldIndex)
                    {
                        tmppages[newIndex] = mOledTable.mPages[i];
                    }
                    else
                        if (i > oldIndex || i < newIndex)
                        {
                            tmppages[i] = mOledTable.mPages[i];
                        }
                        else
                        {
                            tmppages[i + 1] = mOledTable.mPages[i];
                        }
                }
            }
            // The page array is swapped in whole, so the table never holds a half-moved order.
            mOledTable.mPages = tmppages;

            // The buttons are remapped with the same rules as the pages so each page keeps its own
            // eight buttons.
            resultConvertIndex = new SortedList<int, int>();
            if (oldIndex < newIndex)      //move back in array
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == oldIndex)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            // With oldIndex 0 and newIndex 2, keys 0–7 move to 16–23, keys 8–15 to
                            // 0–7, keys 16–23 to 8–15, and 24–31 stay.
                            tmpButtons.Add((newIndex * 8) + j, mButtons[(oldIndex * 8) + j]);
                            resultConvertIndex.Add((oldIndex * 8) + j, (newIndex * 8) + j);
                        }
                    }
                    else if (i < oldIndex || i > newIndex)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            // Reads the key by position in the sorted list, which equals i*8+j
                            // only while keys 0–31 are all present.
                            tmpButtons.Add(mButtons.Keys[i*8 + j], mButtons[i*8 + j]);
                            resultConvertIndex.Add(i * 8 + j, i * 8 + j);
                        }
                    }
                    else if (i > oldIndex && i <= newIndex)
                        for (int j = 0; j < 8; j++)
                        {
                            tmpButtons.Add(((i - 1) * 8) + j, mButtons[(i*8) + j]);
                            resultConvertIndex.Add((i * 8) + j, (i - 1) * 8 + j);
                        }
                }
                mButtons = tmpButtons;
            }
            else  //move forward in array
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == oldIndex)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            // With oldIndex 3 and newIndex 1, keys 24–31 move to 8–15, keys 8–15
                            // to 16–23, keys 16–23 to 24–31, and 0–7 stay.
                            tmpButtons.Add((newIndex * 8) + j, mButtons[(oldIndex * 8) + j]);
                            resultConvertIndex.Add((oldIndex * 8) + j, (newIndex * 8) + j);
                        }
                    }
                    else if (i > oldIndex || i < newIndex)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            tmpButtons.Add(mButtons.Keys[i * 8 + j], mButtons[i * 8 + j]);
                            resultConvertIndex.Add(i * 8 + j, i * 8 + j);
                        }
                    }
                    else if (i < oldIndex && i >= newIndex)
                        for (int j = 0; j < 8; j++)
                        {
                            tmpButtons.Add(((i + 1) * 8) + j, mButtons[(i * 8) + j]);
                            resultConvertIndex.Add((i * 8) + j, (i + 1) * 8 + j);
                        }
                }
                mButtons = tmpButtons;
            }
            // Each of the 32 old keys appears exactly once as a key in the map.
            return resultConvertIndex;
        }

        #endregion Page move

        /// <summary>
        /// The same number appears in the picture resource names used by GetImage.
        /// </summary>
        public override int GetTDS()
        {
            return 12022;
        }

        /// <summary>
        /// This panel type always reports that it can be rotated.
        /// </summary>
        public override bool HasRotation()
        {
            return true;
        }
		
		/// <summary>
		/// Adds this panel's action numbers to the base list without checking for entries the base
		/// already holds, so duplicates can appear.
		/// </summary>
		protected override List<int> GetDisplayActions()
        {
            List<int> result = base.GetDisplayActions();
            result.Add(53);
            result.Add(54);
            result.Add(104);
            result.Add(120);
            result.Add(12);
            result.Add(13);
            result.Add(32);
            result.Add(33);
            result.Add(88);
            result.Add(89);
            result.Add(16);
            result.Add(17);
            result.Add(77);
            result.Add(34);
            result.Add(79);
            result.Add(80);
            result.Add(81);
            result.Add(82);
            result.Add(83);
            result.Add(84);
            result.Add(85);
            result.Add(86);
            result.Add(87);
            result.Add(78);
            return result;
        }
    }
}
