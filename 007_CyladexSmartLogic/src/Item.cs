/*
 * Describes one button on a TTPage. It holds the device address (central, function, number),
 * level, options, action and extra data, plus image and layout settings, target, protection flags
 * and the owning Installation. Two items are equal when their function, number, central and
 * installation match. GetTTAdres turns the address fields into a TN.TTAdres. GetChartAddress picks
 * the address to chart, which for one function/action pair is built from the level, option and
 * data fields instead.
 */
using System;
using Cyladex.SmartCommunication;
using System.Drawing;
using TN = be.cyladex.nbtbase.classes;

namespace Cyladex.SmartLogic
{
    /// <summary>
    /// Item is one schakelaar on a TTPage
    /// </summary>
    public class Item
    {
        public Item(byte cen, byte fnc, short ld, 
            int lvl, int opt, byte act, byte[] data, 
            int icon, string img, bool showpic, bool scalepic, int imgWidth, int imgHeight, 
            int xp, int yp, int width, int height, 
            string name, int text, bool defopen, Rectangle display, 
            bool readOnly, bool pwdprotect, string target, int pagetarget, bool alldefopen, Installation inst)
        {
            mCentrale = cen;
            mFnc = fnc;
            mLd = ld;
            mLvl = lvl;
            mOpt = opt;
            mAct = act;
            mData = data;
            mIcon = icon;
            mImageName = img;
            mShowImage = showpic;
            mScaleImage = scalepic;
            mImgWidth = imgWidth;
            mImgHeight = imgHeight;
            Xpos = xp;
            Ypos = yp;
            mWidth = width;
            mHeight = height;
            mName = name;
            mTextLoc = text;
            mDefaultOpen = defopen;
            mAllDefaultOpen = alldefopen;
            mDisplayRect = display;
            mReadOnly = readOnly;
            mPwdProtect = pwdprotect;
            mTarget = target;
            mPageTarget = pagetarget;
            mInstallation = inst;
        }
        public int mTextLoc;//naar de 'gemeenschappelijke' textlijst
        public byte mFnc; //function code
        public byte mAct; //action mode
        public byte[] mData;
        public short mLd;
        public int mLvl;
        public int mOpt;
        public int mIcon;
        public int Xpos;
        public int Ypos;
        public int mWidth;
        public int mHeight;
        public int mImgWidth;
        public int mImgHeight;
        public int mPageTarget;
        public String mTarget;
        public String mName;
        public String mImageName;
        public byte mCentrale;
        public String mUsername;
        public String mPasswoord;
        public int mVideoCodec;
        public bool mShowPopup;
        public bool mReadOnly;
        public bool mPwdProtect;
        public bool mDefaultOpen;
        public bool mScaleImage;
        public bool mShowImage;
        public bool mAllDefaultOpen;
        public Rectangle mDisplayRect;
        public object mButton;
        public object mLabel;
        public Installation mInstallation;

        /// <summary>
        /// Layout, level, data and name play no part; only the device address and the installation
        /// decide equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Item)
            {
                Item i = (Item)obj;
                if (i.mFnc == mFnc && i.mLd == mLd && i.mCentrale == mCentrale && i.mInstallation.Equals(mInstallation))
                    return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// TTAdres
        /// </summary>
        /// <returns></returns>
        public TN.TTAdres GetTTAdres()
        {
            return new TN.TTAdres(this.mCentrale,this.mFnc,this.mLd);
        }

        /// <summary>
        /// Get chart address
        /// An adres with a special function to be displayed on a chart (DI16 special CID functions and Set Audio Source Action)
        /// If the function is not one of the special CID functions return normal get address
        /// </summary>
        public TN.TTAdres GetChartAddress()
        {
            // For function 216 with action 112, the charted address uses mLvl as central, mOpt as
            // function and a big-endian number from mData[0] and mData[1], so mData needs at least
            // two bytes; for example, {0x12, 0x34} gives 0x1234 (4660).
            if ((mFnc == 216) &&
                (mAct == 112))
            {
                TN.TTAdres adr = new TN.TTAdres((byte)mLvl, (byte)mOpt, (short)((mData[0] << 8) | (mData[1])));
                // For function 20 the top four bits of the number are masked off, so 0x1234
                // becomes 0x0234 (564).
                if (adr.mFnc == 20)
                    adr.mNr = (short)(adr.mNr & 0x0fff);//nr afknopen
                return adr;
            }
            else
                return GetTTAdres();
        }
    }

}
