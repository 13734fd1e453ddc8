using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// One item of a GUI page: a control placed on the page in the GUI editor that shows an image
    /// and a text and runs a function set (a device, a URL, a go-to-page). Its image comes from
    /// the GUI icon library: mName is the library name, "C" (Cyladex) or "U" (user) panel, then
    /// the item type letter (L lights, D devices, M moods, C motors, S sensors, A audio, U urls),
    /// then the image name; a library image is "&lt;name&gt;-on.gif" and "&lt;name&gt;-off.gif", a
    /// motor's "&lt;name&gt;-opened", "-opening", "-closed" and "-closing".
    /// </summary>
    public class GuiButton : Button, IParentItem
    {
        private const string IMAGE_ON = "-on";
        private const string IMAGE_MOTOR = "-opened";

        /// <summary>The function set the item runs.</summary>
        public TTFncSet mFncSet = new TTFncSet();
        /// <summary>The library name of the image (see the class summary).</summary>
        public string mName = "";
        /// <summary>The item shows the four images of a motor.</summary>
        public bool mMotor;
        /// <summary>The image is a library image that the writer does not copy over an existing file.</summary>
        public bool mCyladex;
        /// <summary>The URL of a URL item.</summary>
        public string mTarget = "";
        /// <summary>The page a go-to-page item opens.</summary>
        public GuiPage mPageTarget;
        /// <summary>The icon number of the item (the device's icon on generated pages).</summary>
        public int mIcon;
        public bool mShowImage = true;
        public bool mScaleImage;
        /// <summary>Where the text stands against the image.</summary>
        public int mTextLoc;
        /// <summary>The rotation of the item in radians.</summary>
        public double mAngle;
        public double mScale = 1;
        /// <summary>The description popup of the item is open when the page opens.</summary>
        public bool mDefaultOpen;
        /// <summary>All description popups of the page are open when the page opens.</summary>
        public bool mAllDefaultOpen;
        public bool mReadOnly;

        private string mButtonText = "";
        private string mImagePath;
        private Rectangle mDisplayRect = Rectangle.Empty;
        private bool mProtected;
        private int mParentDeviceID;
        /// <summary>The panel button of a manual item (-1 for other items).</summary>
        internal int mKey = -1;

        public GuiButton()
        {
        }

        public GuiButton(TTFncSet fncSet, int icon)
        {
            mFncSet = fncSet;
            mIcon = icon;
        }

        /// <summary>The text the item shows.</summary>
        public string ButtonText
        {
            get { return mButtonText; }
            set { mButtonText = value ?? ""; }
        }

        public int ParentDeviceID
        {
            get { return mParentDeviceID; }
            set { mParentDeviceID = value; }
        }

        /// <summary>The rectangle of the item's description popup on the page.</summary>
        public Rectangle GetDisplayRect()
        {
            return mDisplayRect;
        }

        /// <summary>Sets the rectangle of the item's description popup (the GUI editor).</summary>
        public void SetDisplayRect(Rectangle rect)
        {
            mDisplayRect = rect;
        }

        /// <summary>Whether the item asks for the GUI password.</summary>
        public bool GetProtectionID()
        {
            return mProtected;
        }

        /// <summary>Sets whether the item asks for the GUI password (the GUI editor).</summary>
        public void SetProtectionID(bool protect)
        {
            mProtected = protect;
        }

        /// <summary>
        /// The image file the item shows (a motor: its "-opening" image). An item whose image was
        /// never set from a file takes its library image: "GUI Icons\&lt;Cyladex|User&gt;\&lt;item
        /// type&gt;\&lt;name&gt;-on.gif" (a motor "-opening.gif") beside the program.
        /// </summary>
        public FileInfo GetImageFileInfo()
        {
            if (mImagePath != null)
                return new FileInfo(mImagePath);
            string panel = mName.StartsWith("U") ? "User" : "Cyladex";
            string type = "";
            string name = mName;
            if (mName.Length >= 2)
            {
                switch (mName[1])
                {
                    case 'L': type = "Lights"; break;
                    case 'D': type = "Devices"; break;
                    case 'M': type = "Moods"; break;
                    case 'C': type = "Motors"; break;
                    case 'S': type = "Sensors"; break;
                    case 'A': type = "Audio"; break;
                    case 'U': type = "Urls"; break;
                }
                name = mName.Substring(2);
            }
            string folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "GUI Icons", panel, type);
            return new FileInfo(Path.Combine(folder, name + (mMotor ? "-opening.gif" : "-on.gif")));
        }

        /// <summary>
        /// Shows the image of the file; throws when the file cannot be read.
        /// </summary>
        public void SetImageFromFilePath(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            Image = Image.FromStream(new MemoryStream(bytes));
            mImagePath = path;
        }

        /// <summary>
        /// The name the item's image gets in a GUI folder: the library name with "-on" (a motor:
        /// "-opened") and the image's extension. The writer makes the "-off" image (a motor: the
        /// "-opening", "-closed" and "-closing" images) from it by replacing that part.
        /// </summary>
        public string GetImageNameForNbt()
        {
            string ext = mImagePath == null ? ".gif" : Path.GetExtension(mImagePath);
            return mName + (mMotor ? IMAGE_MOTOR : IMAGE_ON) + ext;
        }

        /// <summary>A copy of the item with the same function set, image and layout.</summary>
        public GuiButton Copy()
        {
            GuiButton copy = new GuiButton(mFncSet.Clone(), mIcon);
            copy.mName = mName;
            copy.mMotor = mMotor;
            copy.mCyladex = mCyladex;
            copy.mTarget = mTarget;
            copy.mPageTarget = mPageTarget;
            copy.mShowImage = mShowImage;
            copy.mScaleImage = mScaleImage;
            copy.mTextLoc = mTextLoc;
            copy.mAngle = mAngle;
            copy.mScale = mScale;
            copy.mDefaultOpen = mDefaultOpen;
            copy.mAllDefaultOpen = mAllDefaultOpen;
            copy.mReadOnly = mReadOnly;
            copy.mButtonText = mButtonText;
            copy.mImagePath = mImagePath;
            copy.mDisplayRect = mDisplayRect;
            copy.mProtected = mProtected;
            copy.mParentDeviceID = mParentDeviceID;
            copy.mKey = mKey;
            copy.Image = Image;
            copy.Bounds = Bounds;
            return copy;
        }

        /// <summary>
        /// Reads the image, position and popup attributes the GUI writer gives every item ("pic"
        /// is "GUI Data/&lt;GetImageNameForNbt()&gt;"; the image is looked up in folder), and the
        /// read-only and password flags.
        /// </summary>
        internal void ReadFromXml(XmlNode node, string folder)
        {
            mIcon = IntAttribute(node, "icon", 0);
            mShowImage = BoolAttribute(node, "showpic", true);
            mScaleImage = BoolAttribute(node, "scalepic", false);
            SetBounds(IntAttribute(node, "xpos", 0), IntAttribute(node, "ypos", 0),
                IntAttribute(node, "width", Width), IntAttribute(node, "height", Height));
            ButtonText = Attribute(node, "name", "");
            mTextLoc = IntAttribute(node, "text", 0);
            mAngle = DoubleAttribute(node, "angle", 0);
            mScale = DoubleAttribute(node, "scale", 1);
            mDefaultOpen = BoolAttribute(node, "defopen", false);
            mAllDefaultOpen = BoolAttribute(node, "alldefopen", false);
            mDisplayRect = new Rectangle(IntAttribute(node, "dispx", 0), IntAttribute(node, "dispy", 0),
                IntAttribute(node, "dispwidth", 0), IntAttribute(node, "dispheight", 0));
            mReadOnly = BoolAttribute(node, "readonly", false);
            mProtected = BoolAttribute(node, "pwdprotect", false);
            ParentDeviceID = IntAttribute(node, "parentItemID", 0);

            string picFile = Path.GetFileName(Attribute(node, "pic", "").Replace('\\', '/'));
            string pic = Path.GetFileNameWithoutExtension(picFile);
            mMotor = pic.EndsWith(IMAGE_MOTOR);
            if (mMotor)
                mName = pic.Substring(0, pic.Length - IMAGE_MOTOR.Length);
            else if (pic.EndsWith(IMAGE_ON))
                mName = pic.Substring(0, pic.Length - IMAGE_ON.Length);
            else
                mName = pic;
            mCyladex = !mName.StartsWith("U");
            // A motor shows its "-opening" image; the writer finds the other three beside it.
            string file = Path.Combine(folder ?? "", mMotor ? mName + "-opening" + Path.GetExtension(picFile) : picFile);
            if (mName.Length > 0 && File.Exists(file))
                SetImageFromFilePath(file);
        }

        internal static string Attribute(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[name];
            return attribute == null ? defaultValue : attribute.Value;
        }

        internal static int IntAttribute(XmlNode node, string name, int defaultValue)
        {
            int value;
            return int.TryParse(Attribute(node, name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        internal static bool BoolAttribute(XmlNode node, string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Attribute(node, name, null), out value) ? value : defaultValue;
        }

        internal static double DoubleAttribute(XmlNode node, string name, double defaultValue)
        {
            double value;
            string text = Attribute(node, name, null);
            if (text == null)
                return defaultValue;
            // The writer uses the culture of the machine; both separators are accepted.
            return double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
    }
}
