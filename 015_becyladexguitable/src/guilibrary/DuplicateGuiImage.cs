using System.Collections.Generic;
using be.cyladex.guitable.guitable;

namespace be.cyladex.guitable.guilibrary
{
    /// <summary>
    /// One GUI image of a read project that clashes with an image of the same name in the GUI
    /// icon library, with the buttons that show it.
    /// </summary>
    public class DuplicateGuiImage
    {
        public string mDir;
        public string mName;
        public bool mMotor;
        public string mImageIcon;
        public List<GuiButton> mButtons = new List<GuiButton>();

        public DuplicateGuiImage(string dir, string name, bool motor, string imageIcon)
        {
            mDir = dir;
            mName = name;
            mMotor = motor;
            mImageIcon = imageIcon;
        }
    }
}
