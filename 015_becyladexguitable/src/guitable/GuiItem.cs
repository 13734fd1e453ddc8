using System;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// An item of a GUI page in the older project files (BinaryFormatter, "Prosoft.GuiItem"): its
    /// function set in the old form, the library name of its image (see GuiButton), its place and
    /// text, and the URL of a URL item.
    /// </summary>
    [Serializable]
    public class GuiItem
    {
        public FncSet mFncSet = new FncSet();
        public string mName = "";
        public bool mMotor;
        public int mLeft;
        public int mTop;
        public int mWidth;
        public int mHeight;
        public string mText = "";
        public string mTarget = "";

        /// <summary>The item as a GuiButton; the image is set from the icon library when the project is loaded.</summary>
        internal GuiButton ConvertToGuiButton()
        {
            FncSet set = mFncSet ?? new FncSet();
            GuiButton button = new GuiButton(new TTFncSet((byte)set.GetFnc(), (short)set.GetLd(), (byte)set.mCen, 0, (byte)set.GetLvl(), (byte)set.GetOpt()), 0);
            button.mName = mName ?? "";
            button.mMotor = mMotor;
            button.mCyladex = !button.mName.StartsWith("U");
            button.SetBounds(mLeft, mTop, mWidth, mHeight);
            button.ButtonText = mText;
            button.mTarget = mTarget ?? "";
            return button;
        }
    }
}
